/*
 * Finds the scene's GameManager on Start; Function then starts the race through startGame.
 */
using UnityEngine;

public class StartNow : MonoBehaviour {
    public GameManager gm;
	// Use this for initialization
	void Start () {
	    gm=FindObjectOfType(typeof(GameManager)) as GameManager;
	}
	
    void Function(){
        gm.startGame();
    }
}
