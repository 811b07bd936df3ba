/*
 * Runs a vehicle selection screen. exnumber, from 1 to 4, sets the texture, price and buy-button
 * state each frame. Mouse clicks on named colliders change the choice, buy a vehicle or load the
 * next level. Purchases persist in PlayerPrefs as per-vehicle status flags plus a Cash balance.
 * Vehicle 1 is free, while vehicles 2 to 4 cost 500, 800 and 1000 and can be selected only once
 * their flag is 1.
 */
using UnityEngine;

public class excavatorselectionscript : MonoBehaviour {

	private Ray ray;
	private RaycastHit hit;
	public TextMesh  price;
	public TextMesh  cash;
	private int exnumber;


	public Material carMaterial;
	public GameObject leftSelectButton;
	public GameObject rightSelectButton;
    public GameObject buy;
	public GameObject cashdialog;
	public GameObject Okbutton;
	public GameObject yelowbusbar;
	public GameObject whitebusbar;
	public GameObject add1;
	/// <summary>
	/// Static so other scripts can read the chosen index without a reference; Update copies
	/// exnumber into it every frame.
	/// </summary>
	public static int truckColor;
	public Texture texture1;
	public Texture texture2;
	public Texture texture3;
	public Texture texture4;
	public Transform truck ;
	public GameObject[] buttons;
	private AudioSource audioSource;
	public  AudioClip buttonSound;

	void Start () {
		exnumber=1;
		Debug.Log (PlayerPrefs.GetInt ("Cash"));
		cash.text ="$ "+PlayerPrefs.GetInt("Cash");

		if (GetComponent<AudioSource>()) {
			audioSource= GetComponent<AudioSource>();
		}
		buttonSound= (AudioClip)Resources.Load("button");
	}
	
	// Update is called once per frame
	void Update () {
		truckColor =exnumber;
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (Application.loadedLevel -1);
		}
		// The right button is hidden at vehicle 1 and the left button at vehicle 4, so a click
		// cannot move exnumber outside 1 to 4 while those buttons are hidden.
		if (exnumber == 1) {
			rightSelectButton.SetActive(false);
		} else {
			rightSelectButton.SetActive(true);
		}
		// Saved zero-based: vehicle 1 stores 0 and vehicle 4 stores 3.
		PlayerPrefs.SetInt ("choice", exnumber-1);	
		
		if(exnumber==1){
			buy.SetActive(false);
			carMaterial.mainTexture = texture1;
			leftSelectButton.SetActive(true);
			price.text="$ 0";				

		}
		else if(exnumber==2){
			carMaterial.mainTexture = texture2;
			price.text="$ 500";	
			Debug.Log(PlayerPrefs.GetInt("redtruckstatus"));
			// A status of 0 means not yet bought, so the buy button shows. Any other value hides
			// it.
			if(PlayerPrefs.GetInt("redtruckstatus")==0){
				buy.SetActive(true);
			}	
			else{
				buy.SetActive(false);
			}
		}	
		else if(exnumber==3){
			carMaterial.mainTexture = texture3;	
			price.text="$ 800";
			Debug.Log(PlayerPrefs.GetInt("backtruckstatus"));
			if(PlayerPrefs.GetInt("backtruckstatus")==0){
				buy.SetActive(true);
			}	
			else{
				buy.SetActive(false);

			}
		}
		else if(exnumber==4){
			carMaterial.mainTexture = texture4;
			leftSelectButton.SetActive(false);
			price.text="$ 1000";
			Debug.Log(PlayerPrefs.GetInt("whitetruckstatus"));
			if(PlayerPrefs.GetInt("whitetruckstatus")==0){
				buy.SetActive(true);
			}	
			else{
				buy.SetActive(false);
			}
		}

