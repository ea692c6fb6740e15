/*
 * Counts ball and bomb hits on this object; from the third hit on, it moves the scene's WoodCrack
 * particle here and deactivates itself.
 */
using UnityEngine;

public class ObjectDeactive : MonoBehaviour 
{


	public int hitme;

	void OnCollisionEnter(Collision hitobject)
	{
		if(hitobject.gameObject.name.Contains("Ball") || hitobject.gameObject.name.Contains("Bomb"))
		{
			hitme++;
		}
		if(hitme>=3)
		{
			ParticleSystem pss =GameObject.Find("WoodCrack").GetComponent<ParticleSystem>();
			pss.transform.position=transform.position;
			transform.gameObject.SetActive(false);
		}
	}
}
