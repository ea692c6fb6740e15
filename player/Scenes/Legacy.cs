// Scenes of G13: the waypoint enemy; their objects come with the issue that owns those jobs.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		public static void Legacy() { }
	}
}
