/*
 * Runs one level: a countdown, the HUD, pausing and the end dialogues. Start leaves the level
 * paused behind a mission dialogue until btn_Play clears pauseActive and restarts the timer. From
 * then on, Update shows or hides the controls each frame from pauseActive. It ends the level on
 * timeout, crash, gameOver or isLevelFinish by setting Time.timeScale to 0 and pauseActive to
 * true. The other public methods pause, resume, cycle camera views or load scenes by build index.
 */
using UnityEngine;
using System.Collections;

public class GameSetup : MonoBehaviour {
	
	public GameObject timeBar;
	public GameObject successDialogue;
	public GameObject timeUpDialogue;
	public GameObject missionStatementDialogue;
	
	public GameObject pauseButton;
	public GameObject pauseDialogue;
	public GameObject levelDialogue;
	public GameObject crashDialogue;
	public GameObject gameOverDialogue;
	
	
	public GameObject lightButton;
	public GameObject brake;
	public GameObject gear;
	public GameObject race;
	public GameObject arrow;
	public GameObject carRestartBtn;
	public GameObject cameraSwitchBtn;
	public GameObject position_camera;
	public GameObject miniMap;
	public GameObject truckIcon;
	public GameObject parkingIcon;



	public TextMesh timeText;
	public TextMesh cashText;
	public TextMesh gameOvercashText;
	public TextMesh timeUpcashText;
	public TextMesh successcashText;
	public TextMesh levelText;


	
	
	/// <summary>
	/// Countdown length in seconds, also printed as the right-hand number of the timer text.
	/// </summary>
	public float maxTime;
	

	/// <summary>
	/// Holds seconds left: Start and btn_Play set it to maxTime, and Update subtracts each frame's
	/// delta.
	/// </summary>
	public float timePassed;




	
	/// <summary>
	/// Set when the fail branch fires, so an expired timer alone does not enter it again.
	/// </summary>
	private bool timeUp;


	public GameObject[] cars;
	public GameObject transport;
	public bool isLevelFinish;
	public bool isCrashed;
	public bool gameOver;

	/// <summary>
	/// Static, so the value survives a scene load; Start sets it to true again.
	/// </summary>
	public static bool pauseActive ;



	//Music
	private AudioSource audioSource;
	public AudioClip levelComplete;
	public AudioClip levelFail;
	public AudioClip buttonSound;

	
	public  CarGamePlay carPlayScript;
	public SmoothFollow sm ;

	/// <summary>
	/// Step in the seven-view cycle of Change_Camera_Angles; count_dash plays the same role for the
	/// two dash views.
	/// </summary>
	private int count;
	private int count_dash;
	
	
	
	Collision col;

	public GameObject CameraExcavtorControls;
	public Texture[] truckTextures;
	public Material truckMaterial;

	void Start()
	{
		MoPubAds.hideBanner();
		
		// Pause and end screens leave timeScale at 0, and a scene load keeps it, so without this a
		// level could start frozen.
		Time.timeScale = 1;
		
		timePassed = maxTime;
		// The level starts paused, so Update hides the driving controls until btn_Play.
		pauseActive = true;
		timeUp = false ;
		isCrashed = false;
		gameOver = false;
		// WaitForSeconds(0) still yields, so the mission dialogue and Missions switch on after
		// Start, not inside it.
		StartCoroutine("sprite_display");
		
		pauseButton.SetActive(false);
		timeBar.SetActive(false);


		if(audio){
			audioSource = audio;
		}
		levelComplete = Resources.Load<AudioClip>("complete");
		levelFail = Resources.Load<AudioClip>("fail");
		buttonSound = Resources.Load<AudioClip>("button");



		// truckColor counts from 1: a value of 3 picks truckTextures[2], and a value outside
		// 1..Length leaves the texture as it was.
		for(int i=0 ;i<truckTextures.Length ;i++)
		{
			if(excavatorselectionscript.truckColor - 1 == i)
			{
				truckMaterial.mainTexture = truckTextures[i];
			}
		}
	}


