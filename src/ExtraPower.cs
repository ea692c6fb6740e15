/*
 * Keeps one shared static Data record of power-up counts, coins, best score and sling index,
 * seeded with defaults by the static constructor. save_Data writes the whole record as JSON under
 * the "_Game_Data" key and flushes it. Load_Data reads that key back and copies each field into
 * the existing record. When the key is absent, Load_Data leaves the current values untouched, so a
 * first run keeps the defaults.
 */
using UnityEngine;
using PRIDALIN;
using Newtonsoft.Json;
using System;

public static class ExtraPower
{
	#region FUCNTIONAL VARIABLE
	public static Data data;
	private static string Game_Data;
	#endregion

	#region NONFUNCTOINAL VARIABLE
	#endregion

	#region DEPENDENT VARIABLE
	#endregion

	#region UNITY GENERATED CALLBACKS
	#endregion


	static ExtraPower()
	{
		// Score is not set here, so it starts at the long default of 0.
		data = new Data();
		data.Bat = 3;
		data.Bomb = 2;
		data.Rocket = 2;
        data.Coins = 0;
        data.WindPower1 = 10;
		data.CurrentSling = 0;
	}

	public static void save_Data()
	{
        Game_Data = JsonConvert.SerializeObject (data);
        PRIDALIN.PlayerPrefsX.SetString("_Game_Data", Game_Data); 
		PRIDALIN.PlayerPrefsX.Save ();
	}

	public static void Load_Data()
	{
		if (PlayerPrefs.HasKey("_Game_Data")) {
            PRIDALIN.PlayerPrefsX.GetString ("_Game_Data", out Game_Data);
            Data newData = JsonConvert.DeserializeObject <Data>(Game_Data);

            data.Bat = newData.Bat;
            data.Bomb = newData.Bomb;
            data.Rocket = newData.Rocket;
            data.WindPower1 = newData.WindPower1;
            data.Coins = newData.Coins;
            data.Score = newData.Score;
            data.CurrentSling = newData.CurrentSling;
		}
	}

	[System.Serializable]
	public class Data
	{
		public int Bomb;
		public int Bat;
		public int Rocket;
		public int WindPower1;
        public int Coins;
        public long Score;
        public int CurrentSling;
	}
}
