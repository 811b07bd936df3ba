/*
 * Opens a truck's loading ramp when a car enters the trigger or OpenRamp is called. The car is
 * frozen and the ramp animation plays; when it ends, the long ramp replaces it and the car is
 * released. Update shows the driving controls, sets the camera distance and enables CarGamePlay.
 * It also reveals the upper ramp once the reach count equals openUpperRampCount.
 */
using UnityEngine;
using System.Collections;

public class rampOpenScript : MonoBehaviour {
	public GameObject ramp;
	public GameObject longRamp;
	public GameObject rampHandle;
	public GameObject truckUpperRamp;
	private GameObject car;
	public GameObject firstCar;
	public bool rampOpened;
	public GameObject race,brake,gear;
	public int openUpperRampCount;
	// Use this for initialization
	void Start () {
		// Set true here, so Update's not-opened branch runs only if another script clears this
		// public flag.
		rampOpened = true;
		if (firstCar) {
			car = firstCar;
		}
	}
	
	// Update is called once per frame
	void Update () {

				if (race && brake && gear) {
						// This branch needs car to be set, either from firstCar or from a trigger.
						if (!rampOpened) {
								race.SetActive (false);
								brake.SetActive (false);
								gear.SetActive (false);
								car.GetComponent<Rotation> ().enabled = false;
						} else if (rampOpened && !GameSetup.pauseActive) {
								race.SetActive (true);
								brake.SetActive (true);
								gear.SetActive (true);
								rampHandle.SetActive (false);
			
								GameObject.Find ("MainCamera").GetComponent<SmoothFollow> ().distance = 5.25f;
								GameObject.Find ("MainCamera").GetComponent<CarGamePlay> ().enabled = true;
								ramp.SetActive (false);
								longRamp.SetActive (true);
						}
				}
								if (truckUpperRamp) {
				
										if (GameObject.Find ("MainCamera").GetComponent<CarGamePlay> ().carReachCount == openUpperRampCount) {
												truckUpperRamp.SetActive (true);
										}
								}


		}

	void OnTriggerExit(Collider colInfo)
	{
		if (colInfo.gameObject.tag == "car") {
			rampHandle.SetActive(false);		
		}
	}

	void OnTriggerEnter(Collider colInfo)
	{
		// A car reaching the trigger becomes the car that is frozen while the ramp opens and
		// re-enabled after the animation.
		if (colInfo.gameObject.tag == "car") {
			car=colInfo.gameObject;
			OpenRamp();
		}
	}

	public void OpenRamp() {
		rampHandle.SetActive(false);
		ramp.animation.Play ("open_ramp");
		if(car){
			GetComponent<BoxCollider>().enabled = false;
			car.GetComponent<CarController>().enabled = false;
			car.GetComponent<Rotation>().enabled = false;
			car.GetComponent<Rigidbody>().isKinematic=true;
		}
		// The wait equals the clip length, so the car is released when the opening animation
		// finishes.
		StartCoroutine(OpenDelay(ramp.animation["open_ramp"].length ));

		
	}
	
	IEnumerator OpenDelay(float time) {
		yield return new WaitForSeconds(time);
		ramp.SetActive (false);
		longRamp.SetActive (true);
		car.GetComponent<CarController>().enabled = true;
		car.GetComponent<Rotation>().enabled = true;
		car.GetComponent<Rigidbody>().isKinematic=false;
		rampOpened = true;
	}
	
}
