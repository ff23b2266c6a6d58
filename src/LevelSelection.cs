/*
 * Drives the level-selection screen. It shows saved coins and diamonds and unlocks buttons up to
 * the saved UnlockLevels count by hiding each button's first child. On a pick it stores LevelNo
 * and loads a scene behind a loading bar, which holds scene activation until the bar image fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	int lastno;
	public GameObject[] Level;
	public GameObject Loading;
	public AudioClip buttonaudio;
	public GameObject slider;
	public GameObject unlockAllButton;

	public Text DiamondsText;
	public Text CoinsText;
	Sprite NormelImg;


	void Awake()
	{
		SetCoinsAndDiamonds ();
	}
	void Start () {
		lastno = 0;
		int l = PlayerPrefs.GetInt ("UnlockLevels");
		print (">>>" + l);
		// A missing UnlockLevels key reads as 0, so level 1 is stored as the unlocked default.
		if (l == 0) {
			l = 1;
			PlayerPrefs.SetInt ("UnlockLevels", 1);
		}
		if (l == 15) {
			hideUnlockAllButton();
		}
		// Level needs at least l entries, and 15 after unlockAll, each with its lock overlay as
		// child 0.
		for (int i = 0; i < l; i++) {
			Level [i].transform.GetChild(0).gameObject.SetActive (false);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void OnLevelSelect(int no)
	{
		// An active first child marks a locked level, so the press is ignored.
		if (Level [no-1].transform.GetChild (0).gameObject.activeInHierarchy) {
			
		} else {
		
			// no is 1-based, and lastno keeps the previous pick in the same form, so one is
			// subtracted to index the button that turns back to white. On a first pick of 3,
			// lastno stays 0, button 0 turns white, button 2 turns gray and lastno becomes 3.
			if (lastno != 0) {
				lastno--;
		
			}
			Level [lastno].gameObject.GetComponent<Image> ().color = Color.white;
			Level [no-1].gameObject.GetComponent<Image> ().color = Color.gray;
			lastno = no;
			OnPlay ();

		}
	}
	public void OnPlay()
	{
		 if(lastno!=0)
		{
			print (lastno);
			Camera.main.GetComponent <AudioSource> ().PlayOneShot (buttonaudio);
			PlayerPrefs.SetInt ("LevelNo",lastno);
			StartCoroutine ("wait_for_GamePlayLoading");
		}
	}
	IEnumerator wait_for_GamePlayLoading()
	{
		yield return null;
		Loading.SetActive (true);

		AsyncOperation ao = SceneManager.LoadSceneAsync("MainMenu");
		ao.allowSceneActivation = false;
		// With activation held, progress stops at 0.9, which maps to 1. The bar then grows by
		// 0.025 per frame, about 40 frames from empty. fillAmount is clamped to 1, so activation
		// is eventually allowed and isDone turns true.
		while (!ao.isDone) {
			// [0, 0.9] > [0, 1]
			float progress = Mathf.Clamp01 (ao.progress / 0.9f);
			if (progress == 1f) {
				slider.gameObject.GetComponent<Image> ().fillAmount += 0.025f;
			}
			if (slider.gameObject.GetComponent<Image> ().fillAmount == 1f) {
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}
	public void OnBack()
	{
		StartCoroutine ("wait_for_loading");
		Camera.main.GetComponent <AudioSource> ().PlayOneShot (buttonaudio);
	}
	IEnumerator wait_for_loading()
	{
		yield return null;
		Loading.SetActive (true);

		AsyncOperation ao = SceneManager.LoadSceneAsync("MainMenu1");
		ao.allowSceneActivation = false;
		while (!ao.isDone) {
			// [0, 0.9] > [0, 1]
			float progress = Mathf.Clamp01 (ao.progress / 0.9f);
			if (progress == 1f) {
				slider.gameObject.GetComponent<Image> ().fillAmount += 0.025f;
			}
			if (slider.gameObject.GetComponent<Image> ().fillAmount == 1f) {
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}
	public void SetCoinsAndDiamonds()
	{
		int diamond = PlayerPrefs.GetInt ("Diamonds");

		if (diamond == 0) {
			DiamondsText.text = "0";
		} else {
			DiamondsText.text = diamond.ToString ();
		}
			CoinsText.text = PlayerPrefs.GetInt ("Currency").ToString ();
	}
	public void unlockAll(){
		PlayerPrefs.SetInt ("UnlockLevels",15);
		// hide button
		hideUnlockAllButton();
		for (int i = 0; i < 15; i++) {
			Level [i].transform.GetChild(0).gameObject.SetActive (false);
		}
	}
	public void hideUnlockAllButton(){
		unlockAllButton.SetActive (false);
	}
}
