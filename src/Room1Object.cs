/*
 * Controls the furniture in a room. It records the positions and angles of Level1's children,
 * restores them, shows or hides groups of props for each arrangement and scores how many children
 * moved. The inspector booleans work as editor buttons that OnDrawGizmos handles and clears.
 */
using UnityEngine;
using System.Collections.Generic;

public class Room1Object : MonoBehaviour 
{
	public List<GameObject> Chairs1;
	public List<GameObject> Chairs2;
	public List<GameObject> Table1;
	public List<GameObject> Table2;
	public List<GameObject> Box;
	public List<GameObject> Beral;
	public List<GameObject> Level1Normal;
	public List<GameObject> Level2Normal;
	public List<GameObject> Level3Normal;
	public bool Normal;
	public bool AllOne,AllOff;
	public bool Arrangment1;
	public bool Arrangment2;
	public bool Arrangment3;
	public GameObject Level1;
	public Vector3[] Position;
	public Vector3[] Rotations;
	public bool savepos,Reset;
	public static Room1Object Instance;
	public bool  DemoReset;
	public List<Table> Desttable;
	public Door[] Level1Door;
	public GameObject ParticalsForLevel;
	/// <summary>
	/// Instance points to the most recently constructed component of this type.
	/// </summary>
	Room1Object()
	{
		Instance=this;
	}
	void Start () 
	{
	}
	void SaveAllPos()
	{
		// Positions are saved as local values but angles as world values; both arrays are indexed
		// by child order, so ResetLevel and GetFullDestrotionPoint need the same children in the
		// same order.
		Position=new Vector3[Level1.transform.childCount];
		Rotations=new Vector3[Level1.transform.childCount];
		for(int a=0;a<Level1.transform.childCount;a++)
		{
			Position[a]=Level1.transform.GetChild(a).transform.localPosition;
			Rotations[a]=Level1.transform.GetChild(a).transform.eulerAngles;
		}
	}
	public void ResetLevel()
	{
		// Rigidbodies are reset first, then tables, transforms and points.
		Level1RigidBodyOnoff.Instance.ResetRigidBody();
	for(int a=0;a<Desttable.Count;a++)
		{
			Desttable[a].BackMyPos();
		}
		for(int a=0;a<Level1.transform.childCount;a++)
		{
			Level1.transform.GetChild(a).transform.localPosition=Position[a];
			Level1.transform.GetChild(a).transform.eulerAngles=Rotations[a];
		}
		ResetPoints();
	}
	/// <summary>
	/// Closes both doors instantly and hides every prop group that an arrangement can bring back;
	/// Chairs2 and Table1 are left untouched.
	/// </summary>
	void NormalLevel()
	{
		Level1Door[0].CloseDoorFast();
		Level1Door[1].CloseDoorFast();
		for(int a=0;a<Chairs1.Count;a++)
		{
			Chairs1[a].SetActive(false);
		}
		for(int a=0;a<Desttable.Count;a++)
		{
			Desttable[a].gameObject.SetActive(false);
		}
		for(int a=0;a<Table2.Count;a++)
		{
			Table2[a].SetActive(false);
		}
		for(int a=0;a<Box.Count;a++)
		{
			Box[a].SetActive(false);
		}
		for(int a=0;a<Beral.Count;a++)
		{
			Beral[a].SetActive(false);
		}
	}
	public void FullDestroy()
	{
		for(int a=0;a<Chairs1.Count;a++)
		{
			Chairs1[a].SetActive(true);
			// Shown chairs are handed to physics with their velocity and spin cleared, so they
			// start at rest.
			if(Chairs1[a].GetComponent<Rigidbody>() !=null)
			{
				Chairs1[a].GetComponent<Rigidbody>().isKinematic=false;
				Chairs1[a].GetComponent<Rigidbody>().angularVelocity=Vector3.zero;
				Chairs1[a].GetComponent<Rigidbody>().velocity=Vector3.zero;
			}
		}
		for(int a=0;a<Desttable.Count;a++)
		{
			Desttable[a].gameObject.SetActive(true);
		}
		for(int a=0;a<Table2.Count;a++)
		{
			Table2[a].SetActive(true);
		}
		for(int a=0;a<Box.Count;a++)
		{
			Box[a].SetActive(true);
		}
		for(int a=0;a<Beral.Count;a++)
		{
			Beral[a].SetActive(true);
		}
	}
	/// <summary>
	/// OnDrawGizmos runs in the editor, which makes these flags one-click actions; each one is
	/// cleared after it runs.
	/// </summary>
	void OnDrawGizmos()
	{
		if(AllOne)
		{
			Debug.Log("AllOn");
			FullDestroy();
			AllOne=false;
		}
		if(AllOff)
		{
			NormalLevel();
			AllOff=false;
		}
		if(Arrangment1)
		{
			Arrangment1=false;
			Level1NormalMode();
		}
		if(Arrangment2)
		{
			Arrangment2=false;
			Level2NormalMode();
		}
		if(Arrangment3)
		{
			Arrangment3=false;
			Level3NormalMode();
		}
		if(savepos)
		{
			SaveAllPos();
			savepos=false;
		}
		if(Reset)
		{
			FullDestroy();
			ResetLevel();
			Reset=false;
		}
		if(DemoReset)
		{
			DemoReset=false;
		}
	}
	/// <summary>
	/// Hides every group, shows this arrangement's objects and puts them back at their saved
	/// transforms.
	/// </summary>
	public void Level1NormalMode()
	{
		NormalLevel();
		for(int a=0;a<Level1Normal.Count;a++)
		{
			Level1Normal[a].SetActive(true);
		}
		ResetLevel();
	}
	public void Level2NormalMode()
	{
		NormalLevel();
		for(int a=0;a<Level2Normal.Count;a++)
		{
			Level2Normal[a].SetActive(true);
		}
		ResetLevel();
	}
	public void Level3NormalMode()
	{
		NormalLevel();
		for(int a=0;a<Level3Normal.Count;a++)
		{
			Level3Normal[a].SetActive(true);
		}
		ResetLevel();
	}
	void LevelFullOn()
	{
		ResetLevel();
		FullDestroy();
	}
	public void ResetPoints()
	{
		for(int a =0;a<Level1.transform.childCount;a++)
		{
			if(Level1.transform.GetChild(a).GetComponent<ObjectHitPoints>() !=null)
			{
				Level1.transform.GetChild(a).GetComponent<ObjectHitPoints>().SetDefaultPoint();
			}
		}
	}
	/// <summary>
	/// Returns the percentage of children more than 0.1 units from their saved local position; e.g.
	/// 5 moved out of 20 gives 25. With no children the result is 0f/0, which is NaN.
	/// </summary>
	public float GetFullDestrotionPoint()
	{
		int childCount=Level1.transform.childCount;
		int PositionChanged=0;
		float[] distances=new float[childCount];
		for(int b=0;b<childCount;b++)
		{
			distances[b]=Vector3.Distance(Position[b],Level1.transform.GetChild(b).transform.localPosition);
			if(distances[b]>0.1f)
			{
				PositionChanged++;
			}
		}
		return (PositionChanged*100f/childCount);
	}
}
