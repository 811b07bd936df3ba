/*
 * Level-select screen: it reads the highest unlocked level from PlayerPrefs, keeps it in a bounded
 * range, and makes that many level buttons clickable each frame. A left-click raycast then loads a
 * scene, steps back a scene, or opens an ad link. Awake must run before Update because it sets
 * levelOpen, which is the loop bound over levels, so levels needs at least that many entries.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
	public bool check = false;
	public GameObject backBtn;
	public GameObject loading;
	public GameObject add1;

	RaycastHit hit;

	public GameObject[] levels;

	AudioSource audioSource;
	[Range(0,10)]
	public int levelOpen;
	public AudioClip buttonSound;


	void Awake()
	{
		Debug.Log(PlayerPrefs.GetInt("LevelOpen"));
		// A missing key reads as 0, so on first run one level is unlocked.
		if(PlayerPrefs.GetInt("LevelOpen") == 0)
		{
			PlayerPrefs.SetInt ("LevelOpen", 1);
		}

		// Stored values of 16 or more are written back as 15, so at most 15 buttons are enabled.
		if(PlayerPrefs.GetInt("LevelOpen") >= 16)
		{
			PlayerPrefs.SetInt ("LevelOpen", 15);
		}

		levelOpen = PlayerPrefs.GetInt("LevelOpen");
	}

	// Use this for initialization
	void Start () 
	{
		// Shows an interstitial ad each time this screen starts.
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

		if(audio)
		{
			audioSource = audio;
		}
		buttonSound = Resources.Load<AudioClip>("button");
		
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(Application.loadedLevel - 1);
		}

		// Runs every frame: the first levelOpen buttons get their collider turned on and their
		// SpriteRenderer turned off. For example, levelOpen 3 touches levels[0] to levels[2].
		for (int i = 0; i < levelOpen; i++)
		{
			levels[i].GetComponent<BoxCollider>().enabled = true;
			levels[i].GetComponent<SpriteRenderer>().enabled = false;
		}

		check = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
		if(check && Input.GetMouseButtonDown(0))
		{
			if(hit.collider != null && hit.collider.gameObject != backBtn && hit.collider.gameObject != add1)
			{
				audio.PlayOneShot(buttonSound);
				loading.SetActive(true);
				// Any other collider loads the scene whose name matches that object's name, so
				// each level button must be named after its scene.
				Application.LoadLevel(hit.collider.name);
			}
			else if(hit.collider.gameObject == backBtn)
			{
				audio.PlayOneShot(buttonSound);
				// The back button goes to the previous build index, the same as Escape.
				Application.LoadLevel(Application.loadedLevel - 1);
			}
			else if(hit.collider.gameObject == add1)
			{
				audio.PlayOneShot(buttonSound);
				Application.OpenURL(string.Empty+MiniADdIcon_script.miniicon_url);
			}

		}

	}
}
