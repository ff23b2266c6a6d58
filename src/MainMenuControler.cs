/*
 * Handles the main menu. Each button plays a click through the main camera's AudioSource, then
 * shows or hides the exit prompt, quits, loads level selection or opens a store page.
 */
using UnityEngine;

public class MainMenuControler : MonoBehaviour {

	public AudioClip audio;
	public GameObject Exit;
	// Use this for initialization
	void Awake () {

	}
	void Start () {
		// Stops the screen from dimming; the setting is global and not tied to this scene.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, and Android's back button reports as
		// Escape.
		if (Input.GetKey (KeyCode.Escape)) {
			Exit.SetActive (true);
		}
	}
	public void OnExit()
	{
		OnButtonSound ();
		Exit.SetActive (true);
	}
	public void OnYes()
	{
		OnButtonSound ();
		Application.Quit (); 
	}
	public void OnNo()
	{
		OnButtonSound ();
		Exit.SetActive (false);
	}
	public void OnPlay()
	{
		OnButtonSound ();
		Application.LoadLevel ("LevelSelection");
	}
	public void OnMoreApps()
	{
		OnButtonSound ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=ZenlaVan");
	}
	public void OnRateUs()
	{
		OnButtonSound ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.ZenlaVan.ParkingTruck");
	}
	public void OnButtonSound()
	{
		Camera.main.GetComponent <AudioSource> ().PlayOneShot (audio);
	}

}
