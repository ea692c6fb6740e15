/*
 * Pushes things it touches. On collision it adds a force of (1,1,1) to the other rigidbody. On
 * trigger entry it shoves objects named Table_1 or Chair_1 along negative x with force 1000.
 */
using UnityEngine;

public class ThrowObject : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update() {

    }

   

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.GetComponent<Rigidbody>()!= null)
        {
            collision.rigidbody.AddForce(Vector3.one);
        }
    }

	void OnTriggerEnter (Collider triggerd)
    {
        if(triggerd.gameObject.name == "Table_1")
        {
            Debug.Log(triggerd.gameObject.name);
            // Throws if the named object has no Rigidbody.
            triggerd.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-1,0f,0f) * 1000f);
        }
        if(triggerd.gameObject.name == "Chair_1")
        {
            Debug.Log(triggerd.gameObject.name);
            triggerd.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-1,0f,0f) * 1000f);
        }
    }

    
}
