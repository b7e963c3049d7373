/*
 * Spawns a background from the first three prefabs at the spawn point on start and then every 6.5
 * seconds, and asks TrashMan to despawn each one 13 seconds later.
 */
using UnityEngine;
using System.Collections;

public class bggen : MonoBehaviour {


	public GameObject[] bgPrefab;
	public GameObject spawnPoint;
	public int spawnCounter;

	// Use this for initialization
	void Start () {
		spawnCounter = 0;
		while (spawnCounter <= bgPrefab.Length) {
			
			spawnCounter++;
		}
		GameObject newObj = TrashMan.spawn(bgPrefab[Random.Range(0,3)], spawnPoint.transform.position, Quaternion.identity);
		TrashMan.despawnAfterDelay(newObj, 13f);
		StartCoroutine ("spawning");
	}
	// Update is called once per frame
	void Update () {
	}
	IEnumerator spawning()
	{
		// The interval is half the 13 second lifetime, so a new background appears when the
		// previous one is midway through its life.
		yield return new WaitForSeconds (6.5f );
		GameObject newObj = TrashMan.spawn(bgPrefab[Random.Range(0,3)], spawnPoint.transform.position, Quaternion.identity);
		TrashMan.despawnAfterDelay(newObj, 13f);
		StartCoroutine ("spawning");

	}
}
