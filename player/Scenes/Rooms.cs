// Scenes 2-4, the three rooms, as their scene files hold them: one layout with parameters (room 1
// keeps Room1Object, rooms 2 and 3 Room2Object, room 3 adds the stairs). The main camera looks
// down the room (+z) from behind the sling; the UI camera sits apart at x = 200.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eltetix.CrazySlingShoot.Enums;
using PRIDALIN;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// The argument is the scene's build index, and Build reads it as the room number: 2 is
		/// room 1, 3 is room 2, 4 is room 3. Only 2 picks Room1Object and only 4 adds the stairs.
		/// </summary>
		public static void Room1() { RoomScene.Build(2); }
		public static void Room2() { RoomScene.Build(3); }
		public static void Room3() { RoomScene.Build(4); }
	}

	static partial class RoomScene
	{
		/// <summary>
		/// This holds every object Make creates in this build, in creation order. Build clears it
		/// first. At the end it drives the filling of blank script fields, and Legacy searches it
		/// by name after calling Build.
		/// </summary>
		static readonly List<GameObject> made = new List<GameObject>();
		/// <summary>
		/// These are short aliases for the component types most often passed to Make.
		/// </summary>
		static readonly Type R = typeof(MeshRenderer), P = typeof(ParticleSystem), A = typeof(AudioSource), T = typeof(TextMesh), B = typeof(BoxCollider);

		/// <summary>
		/// Make creates the object with the given components and parents it with SetParent(parent,
		/// false), so pos is a local position. For example, TipL at (-0.3, 0.35, 0) sits relative
		/// to its Fork. A null parent leaves the object at the root.
		/// </summary>
		static GameObject Make(string name, Transform parent, Vector3 pos, params Type[] types)
		{
			GameObject go = new GameObject(name, types);
			go.transform.SetParent(parent, false);
			go.transform.localPosition = pos;
			// Each renderer gets a new Diffuse material named after its object, never a shared
			// one. Changing one material's texture, as the Legacy buttons and the Before/After
			// images do, touches only that object.
			if (go.GetComponent<Renderer>() != null) go.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Diffuse")) { name = name };
			made.Add(go);
			return go;
		}
		/// <summary>
		/// Off, Sized and Text return what they act on, so they can wrap a Make call inside one
		/// expression.
		/// </summary>
		static GameObject Off(GameObject go) { go.SetActive(false); return go; }
		static GameObject Sized(GameObject go, Vector3 scale) { go.transform.localScale = scale; return go; }
		static TextMesh Text(string name, Transform parent, Vector3 pos) { return Make(name, parent, pos, T).GetComponent<TextMesh>(); }
		static T1 Get<T1>(GameObject go) { return go.GetComponent<T1>(); }
		static PRIDALINAnimationCurve Curve(params float[] v)
		{
			// The values are spread evenly over time 0..1. For example, Curve(0, 1, 0, -1, 0) puts
			// keys at 0, 0.25, 0.5, 0.75 and 1 with values 0, 1, 0, -1, 0. Pass two or more
			// values.
			return new PRIDALINAnimationCurve { curve = new AnimationCurve(v.Select((y, i) => new Keyframe(i / (v.Length - 1f), y)).ToArray()) };
		}
		/// <summary>Straight segments through (time, value) pairs.</summary>
		static AnimationCurve Line(params float[] tv)
		{
			// The arguments are read as (time, value) pairs. An odd trailing value is ignored.
			int n = tv.Length / 2;
			Keyframe[] keys = new Keyframe[n];
			for (int i = 0; i < n; i++)
			{
				// A key's in-slope is the slope of the segment before it, and its out-slope the
				// slope of the segment after it. Both ends use 0. With matching slopes on each
				// side, the curve between two keys is a straight line. For example, Line(0, -4,
				// 0.4, -2, 1, 0) gives the middle key an in-slope of 2/0.4 = 5 and an out-slope of
				// 2/0.6 ≈ 3.33.
				float inSlope = i > 0 ? (tv[2 * i + 1] - tv[2 * i - 1]) / (tv[2 * i] - tv[2 * i - 2]) : 0f;
				float outSlope = i < n - 1 ? (tv[2 * i + 3] - tv[2 * i + 1]) / (tv[2 * i + 2] - tv[2 * i]) : 0f;
				keys[i] = new Keyframe(tv[2 * i], tv[2 * i + 1], inSlope, outSlope);
			}
			return new AnimationCurve(keys);
		}

		/// <summary>What the serializer and the inspector leave in a script: empty lists and arrays,
		/// and blank placeholders for its clips, textures, materials and curves.</summary>
		static void Art(MonoBehaviour mb)
		{
			// Only public instance fields are visited. Fields that are already set are left alone,
			// so this must run after the scene has made its own assignments.
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(mb) != null) continue;
				Type t = f.FieldType;
				// An array becomes empty and a List<> becomes a new empty list. A clip, texture or
				// material becomes a new one named after the field, and a PRIDALINAnimationCurve
				// becomes a 0-to-1 ramp. A field of any other type stays null.
				object v = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
					: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(t)
					: t == typeof(AudioClip) ? new AudioClip { name = f.Name }
					: t == typeof(Texture2D) ? new Texture2D(2, 2) { name = f.Name }
					: t == typeof(Material) ? new Material(Shader.Find("Diffuse")) { name = f.Name }
					: t == typeof(PRIDALINAnimationCurve) ? Curve(0f, 1f) : null;
				if (v != null) f.SetValue(mb, v);
			}
		}

		public static void Build(int level)
		{
			// Clearing keeps a later build, or Legacy's, from refilling and searching the objects
			// of an earlier scene. The prefabs list collects the objects handed to
			// Engine.MakeAsset at the end.
			made.Clear();
			List<GameObject> prefabs = new List<GameObject>();

			// The room: floor, walls and ceiling close it, so every shot lands somewhere.
			Sized(Make("Floor", null, new Vector3(0f, -0.5f, 17f), B, R), new Vector3(16f, 1f, 36f));
			// The ceiling has a collider but no renderer. The shell encloses x -8..8, y 0..11 and
			// z -1..34. For example, the floor's top is at -0.5 + 0.5 = 0 and the back wall's
			// inner face is at 34.5 - 0.5 = 34.
			Sized(Make("Ceiling", null, new Vector3(0f, 11.5f, 17f), B), new Vector3(16f, 1f, 36f));
			Sized(Make("WallLeft", null, new Vector3(-8.5f, 5f, 17f), B, R), new Vector3(1f, 12f, 36f));
			Sized(Make("WallRight", null, new Vector3(8.5f, 5f, 17f), B, R), new Vector3(1f, 12f, 36f));
			Sized(Make("WallBack", null, new Vector3(0f, 5f, 34.5f), B, R), new Vector3(16f, 12f, 1f));
			// ShoePos and SkullPos are empty markers 0.8 in front of the main camera's z and just
			// below or beside its height.
			Make("ShoePos", null, new Vector3(0f, 4.6f, -1.2f));
			Make("SkullPos", null, new Vector3(0.3f, 4.8f, -1.2f));
			Make("WoodCrack", null, new Vector3(0f, 1f, 15f), P);

			// The main camera sits at z = -2, 2.5 behind the sling at z = 0.5 and 0.9 above it.
			GameObject mainCam = Make("Main Camera", null, new Vector3(0f, 4.9f, -2f), typeof(Camera), typeof(AudioListener));
			mainCam.tag = "MainCamera";
			// At x = 200 the UI camera's view never overlaps the room, which spans x -8..8. Its
			// depth of 1 and the transition camera's depth of 2 set the order they draw in.
			GameObject uiCamObj = Make("UI Camera", null, new Vector3(200f, 5f, 0f), typeof(Camera), A);
			Camera uiCam = Get<Camera>(uiCamObj);
			uiCam.orthographic = true;
			uiCam.depth = 1f;
			Transform ui = uiCamObj.transform;
			// The transition camera sits at x = -200 and starts inactive. Its image lies 1 unit in
			// front of it.
			GameObject transCam = Off(Make("TransitionCamera", null, new Vector3(-200f, 0f, 0f), typeof(Camera)));
			Get<Camera>(transCam).depth = 2f;
			GameObject transImage = Make("TransitionImage", transCam.transform, new Vector3(0f, 0f, 1f), R);

			// Doors the zombies come through, on the back wall.
			Door[] doors = new Door[2];
			for (int i = 0; i < 2; i++)
			{
				// The doors are trigger boxes of 2.4 by 3 by 2 at x = -4 and x = 4, just inside
				// the back wall. Their leaves are given opposite y angles of +90 and -90 to open
				// to.
				GameObject d = Make("Door" + (i + 1), null, new Vector3(i == 0 ? -4f : 4f, 1.5f, 33.5f), B, typeof(Door));
				Get<BoxCollider>(d).isTrigger = true;
				Get<BoxCollider>(d).size = new Vector3(2.4f, 3f, 2f);
				doors[i] = Get<Door>(d);
				doors[i].MyDoor = Make("Leaf", d.transform, Vector3.zero, R).transform;
				doors[i].AngleToRotateOpen = new Vector3(0f, i == 0 ? 90f : -90f, 0f);
			}

			// The furniture: Level1's children, in the lists of the room's script.
			GameObject roomObj = Make("Room", null, Vector3.zero);
			// Level1 holds the loose furniture as direct children. The desk's top and legs are
			// grandchildren.
			Transform level1 = Make("Level1", roomObj.transform, Vector3.zero).transform;
			List<Rigidbody> bodies = new List<Rigidbody>();
			GameObject Piece(string name, Transform parent, Vector3 pos, Vector3 size, int points, params Type[] extra)
			{
				// Each piece gets a box collider, a renderer, a rigidbody, ObjectHitPoints and any
				// extra components, plus the "Movebal" tag, mass 4 and drag 2. Its rigidbody goes
				// into bodies, including the desk's top and legs.
				GameObject go = Sized(Make(name, parent, pos, new[] { B, R, typeof(Rigidbody), typeof(ObjectHitPoints) }.Concat(extra).ToArray()), size);
				go.tag = "Movebal";
				Get<ObjectHitPoints>(go).DefaultPoint = points;
				Get<Rigidbody>(go).mass = 4f;
				Get<Rigidbody>(go).drag = 2f;
				bodies.Add(Get<Rigidbody>(go));
				return go;
			}
			// The points are 20 per chair, 50 for the table, 20 per box, 30 per barrel, 30 for the
			// desk top and 10 per leg. The two chairs share one name, as do the boxes and the
			// barrels.
			List<GameObject> chairs = new List<GameObject> { Piece("Chair_1", level1, new Vector3(-3f, 0.6f, 12f), new Vector3(0.8f, 1.2f, 0.8f), 20), Piece("Chair_1", level1, new Vector3(3.5f, 0.6f, 16f), new Vector3(0.8f, 1.2f, 0.8f), 20) };
			List<GameObject> tables = new List<GameObject> { Piece("Table_1", level1, new Vector3(1.5f, 0.5f, 20f), new Vector3(2.4f, 1f, 1.2f), 50, typeof(Kymantic)) };
			List<GameObject> boxes = new List<GameObject> { Piece("Box", level1, new Vector3(-5f, 0.5f, 18f), Vector3.one, 20, typeof(ObjectDeactive)), Piece("Box", level1, new Vector3(5.5f, 0.5f, 11f), Vector3.one, 20, typeof(ObjectDeactive)) };
			List<GameObject> barrels = new List<GameObject> { Piece("Beral", level1, new Vector3(-1.5f, 0.7f, 24f), new Vector3(0.8f, 1.4f, 0.8f), 30), Piece("Beral", level1, new Vector3(6f, 0.7f, 26f), new Vector3(0.8f, 1.4f, 0.8f), 30) };
			// The desk itself has only a Table component. Its three parts are its children, in the
			// order Top, Leg, Leg.
			GameObject desk = Make("DeskTable", level1, new Vector3(-3f, 0f, 27f), typeof(Table));
			Piece("Top", desk.transform, new Vector3(0f, 1.1f, 0f), new Vector3(2.4f, 0.2f, 1.2f), 30, typeof(Kymantic));
			Piece("Leg", desk.transform, new Vector3(-1f, 0.5f, 0f), new Vector3(0.2f, 1f, 1f), 10, typeof(Kymantic));
			Piece("Leg", desk.transform, new Vector3(1f, 0.5f, 0f), new Vector3(0.2f, 1f, 1f), 10, typeof(Kymantic));
			Table table = Get<Table>(desk);
			table.MyPos = desk.transform.position;
			// Pos and Rot are read straight after the parts are made, so they hold the desk's
			// starting layout in child order.
			table.Pos = desk.transform.Cast<Transform>().Select(t => t.localPosition).ToList();
			table.Rot = desk.transform.Cast<Transform>().Select(t => t.localEulerAngles).ToList();
			Level1RigidBodyOnoff onOff = roomObj.AddComponent<Level1RigidBodyOnoff>();
			// This list holds ten rigidbodies: two chairs, one table, two boxes, two barrels and
			// the desk's three parts.
			onOff.Obj = bodies;
			// Through dynamic, one set of assignments serves both Room1Object and Room2Object.
			// Each field is bound by name at run time, so a field that either class lacks throws
			// at its line.
			dynamic room = level == 2 ? (MonoBehaviour)roomObj.AddComponent<Room1Object>() : roomObj.AddComponent<Room2Object>();
			room.Chairs1 = chairs;
			room.Table2 = tables;
			room.Box = boxes;
			room.Beral = barrels;
			room.Desttable = new List<Table> { table };
			// Each level list names three objects, and tables[0] appears in both Level1Normal and
			// Level3Normal.
			room.Level1Normal = new List<GameObject> { chairs[0], boxes[0], tables[0] };
			room.Level2Normal = new List<GameObject> { chairs[1], barrels[0], desk };
			room.Level3Normal = new List<GameObject> { boxes[1], barrels[1], tables[0] };
			room.Level1 = level1.gameObject;
			// These arrays cover Level1's eight direct children in order: two chairs, the table,
			// two boxes, two barrels and the desk. Position is local and Rotations is world, which
			// agree here because Room and Level1 sit at the origin without rotation.
			room.Position = level1.Cast<Transform>().Select(t => t.localPosition).ToArray();
			room.Rotations = level1.Cast<Transform>().Select(t => t.eulerAngles).ToArray();
			room.Level1Door = doors;

			// Room 3's stairs: the stair zombie walks down them and joins its path at the bottom.
			if (level == 4)
			{
				// The stair end is a 2-wide trigger at z = 24.3. It lies just in front of where
				// the stair path starts, at x = 0.09 and z = 24.5.
				GameObject stairEnd = Make("StairComplate", null, new Vector3(0f, 1.5f, 24.3f), B, typeof(StairComplate));
				Get<BoxCollider>(stairEnd).isTrigger = true;
				Get<BoxCollider>(stairEnd).size = new Vector3(2f, 3f, 0.6f);
				Make("StairDeathParticle", null, new Vector3(0f, 1f, 24f), P);
			}

			// The zombies: ten prefabs sharing one animator controller, and the paths of each level.
			RuntimeAnimatorController controller = new RuntimeAnimatorController { name = "Zombie" };
			foreach (string clip in new[] { "walk1", "walk with shield1", "walk2", "StairWalk", "hit1", "hit2", "crazy1", "crazy3", "help left side", "help right side", "throw animation", "both hand attack", "get shocked start", "death1", "death2" })
				controller.clips.Add(new AnimationClip { name = clip, loop = clip.Contains("walk") || clip.Contains("attack"), rootMotion = clip == "StairWalk" ? new Vector3(0f, -1f, 1f) : Vector3.zero });
			// The throw clip calls ThrowAniamtion half a second in.
			controller.clips.First(c => c.name == "throw animation").events.Add(new AnimationEvent { time = 0.5f, functionName = "ThrowAniamtion" });
			GameObject[] zombies = new GameObject[10];
			for (int i = 0; i < 10; i++)
			{
				// Even indices are male and carry a Shoe; odd ones are female and carry a Skull.
				// MyNo cycles 0, 1, 2, 3, 0 and so on. Only zombies 0-2 throw boots.
				bool male = i % 2 == 0;
				// All ten start at z = 40, beyond the back wall at z = 34..35. They are turned 180
				// degrees to face -z, toward the sling.
				GameObject z = Make("Zombie" + i, null, new Vector3(0f, 1.521878f, 40f), typeof(Animator), A, typeof(Rigidbody), B, typeof(SphereCollider), typeof(Monster_AI));
				z.tag = "AI";
				z.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				Get<Rigidbody>(z).isKinematic = true;
				Get<BoxCollider>(z).center = new Vector3(0f, -0.2f, 0f);
				Get<BoxCollider>(z).size = new Vector3(0.9f, 2.6f, 0.6f);
				// The head is a trigger sphere of radius 0.3, 1.4 above the centre and apart from
				// the 0.9 by 2.6 body box.
				SphereCollider head = Get<SphereCollider>(z);
				head.center = new Vector3(0f, 1.4f, 0f);
				head.radius = 0.3f;
				head.isTrigger = true;
				Get<Animator>(z).runtimeAnimatorController = controller;
				Monster_AI ai = Get<Monster_AI>(z);
				ai.anim = Get<Animator>(z);
				ai.MySkin = Get<Renderer>(Make("Body", z.transform, Vector3.zero, R));
				// The carried item is a kinematic trigger sphere of radius 0.15 with ThrowObject,
				// held 0.45 to the side.
				ai.Shoes = Make(male ? "Shoe" : "Skull", z.transform, new Vector3(0.45f, 0.3f, 0.2f), R, typeof(Rigidbody), typeof(SphereCollider), typeof(ThrowObject));
				Get<Rigidbody>(ai.Shoes).isKinematic = true;
				Get<SphereCollider>(ai.Shoes).radius = 0.15f;
				Get<SphereCollider>(ai.Shoes).isTrigger = true;
				ai.Shiled = Sized(Make("Shield", z.transform, new Vector3(0.2f, -0.1f, 0.45f), B, R, typeof(Rigidbody)), new Vector3(0.5f, 1.2f, 0.1f));
				Get<Rigidbody>(ai.Shiled).isKinematic = true;
				ai.Helmet = Make("Helmet", z.transform, new Vector3(0f, 1.7f, 0f), R);
				ai.Trash = Make("Trash", z.transform, new Vector3(-0.45f, 0.3f, 0.2f), R);
				ai.DeadParticle = Get<ParticleSystem>(Make("DeadParticle", z.transform, Vector3.zero, P));
				ai.MyGen = male ? Gender.Male : Gender.Female;
				ai.MyNo = (AINO)(i % 4);
				ai.bootThrow = i < 3;
				ai.DecreaseHealthNormal = 50;
				ai.DecreaseHealthHeadShot = 100;
				zombies[i] = z;
			}
			prefabs.AddRange(zombies);
			ZombiesManagment.LevelCurves Paths(int lv)
			{
				// LevelCurves is created with nonPublic set to true, so a non-public constructor
				// is accepted.
				ZombiesManagment.LevelCurves p = (ZombiesManagment.LevelCurves)Activator.CreateInstance(typeof(ZombiesManagment.LevelCurves), true);
				float[] x0 = { -4f, 4f, -4f, 4f }, x1 = { -4f, 4f, -2f, 2f }, x2 = { -1.2f, 1.2f, 0f, -0.5f };
				for (int i = 0; i < 4; i++)
				{
					bool stair = lv == 4 && i == 2;
					// Each path is keyed at times 0, 0.4 and 1. Path 2, for example, runs x -4 →
					// -2 → 0 and z 35 → 22 → 7. In room 3 (level 4), path 2 instead starts at x =
					// 0.09, z = 24.5 at the stairs and reaches z = 18 at time 0.4.
					p.ACX[i] = Line(0f, stair ? 0.09f : x0[i], 0.4f, x1[i], 1f, x2[i]);
					p.ACZ[i] = Line(0f, stair ? 24.5f : 35f, 0.4f, stair ? 18f : 22f, 1f, 7f);
				}
				return p;
			}
			ZombiesManagment zm = Make("Zombies", null, Vector3.zero, typeof(ZombiesManagment)).GetComponent<ZombiesManagment>();
			zm.Prefeb2 = zombies;
			// The index is the room number minus 1, so index 0 is room 1. Paths(2) and Paths(3)
			// come out identical, since only level 4 changes anything.
			zm.path = new[] { Paths(2), Paths(3), Paths(4) };

			// The sling: the ball rests at (0, 4, 0.5) and the shot goes from it through the middle point.
			GameObject slingObj = Make("Sling", null, new Vector3(0f, 4f, 0.5f), A, typeof(DrawLine));
			Transform sling = slingObj.transform;
			DrawLine dl = Get<DrawLine>(slingObj);
			// The ball sits at the sling's origin with its renderer hidden. PouchL and PouchR,
			// 0.05 to either side of it, are where the bands start.
			dl.Ball = Make("Ball", sling, Vector3.zero, R).transform;
			Get<Renderer>(dl.Ball.gameObject).enabled = false;
			Transform pouchL = Make("PouchL", dl.Ball, new Vector3(-0.05f, 0f, 0f)).transform, pouchR = Make("PouchR", dl.Ball, new Vector3(0.05f, 0f, 0f)).transform;
			dl.HitStartObject = Make("HitStart", sling, new Vector3(0f, 0f, 0.5f)).transform;
			// There are five sling variants, each under an inactive handle. On each, a Fork sits
			// 0.3 down and 0.5 ahead, with tips 0.3 to either side and 0.35 up. The Picker is at
			// the handle and Middle 0.5 ahead.
			dl.Shling = new Transform[5]; dl.SlhingPicker = new Transform[5]; dl.MiddlePosition = new Transform[5];
			dl.LineDestLeft = new Transform[5]; dl.LineDestRight = new Transform[5]; dl.Shlinghandle = new GameObject[5]; dl.ShooterPart1 = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				GameObject handle = dl.Shlinghandle[i] = Off(Make("Sling" + i, sling, Vector3.zero));
				dl.Shling[i] = Make("Fork", handle.transform, new Vector3(0f, -0.3f, 0.5f), R).transform;
				dl.LineDestLeft[i] = Make("TipL", dl.Shling[i], new Vector3(-0.3f, 0.35f, 0f)).transform;
				dl.LineDestRight[i] = Make("TipR", dl.Shling[i], new Vector3(0.3f, 0.35f, 0f)).transform;
				dl.SlhingPicker[i] = Make("Picker", handle.transform, Vector3.zero, R).transform;
				dl.MiddlePosition[i] = Make("Middle", handle.transform, new Vector3(0f, 0f, 0.5f)).transform;
				dl.ShooterPart1[i] = Off(Make("Shooter" + i, sling, Vector3.zero, R));
			}
			// All five variants share the same two pouch transforms.
			dl.LineSourceLeft = Enumerable.Repeat(pouchL, 5).ToArray();
			dl.LineSourceRight = Enumerable.Repeat(pouchR, 5).ToArray();
			dl.LeftLine = Get<LineRenderer>(Off(Make("LeftBand", sling, Vector3.zero, typeof(LineRenderer))));
			dl.RightLine = Get<LineRenderer>(Off(Make("RightBand", sling, Vector3.zero, typeof(LineRenderer))));
			dl.TargetLine = Get<LineRenderer>(Off(Make("TargetLine", sling, Vector3.zero, typeof(LineRenderer))));
			dl.TargetPosition = Off(Make("Target", null, Vector3.zero, R)).transform;
			dl.ShlingHand = Off(Make("SlingHand", sling, new Vector3(0f, -0.6f, 0f), R));
			dl.Dummybat = Off(Make("BatDummy", sling, Vector3.zero, R)).transform;
			dl.DummyRocket = Off(Make("RocketDummy", sling, Vector3.zero, R)).transform;
			// There is one texture per sling variant, and one full-destruction image per room,
			// named Room1..Room3.
			dl.ShlingTex = Enumerable.Range(0, 5).Select(i => new Texture2D(2, 2) { name = "Sling" + i }).ToArray();
			dl.FullDestroyImage = Enumerable.Range(0, 3).Select(i => new Texture2D(2, 2) { name = "Room" + (i + 1) }).ToArray();
			dl.ASource = Get<AudioSource>(slingObj);
			dl.BackGroundMusic = Get<AudioSource>(Make("Music", null, Vector3.zero, A));
			dl.BackGroundMusic.loop = true;
			dl.BackGroundMusic.clip = new AudioClip { name = "Music" };
			// Both shake curves are one wave, keyed every quarter: 0, 1, 0, -1, 0.
			dl.shakcurve = Curve(0f, 1f, 0f, -1f, 0f);
			dl.shakcurv2 = Curve(0f, 1f, 0f, -1f, 0f);
			dl.TransitionCamera = Get<Camera>(transCam);
			dl.TransitionImage = transImage;
			// Progrss2 and TransitionImage refer to the same object.
			dl.Progrss2 = transImage;
			dl.moving2 = Make("Moving2", transCam.transform, Vector3.zero).transform;
			dl.UiCame = uiCam;

			// The balls and the one-off shots.
			GameObject Shot(string name, float radius, Vector3 pos)
			{
				// A radius above 0 makes a sphere ball. A radius of 0 makes a 0.15 by 0.15 by 0.6
				// box, which is used for the Bat and the Rocket. Gravity starts off on every shot.
				GameObject s = Make(name, null, pos, R, typeof(Rigidbody), radius > 0f ? typeof(SphereCollider) : B, A, typeof(BallThrow));
				if (radius > 0f) Get<SphereCollider>(s).radius = radius;
				else s.transform.localScale = new Vector3(0.15f, 0.15f, 0.6f);
				Get<Rigidbody>(s).useGravity = false;
				BallThrow bt = Get<BallThrow>(s);
				// HitParticle[0] is the general hit and [1] the zombie hit. The three points
				// fields all share one particle system.
				bt.HitParticle = new[] { Get<ParticleSystem>(Make("Hit", s.transform, Vector3.zero, P)), Get<ParticleSystem>(Make("HitZombie", s.transform, Vector3.zero, P)) };
				bt.part20 = bt.part50 = bt.part100 = Get<ParticleSystem>(Make("Points", s.transform, Vector3.zero, P));
				if (radius <= 0f)
				{
					Transform effects = Make("Effects", s.transform, Vector3.zero, typeof(CFX_AutodestructWhenNoChildren)).transform;
					bt.RocketParticle = Get<ParticleSystem>(Make("Trail", effects, Vector3.zero, P, typeof(CFX_ShurikenThreadFix), typeof(CFX_AutoDestructShuriken)));
				}
				prefabs.Add(s);
				return s;
			}
			GameObject ballsObj = Make("Balls", null, Vector3.zero, A, typeof(CreateBall));
			CreateBall cb = Get<CreateBall>(ballsObj);
			cb.MainBall = dl.Ball;
			// This makes 20 empty ball slots. All four shots are made at the sling's position and
			// become assets.
			cb.Balls = new GameObject[20];
			cb.BallPrefeb = Shot("Ball", 0.1f, sling.position);
			cb.Bomb = Shot("Bomb", 0.15f, sling.position);
			cb.Bat = Shot("Bat", 0f, sling.position);
			cb.Rocket = Shot("Rocket", 0f, sling.position);
			cb.Dummybomb = Off(Make("DummyBomb", sling, Vector3.zero, R));
			cb.BatDummy = dl.Dummybat.gameObject;
			cb.RocketDummy = dl.DummyRocket.gameObject;

			// Bonus pickups, spawned in front of the sling from stage 5 on.
			string[] powers = { "Bomb", "Candy", "Rocket", "Bat" }, tags = { "Bombp", "Candyp", "RocketP", "Batp" };
			dl.BounosPower = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				// The pickups sit 4.8 ahead of the sling. Even indices (Bomb, Rocket) get a sphere
				// collider and odd ones (Candy, Bat) a box, with tags matching by index.
				GameObject p = dl.BounosPower[i] = Make(powers[i] + "Power", null, new Vector3(0f, 4.818986f, 5.3f), R, i % 2 == 0 ? typeof(SphereCollider) : B, typeof(PowerHit));
				p.tag = tags[i];
				p.transform.localScale = Vector3.one * 0.6f;
				Get<PowerHit>(p).Ps = Get<ParticleSystem>(Make("Burst", p.transform, Vector3.zero, P));
				prefabs.Add(p);
			}

			// The UI, seen by the UI camera (orthographic, 5 units up, 8.9 across).
			UIScript us = uiCamObj.AddComponent<UIScript>();
			us.UiCam = uiCam;
			// SlingRect spans local y -5 to -0.42, and Control spans x 6.67..8.89: the bottom edge
			// and the right edge of the 5-high, 8.9-wide half view.
			Sized(Make("SlingRect", ui, new Vector3(0f, -2.71f, 10f)), new Vector3(6.67f, 4.58f, 1f));
			dl.Control = Sized(Make("Control", ui, new Vector3(7.78f, 0f, 10f)), new Vector3(2.22f, 5.83f, 1f)).transform;
			// Every button is a 1.4 square with a renderer and a box collider.
			GameObject Button(string name, Transform parent, Vector3 pos)
			{
				return Sized(Make(name, parent, pos, R, B), new Vector3(1.4f, 1.4f, 1f));
			}
			// The three power buttons are stacked at y 1.8, 0 and -1.8 on the right edge and start
			// inactive. Each counter sits at its button's lower-right corner.
			us.BombButton = Off(Button("UseBomb", ui, new Vector3(7.78f, 1.8f, 9f)));
			us.BatButton = Off(Button("UseBat", ui, new Vector3(7.78f, 0f, 9f)));
			us.RocketButton = Off(Button("UseRocket", ui, new Vector3(7.78f, -1.8f, 9f)));
			us.BombCounter = Text("BombCounter", us.BombButton.transform, new Vector3(0.3f, -0.3f, -0.1f));
			us.BatCounter = Text("BatCounter", us.BatButton.transform, new Vector3(0.3f, -0.3f, -0.1f));
			us.RocketCounter = Text("RocketCounter", us.RocketButton.transform, new Vector3(0.3f, -0.3f, -0.1f));
			us.PauseButton = Off(Button("Stop", ui, new Vector3(-8.1f, 4.2f, 9f)));
			us.Score = Text("Score", ui, new Vector3(6.5f, 4.4f, 10f));
			us.LocalCoins = Text("LocalCoins", ui, new Vector3(-3f, 4.4f, 10f));
			GameObject wind = Make("WindPowerCutOff", ui, new Vector3(-6f, 4.4f, 10f), R);
			us.WindPowerCutOff = wind;
			us.WindCutOffObj = Make("WindCutOff", wind.transform, Vector3.zero).transform;
			us.PowerPerText = Text("PowerPerText", wind.transform, new Vector3(0f, -0.5f, 0f));
			us.FreeListPart50 = new List<ParticleSystem> { Get<ParticleSystem>(Make("Points50", ui, new Vector3(0f, 0f, 34f), P)) };
			us.FreeListPart100 = new List<ParticleSystem> { Get<ParticleSystem>(Make("Points100", ui, new Vector3(0f, 0f, 34f), P)) };
			us.FreeListPart200 = new List<ParticleSystem> { Get<ParticleSystem>(Make("Points200", ui, new Vector3(0f, 0f, 34f), P)) };
			GameObject indication = Off(Make("ThrowIndication", ui, new Vector3(0f, 4.5f, 29f)));
			Make("Ring", indication.transform, Vector3.zero, R);
			us.FreeThrowIndication = new List<GameObject> { indication };
			us.FreeHeadShotText = new List<GameObject> { Off(Make("HeadShot", ui, new Vector3(-1.3f, 2f, 1f), T)) };
			Get<TextMesh>(us.FreeHeadShotText[0]).text = "Head Shot";
			// Local y 10 lies outside the view's ±5, so this popup and the caught and destroy
			// popups start off-screen. BuyPowerPopup at x = 12, GetCoinScreen at x = -15 and
			// FullDestroyImage at y = 11 do too.
			Transform pause = us.PausePopoup = Make("PausePopup", ui, new Vector3(0f, 10f, 10f)).transform;
			us.PowerAddButton = Button("PowerIncrease", pause, new Vector3(-2f, 0f, 0f));
			us.SoundButton = Button("Sound", pause, new Vector3(2f, 0f, 0f));
			us.AllGameCoins = Text("AllGameCoins", pause, new Vector3(0f, 2f, 0f));
			Button("Stop", pause, new Vector3(-4f, 0f, 0f));
			Button("Sling", pause, new Vector3(4f, 0f, 0f));
			Button("Replay", pause, new Vector3(-2f, -2f, 0f));
			Button("MainMenu", pause, new Vector3(2f, -2f, 0f));
			GameObject powerPopup = us.PowerPopup = Off(Make("PowerPopup", ui, new Vector3(0f, 0f, 8f)));
			us.PowerRequiredPer = Text("PowerRequiredPer", powerPopup.transform, new Vector3(0f, 1f, 0f));
			us.PowerPerText2 = Text("PowerPerText2", powerPopup.transform, new Vector3(0f, -1f, 0f));
			dl.moving = Make("Moving", powerPopup.transform, Vector3.zero).transform;
			dl.Progrss = Make("Progress", powerPopup.transform, new Vector3(0f, -2f, 0f), R);
			Button("Power", powerPopup.transform, new Vector3(-2f, -3.5f, 0f));
			Button("Power_Close", powerPopup.transform, new Vector3(2f, -3.5f, 0f));
			us.Magic_Stick = Off(Make("MagicStick", ui, new Vector3(0f, -3f, 8f), R));
			GameObject caught = us.CaughtPopup = Make("CaughtPopup", ui, new Vector3(0f, 10f, 10f));
			us.MyScore = Text("MyScore", caught.transform, new Vector3(0f, 1f, 0f));
			us.HighScore = Text("HighScore", caught.transform, new Vector3(0f, 0f, 0f));
			us.LocalCoinsCaught = Text("LocalCoinsCaught", caught.transform, new Vector3(0f, -1f, 0f));
			us.FbButton = Button("FbShare", caught.transform, new Vector3(3f, -2f, 0f));
			Button("NewGame", caught.transform, new Vector3(0f, -3.5f, 0f));
			Button("MainMenu", caught.transform, new Vector3(3f, -3.6f, 0f));
			// SetParent with false keeps the group's local values. The lines after it then place
			// it at x = -5.5 and scale it to 0.8.
			Transform board = Scenes.LeaderboardGroups(Vector3.zero).transform;
			board.SetParent(caught.transform, false);
			board.localPosition = new Vector3(-5.5f, 0f, 0f);
			board.localScale = Vector3.one * 0.8f;
			Transform destroyPopup = us.FullDestrionImagePopup = Make("DestroyPopup", ui, new Vector3(0f, 10f, 10f)).transform;
			// Grade, like CoinPurchaseScreen, starts at zero scale.
			us.Grade = Sized(Make("Grade", destroyPopup, new Vector3(3f, 0f, 0f)), Vector3.zero);
			Text("GradeText", us.Grade.transform, Vector3.zero);
			dl.HighScoretext = Text("BestScore", destroyPopup, new Vector3(0f, 1f, 0f));
			us.LocalCoins2 = Text("LocalCoins2", destroyPopup, new Vector3(0f, -1f, 0f));
			us.FbButton2 = Button("FbShare", destroyPopup, new Vector3(3f, -2f, 0f));
			Button("Continue", destroyPopup, new Vector3(0f, -3.5f, 0f));
			Button("Main", destroyPopup, new Vector3(3f, -3.6f, 0f));
			// The Before and After images each own their material, from Make, so the two can show
			// different textures.
			dl.BeforeDestrotion = Get<Renderer>(Make("Before", destroyPopup, new Vector3(-5f, 1.5f, 0f), R)).sharedMaterial;
			dl.AfterDestrotion = Get<Renderer>(Make("After", destroyPopup, new Vector3(-5f, -1.5f, 0f), R)).sharedMaterial;
			us.BuyPowerPopup = Make("BuyPowerPopup", ui, new Vector3(12f, 0f, 6f));
			Button("BuyQucikPower", us.BuyPowerPopup.transform, new Vector3(-1.5f, 0f, 0f));
			Button("GetCoins", us.BuyPowerPopup.transform, new Vector3(1.5f, 0f, 0f));
			Button("BuyPopup_Close", us.BuyPowerPopup.transform, new Vector3(0f, -2f, 0f));
			us.CoinPurchaseScreen = Sized(Off(Make("CoinPurchaseScreen", ui, new Vector3(0f, 0f, 5f))), Vector3.zero);
			// The four coin buttons sit at x = -4.5, -1.5, 1.5 and 4.5 (3i - 7.5).
			for (int i = 1; i <= 4; i++) Button("Coin_" + i, us.CoinPurchaseScreen.transform, new Vector3(3f * i - 7.5f, 0f, 0f));
			Button("Restore_Purchase", us.CoinPurchaseScreen.transform, new Vector3(-2f, -2.5f, 0f));
			Button("CoinBack", us.CoinPurchaseScreen.transform, new Vector3(2f, -2.5f, 0f));
			us.OtherSounds = Get<AudioSource>(Make("OtherSounds", ui, Vector3.zero, A));
			dl.GetCoinScreen = Make("GetCoinScreen", ui, new Vector3(-15f, 0f, 19f)).transform;
			dl.NoOfCoins = Text("NoOfCoins", dl.GetCoinScreen, Vector3.zero);
			dl.FullDestriotionImage = Make("FullDestroyImage", ui, new Vector3(0f, 11f, 19f), R);
			dl.Clockparent = Off(Make("Clock", ui, new Vector3(4.5f, 3.2f, 19f)));
			dl.Watch = Text("Watch", dl.Clockparent.transform, Vector3.zero);
			dl.ShoesImage = Off(Make("ShoesImage", ui, new Vector3(0f, 0f, 5f), R));
			dl.HelpScreen = Off(Make("HelpScreen", ui, new Vector3(0f, -2f, 8f)));
			dl.Hand = Make("HelpHand", dl.HelpScreen.transform, new Vector3(1f, -1f, 0f), R);
			dl.Point = Make("Point", dl.HelpScreen.transform, new Vector3(0f, 0f, 0f), R);
			dl.Handtarget = Make("HandTarget", dl.HelpScreen.transform, new Vector3(1f, -1f, 0f));

			// Blank fields are filled only after every assignment above. This runs before
			// MakeAsset, so the assets already carry the filled fields.
			foreach (GameObject go in made)
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Art(mb);
			foreach (GameObject p in prefabs) Engine.MakeAsset(p);
		}
	}
}
