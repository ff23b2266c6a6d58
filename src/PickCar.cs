/*
 * On its first contact with a Car, this object carries the car: the car is parented to it, snapped
 * to a slot picked by the saved car index, and the scene's ChangeRoute gets this path.
 * UnParentChild later drops the car under physics and restores its collider after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class PickCar : MonoBehaviour {

    public PathManager path;
    ChangeRoute cr;
    public GameObject Positions;
    public bool isPicked;
	// Use this for initialization
	void Start () {
        cr = FindObjectOfType(typeof(ChangeRoute)) as ChangeRoute;
        isPicked = false;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.tag=="Car" && !isPicked)
        {
            print("Helicopter is colliding with the car");
            // Parenting makes the car move with this object; isPicked keeps later car contacts
            // from re-snapping it or changing the route again.
            MakeChild(gameObject,collision.gameObject);
            cr.ChangeTheRoute(path);
            isPicked = true;
        }
    }

    public void MakeChild(GameObject Parent,GameObject Child)
    {
        Child.gameObject.transform.parent = Parent.gameObject.transform;

        // The slot is the child of Positions at the saved car index, for example index 2 uses the
        // third child, so Positions needs one child per car.
        Child.gameObject.transform.position = Positions.transform.GetChild(PlayerPrefs.GetInt("SelectedPlayerCarIndex")).transform.position;
        Child.gameObject.transform.rotation = Positions.transform.GetChild(PlayerPrefs.GetInt("SelectedPlayerCarIndex")).transform.rotation;
    }

    public void UnParentChild(GameObject Car)
    {
        // The collider stays off while the added Rigidbody lets the car fall free, and returns 5
        // scaled seconds later.
        Car.gameObject.GetComponent<BoxCollider>().enabled = false;
        Car.gameObject.AddComponent<Rigidbody>();
        Car.transform.parent = null;
        StartCoroutine("waitforseconds",Car);
    }

    IEnumerator waitforseconds(GameObject Car)
    {
        yield return new WaitForSeconds(5);
        Car.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

}
