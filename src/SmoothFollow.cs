/*
 * Chase camera that damps its yaw and height toward a target Transform in LateUpdate, places
 * itself distance units behind the target on the x-z plane, and looks at it. Public methods swap
 * the target among targets, targetss and a truck-tagged object, and retune distance, height and
 * rotationDamping. While dashboard is unset, Update overrides the target every frame with
 * targets[carPlayScript.carReachCount]. LateUpdate runs after that override, so it always follows
 * the latest choice.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public Transform[] targets;
    public Transform[] targetss;
    public GameObject[] carBodyParts;
    public GameObject dashboard;
    public CarGamePlay carPlayScript;
    bool switchLight;
    public GameObject headLights;
    /// <summary>
    /// Flipped by SwitchCamera and reset to false in Start.
    /// </summary>
    public bool cameraSwitch;

    /// <summary>
    /// Added to the target's yaw, so it offsets the viewing angle around the target.
    /// </summary>
    public float X;
    public float Y;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    // Use this for initialization
    void Start()
    {
        cameraSwitch = false;
        switchLight = true;
    }

    // Update is called once per frame
    void Update()
    {
        // While dashboard is unset, any target set by the SetTar methods is replaced here each
        // frame. carReachCount must stay within the bounds of targets.
        if(!dashboard)
            target = targets[carPlayScript.carReachCount];
    }

    public void SetTar_dash1()
    {
        target = targets[0];
        dashboard.SetActive(true);
        Debug.Log("dashboard active");
        // A short distance and a low height put the camera just behind targets[0].
        distance = 0.5f;
        height = 0.21f;
    }

    public void SetTar_dash2()
    {
        target = targets[1];
        dashboard.SetActive(false);
        Debug.Log("dashboardunactive");
        distance = 14.0f;
        height = 6.0f;
    }

    public void LightSwitch()
    {
        // switchLight starts true in Start, so the first call turns the headlights off.
        switchLight =  !switchLight;
        if(switchLight)
        {
            headLights.SetActive(true);
        }
        else
        { 
           headLights.SetActive(false);
        }
    }

    public void SwitchCamera()
    {
        Debug.Log("Camera sWITCH");
        cameraSwitch = !cameraSwitch;
        if(cameraSwitch)
        {
            transform.position = targets[0].position;
        }
        else
        {
            target = targets[1];
        }
    }

    public void SetTar1()
    {
        
        target = targetss[0];
        transform.position = target.position;
        Debug.Log("Right");
        distance = 5.0f;
        height = 5.0f;
        rotationDamping = 3.0f;
    }

    public void SetTar2()
    {
        target = targetss[1];
        Debug.Log("Left");
        distance = 5.0f;
        height = 2.0f;
        rotationDamping = 3.0f;
    }

    public void SetTar3()
    {
        target = targetss[2];
        Debug.Log("Top left");
        distance = 5.0f;
        height = 2.0f;
        rotationDamping = 3.0f;
    }

    public void SetTar4()
    {
        target = targetss[3];
        Debug.Log("Back top");
        // With zero distance the camera sits right above the target's pivot at the given height
        // and looks down on it.
        distance = 0.0f;
        height = 5.0f;
        rotationDamping = 3.0f;
    }
    public void SetTar5()
    {
        target = targetss[4];
        Debug.Log("Front back");
        distance = 5.0f;
        height = 2.0f;
        rotationDamping = 3.0f;
    }

    public void SetTar6()
    {
        target = targetss[5];
        Debug.Log("Right front");
        distance = 5.0f;
        height = 2.0f;
        rotationDamping = 3.0f;
    }

    public void SetTar7()
    {
        target = targetss[6];
        Debug.Log("Right");
        distance = 14.0f;
        height = 6.0f;
        rotationDamping = 3.0f;
    }

    /// <summary>
    /// excavatormovement sends this up from the main camera when the dumper takes over.
    /// </summary>
    public void ChangeTarget()
    {
        // Needs an active object tagged truck when it is called.
        target = GameObject.FindWithTag("truck").transform;
    }

    void LateUpdate()
    {
        
        // Early out if we don't have a target
        if (!target)
            return;

        // Example: target yaw 90, X 0, camera yaw 0, rotationDamping 3 at 60 fps gives a LerpAngle
        // factor of 0.05, so the yaw moves to 4.5 this frame. LerpAngle takes the shorter way
        // around 360.
        float wantedRotationAngle = target.eulerAngles.y + X;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;

        // Steps back along the damped yaw by distance. With yaw 0 and distance 10, the camera
        // lands 10 units toward -z from the target.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
    }
}
