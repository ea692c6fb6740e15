/*
 * When started, schedules the GameObject's destruction after time seconds.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {
	public float time = 3.2f;
	public bool Deleteme =true;
	SelfDestroy()
	{
		// The default delay is 2.3 seconds, replacing the initializer's 3.2.
		time = 2.3f;
		Deleteme = true;
	}

	// Use this for initialization
	void Start () {
        
			Invoke("Killme",time);
		
	}

	void Killme()
	{
        
			Destroy(gameObject);

		
	}
}
