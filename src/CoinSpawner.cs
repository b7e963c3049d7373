/*
 * Spawns a coin at one of the first three spawn points on start and then every two seconds, and
 * asks TrashMan to despawn each coin 13 seconds later.
 */
using UnityEngine;
using System.Collections;

public class CoinSpawner : MonoBehaviour {

	public GameObject coinprefab;
	public Transform[] spawnPoints;
	// Use this for initialization
	void Start () {
		GameObject newObj = TrashMan.spawn(coinprefab, spawnPoints[Random.Range(0,3)].position, Quaternion.identity);
		TrashMan.despawnAfterDelay(newObj, 13f);
		StartCoroutine ("spawning");
	}
	// Update is called once per frame
	void Update () {
	}
	IEnumerator spawning()
	{
		yield return new WaitForSeconds (2f );
		// Integer Random.Range excludes its upper bound, so the index is 0 to 2.
		GameObject newObj = TrashMan.spawn(coinprefab, spawnPoints[Random.Range(0,3)].position, Quaternion.identity);
		TrashMan.despawnAfterDelay(newObj, 13f);
		StartCoroutine ("spawning");

	}
}
