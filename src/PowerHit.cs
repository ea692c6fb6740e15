/*
 * A pickup that, when anything collides with it, adds one to an ExtraPower counter chosen by its
 * tag. It then plays its particles, disables its collider and destroys itself shortly afterwards.
 * If nothing touches it, it destroys itself after 10 s.
 */
#pragma warning disable 168,219
using UnityEngine;

public class PowerHit : MonoBehaviour 
{
	public ParticleSystem Ps;
	void Start () 
	{
		Invoke("SelfDestroy",10f);
	}
	
	void Update () 
{
	
	}
	void OnCollisionEnter(Collision collision) 
	{
		// Disabling the collider keeps a second collision from counting twice, and cancelling
		// SelfDestroy leaves DeletemeLate as the only destroy. The Batp branch keeps its renderer
		// visible.
		if(tag=="Bombp")
		{
			ExtraPower.data.Bomb++;
			GetComponent<Renderer>().enabled=false;
			Ps.Play();
			Invoke("DeletemeLate",0.5f);
			transform.GetComponent<SphereCollider>().enabled=false;
			UIScript.Instance.PowerCheck();
			CancelInvoke("SelfDestroy");
		}
		else if(tag=="Candyp")
		{
			ExtraPower.data.Coins++;
			GetComponent<Renderer>().enabled=false;
			Ps.Play();
			Invoke("DeletemeLate",0.2f);
			transform.GetComponent<BoxCollider>().enabled=false;
			UIScript.Instance.PowerCheck();
			CancelInvoke("SelfDestroy");
		}
		else if(tag == "RocketP")
		{
			ExtraPower.data.Rocket++;
			GetComponent<Renderer>().enabled=false;
			Ps.Play();
			Invoke("DeletemeLate",0.5f);
			transform.GetComponent<SphereCollider>().enabled=false;
			UIScript.Instance.PowerCheck();
			CancelInvoke("SelfDestroy");
		}
		else if(tag == "Batp")
		{
			ExtraPower.data.Bat++;
			Ps.Play();
			Invoke("DeletemeLate",0.5f);
			transform.GetComponent<BoxCollider>().enabled=false;
			UIScript.Instance.PowerCheck();
			CancelInvoke("SelfDestroy");
		}
	}
	void SelfDestroy()
	{
		Destroy(gameObject);
	}
	void DeletemeLate()
	{
		Destroy(gameObject);
	}
}
