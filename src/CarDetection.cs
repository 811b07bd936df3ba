/*
 * Handles a car reaching a parking trigger. It snaps the car onto the parking point chosen by the
 * shared CarGamePlay reach count, freezes it and awards cash. After a delay it advances that count
 * or marks the level finished.
 */
using UnityEngine;
using System.Collections;

public class CarDetection : MonoBehaviour {


	public CarGamePlay carPlayScript;
	public GameObject[] parkingPoints;

	private int reachCount;
	private AudioSource audioSource;	
	public AudioClip carParkedAudio;
	public GameObject popUp;
	
	void Start () {
		if (GetComponent<AudioSource>()) {
			audioSource= GetComponent<AudioSource>();
		}
	}

	
	// Update is called once per frame
	void Update () { 

	}
	void OnTriggerEnter(Collider colInfo)
	{
		if (colInfo.gameObject.tag == "car") {
			Debug.Log ("Parked");
			popUp.animation.Play("popUP");
			PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash")+50);
			// The point is chosen by the current reach count, so parkingPoints must follow the
			// same car order as CarGamePlay.
			colInfo.gameObject.transform.position=parkingPoints[carPlayScript.carReachCount].transform.position;
			colInfo.gameObject.transform.rotation=parkingPoints[carPlayScript.carReachCount].transform.rotation;
			colInfo.gameObject.GetComponent<Rigidbody>().isKinematic=true;
			colInfo.gameObject.GetComponent<CarController>().enabled = false;
			colInfo.gameObject.GetComponent<Rotation>().enabled = false;
			gameObject.GetComponent<MeshRenderer> ().enabled=false;
			StartCoroutine(IncrementDelay(2.0f));
			
		}
	}
	
	IEnumerator IncrementDelay(float time) {
		yield return new WaitForSeconds (time);
		// With 3 points, counts 0 and 1 advance, and at count 2 the level ends.
		if(carPlayScript.carReachCount<parkingPoints.Length-1)
		{
			carPlayScript.carReachCount++;
		}
		else
		{			
			GameObject.Find("MainCamera").GetComponent<GameSetup> ().isLevelFinish=true;
		}
		
	}
}
