using UnityEngine;
using DG.Tweening;

public class CameraInputDemo : MonoBehaviour {

	SWS.splineMove myMove;
	public string infoText = "Welcome to this customized input example";

    void Start()
    {
        myMove = gameObject.GetComponent<SWS.splineMove>();
        // Starting and then pausing builds the tween without moving, so Update has a paused tween
        // to resume.
        myMove.StartMove();
        myMove.Pause();
    }
	
	void Update ()
    {
        // During movement the Up key is ignored. It is read only when a tween exists and is
        // paused.
        if (myMove.tween == null || myMove.tween.IsPlaying()) return; //do this when move is pausing
		
        if(Input.GetKeyDown(KeyCode.UpArrow))
        {
			//moves the vehicle when input is given
			myMove.Resume();
        }
	}

    void OnGUI()
    {
        // The box shows only while not moving, the same state in which Up resumes movement.
        if (myMove.tween != null && myMove.tween.IsPlaying()) return; //hide infotext with '|| true'
        //infobox
        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);
        //info
        Rect r = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90);
        GUI.Label(r, infoText);
    }

	/// <summary>
	/// Alters infotext.
	/// </summary>
	/// <param name="text">Text.</param>
    public void ShowInformation(string text)
    {
        infoText = text;
    }
}
