// Scene of the widgets: the widgets example, a level-select screen that uses each widget as a game screen
// would: ButtonDX buttons anchored to the screen's sides, a RepositionNew title, a list of levels
// (PRIDALINScrollView, the last ones locked) that slides in with Animation2D, and a game camera
// that the Zoom button zooms.
using OBTATIA;
using PRIDALIN;
using UnityEngine;

namespace Player
{
	/// <summary>The example's screen script: what its buttons and its list call.</summary>
	public class WidgetsScreen : MonoBehaviour
	{
		public Camera uiCamera, gameCamera;
		public PRIDALINScrollView scroll;
		public ButtonDX zoom, stopZoom, tour;
		public float zoomSize;
		public Vector3 zoomTo, listTo;
		public PRIDALINAnimationCurve ac;

		void Awake() { UIX._oriantation = UIX.isLandScape ? 1 : 0; }

		void Start()
		{
			zoom.SetAction(() => gameCamera.DoZoom(zoomSize, zoomTo, 1f));
			stopZoom.SetAction(() => gameCamera.StopZoom());
			tour.SetAction((int delay) => scroll.FullScrollAnimation(delay));
			scroll.Locks(true);
			Animation2D.DoAnimate(scroll.transform, listTo, Animation2D.AnimationMode.LocalPosition, false, 0f, ac, 0.5f);
			Invoke("ListIn", 0.6f);
		}

		// The list found its screen rect off screen at its Start; it finds it again once in.
		void ListIn() { scroll.RecalulateBounds(); }

		void Action_ScrollElement(int level) { Debug.Log("Level " + level); }

		void SetLocks(int locked) { scroll.Locks(locked == 1); }

		void Shot(string name)
		{
			Texture2D shot = UIX.TakeScreenShot(uiCamera);
			Debug.Log(name + " " + shot.width + "x" + shot.height);
		}
	}

	public static partial class Scenes
	{
		public static void Widgets()
		{
			GameObject Quad(string name, Transform parent, Vector3 at, Vector3 scale, bool hit)
			{
				GameObject go = GameObject.CreatePrimitive(PrimitiveType.Quad);
				go.name = name;
				go.transform.parent = parent;
				go.transform.localPosition = at;
				go.transform.localScale = scale;
				if (hit) go.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.01f);
				else Object.DestroyImmediate(go.GetComponent<Collider>());
				return go;
			}
			Transform Empty(string name, Transform parent, Vector3 at, float scale)
			{
				Transform t = new GameObject(name).transform;
				t.parent = parent;
				t.localPosition = at;
				t.localScale = Vector3.one * scale;
				return t;
			}
			Camera Cam(string name, float x, float depth)
			{
				Camera cam = Empty(name, null, new Vector3(x, 0f, -10f), 1f).gameObject.AddComponent<Camera>();
				cam.orthographic = true;
				cam.depth = depth;
				return cam;
			}

			Camera ui = Cam("UICamera", 0f, 1f);
			Camera game = Cam("GameCamera", 100f, 0f);
			game.tag = "MainCamera";
			Quad("Target", null, new Vector3(102f, 1f, 0f), Vector3.one, false);
			WidgetsScreen screen = new GameObject("Screen").AddComponent<WidgetsScreen>();