		// Clicks are resolved by raycasting from the mouse position and comparing the hit
		// collider's name, so scene objects must carry these exact names.
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if(Physics.Raycast(ray, out hit)) {
			if(Input.GetMouseButtonDown(0))
			{
				Debug.Log(hit.collider.name);
				// The collider named left moves to the next vehicle and right moves back. Both
				// reset the display truck's rotation.
				if(hit.collider.name == "left")
				{
					audio.PlayOneShot(buttonSound);
					truck.eulerAngles=new Vector3(0,-137.3f,0);
			        Debug.Log("left click");
                    exnumber++;
                    Debug.Log("Excavaotr no " + exnumber);
				}
				if(hit.collider.name == "right")
				{
					audio.PlayOneShot(buttonSound);
					truck.eulerAngles=new Vector3(0,-137.3f,0);
					cashdialog.SetActive(false);
			    	Debug.Log("right click");
                    exnumber--;
					leftSelectButton.SetActive(true);
                    Debug.Log("Excavaotr no " + exnumber);
				}

				if(hit.collider.gameObject.name == "back")
				{
					audio.PlayOneShot(buttonSound);
					  Application.LoadLevel(Application.loadedLevel -1);
				}

				if(hit.collider.gameObject.name == "add1")
				{
					Application.OpenURL(""+MiniADdIcon_script.miniicon_url);
				}
			
			
				if(hit.collider.name == "select")
				{
					audio.PlayOneShot(buttonSound);

					cashdialog.SetActive(false);
					// Vehicle 1 always proceeds. A paid vehicle proceeds only when its status is
					// 1; otherwise the click does nothing.
					if(exnumber>1){
						if(exnumber==2){
							if(PlayerPrefs.GetInt("redtruckstatus")==1){
								Application.LoadLevel (Application.loadedLevel + 1);
							}
						}
						
						if(exnumber==3){
							if(PlayerPrefs.GetInt("backtruckstatus")==1){
								Application.LoadLevel (Application.loadedLevel + 1);
							}
						}
						if(exnumber==4){
							if(PlayerPrefs.GetInt("whitetruckstatus")==1){
								Application.LoadLevel (Application.loadedLevel + 1);
							}
						}

					}
					else{
						Application.LoadLevel (Application.loadedLevel + 1);
					}
				}
				if(hit.collider.name == "okbutton")
				{
					audio.PlayOneShot(buttonSound);
					Debug.Log("clickitok");
					cashdialog.SetActive(false);
					// Undoes what a failed purchase hides: every button but the last array entry
					// is reactivated, and buttons[2] gets its renderer and collider back.
					for(int i=0;i<buttons.Length-1;i++){
                    		buttons[i].SetActive(true);
                    }
					buttons[2].GetComponent<SpriteRenderer>().enabled = true;
					buttons[2].GetComponent<BoxCollider>().enabled = true;
				}
				if(hit.collider.name == "buy")
				{
					audio.PlayOneShot(buttonSound);
					if(exnumber>1){
						if(exnumber==2){
							if(PlayerPrefs.GetInt("redtruckstatus")==0){
								// Example: with 650 cash, buying vehicle 2 sets its status to 1
								// and leaves 150. With 400 cash, the cash dialog opens and the
								// other buttons stay hidden until okbutton is clicked.
								if(PlayerPrefs.GetInt("Cash")>=500){
									PlayerPrefs.SetInt("redtruckstatus",1);
									PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash")-500);
									cash.text=PlayerPrefs.GetInt("Cash")+"$";
								}
								else{
									cashdialog.SetActive(true);
									
									for(int i=0;i<buttons.Length-1;i++){
                    					buttons[i].SetActive(false);
                    				}
									buttons[2].GetComponent<SpriteRenderer>().enabled = false;
									buttons[2].GetComponent<BoxCollider>().enabled = false;
								}
							}
						}
						if(exnumber==3){
							if(PlayerPrefs.GetInt("backtruckstatus")==0){
								if(PlayerPrefs.GetInt("Cash")>=800){
									PlayerPrefs.SetInt("backtruckstatus",1);
									PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash")-800);
									cash.text=PlayerPrefs.GetInt("Cash")+"$";
								}
								else{
									cashdialog.SetActive(true);
									for(int i=0;i<buttons.Length-1;i++){
                    					buttons[i].SetActive(false);
                    				}
									buttons[2].GetComponent<SpriteRenderer>().enabled = false;
									buttons[2].GetComponent<BoxCollider>().enabled = false;
								}
							}
						}
						if(exnumber==4){
							if(PlayerPrefs.GetInt("whitetruckstatus")==0){
								if(PlayerPrefs.GetInt("Cash")>=1000){
									PlayerPrefs.SetInt("whitetruckstatus",1);
									PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash")-1000);
									cash.text=PlayerPrefs.GetInt("Cash")+"$";
								}
								else{
									cashdialog.SetActive(true);
									for(int i=0;i<buttons.Length-1;i++){
                    					buttons[i].SetActive(false);
                    				}
									buttons[2].GetComponent<SpriteRenderer>().enabled = false;
									buttons[2].GetComponent<BoxCollider>().enabled = false;
								}
							}	
						}
					}				
				}
			}
		}
	}

}