	void Update () 
	{
		
		// With an empty cars array, transport keeps its earlier value.
		if (cars.Length > 0) 
		{
				transport = cars [carPlayScript.carReachCount]; 
		}
		
		// The timer also runs under the mission dialogue, since timeScale is 1 then; btn_Play
		// resets it. While paused, deltaTime is 0, so it holds.
		timePassed -= Time.deltaTime ;
		// Rounded and zero padded, e.g. 47.6 left of 120 shows 048/120.
		timeText.text = Mathf.Round(timePassed).ToString("000") + "/" + maxTime.ToString("000") ;
		cashText.text = "$ " + PlayerPrefs.GetInt ("Cash");
		gameOvercashText.text = "$ " + PlayerPrefs.GetInt ("Cash");
		timeUpcashText.text = "$ " + PlayerPrefs.GetInt ("Cash");
		successcashText.text = "$ " + PlayerPrefs.GetInt ("Cash" );
		// Build index minus two, so scene 3 shows LEVEL 1.
		levelText.text = "LEVEL "+(Application.loadedLevel -2); 
		
		// Applied every frame, so the HUD follows pauseActive; the null-checked objects are
		// optional, and the others must be assigned.
		if(pauseActive){
			transport.GetComponent<Rotation>().enabled = false;
			if(carRestartBtn){
				carRestartBtn.SetActive(false);
			}
			if(cameraSwitchBtn){
				cameraSwitchBtn.SetActive(false);
			}
			if(position_camera){
				position_camera.SetActive(false);
			}

			if(miniMap)
			{
				miniMap.SetActive(false);
				truckIcon.SetActive(false);
				parkingIcon.SetActive(false);
			}

			if(lightButton){
				lightButton.SetActive(false);
			}
			
			levelDialogue.SetActive(false);
			race.SetActive(false);
			gear.SetActive(false);
			brake.SetActive(false);
			timeBar.SetActive(false);
			pauseButton.SetActive(false);
		}
		else{
			transport.GetComponent<Rotation>().enabled = true;
			
			if(carRestartBtn){
				carRestartBtn.SetActive(true);
			}
			if(cameraSwitchBtn){
				cameraSwitchBtn.SetActive(true);
			}
			if(position_camera){
				position_camera.SetActive(true);
			}
			if(miniMap)
			{
				miniMap.SetActive(true);
				truckIcon.SetActive(true);
				parkingIcon.SetActive(true);
			}
			if(lightButton){
				lightButton.SetActive(true);
			}
			
			race.SetActive(true);
			gear.SetActive(true);
			brake.SetActive(true);
			timeBar.SetActive(true);
			pauseButton.SetActive(true);
		}
		if(Input.GetKeyDown(KeyCode.Escape) && ! pauseActive ){
			btn_Pause ();
		}
		
		// Crash is checked first, then gameOver, then timeout, so one dialogue opens; setting
		// pauseActive keeps this block from running again.
		if((timePassed <= 0 && !timeUp) || isCrashed || gameOver)
		{
			
			if(!pauseActive){
				
				timeUp = true ;
				Time.timeScale = 0;
				timeBar.SetActive(false);
				pauseButton.SetActive(false);
				if(isCrashed)
				{
					MoPubAds.showBanner();
					crashDialogue.SetActive(true);
				}
				else if(gameOver)
				{
					MoPubAds.showBanner();
					gameOverDialogue.SetActive(true);
					
				
				} 
				else if(timePassed <= 0)
				{
					MoPubAds.showBanner();
					timeUpDialogue.SetActive(true);
				}
				
				pauseActive = true;
				audio.PlayOneShot(levelFail);
				MoPubAds.showBanner();
				MoPubAds.showRewardVideo(MoPubAds._interstitialOnVideo);
				MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
				Debug.Log("TimeUp");
				
			}
		}
		
		if(isLevelFinish && !pauseActive){
			Time.timeScale = 0;
			pauseActive = true;
			MoPubAds.showBanner();
			successDialogue.SetActive(true);
			audio.PlayOneShot(levelComplete);
			MoPubAds.showRewardVideo(MoPubAds._interstitialOnVideo);
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
			// Raises the unlocked-level record, e.g. finishing scene 4 with LevelOpen at 2 stores
			// 3.
			if(PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel){
				PlayerPrefs.SetInt("LevelOpen",Application.loadedLevel-1);
			}
		}
	}


