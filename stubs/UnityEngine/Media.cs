// Stand-in for the Unity engine's media (not Unity's code): animations as named clips with
// lengths and a running time, audio sources that play for their clip's length, particles that are
// not drawn, cameras with a plain projection, and fog settings. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, ClampForever = 8 }

	public sealed class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public sealed class AnimationState
	{
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;
		public float length;
	}

	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal AnimationClip clip;
		string current;

		public AnimationState this[string name] { get { AnimationState s; return name != null && states.TryGetValue(name, out s) ? s : null; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { length = clip.length };
			if (this.clip == null) this.clip = clip;
		}

		internal override void Cloned()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> s in states)
				copy[s.Key] = new AnimationState { speed = s.Value.speed, wrapMode = s.Value.wrapMode, length = s.Value.length };
			states = copy;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		// Time restarts only when the clip changes.
		public bool Play(string name)
		{
			if (this[name] == null) return false;
			if (current != name) states[name].time = 0;
			current = name;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values) s.time = 0;
			current = null;
		}

		void Update()
		{
			if (current == null) return;
			AnimationState s = states[current];
			s.time += Time.deltaTime * s.speed;
			if (s.time >= s.length && s.wrapMode != WrapMode.ClampForever) Stop();
		}
	}

	public sealed class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>A non-looping source stops after its clip's length, counted in real frame time.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float playedTime = -1f;

		public bool isPlaying { get { return playedTime >= 0; } }
		public void Play() { playedTime = 0; }
		public void Stop() { playedTime = -1f; }

		void Update()
		{
			if (playedTime < 0 || loop) return;
			playedTime += 0.02f;
			if (clip == null || playedTime >= clip.length) Stop();
		}
	}

	public sealed class ParticleSystem : Component
	{
		public void Emit(int count) { }
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit;
		public void Emit(int count) { }
	}

	/// <summary>A plain pinhole projection onto a 960 x 640 screen.</summary>
	public sealed class Camera : Behaviour
	{
		public Color backgroundColor;
		public float farClipPlane = 1000f;
		const float focal = 500f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = Mathf.Max(v.z, 0.01f);
			return new Vector3(480 + v.x * focal / z, 320 + v.y * focal / z, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 v = new Vector3((position.x - 480) * position.z / focal, (position.y - 320) * position.z / focal, position.z);
			return transform.position + transform.rotation * v;
		}
	}

	public static class RenderSettings
	{
		public static float fogStartDistance, fogEndDistance;
		public static Color fogColor;
	}
}
