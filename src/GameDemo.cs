using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using PRIDALIN;


#region Main Class

public class GameDemo : MonoBehaviour {

	#region Player Attributes
	bool gameStarted = false;
	public Transform myObj;
	#endregion

	#region Start/Connection events
	private void Start () {
		// Game setup waits until every player's data has arrived, so StartGame sees the full
		// player list; Invoke with zero delay runs it on a later frame rather than inside the
		// event callback.
		PRIDALINNetwork.Instance.receivedAllPlayersData += ()=>{ print("Now Game Starts with "+PRIDALINNetwork.Instance.listOfPlayers.Count +" Players");Invoke("StartGame", 0); };
		EventHandler();
	}
	
	private void EventHandler()
	{
	}
	#endregion


	#region Network Sync
	//This will contains the logic for game event handling
	public void GetRemotePosition(string dataReceived)
	{ 
		// Every value travels packed in one string as "id$x,y,z".
		string _dataReceived = dataReceived; //Here We cancatenated strings to single string because RPC Sends Only 10 Parameter
		if(string.IsNullOrEmpty(_dataReceived))
			return;

		// A malformed payload is dropped, not thrown, so one bad message from a peer cannot stop
		// this receiver.
		xDataEnvelop _envplop;
		try
		{
			_envplop = xDataEnvelop.Deserialize(_dataReceived);
		}
		catch(System.FormatException)
		{
			return;
		}
		catch(System.OverflowException)
		{
			return;
		}

		// Positions claiming to be our own id or an id not in the player list are ignored, so a
		// remote message never moves the local cube.
		if(!IsRemotePlayerID(_envplop.PlayerID))
			return;

		// Cubes are found by name, which is why StartGame names each cube after its player id.
		GameObject remoteObj = GameObject.Find(_envplop.PlayerID);
		if(remoteObj == null)
			return;

		remoteObj.transform.position = _envplop.Position;
	}

	/// <summary>
	/// Returns true only for a non-empty id that belongs to some other player in the match.
	/// </summary>
	private bool IsRemotePlayerID(string playerID)
	{
		if(string.IsNullOrEmpty(playerID) || playerID == PRIDALINNetwork.Instance.currentPlayerID)
			return false;
		for(int i = 0; i<PRIDALINNetwork.Instance.listOfPlayers.Count; i++)
		{
			if(PRIDALINNetwork.Instance.listOfPlayers[i].PlayerID == playerID)
				return true;
		}
		return false;
	}
	#endregion



	//Continue with two common function StartGame and GameControls.
	#region Game Start / Controls
	void StartGame()
	{
		gameStarted = true;

		// The local cube is named with the current player id so remote devices, which create a
		// cube per listed player, find it under the same name.
		GameObject prim = GameObject.CreatePrimitive(PrimitiveType.Cube);
		prim.transform.localScale = Vector3.one * 0.5f; //change In Scale
		prim.name = PRIDALINNetwork.Instance.currentPlayerID; //Must be UNIQUE for Each PLayer and NEED TO BE SAME in all its instance [In all device]
		myObj = prim.transform;

		for(int i = 0; i<PRIDALINNetwork.Instance.listOfPlayers.Count; i++)
		{
			GameObject _prim = GameObject.CreatePrimitive(PrimitiveType.Cube);
			_prim.transform.localScale = Vector3.one * 0.5f; //Change In Scale
			_prim.name =  PRIDALINNetwork.Instance.listOfPlayers[i].PlayerID;  //Must be UNIQUE for Each PLayer and NEED TO BE SAME in all its instance [In all device]
		}
		
		// The listener is registered only after the cubes exist, so early updates cannot target
		// objects not yet created.
		PRIDALINNetworKExtended.AddRPCListener(this,"GetRemotePosition");

		StartCoroutine(GameControls());
	}


	/// <summary>
	/// Runs for the rest of the object's life; while the button is held, the position is sent to
	/// the other players every frame.
	/// </summary>
	IEnumerator GameControls()
	{
		while(true)
		{
			if(InputX.GetMouseButton(0)) //For Easyness,. Should Read multiTouch as per Our Requirnment
			{
				Vector2 mousePos = InputX.mousePosition;
				
				//Convert Position to WorldPixels, at the depth of z = 20 in front of the camera
				Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, 20 - Camera.main.transform.position.z));
				worldPos.z = 20; //Bring that near Our OBject
				
				myObj.position = worldPos;
				
				//Prepare for RPC
				string serizalized = new xDataEnvelop(PRIDALINNetwork.Instance.currentPlayerID,myObj.position).Serialize();
				
				//Send to others
				PRIDALINNetwork.Instance.SendMessageRPC(base.name,"GetRemotePosition",RPCMode.Others,serizalized);
			}
			yield return new WaitForEndOfFrame();
		}
	}
	#endregion
}
#endregion



#region Helper Struct
/// <summary>
/// Wire format is "playerId$x,y,z", with numbers in invariant culture so a comma decimal separator
/// cannot break the split on ','.
/// </summary>
public struct xDataEnvelop
{
	public string PlayerID;
	public Vector3 Position;
	
	public xDataEnvelop(string _plrID, Vector3 pos )
	{
		PlayerID = _plrID;
		Position = pos;
	}
	
	public string Serialize()
	{
		return PlayerID+"$"+Position.x.ToString(CultureInfo.InvariantCulture)+","+Position.y.ToString(CultureInfo.InvariantCulture)+","+Position.z.ToString(CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// Throws FormatException on a wrong number of parts or a bad number, and OverflowException on
	/// out-of-range numbers; GetRemotePosition catches both. A player id containing '$' yields
	/// three parts and is rejected.
	/// </summary>
	public static xDataEnvelop Deserialize(string data)
	{
		string[] parts = data.Split('$');
		if(parts.Length != 2)
			throw new System.FormatException("Envelope must contain a player id and a position.");
		string[] _vecArr = parts[1].Split(',');
		if(_vecArr.Length != 3)
			throw new System.FormatException("Position must contain three components.");
		Vector3 pos = new Vector3(float.Parse(_vecArr[0], CultureInfo.InvariantCulture),float.Parse(_vecArr[1], CultureInfo.InvariantCulture),float.Parse(_vecArr[2], CultureInfo.InvariantCulture));
		
		return new xDataEnvelop(parts[0],pos);
	}
}
#endregion
