// Stand-in for the engine's audio, particles, animation and immediate-mode GUI: AudioSource
// makes no sound, ParticleSystem lives for its duration, Animator switches states and sends
// its clips' animation events, AnimationCurve evaluates its keys, GUILayout records its texts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A component the frame loop advances after the coroutines.</summary>
	internal interface IFrameComponent { void FrameUpdate(); }

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	/// <summary>No sound is made, so playing and stopping keep nothing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public void Play() { }
		public void Stop() { }
		public void Pause() { Stop(); }
		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public class ParticleSystem : Component
	{
		float playedAt = float.NegativeInfinity;
		bool playing;
		readonly List<float> emitted = new List<float>();
		public float duration { get; set; } = 1f;
		public float startLifetime { get; set; } = 1f;
		public bool loop { get; set; }
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get { return playing && (loop || Time.time - playedAt < duration); } }
		public int particleCount { get { return emitted.Count(t => Time.time - t < startLifetime); } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) { ps.playing = true; ps.playedAt = Time.time; }
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) ps.playing = false;
		}
		public void Emit(int count)
		{
			for (int i = 0; i < count; i++) emitted.Add(Time.time);
		}
		/// <summary>Playing within its duration (or looping), or with emitted particles still living.</summary>
		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
				if (ps.isPlaying || (ps.playing && Time.time - ps.playedAt < ps.duration + ps.startLifetime) || ps.particleCount > 0) return true;
			return false;
		}
		IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	/// <summary>Hermite curve through its keys; clamped before the first and after the last.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			if (time >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
			int i = 0;
			while (keys[i + 1].time < time) i++;
			Keyframe a = keys[i], b = keys[i + 1];
			float dt = b.time - a.time, t = (time - a.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
		}
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		public bool loop;
		/// <summary>Stand-in's own: the root's motion per second, in the object's space, moved while applyRootMotion is on.</summary>
		public Vector3 rootMotion;
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();
	}

	public class RuntimeAnimatorController : Object
	{
		public readonly List<AnimationClip> clips = new List<AnimationClip>();
	}

	/// <summary>Plays one clip at a time: the controller's first at start, another after Play or CrossFade.
	/// The clip's events call their method on the object's scripts as the clip's time passes them.</summary>
	public class Animator : Behaviour, IFrameComponent
	{
		string state;
		float stateTime;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public bool applyRootMotion { get; set; }
		/// <summary>No recorded playback runs here, so stopping one leaves the state as it is.</summary>
		public void StopPlayback() { }

		AnimationClip Clip(string name)
		{
			return runtimeAnimatorController == null ? null : runtimeAnimatorController.clips.FirstOrDefault(c => c.name == name);
		}
		/// <summary>Stand-in's own: the state the animator is in.</summary>
		public string CurrentState
		{
			get
			{
				if (state == null && runtimeAnimatorController != null && runtimeAnimatorController.clips.Count > 0) state = runtimeAnimatorController.clips[0].name;
				return state;
			}
		}
		public void Play(string stateName) { state = stateName; stateTime = 0f; }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

		void IFrameComponent.FrameUpdate()
		{
			if (!enabled) return;
			string current = CurrentState;
			AnimationClip clip = Clip(current);
			if (clip == null) return;
			float from = stateTime, to = stateTime + Time.deltaTime;
			stateTime = to;
			if (applyRootMotion) transform.position += transform.rotation * clip.rootMotion * (to - from);
			foreach (AnimationEvent e in clip.events)
			{
				float len = Mathf.Max(clip.length, 1e-4f);
				bool passed = clip.loop
					? Mathf.FloorToInt((to - e.time) / len) > Mathf.FloorToInt((from - e.time) / len) && to >= e.time
					: from < e.time && to >= e.time;
				if (passed && state == current) gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>No layout is made: an option is taken and left as it is.</summary>
	public sealed class GUILayoutOption { }

	/// <summary>Records the text each OnGUI draws; no window is shown.</summary>
	public static class GUILayout
	{
		static List<string> drawing = new List<string>();
		/// <summary>Stand-in's own: what the last frame's OnGUI calls drew.</summary>
		public static IReadOnlyList<string> Drawn { get; private set; } = new List<string>();

		internal static void BeginFrame() { drawing = new List<string>(); }
		internal static void EndFrame() { Drawn = drawing; }
		public static void Label(string text, params GUILayoutOption[] options) { drawing.Add(text); }
		public static void Box(Texture image, params GUILayoutOption[] options) { drawing.Add("<" + (image == null ? "no image" : image.name + " " + image.width + "x" + image.height) + ">"); }
		public static void Space(float pixels) { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
	}
}
