using UnityEngine;
using System.Collections;

public class obsgen : MonoBehaviour {

	public GameObject[] obsPrefab;
	public Transform[] spawnPoints;
	public int spawnCounter;

	// Use this for initialization
	void Start () {
		spawnCounter = 0;
		while (spawnCounter <= obsPrefab.Length) {

			spawnCounter++;
		}
		// The opening spawn draws from three prefabs and points.
		GameObject newObj = TrashMan.spawn(obsPrefab[Random.Range(0,3)], spawnPoints[Random.Range(0,3)].position, Quaternion.identity);
		TrashMan.despawnAfterDelay(newObj, 13f);
		StartCoroutine ("spawning");
	}
	// Update is called once per frame
	void Update () {
	}
	IEnumerator spawning()
	{
		yield return new WaitForSeconds (6.5f );
		// The 6.5s interval and 13s lifetime keep about two alive.
		GameObject newObj = TrashMan.spawn(obsPrefab[Random.Range(0,3)], spawnPoints[Random.Range(0,3)].position, Quaternion.identity);
		TrashMan.despawnAfterDelay(newObj, 13f);
		StartCoroutine ("spawning");

	}
}
