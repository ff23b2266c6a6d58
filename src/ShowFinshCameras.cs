/*
 * Finish-line trigger: the first Player or Car to enter ends the run with FinishGame, records the
 * winner's name and switches to slow motion, slow-motion audio and the first finish camera. After
 * half of CoroutineWait the second finish camera takes over. After the full wait, time is restored
 * and showWinner shows the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowFinshCameras : MonoBehaviour {

    public GameObject MainCam;
    public GameObject FinishCam;
    public GameObject FinishCam1;
    public float CoroutineWait;
    bool isOnRepeat;
    bool soundOnRepeat;
    public GameManager gm;
    public AudioSource mainAudioSource;
    public AudioSource slowMoAudioSource;
    // Use this for initialization
    void Start () {
        isOnRepeat = false;
        soundOnRepeat = false;
        mainAudioSource = GameObject.FindGameObjectWithTag("AudioSource").GetComponent<AudioSource>();
        slowMoAudioSource=GameObject.FindGameObjectWithTag("SlowAudioSource").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        // isOnRepeat is never cleared, so only the first arrival decides the result; a Car arrival
        // leads showWinner to the lose dialogue.
        if (other.gameObject.tag == "Player" && !isOnRepeat)
        {
            isOnRepeat = true;
            gm.FinishGame();
                // WaitForSeconds runs on scaled time, so at 0.2 each wait lasts five times longer:
                // CoroutineWait 4 switches cameras after 10 real seconds and shows the result
                // after 20.
                Time.timeScale = 0.2f;
                gm.DisableAllAudioSources();
            if(!soundOnRepeat)
            {
                soundOnRepeat = true;
                mainAudioSource.Stop();
                slowMoAudioSource.Play();
            }
            gm.winnerName = "Player";
            MainCam.SetActive(false);
            FinishCam.SetActive(true);
       
            StartCoroutine("ShowSecondCam");
            StartCoroutine("AfterFinish");
        }
        if (other.gameObject.tag == "Car" && !isOnRepeat)
        {
            isOnRepeat = true;
            gm.FinishGame();
                Time.timeScale = 0.2f;
                gm.DisableAllAudioSources();
            if (!soundOnRepeat)
            {
                soundOnRepeat = true;
                mainAudioSource.Stop();
                slowMoAudioSource.Play();
            }
            gm.winnerName = "Car";
            MainCam.SetActive(false);
            FinishCam.SetActive(true);
        
            StartCoroutine("ShowSecondCam");
            StartCoroutine("AfterFinish");
        }
    }

    IEnumerator ShowSecondCam()
    {
        yield return new WaitForSeconds(CoroutineWait/2);
        FinishCam.SetActive(false);
        FinishCam1.SetActive(true);
    }

    IEnumerator AfterFinish()
    {
        // The scale returns to 1 before showWinner, which then sets it to 0 under the dialogue.
        yield return new WaitForSeconds(CoroutineWait);
        Time.timeScale = 1f;
        gm.showWinner();
    }
}
