/*
 * Handles pickups and breakable glass on a track object. References to the controls, gameplay
 * handler, GameManager and two tagged audio sources are fetched 1.5 s after Start. A Player
 * touching the trigger gets NOS or a diamond, depending on the object's name, then the hit
 * particle shows and the pickup is destroyed. A colliding Car has its glass shattered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParticleAnimation : MonoBehaviour {

    public GameObject HitParticle;
    RCC_MobileButtons rcc;
    public HR_GamePlayHandler gameplay;
    public GameManager gm;
    public bool isOnRepeat;
    public bool diamondOnRepeat;
    public bool glassOnRepeat;
    GameObject Glass;
    public AudioSource mainAudioSource;
    public AudioSource slowMoAudioSource;
    // Use this for initialization
    void Awake()
    {
    }
    void Start () {
        isOnRepeat = false;
        diamondOnRepeat = false;
        glassOnRepeat = false;
        StartCoroutine(delay());
    }

    IEnumerator delay() {
        // The trigger and collision handlers use these references, so they expect no contact
        // during the first 1.5 s.
        yield return new WaitForSeconds(1.5f);
        rcc = FindObjectOfType(typeof(RCC_MobileButtons)) as RCC_MobileButtons;
        gameplay = FindObjectOfType(typeof(HR_GamePlayHandler)) as HR_GamePlayHandler;
        gm = FindObjectOfType(typeof(GameManager)) as GameManager;
        mainAudioSource = GameObject.FindGameObjectWithTag("AudioSource").GetComponent<AudioSource>();
        slowMoAudioSource = GameObject.FindGameObjectWithTag("SlowAudioSource").GetComponent<AudioSource>();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The object's name picks the effect; each flag lets its effect fire once even if
            // several Player colliders enter before Destroy, which takes effect at the end of the
            // frame.
            if (gameObject.name == "Nos_Bottle" && !isOnRepeat)
            {
                isOnRepeat = true;
                rcc.useNOS();
                gameplay.addNosForce();
            }
            if (gameObject.name == "Diamond" && !diamondOnRepeat)
            {
                slowMoAudioSource.PlayOneShot(gm.pickSound);
                diamondOnRepeat = true;
                gm.IncreaseDiamond();
            }
            HitParticle.SetActive(true);
            Destroy(gameObject);
        }
    }
    
    void OnCollisionEnter(Collision other) {
        if(other.gameObject.tag=="Car" && !glassOnRepeat)
        {
            glassOnRepeat = true;
            // Needs a child named BreakableGlass on the car; it is activated, given 200 damage and
            // detached so it no longer follows the car.
            Glass = other.transform.Find("BreakableGlass").gameObject;
             Glass.SetActive(true);
            Glass.GetComponent<BreakableObject>().ApplyDamage(200f);
            Glass.transform.parent = null;
        }
    }
}
