/*
 * Handles the first collision of a thrown projectile, whose kind comes from its object name: Ball,
 * Bat, Bomb or Rocket. A bomb pushes active rigidbodies within 7 units. Hits on Movebal objects
 * emit points particles and remove one of the target's points, and each hit plays a sound and
 * particle. Played latches, so later contacts do nothing until MeBacktopool returns the object to
 * CreateBall's pool. Self-destroying projectiles are instead destroyed after half a second.
 */
using System;
using System.Collections;
using UnityEngine;

public class BallThrow : MonoBehaviour
{
	public ParticleSystem[] HitParticle;

	private bool Played;

	public bool SelefDestroy;

	public ParticleSystem RocketParticle;

	public ParticleSystem part20;

	public ParticleSystem part50;

	public ParticleSystem part100;

	public AudioClip BombSoundDestroy;

	public AudioClip BatStartSound;

	public AudioClip HitSound;

	public AudioClip HitZombie1;

	public AudioClip HitZombie2;

	private void Start()
	{
		// Centres every hit particle on the projectile before any collision.
		for (int i = 0; i < this.HitParticle.Length; i++)
		{
			this.HitParticle[i].transform.localPosition = new Vector3(0f, 0f, 0f);
		}
	}
	private void OnCollisionEnter(Collision collision)
	{
		string tag = collision.gameObject.tag;
		if (base.transform.name.Contains("Bomb") && !this.Played)
		{
			base.GetComponent<AudioSource>().PlayOneShot(this.BombSoundDestroy);
			foreach (Rigidbody current in Level1RigidBodyOnoff.Instance.Obj)
			{
				if (current.gameObject.activeSelf)
				{
					float distance = Vector3.Distance(current.position, base.transform.position);
					if (distance < 7f)
					{
						// The force is the bomb's velocity doubled. For example, a velocity of
						// (0,0,10) pushes each nearby body with (0,0,20).
						current.AddForce(base.GetComponent<Rigidbody>().velocity * 2f);
					}
				}
			}
		}
		if (!this.Played)
		{
			if (tag == "Movebal" && (base.transform.name.Contains("Ball") || base.transform.name.Contains("Bat") || base.transform.name.Contains("Bomb") || base.transform.name.Contains("Rocket")))
			{
				// Points particles appear only while the target still has points left;
				// RemoveMyPoint is called either way.
				if (collision.gameObject.GetComponent<ObjectHitPoints>().HitMePoint > 0)
				{
					this.part20.Emit(2);
				}
				collision.gameObject.GetComponent<ObjectHitPoints>().RemoveMyPoint();
				base.GetComponent<AudioSource>().PlayOneShot(this.HitSound);
			}
			else if (tag == "AI" && base.transform.name.Contains("Ball"))
			{
				base.GetComponent<AudioSource>().PlayOneShot(this.HitZombie1);
			}
			else if (tag == "AI" && base.transform.name.Contains("Bomb"))
			{
				base.GetComponent<AudioSource>().PlayOneShot(this.HitZombie2);
			}
			if (tag == "AI")
			{
				// HitParticle needs at least two entries: index 1 for enemies, index 0 for
				// anything else.
				this.HitParticle[1].Play();
			}
			else
			{
				this.HitParticle[0].Play();
			}
			if (!this.SelefDestroy)
			{
				// Pooled projectiles hide and stop at once and return to the pool after 1.5
				// seconds.
				base.Invoke("MeBacktopool", 1.5f);
				base.transform.GetComponent<Rigidbody>().isKinematic = false;
				base.GetComponent<Renderer>().enabled = false;
				base.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
				this.Played = true;
			}
			else
			{
				base.StartCoroutine(this.DeleteMe());
			}
		}
	}
	private IEnumerator DeleteMe()
	{
		base.transform.GetComponent<Rigidbody>().isKinematic = false;
		base.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
		this.Played = true;
		yield return new WaitForSeconds(0.5f);
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}
	private void MeBacktopool()
	{
		// Clears the latch so the reused projectile reacts to its next collision.
		this.Played = false;
		CreateBall.Instance.AddToBack(base.gameObject);
		base.transform.position = DrawLine.Instance.BallDefaultpos;
		base.transform.gameObject.SetActive(false);
	}
}
