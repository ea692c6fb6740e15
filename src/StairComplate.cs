/*
 * When a collider tagged "AI" enters the trigger, this calls StairComplated on that collider's
 * Monster_AI.
 */
using UnityEngine;

public class StairComplate : MonoBehaviour {

	void OnTriggerEnter (Collider triggerd)
    {
        if(triggerd.tag == "AI")
        {
            // Throws if the tagged collider has no Monster_AI.
            triggerd.GetComponent<Monster_AI>().StairComplated();
        }
	}

}
