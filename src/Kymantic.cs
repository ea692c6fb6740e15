/*
 * Holds the body kinematic from Start until its first collision, then lets physics move it.
 */
using UnityEngine;

public class Kymantic : MonoBehaviour {
	void Start () {
		GetComponent<Rigidbody>().isKinematic = true;	
	}
		
	void OnCollisionEnter(Collision collision) {
		GetComponent<Rigidbody> ().isKinematic = false;
		
	}
}
