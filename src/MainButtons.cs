using UnityEngine;

/// <summary>
/// Holds no state. Btn_Play is public so a UI button can be bound to it, but its body is empty.
/// </summary>
public class MainButtons : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Btn_Play()
	{
		
	}
}
