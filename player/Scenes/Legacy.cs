// Scene of the legacy enemy and the editor tools: room 1's layout around the legacy waypoint enemy (AI1Level), its paths
// Ai1Path..Ai5Path and start points AiPos1..AiPos5, two debug buttons (ButtonDX) that shock and
// reset it, and the editor's throw predictor aimed at the end of path One.
using System.Linq;
using OBTATIA;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		public static void Legacy() { RoomScene.Legacy(); }
	}

	static partial class RoomScene
	{
		public static void Legacy()
		{
			Build(2);
			// Each path runs from before its door to the attack point in front of the sling.
			float[] x = { -4f, 4f, -4f, 4f, 0f };
			int[] length = { 6, 5, 4, 4, 3 };
			for (int i = 0; i < 5; i++)
			{
				Make("AiPos" + (i + 1), null, new Vector3(x[i], 1.52f, 33f));
				Transform path = Make("Ai" + (i + 1) + "Path", null, Vector3.zero).transform;
				for (int j = 0; j < length[i]; j++)
				{
					float f = j / (length[i] - 1f);
					Make("P" + j, path, new Vector3(x[i] * (1f - f), 1.52f, 28f - 21f * f));
				}
			}

			GameObject zombie = made.First(g => g.name == "Zombie0");
			GameObject e = Make("Enemy", null, new Vector3(0f, 1.52f, 40f), typeof(Animator), B, typeof(SphereCollider), typeof(Rigidbody), typeof(AI1Level));
			e.tag = "AI";
			Get<Rigidbody>(e).isKinematic = true;
			Get<BoxCollider>(e).center = new Vector3(0f, -0.2f, 0f);
			Get<BoxCollider>(e).size = new Vector3(0.9f, 2.6f, 0.6f);
			Get<SphereCollider>(e).center = new Vector3(0f, 1.4f, 0f);
			Get<SphereCollider>(e).radius = 0.3f;
			Get<SphereCollider>(e).isTrigger = true;
			AI1Level ai = Get<AI1Level>(e);
			ai.Anim = Get<Animator>(e);
			ai.Anim.runtimeAnimatorController = Get<Animator>(zombie).runtimeAnimatorController;
			ai.MySkin = Get<Renderer>(Make("Body", e.transform, Vector3.zero, R));
			ai.Shoes = Make("Shoe", e.transform, new Vector3(0.45f, 0.3f, 0.2f), R);
			ai.Shiled = Make("Shield", e.transform, new Vector3(0.2f, -0.1f, 0.45f), R);
			ai.Helmet = Make("Helmet", e.transform, new Vector3(0f, 1.7f, 0f), R);
			ai.Trash = Make("Trash", e.transform, new Vector3(-0.45f, 0.3f, 0.2f), R);
			ai.DeadParticle = Get<ParticleSystem>(Make("DeadParticle", e.transform, Vector3.zero, P));
			ai.bootThrow = true;
			ai.StartWaitTime = 1f;
			ai.waitspeed = 2f;
			ai.walkingspeed = 4f;
			ai.DecreaseHealthNormal = 50;
			ai.DecreaseHealthHeadShot = 100;
			Art(ai);

			Transform ui = made.First(g => g.name == "UI Camera").transform;
			string[] method = { "ShockMe", "ResetMe" };
			for (int i = 0; i < 2; i++)
			{
				ButtonDX b = Get<ButtonDX>(Make(i == 0 ? "Shock" : "ResetEnemy", ui, new Vector3(-7.5f, 2f - 1.5f * i, 9f), B, typeof(ButtonDX)));
				b.ChildX = Make("_Child", b.transform, Vector3.zero, R);
				Get<Renderer>(b.ChildX).sharedMaterial.mainTexture = new Texture2D(256, 128);
				Get<BoxCollider>(b.gameObject).size = new Vector3(1f, 1f, 0.01f);
				b.Target = new Local_PositionEulersScaleX();
				b.triggerOn = ButtonDX.TriggerOn.Click;
				b.reference = ai;
				b.method = method[i];
				Art(b);
			}

			Transform end = GameObject.Find("Ai1Path").transform.GetChild(5);
			EditorPridict predict = Get<EditorPridict>(Make("Predict", null, new Vector3(0f, 4f, 0.5f), typeof(EditorPridict)));
			predict.ENDPOINT = end;
			predict.time = 1f;
			predict.height = end.position.y;
		}
	}
}
