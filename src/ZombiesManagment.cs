/*
 * Spawns and configures waves of Monster_AI enemies for the level in UIScript.Current_Level, and
 * can then shock, pause, resume, count or destroy them. Zombie2Request is the entry point. It
 * destroys the previous wave and instantiates the first no entries of Prefeb2. It then picks a
 * layout from the DrawLine counter for the current level and gives each enemy a curve pair from
 * path[CurrLevel] plus per-enemy flags before calling IamStart. The other methods walk Zombie2, so
 * they act on whatever wave the last Zombie2Request built.
 */
using UnityEngine ;
using System;

public class ZombiesManagment : MonoBehaviour
{

	public GameObject[] Zombie ;
	public GameObject[] Prefeb ;
	
	/// <summary>
	/// Assigned in the constructor, so when several instances exist it refers to the one
	/// constructed last.
	/// </summary>
	public static ZombiesManagment Instance ;
	/// <summary>
	/// Wave counter copied from DrawLine in Zombie2Request. Its value alone selects the layout and
	/// therefore how many enemies the layout indexes.
	/// </summary>
	public int Levelindex;

	/// <summary>
	/// Enemies of the current wave. Zombie2Request rebuilds this array, so its length equals the
	/// last no passed in.
	/// </summary>
	public GameObject[] Zombie2 ;
	/// <summary>
	/// Enemy i is always instantiated from Prefeb2[i], so this array needs at least as many entries
	/// as the largest wave requested.
	/// </summary>
	public GameObject[] Prefeb2 ;	

	/// <summary>
	/// One level's movement curves, passed to Monster_AI.Set_Curve as pairs. The layouts read
	/// indices 0 to 3, which matches the four slots allocated below.
	/// </summary>
	[Serializable]
	public class LevelCurves
	{

		public AnimationCurve [] ACX  ;
		public AnimationCurve [] ACZ  ;

		/// <summary>
		/// Allocates four slots per array. Every layout in Zombie2Request stays within indices 0 to
		/// 3.
		/// </summary>
		private LevelCurves()
		{
			ACX = new AnimationCurve[4];
			ACZ = new AnimationCurve[4];
		}
	}
	
	/// <summary>
	/// Indexed by CurrLevel, which is UIScript.Current_Level minus 2, so level 2 reads path[0].
	/// There must be an entry for every level that calls Zombie2Request.
	/// </summary>
	public LevelCurves[] path;
	/// <summary>
	/// Size of the current wave. Stop2 and Resume2 loop up to this value instead of Zombie2.Length.
	/// </summary>
	public int currentEnmey;
	public int CurrLevel;

	/// <summary>
	/// Publishes the component through Instance as soon as the object is constructed, before any
	/// Unity message runs on it.
	/// </summary>
	ZombiesManagment ()
	{
		Instance = this;
	} 

	/// <summary>
	/// Calls ShockMe only on wave members whose GameObject is active. Inactive members are skipped.
	/// </summary>
	public void ShokZombie()
	{
		for(int i = 0 ; i<Zombie2.Length ;i++)
		{
			if(Zombie2[i].gameObject.activeSelf)
			{
				Zombie2[i].GetComponent <Monster_AI>().ShockMe();
			}
		}
	}

	/// <summary>
	/// Replaces the current wave with no new enemies and configures them by layout. The chosen
	/// layout indexes a fixed count: 3 for counters 1 to 3, 5 for 5 to 7, 6 for 9 to 11 and 10
	/// above 12. If no is smaller, indexing MAI2 throws IndexOutOfRangeException. Counters with no
	/// layout, such as 0, 4, 8, 12 or 16, still spawn the enemies but never call Set_Curve or
	/// IamStart on them.
	/// </summary>
	public void Zombie2Request(int no)
	{
		for(int i = 0 ; i<Zombie2.Length ;i++)
		{
			// Destroy on a GameObject takes effect at the end of the frame, so the old wave is
			// removed while the new one is already being built.
			Destroy(Zombie2[i]);
		}
		// The array is resized to no, and currentEnmey follows it, so the pause and resume loops
		// cover exactly this wave.
		Zombie2 = new GameObject[no]; 
		currentEnmey = no;
		for(int i = 0 ; i<no ; i++)
		{
			// The prefab order fixes which model fills each layout slot below.
			Zombie2[i] = (GameObject)Instantiate(Prefeb2[i]);
		} 

		// Component references are gathered once here, so the layouts can set fields without
		// repeated GetComponent calls.
		Monster_AI[] MAI2 = new Monster_AI[no];
		for(int i = 0 ; i< no ; i++)
		{
			MAI2[i] = Zombie2[i].GetComponent<Monster_AI>();
		}

		// Each level has its own counter in DrawLine: level 2 uses Level1Counter, level 3 uses
		// Level2Counter, and any other level uses Level3Counter.
		if(UIScript.Current_Level == 2)
		{
			Levelindex = DrawLine.Level1Counter;
		}
		else if(UIScript.Current_Level == 3)
		{
			Levelindex = DrawLine.Level2Counter;
		}
		else
		{
			Levelindex = DrawLine.Level3Counter;
		}

		// For example, Current_Level 3 gives CurrLevel 1, so every path lookup below reads
		// path[1].
		CurrLevel = UIScript.Current_Level - 2 ;


		// Counters 1 to 3 build a three-enemy wave. The three cases rotate which curve pair each
		// enemy gets and which enemy is marked AINO.Five.
		if(Levelindex >= 1 && Levelindex <= 3)
		{
			if(Levelindex == 1)
			{

				//---------Zombie 1

				MAI2[0].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                 this.path[CurrLevel].ACZ[0] , Vector3.zero );

				//---------Zombie 2
				
				
				MAI2[1].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                 this.path[CurrLevel].ACZ[1] , Vector3.zero );


				//---------Zombie 3
				
				
				MAI2[2].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );

