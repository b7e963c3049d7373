using UnityEngine;

public class PCCOntroller : MonoBehaviour {

	//This variable is the position the player moves towards when changing lanes
	private Vector3 pos;
	//We record our initial position for going to the right swipe position and left later
	private Vector3 MyInitialPos;
	//Transform to compare it to the pos variable
	private Transform tr;

	public float Speed; 
	public float maxPositionICanMove;

	// Use this for initialization
	void Start () {
		//We assing our player position
		MyInitialPos = transform.position;
		pos = transform.position;
		tr = transform;
	}
	
	// Update is called once per frame
	void Update () {
		setPOs ();
		// MoveTowards never overshoots, so position ends exactly at pos, which the equality tests
		// in setPOs rely on.
		transform.position = Vector3.MoveTowards (transform.position, pos, Time.deltaTime * Speed);
	}
	/// <summary>
	/// A new target is set only after the last move has finished. Each key allows only one step
	/// from the start, which gives three lanes: -max, start and +max.
	/// </summary>
	public void setPOs()
	{
		//If the key A is pressed and we already reached our target position
		if(Input.GetKey(KeyCode.A) && tr.position == pos)
		{
			//We move only one step based in our initial position 
			if (transform.position.z  <= MyInitialPos.z) {
				pos += new Vector3 (0, 0, maxPositionICanMove);
			}
		}
		//another condition to know we don't have to go waaay to the right but only move one step
		if(Input.GetKey(KeyCode.D) && tr.position == pos)
		{

			
			if (transform.position.z >= MyInitialPos.z) {
				
				pos += new Vector3 (0, 0, -maxPositionICanMove);

			}
		}
	}

}
