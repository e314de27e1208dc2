// Stand-in for the Unity engine's animation, camera, sound, renderer and text components. There is no clip
// data, sound or drawing: any clip name plays, and what is played or shown is only kept.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		/// <summary>The clip playing now, or null.</summary>
		public string playing;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
				return state;
			}
		}
		public void Play(string name) { playing = name; }
		public void CrossFade(string name) { playing = name; }
		// A queued clip waits for the current one, which never ends without clip data.
		public void PlayQueued(string name, QueueMode mode = QueueMode.CompleteOthers)
		{
			if (mode == QueueMode.PlayNow || playing == null) playing = name;
		}
		public void Stop() { playing = null; }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void PlayOneShot(AudioClip sound) { clip = sound; }
	}

	public class AudioClip : Object { }

	public class AnimationClip : Object { }

	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}
}
