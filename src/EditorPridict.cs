/*
 * Editor helper for ballistic aiming. The Calculate toggle computes the launch velocity that
 * reaches ENDPOINT in time seconds. The setTime toggle prints the times that launch crosses
 * height. Gravity is only set by CalculateVelocity, so Calculate must run before setTime.
 */
using UnityEngine;

public class EditorPridict : MonoBehaviour {

	public Color color;
	public Vector3 velocityX,lastVelocityX,targetX;
	
	private Vector3 lastTargetX;
	private float time1,time2;
	public Font f;
	public Transform ENDPOINT;
	public bool Calculate;
	public bool setTime;
	public float time;
	private float lastTime;
	private Vector3 point1,point2;
	private Vector3 iPosX;
	private float Gravity;
	public float height;
	
	// Inspector buttons, read as the studio's other editor tools read theirs.
	void OnDrawGizmos()
	{
		if(Calculate)
		{
			velocityX = CalculateVelocity(ENDPOINT.position);
			Calculate = false;
		}
		if(setTime)
		{
			setTimeForHeight();
			setTime = false;
		}
	}
	
	
	
	/// <summary>
	/// Solves -0.5·g·t² + vy·t + (y0 − height) = 0 through getRoots; the two printed roots are the
	/// times the arc passes height.
	/// </summary>
	void setTimeForHeight()
	{
		float a = transform.position.y;
		float b = - (0.5f*Gravity);
		float c = velocityX.y;
		float d = a - height;
		
		float[] ans = getRoots(b,c,d);
		print( "ans1: "+ans[0] +" ans2:  "+ans[1] );
	}
	
	
	
	float[] getRoots(float a, float b, float c)
	{
		float[] ans = new float[2];
		ans[0] = (-b+Mathf.Sqrt(b*b-4*a*c))/(2*a);
		ans[1] = (-b-Mathf.Sqrt(b*b-4*a*c))/(2*a);
		
		return ans;
	}
	
	
	
	
		/////// Calculate Target Velocity
	public Vector3 CalculateVelocity(Vector3 Target)
	{
		Gravity = - Physics.gravity.y;
		Vector3 velocity = new Vector3();
		velocity.x = (Target.x - transform.position.x)/time;
		velocity.z = (Target.z - transform.position.z)/time;
		// Example: with time 2, equal start and target heights and gravity 9.81, vy = 0.5·9.81·4/2
		// = 9.81.
		velocity.y = (Target.y +(0.5f * Gravity * time*time)-transform.position.y)/time;
		
		return velocity;
	}

}
