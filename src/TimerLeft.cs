/*
 * Counts a static timer down from 60 once per second into a Text label, and loads demoMain once
 * the value passes below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerLeft : MonoBehaviour {
	Text text;
	
	public static int timing =  60;
	
	// Use this for initialization
	void Start () {
		timing =  60;
		text = GetComponent<Text> ();
		InvokeRepeating ("rest", 1, 1);
	}
	
	// Called once per second
	void rest() {
		text.text = "Time Left: " + timing-- + "s";


	}
	void Update () {

		
		if (timing < 0) {

			Application.LoadLevel ("demoMain");
		}
		
	}
	

}
