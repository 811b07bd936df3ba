/*
 * Parks a truck that enters this trigger. It snaps the object tagged truck and backTruck to their
 * points and freezes both. Two seconds later it marks the level finished on MainCamera's
 * GameSetup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TruckDetection : MonoBehaviour 
{

	public GameObject parkingPoint;
	public GameObject backParkingPoint;

	
	private AudioSource audioSource;
	public AudioClip truckParkedAudio;
	public GameObject backTruck;

	void Start () 
	{
		if(audio)
		{
			audioSource = audio;
		}

	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider colInfo)
	{
		if(colInfo.gameObject.tag=="truck")
		{
			StartCoroutine( FinishDelay(2) );
			colInfo.gameObject.transform.position = parkingPoint.transform.position;
			colInfo.gameObject.transform.rotation = parkingPoint.transform.rotation;
			backTruck.transform.rotation = backParkingPoint.transform.rotation ;
			backTruck.transform.position = backParkingPoint.transform.position;
			// Kinematic bodies ignore physics forces, so the snapped poses hold.
			colInfo.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			backTruck.GetComponent<Rigidbody>().isKinematic = true ;
		}
	}

	IEnumerator FinishDelay(float time){
		yield return new WaitForSeconds(time);
		// GameSetup's next Update, if pauseActive is false, then opens the success dialogue.
		GameObject.Find("MainCamera").GetComponent<GameSetup>().isLevelFinish = true;
	}

}
