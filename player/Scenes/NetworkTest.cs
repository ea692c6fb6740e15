// Scenes of F1: the networking samples; their objects come with the issue that owns those jobs.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		public static void NetworkTest() { }
	}
}
