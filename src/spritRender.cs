/*
 * Starts a coroutine that, after a zero-second wait, hides the controls and shows the missions
 * object. It then sets TimeController's paused flag and enables Missions on the controls camera.
 */
using UnityEngine;
using System.Collections;


public class spritRender : MonoBehaviour {

	public GameObject missions,controls;

	void Start () {
		StartCoroutine("sprite_display");
		print("In the start function");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator sprite_display() 
	{
		yield return new WaitForSeconds(0);
		controls.SetActive(false);
		missions.SetActive (true);
		Debug.Log ("This is mission sprite");
		TimeController.isGamePaused = true;
		GameObject.FindWithTag("controllsCamera").GetComponent<Missions>().enabled = true;
	}	
}
