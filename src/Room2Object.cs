/*
 * Lays out and resets a room of breakable furniture from one-shot Inspector toggles, and scores
 * how much of it has been knocked out of place. OnDrawGizmos reads the toggles in the editor, runs
 * the matching routine and clears each one. The routines hide or show the furniture lists and
 * Desttable tables, then restore poses through ResetLevel. ResetLevel and GetFullDestrotionPoint
 * both read the Position and Rotations arrays, which SaveAllPos fills in Level1's child order.
 * SaveAllPos must run first, and Level1's children must keep the same count and order afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class Room2Object : MonoBehaviour
{

    public List<GameObject> Chairs1;
    public List<GameObject> Chairs2;
    public List<GameObject> Table1;
    public List<GameObject> Table2;
    public List<GameObject> Box;
    public List<GameObject> Beral;
    /// <summary>
    /// Each LevelNNormal list holds the objects that the matching arrangement mode turns back on
    /// after NormalLevel has hidden the shared furniture.
    /// </summary>
    public List<GameObject> Level1Normal;
    public List<GameObject> Level2Normal;
    public List<GameObject> Level3Normal;

    public bool Normal;
    /// <summary>
    /// AllOne, AllOff, the Arrangment flags, savepos, Reset and DemoReset act as buttons:
    /// OnDrawGizmos runs the matching action and sets the flag back to false.
    /// </summary>
    public bool AllOne;
    public bool AllOff;

    public bool Arrangment1;
	public bool Arrangment2;
	public bool Arrangment3;

    
    public GameObject Level1;
    /// <summary>
    /// Indexed by Level1 child order; Position holds local positions, while Rotations holds world
    /// Euler angles.
    /// </summary>
    public Vector3[] Position;
    public Vector3[] Rotations;
    public bool savepos = false;
    public bool Reset = false;
    public static Room2Object Instance;
    public bool DemoReset = false;
    /// <summary>
    /// Tables that restore their own saved pose and their children's poses during ResetLevel.
    /// </summary>
    public List<Table> Desttable;
    public Door[] Level1Door;
    public GameObject ParticalsForLevel;

    /// <summary>
    /// The static Instance is set to whichever Room2Object was constructed most recently.
    /// </summary>
    Room2Object()
    {
        Instance = this;
    }

    void Start()
    {
        if (Normal)
        {
        }
    }

    /// <summary>
    /// Sizes both arrays to the current child count, so a later ResetLevel fails with an index
    /// error if Level1 gains children after this call.
    /// </summary>
    void SaveAllPos()
    {
        Position = new Vector3[Level1.transform.childCount];
        Rotations = new Vector3[Level1.transform.childCount];

        for (int i = 0; i < Level1.transform.childCount; i++)
        {
            Position[i] = Level1.transform.GetChild(i).transform.localPosition;
            Rotations[i] = Level1.transform.GetChild(i).transform.eulerAngles;
        }


    }


    /// <summary>
    /// Tables are restored first, then Level1's direct children from the saved arrays, and finally
    /// hit points are reset.
    /// </summary>
    public void ResetLevel()
    {

        for (int i = 0; i < Desttable.Count; i++)
        {
            Desttable[i].BackMyPos();
        }
        for (int i = 0; i < Level1.transform.childCount; i++)
        {
            Level1.transform.GetChild(i).transform.localPosition = Position[i];
            Level1.transform.GetChild(i).transform.eulerAngles = Rotations[i];
        }


        ResetPoints();
    }


    void Update()
    {
    }


    /// <summary>
    /// Hides the Chairs1, Desttable, Table2, Box and Beral furniture, so each arrangement mode
    /// starts from an empty room.
    /// </summary>
    void NormalLevel()
    {
        for (int i = 0; i < Chairs1.Count; i++)
        {
            Chairs1[i].SetActive(false);
        }
        for (int i = 0; i < Desttable.Count; i++)
        {
            Desttable[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Table2.Count; i++)
        {
            Table2[i].SetActive(false);
        }
        for (int i = 0; i < Box.Count; i++)
        {
            Box[i].SetActive(false);
        }
        for (int i = 0; i < Beral.Count; i++)
        {
            Beral[i].SetActive(false);
        }

    }
    /// <summary>
    /// Shows all furniture and lets the chairs fall freely from rest, then snaps everything back to
    /// its saved pose.
    /// </summary>
    public void FullDestroy()
    {
        for (int i = 0; i < Chairs1.Count; i++)
        {
            Chairs1[i].SetActive(true);

            // Chairs without a Rigidbody are only activated.
            if (Chairs1[i].GetComponent<Rigidbody>() != null)
            {
                Chairs1[i].GetComponent<Rigidbody>().isKinematic = false;
                Chairs1[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                Chairs1[i].GetComponent<Rigidbody>().velocity = Vector3.zero;

            }
        }
        for (int i = 0; i < Desttable.Count; i++)
        {
            Desttable[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < Table2.Count; i++)
        {
            Table2[i].SetActive(true);
        }
        for (int i = 0; i < Box.Count; i++)
        {
            Box[i].SetActive(true);
        }
        for (int i = 0; i < Beral.Count; i++)
        {
            Beral[i].SetActive(true);
        }
        ResetLevel();

    }
    /// <summary>
    /// Runs only while gizmos are drawn, so these toggles work as editor actions and not at play
    /// time.
    /// </summary>
    void OnDrawGizmos()
    {

        if (AllOne)
        {
            FullDestroy();
            AllOne = false;
        }

        if (AllOff)
        {
            NormalLevel();
            AllOff = false;
        }
        if (Arrangment1)
        {
            Arrangment1 = false;
            Level1NormalMode();
        }
        if (Arrangment2)
        {
            Arrangment2 = false;
            Level2NormalMode();
        }
		if (Arrangment3)
		{
			Arrangment3 = false;
			Level3NormalMode();
		}



        if (savepos)
        {
            SaveAllPos();
            savepos = false;
        }
        // FullDestroy already ends with ResetLevel, so the level is reset twice here.
        if (Reset)
        {
            FullDestroy();
            ResetLevel();
            Reset = false;
        }

        if (DemoReset)
        {
            DemoReset = false;
        }

    }

    /// <summary>
    /// The same pattern is used for all three arrangements: hide the shared furniture, enable this
    /// level's list, then restore the saved poses.
    /// </summary>
    public void Level1NormalMode()
    {
        NormalLevel();
        for (int i = 0; i < Level1Normal.Count; i++)
        {
            Level1Normal[i].SetActive(true);
        }
        ResetLevel();
    }
    public void Level2NormalMode()
    {
        NormalLevel();
        for (int i = 0; i < Level2Normal.Count; i++)
        {
            Level2Normal[i].SetActive(true);
        }
        ResetLevel();
    }
    public void Level3NormalMode()
    {
        NormalLevel();
        for (int i = 0; i < Level3Normal.Count; i++)
        {
            Level3Normal[i].SetActive(true);
        }
        ResetLevel();
    }
    void LevelFullOn()
    {
        FullDestroy();
    }

    /// <summary>
    /// Returns the percentage of Level1 children whose local position is more than 0.1 units from
    /// its saved position, e.g. 5 moved out of 20 children gives 5 × 100 / 20 = 25.
    /// </summary>
    public float GetFullDestrotionPoint()
    {
        int totalObject = Level1.transform.childCount;
        int detectObject = 0;
        float[] distaneCalc = new float[totalObject];

        for (int i = 0; i < totalObject; i++)
        {
            distaneCalc[i] = Vector3.Distance(Position[i], Level1.transform.GetChild(i).transform.localPosition);

            if (distaneCalc[i] > 0.1f)
            {
                detectObject++;
            }

        }
        // With no children this computes 0f / 0, which gives NaN.
        return (detectObject * 100f) / totalObject;

    }
    /// <summary>
    /// Only Level1's direct children that carry ObjectHitPoints get their default points back.
    /// </summary>
    public void ResetPoints()
    {
        for (int i = 0; i < Level1.transform.childCount; i++)
        {
            if (Level1.transform.GetChild(i).GetComponent<ObjectHitPoints>() != null)
            {
                Level1.transform.GetChild(i).GetComponent<ObjectHitPoints>().SetDefaultPoint();

            }

        }


    }



}
