using UnityEngine;

/// <summary>
/// Once the Player hits this object, physics ignores the pair so the car passes straight through.
/// </summary>
public class IgnoreCollision : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag=="Player")
        {
           Physics.IgnoreCollision(collision.gameObject.GetComponent<Collider>(), gameObject.GetComponent<Collider>());
        }
    }
}
