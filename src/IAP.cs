/*
 * Publishes itself as IAP.Instance from its constructor and holds a table of store product ids.
 */
using UnityEngine;

public class IAP : MonoBehaviour {

	public static IAP Instance;

    /// <summary>
    /// Index 0 is empty, so the four coin packs sit at 1 to 4 and ad removal at 5.
    /// </summary>
    string[] Productid = new string[]{
        string.Empty,
        "com.eltetix.crazyslingshotdeadzombie.1000Coins",
        "com.eltetix.crazyslingshotdeadzombie.2500Coins",
        "com.eltetix.crazyslingshotdeadzombie.5000Coins",
        "com.eltetix.crazyslingshotdeadzombie.10000Coins",
        "com.eltetix.crazyslingshotdeadzombie.removead"
    };

	IAP(){
		Instance = this;
	}

	// Use this for initialization
     
     public static bool created = false;
     void Start () {
         if (!created)
         {
             created = false;
         }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
