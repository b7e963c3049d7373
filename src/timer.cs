/*
 * Adds one to Time.timeScale every 20 seconds and logs the new scale, because the coroutine
 * restarts itself each time.
 */
using UnityEngine;
using System.Collections;

public class timer : MonoBehaviour {


	void Start () {
		StartCoroutine ("increasespeed");
	}
	// Update is called once per frame
	void Update () {


	}
	IEnumerator increasespeed()
	{
		yield return new WaitForSeconds (20f );
		Time.timeScale++;

		Debug.Log (Time.timeScale);
		StartCoroutine ("increasespeed");
	}
}
