/*
 * Exposes itself through a static Instance set in its constructor; ResetRigidBody sets isKinematic
 * on then off for each listed body, leaving every one non-kinematic.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level1RigidBodyOnoff : MonoBehaviour 
{
	public List<Rigidbody> Obj;
	public bool Reset;
	public static Level1RigidBodyOnoff Instance;

	Level1RigidBodyOnoff()
	{
		Instance = this;
	}

	void OnOff()
	{

	}

	public void ResetRigidBody()
	{
		foreach (Rigidbody body in Obj) 
		{
			body.isKinematic = true;
			body.isKinematic = false;
		}
	}

	void OnDrawGizmos()
	{
	}
}
