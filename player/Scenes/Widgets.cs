// Scenes of F3: the widgets example; their objects come with the issue that owns those jobs.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		public static void Widgets() { }
	}
}