				// Enemies 1 and 2 get StartWaitTime 2, while enemy 0 keeps the value from its
				// prefab.
				MAI2[1].StartWaitTime  = 2f;
				MAI2[2].StartWaitTime = 2f;


				// In layout 1, enemy 1 gets the shield flag and enemy 2 gets the AINO.Five role.
				MAI2[1].WithShiled = true;
				MAI2[2].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;
			

			}

			else if(Levelindex == 2)
			{
				//---------Zombie 1
				
				MAI2[0].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                 this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				//---------Zombie 2
				
				
				MAI2[1].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                 this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				
				//---------Zombie 3
				
				
				MAI2[2].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                 this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				MAI2[1].StartWaitTime  = 2f;
				MAI2[2].StartWaitTime = 2f;

				// Layouts 2 and 3 turn bootThrow off for enemies 1 and 2, while enemy 0 keeps its
				// prefab value.
				MAI2[1].bootThrow = false ;
				MAI2[2].bootThrow = false;


				MAI2[0].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;
				
				
			}
			else if(Levelindex == 3)
			{
				//---------Zombie 1
				
				MAI2[0].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                 this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				//---------Zombie 2
				
				
				MAI2[1].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                 this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				
				//---------Zombie 3
				
				
				MAI2[2].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                 this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				MAI2[1].StartWaitTime  = 2f;
				MAI2[2].StartWaitTime = 2f;
				
				MAI2[1].bootThrow = false ;
				MAI2[2].bootThrow = false;

				MAI2[0].WithShiled = true;
				MAI2[1].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;
				
			}
	
			// Runs after the layout branch, so IamStart sees the curves and flags already set. All
			// three enemies get AILEVEL.Medium.
			for(int i = 0 ; i < 3 ; i++)
			{
				MAI2[i].MyEffeciency = Eltetix.CrazySlingShoot.Enums.AILEVEL.Medium ;
				MAI2[i].IamStart();
			}
		}

		else if(Levelindex >= 5 && Levelindex <= 7)
		{
			// Counters 5 to 7 need five enemies. In all three cases enemy 3 throws, and enemies 3
			// and 4 are staggered with StartWaitTime 5 and 7.
			if(Levelindex == 5)
			{
				//---------Zombie 1
				
				MAI2[0].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                 this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				//---------Zombie 2
				
				
				MAI2[1].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                 this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				
				//---------Zombie 3
				
				
				MAI2[2].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                 this.path[CurrLevel].ACZ[2] , Vector3.zero );

				MAI2[3].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				
				MAI2[4].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				MAI2[0].bootThrow = true;
				MAI2[3].bootThrow = true;

				MAI2[4].WithShiled = true;
				
				
				MAI2[3].StartWaitTime  = 5f;
				MAI2[4].StartWaitTime = 7f;
				
				MAI2[2].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;
				
				
			}
			
			// A separate if instead of else if. This behaves the same here because Levelindex can
			// equal only one value.
			if(Levelindex == 6)
			{
				//---------Zombie 1
				
				MAI2[0].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                 this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				//---------Zombie 2
				
				
				MAI2[1].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                 this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				
				//---------Zombie 3
				
				
				MAI2[2].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                 this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				MAI2[3].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				
				MAI2[4].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				MAI2[4].bootThrow = true;
				MAI2[3].bootThrow = true;
				
				MAI2[2].WithShiled = true;
				
				
				MAI2[3].StartWaitTime  = 5f;
				MAI2[4].StartWaitTime = 7f;
				
				MAI2[0].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;
				
				
			}

			// Layout 7 gives curve pair 3 to both enemy 0 and enemy 4, and enemy 4 starts later
			// because of its StartWaitTime of 7.
			if(Levelindex == 7)
			{
				MAI2[0].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				
				//---------Zombie 2
				
				
				MAI2[1].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				
				//---------Zombie 3
				
				
				MAI2[2].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				MAI2[3].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				MAI2[4].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				
				MAI2[1].WithShiled = true;


				MAI2[0].bootThrow = true;
				MAI2[3].bootThrow = true;
				
				
				MAI2[3].StartWaitTime  = 5f;
				MAI2[4].StartWaitTime = 7f;
				
				MAI2[2].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;
				
				
			}

			// Starts all five enemies with AILEVEL.Medium once their layout fields are in place.
			for(int i = 0 ; i < 5 ; i++)
			{
				MAI2[i].MyEffeciency = Eltetix.CrazySlingShoot.Enums.AILEVEL.Medium ;
				MAI2[i].IamStart();
			}

		}

		else if(Levelindex >= 9 && Levelindex <= 11)
		{
			// Counters 9 to 11 need six enemies, and enemy 5 is held back longest, with
			// StartWaitTime 8 or 10.
			if(Levelindex == 9)
			{
				//---------Zombie 1
				
				MAI2[0].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				//---------Zombie 2
				
				
				MAI2[1].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				
				//---------Zombie 3
				
				
				MAI2[2].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				MAI2[3].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				
				MAI2[4].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[0] , Vector3.zero );

				
				MAI2[5].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				
				MAI2[0].bootThrow = true;
				MAI2[3].bootThrow = true;
				
				
				MAI2[1].WithShiled = true;
				MAI2[5].WithShiled = true;
				
				
				MAI2[3].StartWaitTime  = 5f;
				MAI2[4].StartWaitTime = 7f;
				
				MAI2[5].StartWaitTime = 8f;

				
				MAI2[2].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;
				
				
			}
			
			// Layout 10 is the only six-enemy case that marks two enemies, 2 and 5, as AINO.Five.
			if(Levelindex == 10)
			{
				//---------Zombie 1
				
				MAI2[0].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				//---------Zombie 2
				
				
				MAI2[1].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				

				
				MAI2[2].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				MAI2[3].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				
				MAI2[4].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				
				MAI2[5].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				
				MAI2[4].WithShiled = true;
				MAI2[0].bootThrow = true;
				MAI2[3].bootThrow = true;
				
				
				MAI2[3].StartWaitTime  = 5f;
				MAI2[4].StartWaitTime = 7f;
				
				MAI2[5].StartWaitTime = 8f;
				
				
				MAI2[2].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;
				MAI2[5].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;

				
				
			}

			if(Levelindex == 11)
			{
				//---------Zombie 1
				
				MAI2[0].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				//---------Zombie 2
				
				
				MAI2[1].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				
				
				
				MAI2[2].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				
				MAI2[3].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				MAI2[4].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				
				MAI2[5].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				MAI2[2].WithShiled = true;
				MAI2[5].WithShiled = true;

				MAI2[0].bootThrow = true;
				MAI2[3].bootThrow = true;
				
				
				MAI2[3].StartWaitTime  = 4f;
				MAI2[4].StartWaitTime = 7f;
				
				MAI2[5].StartWaitTime = 10f;
				
				
				MAI2[3].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;

				
				
			}

			// The six-enemy waves also switch on WithGuard and WithHelmet for every member and use
			// AILEVEL.High.
			for(int i = 0 ; i < 6 ; i++)
			{
				MAI2[i].MyEffeciency = Eltetix.CrazySlingShoot.Enums.AILEVEL.High ;
				MAI2[i].WithGuard = true;
				MAI2[i].WithHelmet = true;
				MAI2[i].IamStart();
			}
		}

		// Any counter above 12 that is not a multiple of 4 gets a ten-enemy wave. For example, 13,
		// 14 and 15 qualify, while 16 gets no layout. This is an independent if, but none of the
		// earlier ranges overlap it.
		if(Levelindex > 12 && Levelindex %4 != 0)
		{

			// Unity's integer Random.Range excludes the upper bound, so rdm is 1 to 9. Four of the
			// nine values (2, 4, 6, 8) pick the first layout.
			int rdm = UnityEngine.Random.Range(1 , 10);

			if(rdm % 2 == 0)
			{
				MAI2[0].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				//---------Zombie 2
				
				
				MAI2[1].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				
				//---------Zombie 3
				
				
				MAI2[2].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				MAI2[3].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				
				MAI2[4].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				
				MAI2[5].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				MAI2[6].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				
				MAI2[7].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				
				
				MAI2[8].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				
				MAI2[9].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				
				MAI2[0].bootThrow = true;
				MAI2[2].bootThrow = true;
				MAI2[5].bootThrow = true;
				
				
				MAI2[1].WithShiled = true;
				MAI2[6].WithShiled = true;
				MAI2[7].WithShiled = true;
				
				MAI2[4].StartWaitTime  = 7f;
				MAI2[5].StartWaitTime  = 5f;
				MAI2[6].StartWaitTime  = 8f;
				MAI2[7].StartWaitTime  = 9f;
				MAI2[8].StartWaitTime  = 10f;
				MAI2[9].StartWaitTime  = 10f;
				
				MAI2[2].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;
				MAI2[6].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;
				
				
			}
			else
			{
				// Assigns curves in mirror order: enemy 9 − i gets the curve pair that enemy i
				// gets in the even layout. Flags and wait times are set separately below.
				MAI2[9].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				
				MAI2[8].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				
				MAI2[7].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				MAI2[6].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				
				MAI2[5].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[0] , Vector3.zero );
				
				
				MAI2[4].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				MAI2[3].Set_Curve(this.path[CurrLevel].ACX[2] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				
				MAI2[2].Set_Curve(this.path[CurrLevel].ACX[3] , 
				                  this.path[CurrLevel].ACZ[3] , Vector3.zero );
				
				
				MAI2[1].Set_Curve(this.path[CurrLevel].ACX[0] , 
				                  this.path[CurrLevel].ACZ[2] , Vector3.zero );
				
				
				MAI2[0].Set_Curve(this.path[CurrLevel].ACX[1] , 
				                  this.path[CurrLevel].ACZ[1] , Vector3.zero );
				
				
				MAI2[9].bootThrow = true;
				MAI2[7].bootThrow = true;
				MAI2[5].bootThrow = true;
				
				
				MAI2[1].WithShiled = true;
				MAI2[6].WithShiled = true;
				MAI2[4].WithShiled = true;

				
				MAI2[5].StartWaitTime  = 7f;
				MAI2[4].StartWaitTime  = 5f;
				MAI2[3].StartWaitTime  = 8f;
				MAI2[2].StartWaitTime  = 9f;
				MAI2[1].StartWaitTime  = 10f;
				MAI2[0].StartWaitTime  = 10f;
				
				MAI2[7].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;
				MAI2[3].MyNo = Eltetix.CrazySlingShoot.Enums.AINO.Five;


				}

			// All ten enemies get WithGuard, WithHelmet and AILEVEL.Extrme before IamStart,
			// whichever layout was picked.
			for(int i = 0 ; i < 10 ; i++)
			{
				MAI2[i].WithGuard = true;
				MAI2[i].WithHelmet = true;
				MAI2[i].MyEffeciency = Eltetix.CrazySlingShoot.Enums.AILEVEL.Extrme ;
				MAI2[i].IamStart();
			}

		}

	}


	/// <summary>
	/// Freezes the wave by zeroing set_speed and then calling PauseMe on the first currentEnmey
	/// entries. Resume2 undoes this.
	/// </summary>
	public void Stop2()
	{
		for(int i = 0 ; i < currentEnmey ; i++)
		{
			this.Zombie2[i].GetComponent<Monster_AI>().set_speed = 0;
			this.Zombie2[i].GetComponent<Monster_AI>().PauseMe();
		}
	}

	/// <summary>
	/// Every enemy gets set_speed 0.05 before ResumeMe, whichever branch of the MyNo check it
	/// takes.
	/// </summary>
	public void Resume2()
	{
		for(int i = 0 ; i < currentEnmey ; i++)
		{
			if(this.Zombie2[i].GetComponent<Monster_AI>().MyNo != Eltetix.CrazySlingShoot.Enums.AINO.Five)
			{
				this.Zombie2[i].GetComponent<Monster_AI>().set_speed = 0.05f;
			}
			else
			{
				this.Zombie2[i].GetComponent<Monster_AI>().set_speed = 0.05f;
			}
			this.Zombie2[i].GetComponent<Monster_AI>().ResumeMe();
		}
	}

	/// <summary>
	/// Destroys the wave's GameObjects and leaves Zombie2 and currentEnmey unchanged. The next
	/// Zombie2Request replaces both.
	/// </summary>
	public void DeleteAllActiveZombie()
	{
		for(int i = 0 ; i<Zombie2.Length ;i++)
		{
			Destroy(Zombie2[i]);
		}
	}

	/// <summary>
	/// Counts wave members that are not Dead and whose time field is at least 0.7. For example,
	/// live enemies with times 0.5, 0.7 and 0.9 give a count of 2.
	/// </summary>
	public int GetShockedZombie()
	{
		int count = 0 ;
		for(int i = 0 ; i<Zombie2.Length ;i++)
		{
			Monster_AI monster = Zombie2[i].GetComponent <Monster_AI>();
			if(!monster.Dead)
			{
				if(monster.time >= 0.7f)
				{
					count++;
				}
			}
		}
		
		return count ;
	}

}
