using UnityEngine;

public class rotationexcavator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Resets time scale on entry in case an earlier scene left the game paused.
		Time.timeScale =1;
	}
	
	// Update is called once per frame
	void Update () {
		// Turns the display truck 18 degrees per second, one full turn every 20 seconds.
		this.transform.Rotate (0, 18 * Time.deltaTime, 0);
	}
}
