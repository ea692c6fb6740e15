/*
 * Every half second, checks whether the particle system or any child system is still alive; once
 * none is, it deactivates or destroys the object and stops checking.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {

	public bool OnlyDeactivate;
	
	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive ()
    {
        while(true)
        {
	        yield return new WaitForSeconds(0.5f);	
	        if(!GetComponent<ParticleSystem>().IsAlive(true))
	        {
		        // Deactivating keeps the object for reuse, and enabling it again restarts the
		        // check.
		        if(OnlyDeactivate)
				{
					gameObject.SetActive(false);
				}
		        else
		        	GameObject.Destroy(gameObject);
		        break;
	        }
        }
    }
	
}
