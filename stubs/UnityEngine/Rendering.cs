// Stand-in for Unity's cameras, renderers, sound and legacy animation: nothing is drawn or heard.
// Cameras project world points to the screen; audio sources remember what they play; an Animation plays
// the clips the host gave it in game time and fires their events on the object's scripts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		/// <summary>
		/// Only "_Color" has any effect in this stub, and every other property name is dropped,
		/// while Unity stores any named color on the material.
		/// </summary>
		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Projector : Behaviour
	{
		public Material material = new Material();
		public float orthographicSize = 1f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;

		public static Camera main
		{
			get
			{
				Camera[] all = Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray();
				// This stub picks a camera named "Main Camera", else any enabled camera, while
				// Unity's Camera.main looks for an enabled camera tagged "MainCamera" and returns
				// null if there is none.
				return all.FirstOrDefault(c => c.name == "Main Camera") ?? all.FirstOrDefault();
			}
		}
		public static Camera mainCamera { get { return main; } }

		float Aspect { get { return (float)Screen.width / Screen.height; } }
		float HalfHeightAt(float depth) { return orthographic ? orthographicSize : depth * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0); }

		/// <summary>Screen pixels from the bottom left; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.rotation.Inverse * (position - transform.position);
			float h = HalfHeightAt(p.z);
			if (h == 0) h = 1e-5f;
			return new Vector3((p.x / (h * Aspect) + 1) * 0.5f * Screen.width, (p.y / h + 1) * 0.5f * Screen.height, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
			Ray ray = new Ray();
			if (orthographic)
			{
				ray.origin = transform.position + transform.rotation * new Vector3(nx * orthographicSize * Aspect, ny * orthographicSize, 0);
				ray.direction = transform.forward;
			}
			else
			{
				float h = HalfHeightAt(1);
				ray.origin = transform.position;
				ray.direction = (transform.rotation * new Vector3(nx * h * Aspect, ny * h, 1)).Normalized;
			}
			return ray;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		bool m_Playing;
		internal bool m_Awoken;
		public bool isPlaying { get { return m_Playing && enabled; } }
		/// <summary>
		/// Nothing ends playback in this stub, so isPlaying stays true until Stop even for a clip
		/// that does not loop, while in Unity it turns false when the clip ends.
		/// </summary>
		public void Play() { m_Playing = clip != null; }
		public void Stop() { m_Playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public enum PlayMode { StopSameLayer, StopAll }

	public sealed class AnimationState
	{
		public float speed = 1f, time;
		internal string m_Name;
		internal float m_Length;
		internal bool m_Loop;
		internal readonly List<KeyValuePair<float, string>> m_Events = new List<KeyValuePair<float, string>>();
		internal AnimationState Clone()
		{
			AnimationState s = new AnimationState { speed = speed, m_Name = m_Name, m_Length = m_Length, m_Loop = m_Loop };
			s.m_Events.AddRange(m_Events);
			return s;
		}
	}

	public class Animation : Behaviour
	{
		List<AnimationState> m_States = new List<AnimationState>();
		AnimationState m_Current;
		bool m_Playing;

		/// <summary>Host side: a clip of the model, with an event calling functionName at eventTime (seconds) when given.</summary>
		public void AddClip(string name, float length, bool loop, float eventTime = -1, string functionName = null)
		{
			AnimationState s = new AnimationState { m_Name = name, m_Length = length, m_Loop = loop };
			if (functionName != null) s.m_Events.Add(new KeyValuePair<float, string>(eventTime, functionName));
			m_States.Add(s);
		}

		public AnimationState this[string name] { get { return m_States.FirstOrDefault(s => s.m_Name == name); } }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			if (s != m_Current || !m_Playing) { m_Current = s; s.time = 0; m_Playing = true; }
			return true;
		}
		/// <summary>
		/// This stub switches at once with no blend, while Unity fades between clips over a period
		/// of time.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public bool IsPlaying(string name) { return m_Playing && m_Current.m_Name == name; }

		internal static void StepAll()
		{
			foreach (Animation a in Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<Animation>()).ToArray())
				if (a.enabled && a.m_Playing) a.Step();
		}

		void Step()
		{
			AnimationState s = m_Current;
			float from = s.time, to = s.time + Time.deltaTime * s.speed;
			s.time = to;
			foreach (KeyValuePair<float, string> e in s.m_Events.ToArray())
				if (Passed(from, to, e.Key, s))
					foreach (MonoBehaviour b in gameObject.m_Components.OfType<MonoBehaviour>().ToArray())
						Engine.Call(b, Engine.Method(b.GetType(), e.Value));
			if (to < s.m_Length) return;
			if (s.m_Loop) s.time = s.m_Length > 0 ? to % s.m_Length : 0;
			else { m_Playing = false; s.time = 0; }
		}

		static bool Passed(float from, float to, float at, AnimationState s)
		{
			if (!s.m_Loop || s.m_Length <= 0 || to < s.m_Length) return from < at && at <= to || (from == 0 && at == 0 && to > 0);
			return from < at || at <= to % s.m_Length;
		}
	}
}
