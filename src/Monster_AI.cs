/*
 * Moves an enemy along a path made of two animation curves (x and z against progress 0 to 1) and
 * handles projectile hits, death and a single shared attack when it reaches the end of the path.
 * Set_Curve must supply the curves first. IamStart then sets health and gear and schedules
 * Late_MeStart after a delay. WaitStart counts that delay down so PauseMe and ResumeMe can hold
 * and continue it. Move_Zombie advances progress each frame and starts random gestures at four
 * progress points. Hits run through the two collision handlers and end in Dead_ColliderOFF, which
 * stops movement and disables the colliders.
 */
#pragma warning disable 162, 219, 414
using UnityEngine;
using System.Collections;
using Eltetix.CrazySlingShoot.Enums;

public class Monster_AI : MonoBehaviour 
{
	public Animator anim;
	public PRIDALIN.PRIDALINAnimationCurve animcurve;
	public AnimationCurve CurveX;
	public AnimationCurve CurveZ;
	public float time;
	public float _speed; 
	Vector3 Spawn_pos;
	Vector3 target_pos;
	public int Hittedshot; 
	private int a;
	public int MyHealth;
	public int DecreaseHealthHeadShot;
	public int DecreaseHealthNormal;
	public GameObject Shoes;
	public Transform HitMePosition;
	public GameObject Shiled;
	public Renderer MySkin;
	public Material Guard;
	public Material NoGuard;
	public bool WithShiled;
	public bool WithGuard;
	public bool bootThrow;
	public string CurrentAnimationClip;
	public bool Dead;
	/// <summary>
	/// Shared by every Monster_AI: the first monster to reach its target sets it and triggers
	/// MeAttacked, later arrivals only play the attack clip, and ShockEffect clears it again.
	/// </summary>
	public static bool Attacked;
	public float StartWaitTime;
	public AINO MyNo;
	public Gender MyGen;
	public ParticleSystem DeadParticle;
	/// <summary>
	/// Progress points along the path where a random gesture starts; the matching reach flag keeps
	/// each point from firing more than once.
	/// </summary>
	public float[] RandomAnimationTime = new float[4];
	public bool[] reach = new bool[4];
	public AILEVEL MyEffeciency; //Normal,Medium,High,Extrme
	public GameObject Helmet;
	public GameObject Trash;
	public bool WithTrash;
	public bool WithHelmet;
	bool StairPlayer;
	float watingtime;
	public ParticleSystem[] ScoreParticle;
	public AudioClip Hitme1; 
	public AudioClip Hitme2; 
	public AudioClip DeadSound1; 
	public AudioClip Come;
	public AudioClip HeadShotSound;
	
	/// <summary>
	/// Duplicate names weight the random choice; crazy1 and crazy3 appear four times each, the two
	/// help clips once each.
	/// </summary>
	string []playani={"crazy1","crazy1","crazy3","help left side","crazy3","crazy1","help right side","crazy3","crazy3","crazy1"};


	/// <summary>
	/// target_pos takes the curve value at progress 0 and keeps the monster's current height.
	/// </summary>
	public void Set_Curve(AnimationCurve x, AnimationCurve z,Vector3 spawn_point)
	{
		CurveX = x;
		CurveZ = z;
		Spawn_pos  = spawn_point;
		target_pos = new Vector3(CurveX.Evaluate(0),transform.position.y,CurveZ.Evaluate(0));
	}
	void OnEnable()
	{
		// The windows rise and do not overlap, so the four gestures happen in path order, e.g. at
		// 0.3, 0.45, 0.65 and 0.75.
		RandomAnimationTime[0]=Random.Range(0.2f,0.4f);
		RandomAnimationTime[1]=Random.Range(0.4f,0.5f);
		RandomAnimationTime[2]=Random.Range(0.6f,0.7f);
		RandomAnimationTime[3]=Random.Range(0.7f,0.8f);
		// ThrowAniamtion flies the thrown copy to HitMePosition; GameObject.Find only finds active
		// scene objects with that exact name.
		if(Shoes.gameObject.name=="Shoe")
		{
			HitMePosition=GameObject.Find("ShoePos").transform;
		}
		else
		{
			HitMePosition=GameObject.Find("SkullPos").transform;
		}
	}

