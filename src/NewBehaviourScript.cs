/*
 * Handles the player's collisions. A coin flies to the score text and raises the score, while a
 * car or obstacle triggers the crash animation and then, after a delay, freezes time and shows the
 * game-over object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class NewBehaviourScript : MonoBehaviour {
	public Text score;
	int coinCount;
	public Vector3 pos;
	public float Speed;
	public AudioSource coinsound;
	public AudioClip coin;
	public Animator anim;


	[SerializeField] Transform m_ScoreText;
	public GameObject GMEOVER;


	void Start () {
		coinCount = 0;
		Time.timeScale = 1;
	}
	void Update (){
		if (GMEOVER.activeSelf) 
		{

		}

	}

	void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts)
		{
		}
		if (collision.relativeVelocity.magnitude > 2)
		{
		}
		if(collision.collider.tag =="coin")
		{
			StartCoroutine(CoinToScore (collision.collider.transform ));

		}
		if(collision.collider.tag =="car")
		{
			anim.SetTrigger ("acci");
			Debug.Log ("accident");
			StartCoroutine("gameover");
		}
		if(collision.collider.tag =="obstacle")
		{
			anim.SetTrigger ("acci");
			Debug.Log ("accident");
			StartCoroutine("gameover");

		}
	}
	IEnumerator CoinToScore(Transform i_Coin)
	{
		coinsound.PlayOneShot (coin);

		// Disabling the collider stops the flying coin from hitting the player again on its way.
		i_Coin.GetComponent<Collider> ().enabled = false;
		var coinDir = (m_ScoreText.position - i_Coin.position).normalized;
		// The direction is fixed at the start, and the coin moves 20 units per second until it is
		// within 1 unit of the text.
		while (Vector3.Distance (i_Coin.position, m_ScoreText.position) > 1f) 
		{
		i_Coin.Translate (coinDir * Time.deltaTime * 20);
			yield return null;
		}
		// The check runs before the increment, so time speeds up on the 1st, 14th, 27th coin.
		if(coinCount%13 == 0)
		{
			Time.timeScale += 0.4f;
		}

		score.text = string.Format ("Score: {0}", ++coinCount);
		// Re-enabled so the coin can collide again when it is activated later.
		i_Coin.GetComponent<Collider> ().enabled = true;
		i_Coin.gameObject.SetActive (false);
	}
	IEnumerator gameover()
	{
		yield return new WaitForSeconds (3f);
		Time.timeScale = 0;
		GMEOVER.SetActive (true);


	}
}
