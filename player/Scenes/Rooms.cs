// Scenes of G2-G9: the three rooms; their objects come with the issue that owns those jobs.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		public static void Room1() { }
		public static void Room2() { }
		public static void Room3() { }
	}
}
