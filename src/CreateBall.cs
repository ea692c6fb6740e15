/*
 * Runs the pool of thrown projectiles and fires them from MainBall's position. Start fills
 * FreeList with 20 hidden ball clones, or with 20 hidden bomb clones on a bomb level. ShootBall
 * takes from FreeList into InuseList, and AddToBack, ResetPool and RearangeBallList return objects
 * to FreeList. Bat, rocket and power-bomb shots are new instances instead, marked to destroy
 * themselves. The shared g field holds the last object fired.
 */
using UnityEngine;
using System.Collections.Generic;
using PRIDALIN;

public class CreateBall : MonoBehaviour {
	public Transform MainBall;

	public GameObject[] Balls;
	public List<GameObject> FreeList;
	public List<GameObject> InuseList;
	public GameObject g;

	public GameObject Bomb;
	public GameObject Dummybomb;
	public bool isbomblevel = false;

	public static CreateBall Instance;

	public float PowerMultiplyer;
	public bool PowerBomb = false;

	public GameObject BatDummy;
	public GameObject Bat;
	public bool BatShoot = false;

	public GameObject RocketDummy;
	public GameObject Rocket;
	public bool RocketShoot = false;

	public GameObject BallPrefeb;

	public AudioClip BombStartSound;
	public AudioClip SlingRealseSound;
	public AudioClip Batclip;
	public AudioClip RocketClip;

	/// <summary>
	/// Sets the static Instance when the component is constructed, so other scripts can reach it
	/// before Start runs.
	/// </summary>
	CreateBall(){
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		if(!isbomblevel){
			FreeList = new List<GameObject>();
			// Balls must have at least 20 slots, because each clone is also stored by index for
			// RearangeBallList.
			for(int i = 0; i < 20; i++){
				GameObject clone = (GameObject)Instantiate(BallPrefeb, BallPrefeb.transform.position, BallPrefeb.transform.rotation);
				clone.name = "Ball" + i.ToString();
				clone.transform.parent = transform;
				clone.SetActive(false);
				Balls[i] = clone;
				FreeList.Add(clone);
			}
			Dummybomb.SetActive(false);
		}else{
			BombListAdd();
		}
	}

	public void RemoveBomb(){
		isbomblevel = false;
		// Destroys the pooled bombs, then reruns Start with isbomblevel cleared so that a fresh
		// ball pool is built.
		for(int a = 0; a < FreeList.Count;a++){
			Destroy(FreeList[a]);
		}
		Dummybomb.SetActive(false);
		Start();
	}

	public void BombListAdd(){
		MainBall.transform.GetComponent<Renderer>().enabled = false;
		Dummybomb.SetActive(true);
		FreeList = new List<GameObject>();
		isbomblevel = true;
		for(int i = 0; i < 20; i++){
			GameObject clone = (GameObject)Instantiate(Bomb, Bomb.transform.position, Bomb.transform.rotation);
			clone.name = "Bomb" + i.ToString();
			clone.transform.parent = transform;
			clone.SetActive(false);
			FreeList.Add(clone);
		}
	}

