/*
 * Vehicle switching on the main camera. Start makes the dumper kinematic and deactivates every exc
 * entry except the one at the stored choice index. ChangeCar later releases the dumper and enables
 * its driving and rotation components.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour
{
    public GameObject excavator1, excavator2, dumper;
    public GameObject[] exc;
    void Start()
    {
        dumper.rigidbody.isKinematic = true;
        ActiveExc();
        GetComponent<AudioListener>().enabled = true;
    }

    public void ActiveExc()
    {

        for (int i = 0; i < exc.Length; i++)
        {
            // PlayerPrefs returns 0 when choice is unset, so by default exc[0] stays active.
            if (i != PlayerPrefs.GetInt("choice"))
                exc[i].SetActive(false);
        }
    }

	// Update is called once per frame
	void Update () 
	{
	}

	public void ChangeCar()
	{
		dumper.rigidbody.isKinematic = false;
		dumper.GetComponent<CarController>().enabled = true;
		dumper.GetComponent<CarController>().Default();
		dumper.GetComponent<Rotation>().enabled = true;
	}

	public void ApplyBreaks(bool a)
	{
		excavator1.SendMessage("ApplyBreaks");
		dumper.SendMessage("ApplyBreaks");
	}
}
