/*
 * Drives one car at a time. carReachCount selects which car takes input and which destination and
 * arrow are shown, and another script advances that count. Start records each car's starting pose
 * so CarReset can return the active car there.
 */
using UnityEngine;

public class CarGamePlay : MonoBehaviour 
{
	public GameObject[] car;
	public GameObject[] destination;
	public GameObject[] arrow;
	
	public int carReachCount;
	public GameObject carResetPoint;
	
	private Vector3[] carResetPositions;
	private Vector3[] carResetRotation;
	
	// Use this for initialization
	void Start () 
	{


		carResetPositions = new Vector3[car.Length];
		carResetRotation = new Vector3[car.Length];
		
		for (int i=0; i<car.Length; i++) {
			
			carResetPositions[i]= car[i].transform.position;
			carResetRotation[i]= car[i].transform.eulerAngles;
		
		}
		carReachCount = 0;
		
	}
	
	// Update is called once per frame

	void Update () 
	{
		for (int i=0; i<car.Length; i++) {
						// Only the active car is controllable, and only while the game is not
						// paused. Every other car has its controls switched off each frame.
						if (i == carReachCount && GameSetup.pauseActive == false) {
								car [i].GetComponent<CarController> ().enabled = true;
								car [i].GetComponent<Rotation> ().enabled = true;
								car [i].GetComponent<Rigidbody> ().constraints= RigidbodyConstraints.None;
						} else {
								car [i].GetComponent<CarController> ().enabled = false;
								car [i].GetComponent<Rotation> ().enabled = false;
						}
				}
		for (int i=0; i<destination.Length; i++) {
						// This loop never deactivates a destination, and it hides the arrows of
						// every index but the current one.
						if (i == carReachCount) {
								destination [i].SetActive (true);
								arrow [i].SetActive (true);
						} else {

								arrow [i].SetActive (false);
						}
				}
		}
	
	public void CarReset()
	{
		car[carReachCount].transform.position = carResetPositions[carReachCount];
		car[carReachCount].transform.eulerAngles = carResetRotation[carReachCount];
	}
}