			// Laid out for the ideal 4:3 screen, as ButtonDX's editor anchors a 256x128 button.
			ButtonDX Button(string name, float x, float y, ButtonDX.HorizontalAnchor side, MonoBehaviour reference, string method)
			{
				Transform t = Empty(name, null, new Vector3(x, y, 0f), 1f);
				BoxCollider box = t.gameObject.AddComponent<BoxCollider>();
				box.center = new Vector3((int)side, 0f, 0f);
				box.size = new Vector3(2f, 1f, 0.01f);
				ButtonDX button = t.gameObject.AddComponent<ButtonDX>();
				button.ChildX = Quad("_Child", t, box.center, new Vector3(2f, 1f, 1f), false);
				button.IdealScale = new Vector3(2f, 1f, 1f);
				button.IdealPosition = box.center;
				button.horizontalAnchor = button._horizontalAnchor = side;
				button.DoRepositionAccordingToScreen = button.DoScalingAccordingToScreen = true;
				button.triggerOn = ButtonDX.TriggerOn.Click;
				button.reference = reference;
				button.method = method;
				return button;
			}
			ButtonDX.HorizontalAnchor left = ButtonDX.HorizontalAnchor.Left, right = ButtonDX.HorizontalAnchor.Right;
			screen.zoom = Button("Zoom", -6.5f, 3.5f, left, null, null);
			screen.zoom.triggerOn = ButtonDX.TriggerOn.Down;
			screen.stopZoom = Button("StopZoom", -6.5f, 2.2f, left, null, null);
			ButtonDX shot = Button("Shot", -6.5f, 0.9f, left, screen, "Shot");
			shot.argType = ButtonDX.ARGTYPE.String;
			shot.actionStrArg = "Screenshot";
			screen.tour = Button("Tour", 6.5f, 0.9f, right, null, null);
			Button("Unlock", 6.5f, -0.4f, right, screen, "SetLocks");

			GameObject title = new GameObject("Title");
			title.transform.position = new Vector3(-6.5f, 4.5f, 0f);
			title.AddComponent<TextMesh>().text = "Levels";
			RepositionNew reposition = title.AddComponent<RepositionNew>();
			reposition.horizontalAnchor = left;
			reposition.DoScaleAccToScreen = true;

			// The list as CreateScrollView lays it out, with eight levels; it waits below the screen.
			Transform view = Empty("ScrollView", null, new Vector3(-3.568745f, -8.5f, 0f), 1f);
			PRIDALINScrollView scroll = view.gameObject.AddComponent<PRIDALINScrollView>();
			Transform full = Empty("FullParent", view, new Vector3(0f, 0f, -0.06986117f), 1f);
			Vector3 size = new Vector3(7.13749f, 1.624954f, 1f);
			scroll.BGRenderer = Quad("BG", full, new Vector3(3.568745f, 0f, 0.06986117f), size, true).GetComponent<Renderer>();
			scroll.ForeGround = Quad("ForeGround", full, new Vector3(3.568745f, 0f, -0.1590052f), size, false).transform;
			Transform main = Empty("MainParent", full, new Vector3(3.568745f, 0f, 0.06986117f), 1f);
			scroll.AllElements = Empty("AllElements", main, new Vector3(-3.405421f, 0f, -0.07000577f), 0.84f);
			scroll.ScrollElements = new GameObject[8];
			scroll.ScrollLocks = new GameObject[8];
			for (int i = 0; i < 8; i++)
			{
				scroll.ScrollElements[i] = Quad("ScrollElement_" + i, scroll.AllElements, new Vector3(0.8f + 1.6f * i, 0f, 0f), new Vector3(1.2f, 1.2f, 1f), true);
				scroll.ScrollLocks[i] = Quad("Lock_" + i, scroll.ScrollElements[i].transform, new Vector3(0f, 0f, -0.1f), Vector3.one * 0.5f, false);
			}
			scroll.LockSinceIndex = 5;
			scroll.endOfScrollX = -6.6f;
			scroll._UICamera = ui;
			scroll.EventDelegate = screen;
			Button("ToStart", 6.5f, 3.5f, right, scroll, "BounceToStart");
			Button("ToEnd", 6.5f, 2.2f, right, scroll, "BounceToEnd");

			screen.uiCamera = ui;
			screen.gameCamera = game;
			screen.scroll = scroll;
			screen.zoomSize = 2.5f;
			screen.zoomTo = new Vector3(102f, 1f, -10f);
			screen.listTo = new Vector3(-3.568745f, -2.5f, 0f);
			screen.ac = new PRIDALINAnimationCurve { curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f) };
		}
	}
}
