/*
 * Records and restores the pose of a table and its children. SaveMyPos stores the table's world
 * pose and each child's local pose in child order. BackMyPos first stops the children's motion,
 * then writes those poses back and restores hit points. OnDrawGizmos runs the Saveme and ResetMe
 * toggles in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class Table : MonoBehaviour {
    /// <summary>
    /// MyPos and MyRot are world-space values, while Pos and Rot hold child-local values.
    /// </summary>
    public Vector3 MyPos;
    public Vector3 MyRot;
    public List<Vector3> Pos;
    public List<Vector3> Rot;
    public bool Saveme;
    public bool ResetMe;
 
    void OnDrawGizmos()
    {
        if(Saveme)
        {
            SaveMyPos();
            Saveme = false;
        }
        // Until a pose is saved, MyPos and MyRot track the current transform in the editor.
        if(Pos.Count == 0)
        {
            MyPos = transform.position;
            MyRot = transform.eulerAngles;
        }

        if(ResetMe)
        {
            BackMyPos();
            ResetMe = false;
        }
    }
	// Use this for initialization
	void Awake () {
        

	}

    /// <summary>
    /// Clears and rebuilds the child lists, so calling it again replaces the old snapshot.
    /// </summary>
    public void SaveMyPos()
    {
        MyPos = transform.position;
        MyRot = transform.eulerAngles;
        int cc = transform.childCount;

        Pos.Clear();
        Rot.Clear();
        for (int i = 0; i < cc; i++)
        {
            Pos.Add(transform.GetChild(i).transform.localPosition);
            Rot.Add(transform.GetChild(i).transform.localEulerAngles);

        }

    }

    /// <summary>
    /// Pos and Rot must have at least as many entries as there are children, or indexing throws.
    /// </summary>
    public void BackMyPos()
    {
       
        StopVelocity();

        transform.position = MyPos;
        transform.eulerAngles = MyRot;

        int cc = transform.childCount;
        for (int i = 0; i < cc; i++)
        {
            transform.GetChild(i).transform.localPosition = Pos[i];
            transform.GetChild(i).transform.localEulerAngles = Rot[i];
            if (transform.GetChild(i).gameObject.GetComponent<ObjectHitPoints>() != null)
            {
                transform.GetChild(i).GetComponent<ObjectHitPoints>().SetDefaultPoint();
            }
        }


    }

    /// <summary>
    /// Each velocity is zeroed while the body is non-kinematic. The body is then left kinematic, so
    /// the restored children stay where they were placed.
    /// </summary>
    void StopVelocity()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<Rigidbody>() != null)
            {
                transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
                transform.GetChild(i).GetComponent<Rigidbody>().velocity = Vector3.zero;
                transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;

            }
        }
    }

}