	public void ShootBall (Vector3 Pos) {
		// Pooled shot only when no special flag is set; otherwise BatShoot wins over RocketShoot,
		// and the last branch is the power bomb. Each special flag is cleared after one shot.
		if(!PowerBomb && !BatShoot && !RocketShoot){
			//select a free ball from the free list
			g = FreeList[0];
			InuseList.Add(g);

			//turn it on
			g.SetActive(true);
			g.GetComponent<Renderer>().enabled = true;

			//remove it from the free list
			FreeList.RemoveAt(0);

			//move it to the players position
			g.transform.position = MainBall.position;

			g.GetComponent<Rigidbody>().isKinematic = false;
			g.GetComponent<Rigidbody>().useGravity = false;
			if(isbomblevel){
				PowerMultiplyer = 10f;
			}else{
				PowerMultiplyer = 2f;
			}
			// With Pos of length 1, the force is 2000 on normal levels and 10000 on bomb levels.
			g.GetComponent<Rigidbody>().AddForce(Pos * 1000*PowerMultiplyer);
		}else if(BatShoot){
			g = (GameObject)Instantiate(Bat, Bat.transform.position, Bat.transform.rotation);
			g.transform.position = Bat.transform.position;
			g.SetActive(true);
			
			g.GetComponent<BallThrow>().RocketParticle.Play();
			g.GetComponent<BallThrow>().SelefDestroy = true;
			
			g.GetComponent<Rigidbody>().isKinematic = false;
			g.GetComponent<Rigidbody>().useGravity = false;
			// A fixed 7000 times Pos, and the same for rockets, with no level multiplier.
			g.GetComponent<Rigidbody>().AddForce(Pos * 700*10);
			BatShoot = false;
			GetComponent<AudioSource>().PlayOneShot(Batclip);
			BatDummy.SetActive(false);
			MainBall.transform.GetComponent<Renderer>().enabled = true;
		}else if(RocketShoot){
			g = (GameObject)Instantiate(Rocket, RocketDummy.transform.position, RocketDummy.transform.rotation);
			g.transform.position = RocketDummy.transform.position;
			g.SetActive(true);
			
			g.GetComponent<BallThrow>().RocketParticle.Play();
			g.GetComponent<BallThrow>().SelefDestroy = true;
			
			g.GetComponent<Rigidbody>().isKinematic = false;
			g.GetComponent<Rigidbody>().useGravity = false;
			g.GetComponent<Rigidbody>().AddForce(Pos * 700*10);
			GetComponent<AudioSource>().PlayOneShot(RocketClip);
			RocketShoot = false;
			RocketDummy.SetActive(false);
			
			MainBall.transform.GetComponent<Renderer>().enabled = true;
		}else{
			g = (GameObject)Instantiate(Bomb, Bomb.transform.position, Bomb.transform.rotation);
			g.transform.position = MainBall.position;
			g.SetActive(true);

			g.GetComponent<BallThrow>().SelefDestroy = true;

			g.GetComponent<Rigidbody>().isKinematic = false;
			g.GetComponent<Rigidbody>().useGravity = false;

			g.GetComponent<Rigidbody>().AddForce(Pos * 1000*10);
			PowerBomb = false;
			Dummybomb.SetActive(false);
			MainBall.transform.GetComponent<Renderer>().enabled = true;

		}
		GetComponent<AudioSource>().clip = null;
		// On bomb levels the dummy bomb disappears for 0.6 seconds after every shot, then
		// ActiveDummyBomb shows it again.
		if(isbomblevel){
			Dummybomb.SetActive(false);
			Invoke("ActiveDummyBomb",0.6f);
		}	
	}
	public void ActiveDummyBomb(){
		// Sets BombStartSound as the source clip because ShootBall clears the clip before each
		// rescheduling.
		GetComponent<AudioSource>().clip = BombStartSound;
		GetComponent<AudioSource>().Play();
		Dummybomb.SetActive(true);
	}
	public void RearangeBallList () {
		// Rebuilds both lists from Balls. Objects are parked at height 200 but not deactivated.
		FreeList = new List<GameObject>();
		//reposition all the balls back to free list
		for(int i = 0; i < 20; i++){
			Balls[i].transform.position = new Vector3(0, 200, 0);
			FreeList.Add(Balls[i]);
		}
		InuseList = new List<GameObject>();
		g = null;
	}

	public void ResetPool () {
		//reposition all the balls back to free list
		while(InuseList.Count > 0){
			GameObject g = InuseList[0];
			g.transform.localPosition = MainBall.transform.localPosition;
			g.GetComponent<Rigidbody>().isKinematic = false;
			g.GetComponent<Rigidbody>().velocity = Vector3.zero;
			g.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			g.GetComponent<Rigidbody>().useGravity = false;
			g.SetActive(false);
			FreeList.Add(g);
			InuseList.Remove(g);	
		}
	}

	public void AddToBack (GameObject g) {
		// Ignores objects not in InuseList, so a bomb or rocket instance is never added to the
		// pool. Unlike ResetPool, this leaves the body kinematic.
		if(InuseList.Contains(g)){
			g.transform.localPosition = MainBall.transform.localPosition;
			g.GetComponent<Rigidbody>().isKinematic = false;
			g.GetComponent<Rigidbody>().velocity = Vector3.zero;
			g.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			g.GetComponent<Rigidbody>().useGravity = false;
			g.GetComponent<Rigidbody>().isKinematic = true;
			g.SetActive(false);
			FreeList.Add(g);
			InuseList.Remove(g);	
		}
	}
}
