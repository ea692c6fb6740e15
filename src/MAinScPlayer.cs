/*
 * Plays a shoe throw. Each throw clones a template shoe, tweens it to HitMePosition and plays the
 * throw sound. Then, 0.2 s later, it plays the hit sound and cross-fades to the crazy1 state.
 * Audio starts at 0.3 volume and a throw raises it to full. Footstep sounds play only while the
 * static footsound flag is true, and a throw clears it.
 */
using UnityEngine;

public class MAinScPlayer : MonoBehaviour 
{
	public GameObject Shoes;
	public Transform HitMePosition;
	public PRIDALIN.PRIDALINAnimationCurve animcurve;
	public Animator anim;

	public AudioClip ShoesThrow;
	public AudioClip ShoesHit;
	public AudioClip foot;
	public static bool footsound;

	// Use this for initialization
	void Start () 
	{
		GetComponent<AudioSource>().volume = 0.3f; 
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void ThrowAniamtion()
	{
		GetComponent<AudioSource>().volume = 1.0f;
		footsound = false;
		GameObject shoe =  (GameObject)Instantiate(Shoes, Shoes.transform.position, Quaternion.identity);
		shoe.SetActive(true);
		// The move takes 0.4 s while the rotation below takes 0.2 s, so the shoe is fully turned
		// before it arrives.
		PRIDALIN.Animation2D.DoAnimate ( shoe.transform,
            HitMePosition.position, 
		                           PRIDALIN.Animation2D.AnimationMode.Position, 
		                           false, 
		                           0f, 
		                           animcurve , 
		                           0.4f , 
		                           Vector3.one);

		PRIDALIN.Animation2D.DoAnimate ( shoe.transform,
            HitMePosition.eulerAngles, 
		                           PRIDALIN.Animation2D.AnimationMode.EulerAngles, 
		                           false, 
		                           0f, 
		                           animcurve , 
		                           0.2f , 
		                           Vector3.one);
		// Delay to Reset normal
		GetComponent<AudioSource>().PlayOneShot(ShoesThrow);
		// The hit sound fires at 0.2 s, as the rotation ends but only halfway through the move.
		Invoke("NormalAnimation2",0.2f);
		// The template shoe is hidden after cloning; each clone is shown, so later throws still fly.
		Shoes.SetActive(false);
	}

	void NormalAnimation2()
	{
		GetComponent<AudioSource>().PlayOneShot(ShoesHit);
		anim.CrossFade ("crazy1", 0.2f);
	}

	public void footstepsound()
	{
		// footsound is static, so one throw silences footsteps on every instance until something
		// sets it true again.
		if(footsound == true)
		GetComponent<AudioSource>().PlayOneShot(foot);
	}

}
