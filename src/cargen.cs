/*
 * Spawns a car from the first four prefabs at one of the first three spawn points on start and
 * then every 6.5 seconds, and asks TrashMan to despawn each car 13 seconds later.
 */
using UnityEngine;
using System.Collections;

public class cargen : MonoBehaviour {

	public GameObject[] carPrefab;
	public Transform[] spawnPoints;
	public int spawnCounter;

	// Use this for initialization
	void Start () {
		spawnCounter = 0;
		while (spawnCounter <= carPrefab.Length) {

			spawnCounter++;
		}
		// Integer Random.Range excludes its upper bound, so the prefab index is 0 to 3 and the
		// spawn index is 0 to 2.
		GameObject newObj = TrashMan.spawn(carPrefab[Random.Range(0,4)], spawnPoints[Random.Range(0,3)].position, Quaternion.identity);
		TrashMan.despawnAfterDelay(newObj, 13f);
		StartCoroutine ("spawning");
	}
	// Update is called once per frame
	void Update () {
	}
	IEnumerator spawning()
	{
		yield return new WaitForSeconds (6.5f );
		GameObject newObj = TrashMan.spawn(carPrefab[Random.Range(0,4)], spawnPoints[Random.Range(0,3)].position, Quaternion.identity);
		TrashMan.despawnAfterDelay(newObj, 13f);
		StartCoroutine ("spawning");

	}
}
