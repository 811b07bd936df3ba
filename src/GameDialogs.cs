using UnityEngine;

/// <summary>
/// The timed level's dialogs, on the main camera beside TimeController.
/// </summary>
public class GameDialogs : MonoBehaviour {

	public GameObject pausedDialog;
	public GameObject timesUpDialog;

	/// <summary>
	/// With false the game resumes: both TimeController's pause flag and the time scale are cleared.
	/// </summary>
	public void Dia_Paused (bool paused) {
		pausedDialog.SetActive(paused);
		if (!paused) {
			TimeController.isGamePaused = false;
			Time.timeScale = 1;
		}
	}

	public void Dia_TimesUp () {
		timesUpDialog.SetActive(true);
	}
}
