/*
 * Excavator dig loop driven by a clickable joystick sprite. A click flips status, plays the dig
 * animation and starts SwitchVehicle, timed to the animation's length. While status is true,
 * Update swings the body with a growing yaw step until yamount passes 0.69, then shows sand in the
 * dumper and swings back. When the click count reaches this level's pick count, SwitchVehicle
 * hands control to the dumper by retargeting the camera and calling VehicleController.ChangeCar;
 * otherwise it shows the fill-again prompt.
 */
using UnityEngine;
using System.Collections;

public class excavatormovement : MonoBehaviour
{
    public GameObject dumperArrow;
    bool status;
    bool isjoystickup;
    float yamount;
    public Camera hcamera;
    public GameObject excavatorinsand;
    public GameObject sandindumper;
    public GameObject excavatorbody;
    public GameObject joystick;
    public GameObject sandpar;
    public Sprite joyForward;
    public Sprite joyReverse;

    public GameObject fillAgainTextMesh;
    private Vector3 fillAgainTextMeshPos;
    /// <summary>
    /// Indexed by Application.loadedLevel, so every scene that uses this script needs an entry.
    /// </summary>
    int[] picksPerLevel ={00,00,00,01,01,01,01,01,01,01,01,01,01,01,01,01,01,01};
    public int howManyTimesPick;
    int Counter;
    bool dumped;
    RaycastHit hit,hit2;
    Ray ray;

    bool isJoyStickPressed;
    
    void Start()
    {
        if (sandpar)
            sandpar.SetActive(false);

        howManyTimesPick = picksPerLevel[Application.loadedLevel];
        fillAgainTextMeshPos = fillAgainTextMesh.transform.localPosition;        
        yamount = 0f;
        isjoystickup = true;
        dumped = false;
       
    }
    
    void Update()
    {

            // Each frame adds 0.005 to yamount and rotates by it, so the swing speeds up. Starting
            // from 0, it takes about 139 frames to exceed 0.69.
            if (status == true && yamount <= 0.7f)
            {
                excavatorinsand.SetActive(true);
                yamount = yamount + 0.005f;
               
                if (yamount > 0.69)
                {
                    // The dumper's sand grows by 0.5 on y only from the second click onward.
                    // dumped blocks a second growth until SwitchVehicle clears it.
                    if (Counter > 1 && !dumped)
                    { 
                        sandindumper.transform.localScale=new Vector3(
                        sandindumper.transform.localScale.x,
                        sandindumper.transform.localScale.y+0.5f,
                        sandindumper.transform.localScale.z);
                    dumped = true;
                    }
                    Debug.Log(yamount);
                    status = false;
                excavatorinsand.SetActive(false);
                sandindumper.SetActive(true);
                
                }
                excavatorbody.transform.Rotate(0f, yamount, 0f);
            }

            // The return swing mirrors the forward one, rotating by -yamount and shrinking it
            // until it drops below zero. At start this runs once with yamount 0 and leaves it at
            // -0.005.
            if (status == false && yamount >=0)
            {
                excavatorbody.transform.Rotate(0f, -yamount, 0f);
                yamount = yamount - 0.005f;
            }

            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (hit.collider.gameObject == joystick)
                    {
                        // isJoyStickPressed blocks further clicks until SwitchVehicle clears it
                        // after the animation, so each animation counts as one pick.
                        if (!isJoyStickPressed)
                        {
                            fillAgainTextMesh.transform.localPosition = fillAgainTextMeshPos;

                            fillAgainTextMesh.SetActive(false);
                            Debug.Log("new " + hit.collider.gameObject.name);

                            status = !status;
                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyReverse;
                            isjoystickup = !isjoystickup;
                            isJoyStickPressed = true;
                            animation.Play("Take 001");
                            Counter++;
                            StartCoroutine("SwitchVehicle", animation["Take 001"].length); // use the length property and pass it as an argument
                        }
                    }
                }
            }
        
    }
    
    IEnumerator SwitchVehicle(float t)
    {
        yield return new WaitForSeconds(t);
        isJoyStickPressed = false;
        joystick.GetComponent<SpriteRenderer>().sprite = joyForward;
            // With a pick count of 1, the coroutine started by the first click switches to the
            // dumper.
            if (Counter == howManyTimesPick)
            {
                dumperArrow.SetActive(true);
                joystick.SetActive(false);
                // SendMessageUpwards reaches a ChangeTarget method on the camera or its parents,
                // such as SmoothFollow's, before ChangeCar releases the dumper.
                GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget");
                GameObject.FindWithTag("MainCamera").GetComponent<VehicleController>().ChangeCar();
                Debug.Log("Car Change");
                dumped = true;
            }
            else
            {
                // Otherwise the prompt reappears at the position saved in Start, and dumped is
                // cleared so the next swing can add sand again.
                fillAgainTextMesh.SetActive(true);
                dumped = false;
            }
    }
   
}
