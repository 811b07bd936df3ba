/*
 * Turns this object each frame so that its forward axis faces target.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour {

	public Transform target;

	void Start () {
		
	}

	void Update () {
		transform.LookAt(target.transform);
	}
}
