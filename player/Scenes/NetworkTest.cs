// Scenes of the networking samples: NetworkTest (TestNetworkTest and GameDemo, logged in with this machine's address)
// and NetworkInvite (the same, logged in as "player2", a second player on this machine), each with
// TestNetworkCaller to start the social manager and call the library on keys, and a main camera
// for GameDemo's pointer.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		public static void NetworkTest() { NetworkTest(null); }

		public static void NetworkTest(string loginId)
		{
			GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
			cam.AddComponent<Camera>();
			cam.transform.position = new Vector3(0f, 0f, -10f);
			GameObject test = new GameObject("NetworkTest");
			test.AddComponent<TestNetworkTest>();
			test.AddComponent<GameDemo>();
			test.AddComponent<TestNetworkCaller>().loginId = loginId;
		}
	}
}
