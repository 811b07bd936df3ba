using UnityEngine;

/// <summary>
/// Empty component; attaching it changes nothing.
/// </summary>
public class VehicleStabilization : MonoBehaviour {

	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
