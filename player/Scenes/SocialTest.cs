// Scenes of F2: the social manager sample; their objects come with the issue that owns those jobs.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		public static void SocialTest() { }
	}
}
