/*
 * Drives one enemy that walks a waypoint path toward the player, pauses at each waypoint to play
 * an idle or throw clip, and attacks once it reaches the end. Start gathers waypoints from the
 * scene's path objects and schedules Startlate, which sets speed, equipment, health and the first
 * Destination. It also schedules MeLateStart, which places the enemy and lets it move. Update
 * alternates between walking to Destination and waiting waitspeed seconds, and MyNextPos advances
 * herePos. Projectile hits lower MyHealth, and at zero Dead_ColliderOFF plays the death. The
 * static Attacked and PauseMe are shared by every instance, so one enemy's attack halts all
 * movement.
 */
using Eltetix.CrazySlingShoot;
using Eltetix.CrazySlingShoot.Enums;
using System;
using System.Collections;
using UnityEngine;

public class AI1Level : MonoBehaviour
{
	public Animator Anim;

	public string[] AnimationName;

	public Transform[] Positions1;

	public Transform[] Positions2;

	public Transform[] Positions3;

	public Transform[] Positions4;

	public Transform[] Positions5;

	public float WalkTimeCal;

	public float WaitTimeCal;

	public string[] RandomAnimation;

	/// <summary>
	/// Counts projectile contacts that arrive through the trigger collider.
	/// </summary>
	public int Headshot;

	public int Hittedshot;

	private int unusedValue;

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

	public AILEVEL MyEffeciency;

	public AINO MyNo;

	public Gender MyGen;

	public Transform[] StartPositions;

	public bool isrespwan;

	public float StartWaitTime;

	/// <summary>
	/// Shared by all enemies: the first enemy to finish its path sets it. While it is set, Update
	/// moves no enemy and ThrowAniamtion only plays the idle clip. ShockEffect clears it.
	/// </summary>
	public static bool Attacked;

	public bool walkon;

	public Vector3 Destination;

	public ParticleSystem DeadParticle;

	private bool FirstStart;

	public GameObject Helmet;

	public bool WithHelmet;

	public GameObject Trash;

	public bool WithTrash;

	/// <summary>
	/// Assigned in the constructor, so with several enemies it refers to the one constructed last.
	/// </summary>
	public static AI1Level Instance;

	/// <summary>
	/// Seconds waited so far at the current waypoint; walking resumes once it reaches waitspeed.
	/// </summary>
	private float mywt;

	private string[] runani = new string[]
	{
		"run1",
		"run2",
		"run3"
	};

	/// <summary>
	/// Some names repeat, so a uniform index 0–9 gives crazy1 and crazy3 each a 4 in 10 chance and
	/// each help clip a 1 in 10 chance.
	/// </summary>
	private string[] playani = new string[]
	{
		"crazy1",
		"crazy1",
		"crazy3",
		"help left side",
		"crazy3",
		"crazy1",
		"help right side",
		"crazy3",
		"crazy3",
		"crazy1"
	};

	/// <summary>
	/// Latched once the path end is reached; Update then does nothing until ResetMe clears it.
	/// </summary>
	private bool reach;

	/// <summary>
	/// Shared pause flag: while true, Update skips movement for every enemy.
	/// </summary>
	public static bool PauseMe;

	/// <summary>
	/// One past the index of the waypoint in Destination. Startlate aims at waypoint 0 while this
	/// is 1, and each MyNextPos call moves both on by one.
	/// </summary>
	public int herePos = 1;

	public int mypathlength;

