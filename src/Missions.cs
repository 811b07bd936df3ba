using UnityEngine;

/// <summary>
/// The mission statement on the controls camera. While isMissionTyping is set it types statement
/// into missionText one letter a frame. Where spritRender opened its mission screen, a click on
/// playButton closes it, shows the controls and starts the clock and the typing.
/// </summary>
public class Missions : MonoBehaviour {

	public bool isMissionTyping;
	public string statement = "";
	public TextMesh missionText;
	public GameObject playButton;

	private int letters;
	private RaycastHit hit;

	void Update () {
		spritRender screen = GetComponent<spritRender>();
		if (screen && screen.missions.activeSelf && Input.GetMouseButtonDown(0)
			&& Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit)
			&& hit.collider.gameObject == playButton) {
			screen.missions.SetActive(false);
			screen.controls.SetActive(true);
			TimeController.isGamePaused = false;
			isMissionTyping = true;
		}
		if (isMissionTyping) {
			if (letters < statement.Length) {
				letters++;
			}
			missionText.text = statement.Substring(0, letters);
			isMissionTyping = letters < statement.Length;
		}
	}
}
