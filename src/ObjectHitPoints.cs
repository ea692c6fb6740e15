/*
 * Holds a score value that RemoveMyPoint adds to UIScript.sc once and then zeroes until
 * SetDefaultPoint restores it.
 */
#pragma warning disable 168,219
using UnityEngine;

public class ObjectHitPoints : MonoBehaviour 
{
	public int DefaultPoint;
	public int HitMePoint;
	void Start ()
	{
		HitMePoint=DefaultPoint;
	}
	public void SetDefaultPoint()
	{
		HitMePoint=DefaultPoint;
	}
	public void RemoveMyPoint()
	{
		UIScript.sc+=HitMePoint;
		HitMePoint=0;
	}
}