	/// <summary>
	/// Each call moves one view on, through SetTar1 to SetTar7, then count wraps to 0.
	/// </summary>
	public void Change_Camera_Angles()
	{

		if(count==0)
		{
			sm.SetTar1();
			count++;
			Debug.Log("90 degree in right direction");
		}
		else if(count==1)
		{
			sm.SetTar2();
			count++;
			Debug.Log("90 degree in up direction");
		}
		else if(count==2)
		{
			sm.SetTar3();
			count++;
			Debug.Log("90 degree in left direction");
		}
		else if(count==3)
		{
			sm.SetTar4();
			count++;
			Debug.Log("90 degree in back direction");
		}
		else if(count==4)
		{
			sm.SetTar5();
			count++;
			Debug.Log("90 degree in forward direction");
		}
		else if(count==5)
		{
			sm.SetTar6();
			count++;
			Debug.Log("90 degree in down direction");
		}
		else if(count==6)
		{
			sm.SetTar7();
			count=0;
		}
		
	}


	public void change_dash_cam_angle()
	{
		if(count_dash == 0)
		{
			sm.SetTar_dash1();
			count_dash++;
			Debug.Log("90 degree in right direction");
		}
		else if(count_dash == 1)
		{
			sm.SetTar_dash2();
			count_dash=0;
			Debug.Log("90 degree in up direction");
		}

	}

	
	/// <summary>
	/// With timeScale at 0, Update subtracts a zero deltaTime, so the countdown stops.
	/// </summary>
	public void btn_Pause(){
		
		
		MoPubAds.showBanner();
		audio.PlayOneShot(buttonSound);
		Time.timeScale = 0;
		pauseActive = true;
		pauseDialogue.SetActive(true);
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		
		
		
	}
	
	public void btn_Resume(){
		
		MoPubAds.hideBanner();
		Time.timeScale = 1;
		pauseActive = false;
		audio.PlayOneShot(buttonSound);
		pauseDialogue.SetActive(false);
	}
	
	public void Dias_GameOver()
	{
		
		
		MoPubAds.showBanner();
		gameOverDialogue.SetActive(true);
	}
	
	
	
	/// <summary>
	/// Clears pauseActive so Update shows the controls, restarts the timer and shows levelDialogue
	/// for one second.
	/// </summary>
	public void btn_Play(){
		
		Debug.Log("Play");
		MoPubAds.hideBanner();
		audio.PlayOneShot(buttonSound);
		levelDialogue.SetActive(true);
		
		StartCoroutine( LevelDelay(1) );
		pauseActive = false;
		timePassed = maxTime;
		CameraExcavtorControls.GetComponent<Missions>().isMissionTyping = true;
		missionStatementDialogue.SetActive(false);
	}
	
	
	
	public void btn_main(){
		audio.PlayOneShot(buttonSound);
		Application.LoadLevel(0);
	}
	
	public void btn_next(){

		MoPubAds.hideBanner();
		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);


		audio.PlayOneShot(buttonSound);
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public void btn_next_last(){
		audio.PlayOneShot(buttonSound);
		Application.LoadLevel(3);
	}
	
	public void btn_restart(){
		

		MoPubAds.hideBanner();
		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);


		audio.PlayOneShot(buttonSound);
		
		// Reloading runs Start again, which resets the timer, the flags and timeScale.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so pausing during the delay keeps levelDialogue up until
	/// resume.
	/// </summary>
	IEnumerator LevelDelay(float time){
		yield return new WaitForSeconds(time );
		levelDialogue.SetActive(false);
	}
	
	IEnumerator sprite_display(){
		yield return new WaitForSeconds(0);
		missionStatementDialogue.SetActive(true);
		CameraExcavtorControls.GetComponent<Missions>().enabled = true;
	}
	
	
	
	
}
