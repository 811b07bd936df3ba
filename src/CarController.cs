using UnityEngine;

/// <summary>
/// The vehicle's drive, enabled only for the vehicle in play. Holding the on-screen "race" button
/// speeds it up along its facing to topSpeed, holding "brake" stops it and a click on "gear" toggles
/// reverse. A kinematic body is left still.
/// </summary>
public class CarController : MonoBehaviour {

	public float acceleration = 5f;
	public float topSpeed = 10f;
	public float speed;
	public bool reverse;

	private RaycastHit hit;

	void Update () {
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			if (Input.GetMouseButton(0) && hit.collider.name == "race" && speed < topSpeed) {
				speed += acceleration * Time.deltaTime;
			}
			if (Input.GetMouseButton(0) && hit.collider.name == "brake") {
				ApplyBreaks();
			}
			if (Input.GetMouseButtonDown(0) && hit.collider.name == "gear") {
				reverse = !reverse;
			}
		}
		if (!rigidbody.isKinematic) {
			transform.position += transform.forward * ((reverse ? -speed : speed) * Time.deltaTime);
		}
	}

	/// <summary>
	/// The start state: still, in forward gear.
	/// </summary>
	public void Default () {
		speed = 0;
		reverse = false;
	}

	public void ApplyBreaks () {
		speed = 0;
	}
}
