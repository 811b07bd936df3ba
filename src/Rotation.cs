using UnityEngine;

/// <summary>
/// The vehicle's steering, enabled with it: turns the vehicle about y by the device's tilt.
/// </summary>
public class Rotation : MonoBehaviour {

	public float turnSpeed = 60f;

	void Update () {
		transform.Rotate(0, Input.acceleration.x * turnSpeed * Time.deltaTime, 0);
	}
}
