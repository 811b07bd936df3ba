/*
 * Runs the main menu. Awake requests the ad units, and Start configures the ad SDK if needed, then
 * shows a banner and an interstitial. Update handles the back key and clicks on named or
 * referenced colliders. Escape or exit swaps the menu buttons for an exit dialog. Exitadd records
 * that the dialog is open, so Escape does nothing more until no is clicked. Network results
 * delivered to the overrides feed the SDK's initialisation.
 */
using UnityEngine;
using System.Collections;
using SelteMex;
public class mainmenu : GSSNetworkHandlerDelegate
{

	private Ray ray;
	private RaycastHit hit;
	private AudioSource audioSource;	
	public GameObject dialogexit;
	public GameObject fb, exit, play,moreapps,yes,no, miniadicon;
	private AudioClip buttonSound;

	public  TextMesh mintext;

	private bool Exitadd;
	// Use this for initialization

	void Awake(){
		// Ad units are requested in Awake, which runs before Start shows the selection
		// interstitial.
		MoPubAds.initBanner(MoPubAds._bannerAdUnitId,MoPubAdPosition.TopLeft);
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.loadAd(MoPubAds._interstitialOnExit);
		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
		MoPubAds.initializeRewardVideo(MoPubAds._interstitialOnVideo);
		MoPubAds.requestRewardVideo(MoPubAds._interstitialOnVideo);
	}

	void Start () {
		Exitadd = false;
		// The config call runs only while the SDK reports it is not initialised, so returning to
		// this scene does not configure it again. Its handler reports back through the two
		// overrides below.
		if (!TenlogixAds.tenlogixAdsSdk_initialized) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			TenlogixAds.setConfig (false, "com.solsario.car.transporter.truck.sim2016", "Car Transporter Truck Sim 2016", "1", new NetworkHandler (this), TenlogixAds.ScreenOrientation_Landscape);
		}
		MoPubAds.showBanner ();
		MoPubAds.showAd (MoPubAds._interstitialOnSelectionId);
		buttonSound= (AudioClip)Resources.Load("button");

	}
	
	// Update is called once per frame
	void Update () {
			mintext.text="AD"+TenlogixAds.getaddsurlpackage();
		if (Input.GetKeyDown (KeyCode.Escape)&&Exitadd==false) {
			dialogexit.SetActive (true);
			fb.SetActive(false);
			exit.SetActive(false);
			play.SetActive(false);
			moreapps.SetActive(false);
			miniadicon.SetActive(false);
			MoPubAds.showAd(MoPubAds._interstitialOnExit);
			Exitadd=true;		

		}

		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if(Physics.Raycast(ray, out hit)) {
			if(Input.GetMouseButtonDown(0))
			{

				Debug.Log(hit.collider.name);
				if(hit.collider.name == "play")
				{
						audio.PlayOneShot(buttonSound);
					// A clicked button turns gray, and changecolor sets it back to white after 0.2
					// seconds.
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color=Color.gray;
					StartCoroutine(changecolor(hit.collider.gameObject));
					Application.LoadLevel(1);
				}
				// Matches either by collider name or by the referenced moreapps object.
				if(hit.collider.name == "moreapps"||hit.collider.gameObject==moreapps)
				{
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color=Color.gray;
					StartCoroutine(changecolor(hit.collider.gameObject));
					Application.OpenURL("https://play.google.com/store/apps/developer?id=TheSolsario!");
					audio.PlayOneShot(buttonSound);

				}
				if (hit.collider.name== "feedback") {
					audio.PlayOneShot(buttonSound);
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.solsario.car.transporter.truck.sim2016&hl=en");
				}

				if(hit.collider.name == "exit")
				{
						audio.PlayOneShot(buttonSound);
					MoPubAds.showAd(MoPubAds._interstitialOnExit);
						Exitadd=true;

						hit.collider.gameObject.GetComponent<SpriteRenderer>().color=Color.gray;
						StartCoroutine(changecolor(hit.collider.gameObject));
						dialogexit.SetActive(true);
						fb.SetActive(false);
						exit.SetActive(false);
						play.SetActive(false);
						moreapps.SetActive(false);
						miniadicon.SetActive(false);
				}
				if(hit.collider.gameObject==yes)
				{
					audio.PlayOneShot(buttonSound);
					Application.Quit ();
				}
				// No closes the dialog, restores each hidden menu object and clears Exitadd so
				// Escape can open it again.
				if(hit.collider.gameObject==no)
				{
					audio.PlayOneShot(buttonSound);
					Exitadd=false;
					Debug.Log("quit");
					dialogexit.SetActive(false);
					fb.SetActive(true);
					exit.SetActive(true);
					play.SetActive(true);
					moreapps.SetActive(true);
					miniadicon.SetActive(true);
					
				}

				if(hit.collider.gameObject==miniadicon)
				{
					Application.OpenURL(""+MiniADdIcon_script.miniicon_url);
				}
			}
		}
	}
	
	IEnumerator changecolor(GameObject gob)
	{
		yield return new WaitForSeconds ( 0.2f);
		gob.GetComponent<SpriteRenderer>().color=Color.white;
	}

	/// <summary>
	/// On failure the SDK is initialised with null instead of server data.
	/// </summary>
	public override void NetworkCallFailure (string errorMsg){
		TenlogixAds.init (null);
	}

	public override void NetworkCallSuccess (string data){
		TenlogixAds.init (data);
	}
}
