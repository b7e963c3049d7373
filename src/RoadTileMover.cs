using UnityEngine;

public class RoadTileMover : MonoBehaviour {

	//Our Rendered
	Renderer m_Renderer;

	//The variables for the speed of tile and the offset
	[SerializeField] float m_Speed;
	float m_Offset = 0.1f;

	// Use this for initialization
	void Start () {
		//We get our renderer for the object
		m_Renderer = GetComponent<Renderer> ();
	}
	/// <summary>
	/// The fixed step follows timeScale, so the road scrolls faster as the game speeds up. With
	/// m_Speed 1 the offset moves 0.001 per step.
	/// </summary>
	void FixedUpdate () 
	{
		// plus its own speed
		m_Offset += m_Speed;

		// We replace m_Offset to the offset in this case x since is like 0.1,0.3 etc we divide it so we have a fixed unit every time 
		m_Renderer.material.SetTextureOffset ("_MainTex", new Vector2 (-m_Offset / 1000.0f, 0.0f));
	}
}
