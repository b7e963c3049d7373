using UnityEngine;
using System.Collections;

public class slot1 : MonoBehaviour {


	void Start () {
		StartCoroutine ("destroy");
	}
	// Update is called once per frame
	void Update () {


	}
	/// <summary>
	/// Destroys this object ten scaled seconds after Start.
	/// </summary>
	IEnumerator destroy()
	{
		yield return new WaitForSeconds (10f );
		Destroy (gameObject);
	}
}
