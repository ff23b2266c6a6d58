/*
 * Runs the in-level flow through named child dialogs under Dialogs. Buttons pause, resume,
 * restart, go home or go to the next level, and each scene load shows LoadingImage first. Update
 * fails the level once the health bar falls to 0.05 or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public GameObject Dialogs;
	public GameObject LoadingImage;
	public AudioClip Buttonaudio;
	public Image HealthBar;
	int levelNo;
	// Use this for initialization
	void Start () {

		levelNo = PlayerPrefs.GetInt ("LevelNo");
		 levelNo = 1;

	}
	
	// Update is called once per frame
	void Update () {
		// The bar is lowered on collisions and stops at 0.05, so this check fires at that floor
		// and repeats every frame while the bar stays there.
		if (HealthBar.fillAmount <= 0.05f) {
			
			Time.timeScale = 0;
			Dialogs.transform.Find ("LevelFail").gameObject.SetActive (true);

		}
	}
	public void OnPause()
	{
		OnButtonSound ();
		Time.timeScale = 0;
		Dialogs.transform.Find ("Pause").gameObject.SetActive (true);
	}
	public void OnResume()
	{
		OnButtonSound ();
		Time.timeScale = 1;
		Dialogs.transform.Find ("Pause").gameObject.SetActive (false);
	}
	public void OnRestart ()
	{   
		OnButtonSound ();
		// Time.timeScale is global and survives a scene load, so it is reset first or the next
		// scene would start frozen.
		Time.timeScale = 1;
		LoadingImage.SetActive (true);
		Application.LoadLevel ("GamePlay");

	}
	public void OnHome ()
	{
		OnButtonSound ();
		Time.timeScale = 1;
		LoadingImage.SetActive (true);
		Application.LoadLevel ("MainMenu");
	}
	public void OnNext ()
	{
		OnButtonSound ();
		Time.timeScale = 1;
		LoadingImage.SetActive (true);

		int lv= PlayerPrefs.GetInt ("LevelNo");


		// Levels cycle from 1 to 10 here: a saved 3 becomes 4, and 10 or higher wraps to 1.
		if (lv < 10) {
			PlayerPrefs.SetInt ("LevelNo", lv + 1);
		} else {
			PlayerPrefs.SetInt ("LevelNo", 1);
		}
			
	
		Application.LoadLevel ("GamePlay");
	}
	public void OnRateUsDisable()
	{
		OnButtonSound ();
		Dialogs.transform.Find ("RateUs").gameObject.SetActive (false);
	}
	public void OnLevelComplete()
	{
		Dialogs.transform.Find ("LevelComplete").gameObject.SetActive (true);
	}
	public void OnLevelFail()
	{
		Dialogs.transform.Find ("LevelFail").gameObject.SetActive (true);
	}
	public void OnButtonSound()
	{
		Camera.main.GetComponent <AudioSource> ().PlayOneShot (Buttonaudio);
	}
}
