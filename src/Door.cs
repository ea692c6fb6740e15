/*
 * Swings MyDoor open when an object tagged "AI" enters its trigger, and closes it shortly after.
 * Both moves are animations on local Euler angles driven by ac. MeOpen blocks new triggers until
 * the close has been scheduled and its animations cleared.
 */
using UnityEngine;
using PRIDALIN;

public class Door : MonoBehaviour {
	bool MeOpen = false;
	public Transform MyDoor;
	public Vector3 AngleToRotateOpen;
	public Vector3 AngleToRotateClose;
	public float SpeedOpen = 0.5f;
	public float SpeedClose = 0.5f;
	public float Dealy = 0;
	public PRIDALINAnimationCurve ac;

	public void OpenDoor () {
		Animation2D.DoAnimate( MyDoor     , AngleToRotateOpen, Animation2D.AnimationMode.LocalEulerAngles, false, Dealy, ac, SpeedOpen, new Vector3(1,1,1));
	}

	public void CloseDoor () {
		Animation2D.DoAnimate( MyDoor     , AngleToRotateClose, Animation2D.AnimationMode.LocalEulerAngles, false,Dealy, ac ,SpeedClose ,new Vector3(0,1,0));
		// Clears the door's animations after Dealy + SpeedClose + 0.5 seconds, e.g. 1 second with
		// the defaults.
		Invoke("StopDoorAnimation",Dealy+SpeedClose+0.5f);

	}
	void StopDoorAnimation(){
		MeOpen = false;
		Animation2D.StopAndRemoveAllAnimations (MyDoor);
		Animation2D.StopAndRemoveAllAnimations (MyDoor);
	}
	public void CloseDoorFast () {
		Animation2D.StopAndRemoveAllAnimations (MyDoor);
		// Snaps straight to the closed angles without animating.
		MyDoor.transform.localEulerAngles	=	AngleToRotateClose;
	}
	void OnTriggerEnter(Collider triggerd) {
		if(triggerd.gameObject.tag== "AI" && MeOpen == false){
			OpenDoor();
			// With the defaults, the door closes 1.5 seconds after opening, and MeOpen resets one
			// second after that.
			Invoke("CloseDoor",SpeedOpen+Dealy+1f);
			MeOpen = true;
		}
	}
}
