// Scenes of G1: the loader and the home screen; their objects come with the issue that owns those jobs.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		public static void Loader() { }
		public static void StartScreen() { }
	}
}