	private AI1Level()
	{
		AI1Level.Instance = this;
	}
	private void Awake()
	{
	}
	private void Start()
	{
		// Startlate and ResetMe set the shoe's visibility again, so all three places must agree
		// with bootThrow.
		this.Shoes.SetActive(this.bootThrow);
		// Waypoint order is the child order under each path object.
		Transform path = GameObject.Find("Ai1Path").transform;
		this.Positions1 = new Transform[path.childCount];
		for (int i = 0; i < path.childCount; i++)
		{
			this.Positions1[i] = path.GetChild(i);
		}
		path = GameObject.Find("Ai2Path").transform;
		this.Positions2 = new Transform[path.childCount];
		for (int i = 0; i < path.childCount; i++)
		{
			this.Positions2[i] = path.GetChild(i);
		}
		path = GameObject.Find("Ai3Path").transform;
		this.Positions3 = new Transform[path.childCount];
		for (int i = 0; i < path.childCount; i++)
		{
			this.Positions3[i] = path.GetChild(i);
		}
		path = GameObject.Find("Ai4Path").transform;
		this.Positions4 = new Transform[path.childCount];
		for (int i = 0; i < path.childCount; i++)
		{
			this.Positions4[i] = path.GetChild(i);
		}
		// Assumes the first path has at least six waypoints, because index i + 1 reaches 5.
		for (int i = 0; i < 5; i++)
		{
			// Turns each of the first five waypoints toward the one after it.
			this.Positions1[i].LookAt(this.Positions1[i + 1]);
		}
		// Has five slots, but the loop fills only four; slot 4 is filled only for the fifth enemy
		// on level 3 below.
		this.StartPositions = new Transform[5];
		for (int i = 0; i < 4; i++)
		{
			this.StartPositions[i] = GameObject.Find("AiPos" + (i + 1).ToString()).transform;
		}
		// HitMePosition is where ThrowAniamtion sends the thrown copy: ShoePos for an object named
		// "Shoe", otherwise SkullPos.
		if (this.Shoes.gameObject.name == "Shoe")
		{
			this.HitMePosition = GameObject.Find("ShoePos").transform;
		}
		else
		{
			this.HitMePosition = GameObject.Find("SkullPos").transform;
		}
		// Only the fifth enemy on level 3 loads Ai5Path. MeStarted stays false so it cannot walk
		// until StairComplated runs.
		if (UIScript.Current_Level == 3 && this.MyNo == AINO.Five)
		{
			this.StartPositions[4] = GameObject.Find("AiPos5").transform;
			path = GameObject.Find("Ai5Path").transform;
			this.Positions5 = new Transform[path.childCount];
			for (int i = 0; i < path.childCount; i++)
			{
				this.Positions5[i] = path.GetChild(i);
			}
			this.MeStarted = false;
			this.waitspeed = 2f;
			this.walkingspeed = 2f;
		}
		// With a non-negative StartWaitTime, Startlate runs first, so mypathlength and Destination
		// exist before MeLateStart allows Update to move.
		base.Invoke("Startlate", 0.2f);
		base.Invoke("MeLateStart", this.StartWaitTime + 1f);
	}
	private void Startlate()
	{
		// Speed grows with the level counter. For example, a counter of 5 gives 4, and 0 keeps the
		// inspector value. Levels other than 1 and 2 keep it unchanged.
		if (UIScript.Current_Level == 1)
		{
			if (DrawLine.Level1Counter >= 7)
			{
				this.walkingspeed = 6f;
			}
			else if (DrawLine.Level1Counter >= 4)
			{
				this.walkingspeed = 4f;
			}
			else if (DrawLine.Level1Counter >= 1)
			{
				this.walkingspeed = 2f;
			}
		}
		else if (UIScript.Current_Level == 2)
		{
			if (DrawLine.Level2Counter >= 7)
			{
				this.walkingspeed = 6f;
			}
			else if (DrawLine.Level2Counter >= 4)
			{
				this.walkingspeed = 4f;
			}
			else if (DrawLine.Level2Counter >= 1)
			{
				this.walkingspeed = 2f;
			}
		}
		switch (this.MyNo)
		{
		case AINO.One:
			this.mypathlength = this.Positions1.Length;
			break;
		case AINO.Two:
			this.mypathlength = this.Positions2.Length;
			break;
		case AINO.Three:
			this.mypathlength = this.Positions3.Length;
			break;
		case AINO.Four:
			this.mypathlength = this.Positions4.Length;
			break;
		case AINO.Five:
			// Positions5 exists only after the level 3 branch in Start has run.
			this.mypathlength = this.Positions5.Length;
			break;
		}
		if (this.WithGuard)
		{
			this.MySkin.material = this.Guard;
		}
		else
		{
			this.MySkin.material = this.NoGuard;
		}
		if (this.WithShiled)
		{
			this.Shiled.SetActive(true);
		}
		else
		{
			this.Shiled.SetActive(false);
		}
		if (this.bootThrow)
		{
			this.Shoes.SetActive(true);
		}
		else
		{
			this.Shoes.SetActive(false);
		}
		if (this.MyGen == Gender.Male)
		{
			if (this.WithHelmet)
			{
				this.Helmet.SetActive(true);
			}
			else
			{
				this.Helmet.SetActive(false);
			}
			if (this.WithTrash)
			{
				this.Trash.SetActive(true);
			}
			else
			{
				this.Trash.SetActive(false);
			}
		}
		// Any other difficulty value keeps the inspector MyHealth.
		switch (this.MyEffeciency)
		{
		case AILEVEL.Normal:
			this.MyHealth = 100;
			break;
		case AILEVEL.Medium:
			this.MyHealth = 150;
			break;
		case AILEVEL.High:
			this.MyHealth = 200;
			break;
		case AILEVEL.Extrme:
			this.MyHealth = 250;
			break;
		}
		switch (this.MyNo)
		{
		case AINO.One:
			this.Destination = this.Positions1[0].position;
			break;
		case AINO.Two:
			this.Destination = this.Positions2[0].position;
			break;
		case AINO.Three:
			this.Destination = this.Positions3[0].position;
			break;
		case AINO.Four:
			this.Destination = this.Positions4[0].position;
			break;
		case AINO.Five:
			this.Destination = this.Positions5[0].position;
			break;
		}
	}
	private void Update()
	{
		if (!this.reach && !AI1Level.PauseMe && !this.Dead && !AI1Level.Attacked && this.MeStarted && !this.StopMe)
		{
			if (this.walkon)
			{
				// MoveTowards never overshoots and returns Destination exactly once it is within
				// one step, so the equality test below can become true.
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.Destination, Time.deltaTime * this.walkingspeed);
				if (this.MyNo == AINO.One)
				{
					// Enemy One faces its next waypoint until the last two, then faces waypoint 5.
					// Enemy Five has no branch and keeps the facing set by waitForTime.
					if (this.herePos < this.mypathlength - 2)
					{
						base.transform.LookAt(this.Positions1[this.herePos]);
					}
					else
					{
						base.transform.LookAt(this.Positions1[5].position);
					}
				}
				else if (this.MyNo == AINO.Two)
				{
					if (this.herePos < this.mypathlength - 1)
					{
						base.transform.LookAt(this.Positions2[this.herePos]);
					}
					else
					{
						base.transform.LookAt(this.Positions2[this.mypathlength - 1]);
					}
				}
				else if (this.MyNo == AINO.Three)
				{
					if (this.herePos < this.mypathlength - 1)
					{
						base.transform.LookAt(this.Positions3[this.herePos]);
					}
					else
					{
						base.transform.LookAt(this.Positions3[this.mypathlength - 1]);
					}
				}
				else if (this.MyNo == AINO.Four)
				{
					if (this.herePos < this.mypathlength - 1)
					{
						base.transform.LookAt(this.Positions4[this.herePos]);
					}
					else
					{
						base.transform.LookAt(this.Positions4[this.mypathlength - 1]);
					}
				}
				if (base.transform.position == this.Destination)
				{
					// herePos equals the path length only while the last waypoint is the
					// Destination, so this is the end of the path.
					if (this.herePos == this.mypathlength)
					{
						this.reach = true;
						if (!AI1Level.Attacked)
						{
							DrawLine.Instance.RemoveHitmeEffects();
							this.Anim.CrossFade("both hand attack", 0.5f);
							AI1Level.Attacked = true;
							// Snaps to the first path's waypoint 5 and turns 180° about Y,
							// whatever path this enemy walked.
							base.transform.position = this.Positions1[5].position;
							base.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
							this.walkon = false;
							this.MeAttacked();
						}
					}
					else
					{
						this.MyNextPos();
						this.waitForTime();
						this.walkon = false;
						this.mywt = 0f;
					}
				}
			}
			else if (this.mywt < this.waitspeed)
			{
				this.mywt += Time.deltaTime;
			}
			else
			{
				if (!this.WithShiled)
				{
					int run = UnityEngine.Random.Range(0, 3);
					this.Anim.CrossFade(this.runani[run], 0.5f);
					this.CurrentAnimationClip = this.runani[run];
				}
				else
				{
					this.Anim.CrossFade("walk with shield1", 0.5f);
					this.CurrentAnimationClip = "walk with shield1";
				}
				this.walkon = true;
			}
		}
	}
	private void MeLateStart()
	{
		// Enemy Five only plays the stair clip here; StairComplated later sets its MeStarted.
		if (this.MyNo != AINO.Five)
		{
			this.MeStarted = true;
		}
		else
		{
			base.Invoke("PlayerStairWalk", 3f);
		}
		// Each enemy number uses its own start marker; Five's marker exists only on level 3.
		switch (this.MyNo)
		{
		case AINO.One:
			base.transform.position = this.StartPositions[0].position;
			break;
		case AINO.Two:
			base.transform.position = this.StartPositions[1].position;
			break;
		case AINO.Three:
			base.transform.position = this.StartPositions[2].position;
			break;
		case AINO.Four:
			base.transform.position = this.StartPositions[3].position;
			break;
		case AINO.Five:
			base.transform.position = this.StartPositions[4].position;
			break;
		}
	}
	private void PlayerStairWalk()
	{
		this.CurrentAnimationClip = "StairWalk";
		this.Anim.CrossFade("StairWalk", 2f);
	}
	private void MyNextPos()
	{
		// Aims at waypoint herePos, shifted 1–2 units along x unless it is the last waypoint,
		// which stays exact. For example, with herePos 2 on a six-point path, the target is
		// waypoint 2 plus about 1.4 on x, and herePos becomes 3.
		if (this.MyNo == AINO.One)
		{
			this.Destination = this.Positions1[this.herePos].position;
			if (this.herePos < this.Positions1.Length - 1)
			{
				this.Destination = new Vector3(this.Destination.x + UnityEngine.Random.Range(1f, 2f), this.Destination.y, this.Destination.z);
			}
		}
		else if (this.MyNo == AINO.Two)
		{
			this.Destination = this.Positions2[this.herePos].position;
			if (this.herePos < this.Positions2.Length - 1)
			{
				this.Destination = new Vector3(this.Destination.x + UnityEngine.Random.Range(1f, 2f), this.Destination.y, this.Destination.z);
			}
		}
		else if (this.MyNo == AINO.Three)
		{
			this.Destination = this.Positions3[this.herePos].position;
			if (this.herePos < this.Positions3.Length - 1)
			{
				this.Destination = new Vector3(this.Destination.x + UnityEngine.Random.Range(1f, 2f), this.Destination.y, this.Destination.z);
			}
		}
		else if (this.MyNo == AINO.Four)
		{
			this.Destination = this.Positions4[this.herePos].position;
			if (this.herePos < this.Positions4.Length - 1)
			{
				this.Destination = new Vector3(this.Destination.x + UnityEngine.Random.Range(1f, 2f), this.Destination.y, this.Destination.z);
			}
		}
		else if (this.MyNo == AINO.Five)
		{
			this.Destination = this.Positions5[this.herePos].position;
			if (this.herePos < this.Positions5.Length - 1)
			{
				this.Destination = new Vector3(this.Destination.x + UnityEngine.Random.Range(1f, 2f), this.Destination.y, this.Destination.z);
			}
		}
		this.herePos++;
		this.mywt = 0f;
		this.waitForTime();
	}
	private void waitForTime()
	{
		// Runs after herePos has advanced, so 3 and 5 mean pauses at waypoints 1 and 3. The throw
		// clip leaves CurrentAnimationClip unchanged, so NormalAnimation after a hit returns to
		// the earlier clip.
		if ((this.herePos == 3 || this.herePos == 5) && this.bootThrow)
		{
			this.Anim.CrossFade("throw animation", 0.5f);
		}
		else
		{
			int idle = UnityEngine.Random.Range(0, 10);
			this.Anim.CrossFade(this.playani[idle], 0.5f);
			this.CurrentAnimationClip = this.playani[idle];
		}
		// While waiting, every enemy faces waypoint 5 of the first path.
		base.transform.LookAt(this.Positions1[5]);
	}
	/// <summary>
	/// Checked by Update. Stop, Resume, ShockEffect and ResetMe set or clear it.
	/// </summary>
	private bool StopMe;
	public void Stop()
	{
		this.StopMe = true;
	}
	public void Resume()
	{
		this.StopMe = false;
	}
	private void OnTriggerEnter(Collider triggerd)
	{
		// Dead is set only after health drops to zero, so contacts after death are ignored.
		if (!this.Dead)
		{
			// Projectiles are recognised by a name substring, and a trigger contact costs
			// DecreaseHealthHeadShot. hit1 plays, and NormalAnimation restores the current clip
			// after one second.
			if (triggerd.gameObject.name.Contains("Ball") || triggerd.gameObject.name.Contains("Bomb") || triggerd.gameObject.name.Contains("Bat") || triggerd.gameObject.name.Contains("Rocket"))
			{
				Debug.Log(triggerd.gameObject.name);
				this.Headshot++;
				this.Anim.CrossFade("hit1", 0.2f);
				base.Invoke("NormalAnimation", 1f);
				this.MyHealth -= this.DecreaseHealthHeadShot;
			}
			if (this.MyHealth <= 0)
			{
				this.Dead_ColliderOFF();
				this.Dead = true;
			}
		}
	}
	private void OnCollisionEnter(Collision hitobject)
	{
		if (!this.Dead)
		{
			if (hitobject.gameObject.name == "Table_1")
			{
				// Pushes the named furniture along negative x with a force of 1000; the hit object
				// must carry a Rigidbody.
				hitobject.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-1f, 0f, 0f) * 1000f);
			}
			else if (hitobject.gameObject.name == "Chair_1" || hitobject.gameObject.name == "chair" || hitobject.gameObject.name == "stand")
			{
				hitobject.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-1f, 0f, 0f) * 1000f);
			}
			else if (hitobject.gameObject.name.Contains("Ball") || hitobject.gameObject.name.Contains("Bomb") || hitobject.gameObject.name.Contains("Bat") || hitobject.gameObject.name.Contains("Rocket"))
			{
				// Collider contact costs DecreaseHealthNormal. For example, 100 health with a cost
				// of 30 gives 70, 40, 10, then -20 and death.
				this.MyHealth -= this.DecreaseHealthNormal;
				this.Anim.CrossFade("hit2", 0.2f);
				base.Invoke("NormalAnimation", 0.5f);
				if (this.MyHealth <= 0)
				{
					this.Dead_ColliderOFF();
					this.Dead = true;
				}
			}
		}
	}
	/// <summary>
	/// Curve passed to both DoAnimate calls for the thrown copy.
	/// </summary>
	public PRIDALIN.PRIDALINAnimationCurve ac;
	public float waitspeed;
	public float walkingspeed;
	public void ThrowAniamtion()
	{
		// A copy is thrown only while no enemy has attacked and no hit effect is showing;
		// otherwise only the idle clip plays.
		if (!AI1Level.Attacked && !DrawLine.hiteffecton)
		{
			// A copy of the held shoe is animated in position and rotation to HitMePosition. The
			// held shoe is hidden for 1.5 seconds, and the copy is handed to DrawLine.
			GameObject shoe = UnityEngine.Object.Instantiate(this.Shoes, this.Shoes.transform.position, Quaternion.identity) as GameObject;
			PRIDALIN.Animation2D.DoAnimate(shoe.transform, this.HitMePosition.position, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, this.ac, 0.4f, Vector3.one);
			PRIDALIN.Animation2D.DoAnimate(shoe.transform, this.HitMePosition.eulerAngles, PRIDALIN.Animation2D.AnimationMode.EulerAngles, false, 0f, this.ac, 0.2f, Vector3.one);
			base.Invoke("NormalAnimation2", 0f);
			this.Shoes.SetActive(false);
			base.StartCoroutine(this.SetActiveAfter(this.Shoes, true, 1.5f));
			DrawLine.Instance.HitMeEffects1(shoe);
		}
		else
		{
			this.NormalAnimation2();
		}
	}
	private void NormalAnimation2()
	{
		this.Anim.CrossFade("crazy3", 0.5f);
	}
	/// <summary>
	/// After death CurrentAnimationClip is death1, so a NormalAnimation still pending from the
	/// killing hit fades back to the death clip.
	/// </summary>
	public void NormalAnimation()
	{
		this.Anim.CrossFade(this.CurrentAnimationClip, 0.2f);
	}
	private IEnumerator SetActiveAfter(GameObject obj, bool active, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		obj.SetActive(active);
		yield break;
	}
	/// <summary>
	/// Turns off every BoxCollider and the SphereCollider so no further hits register. It does not
	/// set Dead; callers do that.
	/// </summary>
	public void Dead_ColliderOFF()
	{
		foreach (BoxCollider collider in base.transform.GetComponents<BoxCollider>())
		{
			collider.enabled = false;
		}
		base.transform.GetComponent<SphereCollider>().enabled = false;
		DrawLine.Instance.StartCoroutine("EnmeyCount");
		this.CurrentAnimationClip = "death1";
		this.Anim.CrossFade(this.CurrentAnimationClip, 0.5f);
		// On level 3 the fifth enemy is hidden and the stair particle plays at its position
		// instead.
		if (UIScript.Current_Level == 3 && this.MyNo == AINO.Five)
		{
			GameObject.Find("StairDeathParticle").transform.position = base.transform.position;
			GameObject.Find("StairDeathParticle").GetComponent<ParticleSystem>().Play();
			base.gameObject.SetActive(false);
		}
		this.DeadParticle.Play();
	}
	/// <summary>
	/// Restores colliders, equipment, health, the first waypoint and movement, then reruns Start,
	/// which re-reads the paths and schedules Startlate and MeLateStart again. The static Attacked is
	/// not reset here.
	/// </summary>
	public void ResetMe()
	{
		foreach (BoxCollider collider in base.transform.GetComponents<BoxCollider>())
		{
			collider.enabled = true;
		}
		base.transform.GetComponent<SphereCollider>().enabled = true;
		if (this.WithGuard)
		{
			this.MySkin.material = this.Guard;
		}
		else
		{
			this.MySkin.material = this.NoGuard;
		}
		if (this.WithShiled)
		{
			this.Shiled.SetActive(true);
		}
		else
		{
			this.Shiled.SetActive(false);
		}
		if (this.bootThrow)
		{
			this.Shoes.SetActive(true);
		}
		else
		{
			this.Shoes.SetActive(false);
		}
		if (this.MyGen == Gender.Male)
		{
			if (this.WithHelmet)
			{
				this.Helmet.SetActive(true);
			}
			else
			{
				this.Helmet.SetActive(false);
			}
			if (this.WithTrash)
			{
				this.Trash.SetActive(true);
			}
			else
			{
				this.Trash.SetActive(false);
			}
		}
		switch (this.MyEffeciency)
		{
		case AILEVEL.Normal:
			this.MyHealth = 100;
			break;
		case AILEVEL.Medium:
			this.MyHealth = 150;
			break;
		case AILEVEL.High:
			this.MyHealth = 200;
			break;
		case AILEVEL.Extrme:
			this.MyHealth = 250;
			break;
		}
		this.Dead = false;
		this.MeStarted = false;
		// Value 1 matches Startlate aiming at waypoint 0 again.
		this.herePos = 1;
		this.reach = false;
		this.StopMe = false;
		this.Start();
	}
	private void MeAttacked()
	{
		DrawLine.Instance.AttackEffect();
	}

	public void ShockMe()
	{
		// Only works once herePos is at least 5, that is, after the pause at waypoint 3.
		if (this.herePos >= 5 && !this.Dead)
		{
			base.StartCoroutine(this.ShockEffect());
		}
	}

	/// <summary>
	/// Stops movement and turns off colliders at once. After one second it marks the enemy dead and
	/// clears the shared Attacked so other enemies can move again.
	/// </summary>
	public IEnumerator ShockEffect()
	{
		this.StopMe = true;
		this.Anim.CrossFade("get shocked start", 0.2f);
		this.Dead_ColliderOFF();
		yield return new WaitForSeconds(1f);
		this.MyHealth = 0;
		this.DeadParticle.Play();
		this.Dead = true;
		AI1Level.Attacked = false;
		yield break;
	}
	/// <summary>
	/// Gates Update; the fifth enemy keeps it false until StairComplated.
	/// </summary>
	private bool MeStarted;
	public void StairComplated()
	{
		// Needs Positions5, which is loaded only for the fifth enemy on level 3. The enemy snaps
		// to that path's first waypoint and may then start walking.
		this.Anim.StopPlayback();
		base.transform.position = this.Positions5[0].position;
		this.MeStarted = true;
		this.Anim.CrossFade("crazy3", 0.1f);
	}
}
