/*
 * Plays a slow-motion jump sequence when the Player enters the trigger. Time drops to 0.2, the
 * gameplay canvas and audio are turned off, the music switches to the slow-motion source, and the
 * view moves to a blurred jump camera. At half of CoroutineWait a second jump camera takes over
 * and Arrows is hidden if set. At the full wait everything is restored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ShowJumpCamera : MonoBehaviour {

    public GameObject MainCam;
    public GameObject JumpCam;
    public GameObject JumpCam1;
    public GameObject Arrows;
    public float CoroutineWait;
    bool isOnRepeat;
    public AudioSource mainAudioSource;
    public AudioSource slowMoAudioSource;
    public AudioClip ac;
    public GameManager gm;
    // Use this for initialization
    void Start () {
        isOnRepeat = false;
        StartCoroutine("delay");
    }

    IEnumerator delay() {
        yield return new WaitForSeconds(1f);
        // The GameManager and both audio sources are found by tag one second after Start; the
        // trigger handler relies on them.
        gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
        mainAudioSource = GameObject.FindGameObjectWithTag("AudioSource").GetComponent<AudioSource>();
        slowMoAudioSource=GameObject.FindGameObjectWithTag("SlowAudioSource").GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        // isOnRepeat is set as the slow motion starts, so a second trigger during it starts nothing.
        if (other.gameObject.tag == "Player" && !isOnRepeat)
        {
            isOnRepeat = true;
                Time.timeScale = 0.2f;
            gm.hideCanvas();
            gm.DisableAllAudioSources();
            mainAudioSource.Stop();
            slowMoAudioSource.Play();
            MainCam.SetActive(false);
            JumpCam.SetActive(true);
            JumpCam.gameObject.GetComponent<MotionBlur>().enabled=true;
            StartCoroutine("ShowJumpFromSecondCam");
            StartCoroutine("AfterJump");
        }
    }

    IEnumerator ShowJumpFromSecondCam()
    {
        // Half of CoroutineWait in scaled time, so at scale 0.2 a CoroutineWait of 2 switches
        // cameras after 5 real seconds.
        yield return new WaitForSeconds(CoroutineWait/2);
        if(Arrows!=null)
        {
            Arrows.SetActive(false);
        }
        JumpCam.SetActive(false);
        JumpCam.gameObject.GetComponent<MotionBlur>().enabled = false;
        JumpCam1.SetActive(true);
        JumpCam1.gameObject.GetComponent<MotionBlur>().enabled = true;
    }

    IEnumerator AfterJump()
    {
        yield return new WaitForSeconds(CoroutineWait);
        Time.timeScale = 1f;
        // The flag stays set, so each jump trigger plays its sequence only once per scene.
        isOnRepeat = true;
        // Undoes the trigger's steps: main camera, canvas, gameplay audio and normal music come
        // back.
        MainCam.SetActive(true);
        JumpCam1.SetActive(false);
        JumpCam1.gameObject.GetComponent<MotionBlur>().enabled = false;
        gm.showcanvas();
        gm.EnableAllAudioSources();
        slowMoAudioSource.Stop();
        mainAudioSource.Play();
    }
}
