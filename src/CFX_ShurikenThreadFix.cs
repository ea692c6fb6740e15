using UnityEngine;
using System.Collections;
/**
	Fixes a bug that occurs when unity multithreading is enabled, which causes some shuriken particlesystems
	to appear as a white box, instead of the intended particlesystem.
	
	This script solves it by turning their emission off, and enabling them back after one frame.
*/
public class CFX_ShurikenThreadFix : MonoBehaviour {

    private ParticleSystem[] systems;
	void Awake () 
    {
        systems = GetComponentsInChildren<ParticleSystem>();

        // Emission stays off for exactly one frame; WaitFrame turns it back on.
        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = false;
        }

        StartCoroutine("WaitFrame");
	}

    IEnumerator WaitFrame()
    {
        //Wait one frame
        yield return null;

        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = true;
            // Play(true) also starts child systems, so every nested system restarts together.
            ps.Play(true);
        }
    }
}
