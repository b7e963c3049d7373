using UnityEngine;

/// <summary>
/// Swipe version of the PCCOntroller lane rule: one step either side of the start position, one
/// lane per swipe.
/// </summary>
public class SwipeMovement : MonoBehaviour
{
	//Our swipe class has to have a declaration for knowing the first input touch
	Touch initialTouch = new Touch();

	//The speed our object moves with
	public int movespeed = 1;


	// This variable will be the position we need to use in other use in our script
	private Vector3 pos;
	//Variable for knowing how far we move on each swipe
	public float maxPositionICanMove;
	//Our initial position
	private Vector3 MyInitialPos;
	//Transform to compare it to the pos variable
	private Transform tr;

	//variable that knows when we already swiped so we don't keep swiping on and on 
	bool hasSwiped = false;
	/// <summary>
	/// Kept as fields because goNextPos reads them after onSwipeInput sets them.
	/// </summary>
	bool swipedSideways;

	// We know when we have to track our distance
	public float maxTouchDistance = 50;
	//So we know the distanc we moved our touch
	float distance = 0;
	float deltaX;
	float deltaY;

	void Start()
	{
		// we multiply by -1 in case our distance is negative to ensure that doesn't happen
		if(maxTouchDistance < 0) maxTouchDistance *=-1;
		//We are reseting and ensuring all our variables will be 0 or default
		initialTouch = new Touch();	
		distance = 0;
		hasSwiped = false;
		MyInitialPos = transform.position;
		pos = transform.position;
		tr=transform;
	}


	//In this function we know when we use the touch input or Swiper it's on a function since we will do it multiple times without a specific input 
	void onSwipeInput()
	{
		// For every input we give if that's the case it will give the functionality to our cube
		foreach (Touch t in Input.touches)
		{
			//The input for the first interaction begin 0 is when we start to swipe but we didnt move yet
			if (t.phase == TouchPhase.Began)
			{
				// Each new finger-down becomes the origin that the later Moved deltas are measured
				// from.
				initialTouch = t;
			}
			//The moved is for if we swipe it will stablish that we are swiping
			else if (t.phase == TouchPhase.Moved && !hasSwiped)
			{
				// we know how the track work based in the diference between the movements in the axis x and y
				deltaX = t.position.x - initialTouch.position.x;
				// With maxTouchDistance 50, a move of 40 by 30 gives exactly 50 and is ignored. A
				// move of 45 by 30 gives about 54 and counts as sideways.
				deltaY = t.position.y - initialTouch.position.y;
				//So we know the distance it is Math.sqrt is used for knowing the lenght of an object but betwen both x and y so we know our distance we make it diagonal
				distance = Mathf.Sqrt(deltaX * deltaX + deltaY * deltaY);
				//The swipe is sideways when it moved more horizontally than vertically
				swipedSideways = Mathf.Abs(deltaX) > Mathf.Abs(deltaY);
				//Once the swipe is long enough we move our object
				if (distance > maxTouchDistance)
				{
					goNextPos();
					// Blocks further lane changes until this touch ends, so a long drag moves only
					// one lane.
					hasSwiped = true;

				}
			}
			// when the touch ends we reset the swipe
			else if (t.phase == TouchPhase.Ended)
			{
				initialTouch = new Touch();
				hasSwiped = false;
			}
		}
	

	}
	//Here we have to declare if we went to the left and that our initial position is the same to the position we are going to
	void goNextPos(){
		// Vertical swipes are ignored. A swipe made while still moving to the last target is
		// dropped, not queued. A left swipe raises z.
		if(swipedSideways && deltaX < 0 && tr.position == pos)
		{
			//We move only one step based in our initial position 
			if (transform.position.z  <= MyInitialPos.z) {
				pos += new Vector3 (0, 0, maxPositionICanMove);
			}
		}
		//another condition to know we don't have to go waaay to the right but only move one step
		if(swipedSideways && deltaX > 0 && tr.position == pos)
		{

			
			if (transform.position.z >= MyInitialPos.z) {
				
				pos += new Vector3 (0, 0, -maxPositionICanMove);

			}
		}
	}
	//We read the input each frame, as each touch phase lasts one frame
	void Update()
	{
		onSwipeInput();
	}
	//We move towards our target position in FixedUpdate
	void FixedUpdate()
	{
		// Time.deltaTime inside FixedUpdate is the fixed step, so movespeed is in units per
		// second.
		transform.position = Vector3.MoveTowards (transform.position, pos, Time.deltaTime * movespeed);

	}

}
