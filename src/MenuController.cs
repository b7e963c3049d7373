/*
 * Handles menu buttons: loads scenes by build index, quits, freezes time to show the game-over
 * object, and restores time on restart.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {
	private GameObject GMEOVER;

	// Use this for initialization
	void Start () {
		GMEOVER = GameObject.FindGameObjectWithTag("gameover");
	}
	
	void FixedUpdate () {

	}

	public void start(){

		Application.LoadLevel(1);

	}
	
	public void exit(){

		Application.Quit();

	}
	
	public void GOVER(){
		
		// Zero timeScale halts physics and FixedUpdate; it persists across scene loads, which is
		// why restart sets it back to 1.
		Time.timeScale = 0;
		GMEOVER.SetActive(true);
	}
	public void LoadMainMenu(){
		
		Application.LoadLevel(0);
		
	}
	public void restart(){
		
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
		
	}
}
