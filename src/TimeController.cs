/*
 * Level countdown: Start takes the time budget for the current scene index from a table, and
 * Update counts it down while the game is not paused. Once the time goes below zero, Update raises
 * the times-up dialog and shows remaining over total time in a TextMesh. A click on the pause
 * button opens the pause dialog, sets the shared static isGamePaused and sets Time.timeScale to 0.
 * Start resets both statics for each new level.
 */
using UnityEngine;
using System.Collections;

public class TimeController : MonoBehaviour 
{
	public GameObject excavator1;
    public GameObject dumper;

	public TextMesh timeTM;

    public float timeToCompleteLevel;
    public static bool isTimeOver;

    public static bool isGamePaused;

    public GameObject buttonPaused;

    public Camera cam;

    private RaycastHit hit;

    private Ray ray;

	bool checkIt;

    /// <summary>
    /// Indexed by Application.loadedLevel, so it needs an entry for every scene index that uses
    /// this script.
    /// </summary>
    private int[] timeToCompleteLevels    ={00,00,00,80,160,140,120,100,100,090,90,90,070,160,150,140,130,120,150,150,250,250,250};

	// Use this for initialization
	void Start () 
	{
        timeToCompleteLevel = timeToCompleteLevels[Application.loadedLevel];
        checkIt = false;
        isTimeOver = false;

        isGamePaused=false;
	}

	
	// Update is called once per frame
	void Update () 
	{
        ray = cam.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject == buttonPaused)
                {
                    GetComponent<GameDialogs>().Dia_Paused(true);
                    isGamePaused = true;
                    Time.timeScale = 0;
                }
            }
        }

        // With timeScale at 0, deltaTime is also 0, so the pause flag and the frozen scale both
        // stop the count.
        if (timeToCompleteLevel >= 0 && !isGamePaused)
        {
            timeToCompleteLevel -= Time.deltaTime;
        }
        // isTimeOver latches, so the dialog opens only once even though the timer stays below
        // zero.
        if (timeToCompleteLevel < 0 && !isTimeOver)
        {
            GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
            isTimeOver = true;
        }

        // The cast truncates toward zero, so 12.7 shows as 12 and -0.3 shows as 0.
        timeTM.text = ((int)timeToCompleteLevel).ToString() + "/"+timeToCompleteLevels[Application.loadedLevel].ToString();
		
	}

    IEnumerator Delay(float t)
    {
        yield return new WaitForSeconds(t);
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
    }
}