	public void IamStart()
	{
		// Health by level: Normal 100, Medium 150, High 200, Extrme 250; any other value keeps the
		// current health.
		switch(MyEffeciency)
		{
			case AILEVEL.Normal:{
				MyHealth=100;
				break;
			}
			case AILEVEL.Medium:{
				MyHealth=150;
				break;
			}
			case AILEVEL.High:{
					MyHealth=200;
				break;
			}
			case AILEVEL.Extrme:{
					MyHealth=250;
				break;
			}
		}
		if(WithGuard)
		{
			MySkin.material=Guard;
		}
		else
		{
			MySkin.material=NoGuard;
		}
		if(WithShiled)
		{
			Shiled.SetActive(true);
		}
		else
		{
			Shiled.SetActive(false);
		}
		if(bootThrow)
		{
			Shoes.SetActive(true);
		}
		else
		{
			Shoes.SetActive(false);
		}
		// Helmet and trash are only toggled for males; for other genders they stay as they are.
		if(MyGen==Gender.Male)
		{
			if(WithHelmet)
			{
				Helmet.SetActive(true);
			}
			else
			{
				Helmet.SetActive(false);
			}
			if(WithTrash)
			{
				Trash.SetActive(true);
			}
			else
			{
				Trash.SetActive(false);
			}
		}
		// Start delay grows by 2.5 s, e.g. 1 becomes 3.5; WaitStart then counts this same field
		// down so a pause knows what remains.
		StartWaitTime+=2.5f;
		Invoke("Late_MeStart", StartWaitTime);
		StartCoroutine("WaitStart");
	}
	void Late_MeStart()
	{
		// Progress restarts at 0, and at speed 0.05 a full walk takes about 1 / 0.05 = 20 s, since
		// time grows by deltaTime * _speed.
		time=0;
		_speed=0.05f;
		// The fifth monster on level 4 walks stairs under root motion instead of following the
		// curves; Move_Zombie is only started later by StairComplated.
		if(MyNo ==AINO.Five&& UIScript.Current_Level == 4)
		{
			_speed=0.05f;
			Debug.Log("Five");
			if(WithShiled)
			{
				WithShiled=false;
				Shiled.SetActive(false);
			}
			transform.position=new Vector3(0.09028196f, 8.492624f,31.06771f);
			anim.applyRootMotion=true;
			StairPlayer= true;
			CurrentAnimationClip="StairWalk";
			anim.CrossFade("StairWalk",0.2f);
			// From here on hits count and PauseMe/ResumeMe stop acting, since the start delay is
			// over.
			MeStarted=true;
			StopCoroutine("WaitStart");
		}
		else
		{
			if(WithShiled)
			{
				anim.CrossFade("walk with shield1",0.5f);
				CurrentAnimationClip="walk with shield1";
			}
			else
			{
				CurrentAnimationClip="walk1";
				anim.CrossFade("walk1",0.2f);
			}
			anim.enabled=true;
			MeStarted=true;
			StartCoroutine("Move_Zombie");
			StopCoroutine("WaitStart");
		}
		GetComponent<AudioSource>().PlayOneShot(Come);
	}
	IEnumerator WaitStart()
	{
		// Counts the remaining delay down each frame; PauseMe stops the count and ResumeMe reuses
		// what is left as the Invoke delay.
		while(true)
		{
			StartWaitTime-=Time.deltaTime;
			yield return 0;
		}
	}
	void OnDisable()
	{
	}
	bool MeStarted;
	void OnTriggerEnter(Collider triggerd)
	{
		string HitName = triggerd.gameObject.name;
		if(!Dead)
		{
			if(MeStarted)
			{
				// Hits only count until 95% of the path, so a monster close to its target ignores
				// projectiles.
				if(time<=0.95f)
				{
					// A trigger hit from any of these projectile names kills outright by setting
					// health to 0.
					if(HitName.Contains("Ball")||HitName.Contains("Bomb") || HitName.Contains("Bat")|| HitName.Contains("Rocket"))
					{
						GetComponent<AudioSource>().PlayOneShot(HeadShotSound);
						UIScript.Instance.Play50(DeadParticle.transform.position,100);
						MyHealth=0;
						if(MyHealth>=0)
						{
							if(!StairPlayer)
							{
								anim.CrossFade("hit1",0.2f);
								Invoke("NormalAnimation",1f);
							}
						}
						if(WithShiled)
						{
							// The shield comes off below 70 health: it is unparented, handed to
							// physics and given SelfDestroy, and WithShiled is cleared so it
							// cannot drop twice.
							if(MyHealth<70)
							{
								Shiled.transform.parent=null;
								Shiled.GetComponent<Rigidbody>().isKinematic=false;
								Shiled.AddComponent<SelfDestroy>();
								WithShiled=false;
							}
						}
						if(HitName.Contains("Ball"))
						{
							GetComponent<AudioSource>().PlayOneShot(Hitme1);
						}
						else if(HitName.Contains("Bomb"))
						{
							GetComponent<AudioSource>().PlayOneShot(Hitme2);
						}
					}
					// Dead is set here, so the !Dead guard above ignores every later hit.
					if(MyHealth<=0)
					{
						Dead_ColliderOFF();
						Dead=true;
					}
				}
			}
		}
	}
	void OnCollisionEnter(Collision hitobject)
	{
		string Hitname = hitobject.gameObject.name;
		if(!Dead)
		{
			if(MeStarted)
			{
				if(time<=0.95f)
				{
					if(Hitname=="Table_1")
					{
						// Furniture in the way is pushed along -x with a force of 1000 instead of
						// stopping the monster.
						hitobject.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-1,0,0)*1000);
					}
					else if(Hitname=="Chair_1" || Hitname=="chair" || Hitname=="stand")
					{
						hitobject.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-1,0,0)*1000);
					}
					else if(Hitname.Contains("Ball") || Hitname.Contains("Bomb") || Hitname.Contains("Bat")||Hitname.Contains("Rocket"))
					{
						// A ball takes away DecreaseHealthNormal, while bomb, bat and rocket kill
						// outright; e.g. 100 health less 40 leaves 60, which also drops a shield.
						if(Hitname.Contains("Ball"))
						{
							MyHealth-=DecreaseHealthNormal;
						}
						else
						{
							MyHealth=0;
						}
						UIScript.Instance.Play50(DeadParticle.transform.position,50);
						if(Hitname.Contains("Ball"))
						{
							GetComponent<AudioSource>().PlayOneShot(Hitme1);
						}
						else if(Hitname.Contains("Bomb"))
						{
							GetComponent<AudioSource>().PlayOneShot(Hitme2);
						}
						if(WithShiled)
						{
							if(MyHealth<70)
							{
								Shiled.transform.parent=null;
								Shiled.GetComponent<Rigidbody>().isKinematic=false;
								Shiled.AddComponent<SelfDestroy>();
								WithShiled=false;
							}
						}
						// A stair walker keeps its stair clip; otherwise NormalAnimation returns
						// to CurrentAnimationClip after 0.5 s.
						if(!StairPlayer)
						{
							anim.CrossFade("hit2",0.2f);
							Invoke("NormalAnimation",0.5f);
						}
						if(MyHealth<=0)
						{
							Dead_ColliderOFF();
							Dead=true;
						}
					}
				}
			}
		}
	}
	void StairLate()
	{
		anim.CrossFade("StairWalk",0.2f);
	}
	Vector3 pos;
	bool randomplaying;
	/// <summary>
	/// Each frame the x and z positions come from the curves at the current progress while the
	/// height stays the same. The loop ends once progress passes 1 and then calls _Reach_Target.
	/// Setting _speed to 0 freezes progress without ending the coroutine.
	/// </summary>
	IEnumerator Move_Zombie()
	{
		while(time<=1)
		{ 
			time+=Time.deltaTime*_speed;
			pos=new Vector3(CurveX.Evaluate(time),transform.position.y,CurveZ.Evaluate(time));
			if(!randomplaying)
			{
				transform.LookAt(pos);
			}
			transform.position = pos;
			// Because this is an else-if chain, at most one gesture starts per frame; a point
			// passed in the same frame fires on a later frame.
			if(RandomAnimationTime[0]<=time && !reach[0])
			{
				StartCoroutine("ZombieRandomAnimation");
				reach[0]=true;
			}
			else if(RandomAnimationTime[1]<=time && !reach[1])
			{
				StartCoroutine("ZombieRandomAnimation");
				reach[1]=true;
			}
			else if(RandomAnimationTime[2]<=time && !reach[2])
			{
				StartCoroutine("ZombieRandomAnimation");
				reach[2]=true;
			}
			else if(RandomAnimationTime[3]<=time && !reach[3])
			{
				StartCoroutine("ZombieRandomAnimation");
				reach[3]=true;
			}
			yield return 0;
		}
		_Reach_Target();
	}
	void _Reach_Target()
	{
		GetComponent<AudioSource>().PlayOneShot(Come);
		DrawLine.Instance.RemoveHitmeEffects();
		// Turns to 180 degrees before the attack clip so the attack faces the same way for every
		// path.
		transform.localEulerAngles=new Vector3(0,180,0);
		anim.CrossFade("both hand attack",0.5f);
		if(!Attacked)
		{
			MeAttacked();
			Attacked=true;
		}
	}
	public void ShockMe()
	{
		
		// Shock only works past 70% of the path; the walk stops at once and ShockEffect applies
		// death one second later.
		if(time >0.7 && !Dead)
		{
			StartCoroutine(ShockEffect());
			StopCoroutine("Move_Zombie");
			
		}
		
	}
	public IEnumerator ShockEffect()
	{
		anim.CrossFade("get shocked start",0.2f);
		Dead_ColliderOFF();
		yield return new WaitForSeconds(1f);
		MyHealth=0;
		DeadParticle.Play();
		Dead=true;
		Attacked=false;
	}
	IEnumerator ZombieRandomAnimation()
	{
		// Saves the speed and then halts the walk; if the speed is already 0 at this point, 0 is
		// what gets restored.
		float DefSpeed=_speed;
		_speed=0;
		transform.LookAt(new Vector3(CurveX.Evaluate(1),transform.position.y,CurveZ.Evaluate(1)));
		randomplaying=true;
		// A boot thrower first shows a throw warning at its position and waits 1 s before the
		// throw clip.
		if(bootThrow)
		{
			UIScript.Instance.SetThrowIndication(transform.position);
			yield return new WaitForSeconds(1f);
			anim.CrossFade("throw animation",0.2f);
		}
		else
		{
			anim.CrossFade(playani[Random.Range(0,(playani.Length-1))],0.2f);
		}
		CurrentAnimationClip=playani[Random.Range(0,(playani.Length-1))];
		// After 3 s the monster goes back to walking; speed is restored only if DrawLine.Pause is
		// not set.
		yield return new WaitForSeconds(3f);
		randomplaying=false;
		if(WithShiled)
		{
			anim.CrossFade("walk with shield1",0.5f);
			CurrentAnimationClip="walk with shield1";
		}
		else
		{
			CurrentAnimationClip="walk1";
			anim.CrossFade("walk1",0.2f);
		}
		if(!DrawLine.Pause)
		{
			_speed=DefSpeed;
		}
	}
	
	public void ThrowAniamtion()
	{
		// Does nothing once an attack has happened or while a hit effect is on; it only returns to
		// the crazy3 clip.
		if(!Attacked && !DrawLine.hiteffecton)
		{
			GameObject Throw=Instantiate(Shoes,Shoes.transform.position,Quaternion.identity) as GameObject;
			Throw.AddComponent<SelfDestroy>();
			// The clone flies to HitMePosition in 0.7 s and turns to its angles in 0.5 s; the held
			// shoe is hidden and shown again after 2.5 s.
			PRIDALIN.Animation2D.DoAnimate(Throw.transform,HitMePosition.position,PRIDALIN.Animation2D.AnimationMode.Position,false,0.0f,animcurve,0.7f,Vector3.one);
			PRIDALIN.Animation2D.DoAnimate(Throw.transform,HitMePosition.eulerAngles,PRIDALIN.Animation2D.AnimationMode.EulerAngles,false,0.0f,animcurve,0.5f,Vector3.one);
			Invoke("NormalAnimation2",0.2f);
			Shoes.SetActive(false);
			StartCoroutine(SetActiveAfter(Shoes,true,2.5f));
			DrawLine.Instance.HitMeEffects1(Throw);
		}
		else
		{
			NormalAnimation2();
		}
	}
	public void NormalAnimation()
	{
		anim.CrossFade(CurrentAnimationClip,0.2f);
	}
	void NormalAnimation2()
	{
		if(!Dead)
		{
			anim.CrossFade("crazy3",0.5f);
		}
	}
	IEnumerator SetActiveAfter(GameObject target,bool active,float seconds)
	{
		yield return new WaitForSeconds(seconds);
		target.SetActive(active);
	}

	void MeAttacked()
	{
		DrawLine.Instance.AttackEffect();
	}
	public void Dead_ColliderOFF()
	{
		GetComponent<AudioSource>().PlayOneShot(DeadSound1);
		// Stops both movement coroutines and disables every box collider and the sphere collider,
		// so no further hits or walking can happen.
		StopCoroutine("ZombieRandomAnimation");
		StopCoroutine("Move_Zombie");
		BoxCollider[] Allboxs;
		Allboxs=transform.GetComponents<BoxCollider>();
		foreach(BoxCollider box in Allboxs)
		{
			box.enabled=false;
		}
		transform.GetComponent<SphereCollider>().enabled=false;
		DrawLine.Instance.StartCoroutine("EnmeyCount");
		// Random.Range(4,10) gives 4 to 9: even results (4, 6, 8) pick death1 and odd results (5,
		// 7, 9) pick death2, three each.
		int roll=Random.Range(4,10);
		if(roll%2==0)
		{
			CurrentAnimationClip="death1";
		}
		else
		{
			CurrentAnimationClip="death2";
		}
		anim.CrossFade(CurrentAnimationClip,0.5f);
		if(UIScript.Current_Level ==4&&MyNo==AINO.Five)
		{
			// The stair monster leaves no body: the scene's stair particle is moved to it and
			// played, and the object is deactivated.
			GameObject.Find("StairDeathParticle").transform.position=transform.position;
			GameObject.Find("StairDeathParticle").GetComponent<ParticleSystem>().Play();
			gameObject.SetActive(false);
		}
		DeadParticle.Play();
	}
	/// <summary>
	/// A speed of 0 also disables the animator, freezing the pose together with the path progress.
	/// </summary>
	public float set_speed
	{
		set { 
			_speed=value;
			if(value==0)
			{
				anim.enabled=false;
			}
			else
			{
				anim.enabled=true;
			}
		}
	}
	public void PauseMe()
	{
		// Only the start delay can be paused: cancelling the invoke and stopping WaitStart leaves
		// the remaining seconds in StartWaitTime for ResumeMe.
		if(!MeStarted)
		{
			if(IsInvoking("Late_MeStart"))
			{
				CancelInvoke("Late_MeStart");
			}
			StopCoroutine("WaitStart");
		}
	}
	public void ResumeMe()
	{
		if(!MeStarted)
		{
			Invoke("Late_MeStart",StartWaitTime);
			StartCoroutine("WaitStart");
		}
	}
	public void StairComplated()
	{
		// The guard makes this run once; root motion is dropped, the height snaps to the floor
		// value and curve walking continues from the current progress.
		if(StairPlayer)
		{
			
			anim.applyRootMotion=false;
			Vector3 floorPos=transform.position;
			floorPos.y=1.521878f;
			transform.position=floorPos;
			anim.StopPlayback();
			anim.CrossFade("walk2",0.2f);
			StartCoroutine("Move_Zombie");
			StairPlayer=false;
		}
	}
	public void footstepsound()
	{

	}
}
