/*
 * Sets the Rigidbody to a constant leftward velocity of speed, once at start.
 */
using UnityEngine;

public class movebg : MonoBehaviour {
	
	public float speed;  
	Rigidbody m_Rigidbody;

	void Start ()
	{
		m_Rigidbody = GetComponent<Rigidbody> ();
		m_Rigidbody.velocity = Vector3.left * speed;
	}

	void FixedUpdate ()
	{
	}
}
