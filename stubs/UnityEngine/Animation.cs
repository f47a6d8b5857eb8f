// Stand-in for the engine's legacy animation, the Animator and AnimationCurve: clocks with no poses.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float length;
		public float speed = 1;
		public bool enabled;
		public WrapMode wrapMode;
		public static implicit operator bool(AnimationState objState) { return objState != null; }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_dicStates = new Dictionary<string, AnimationState>();

		// Null where there is no such clip.
		public AnimationState this[string name] { get { return m_dicStates.TryGetValue(name, out AnimationState objState) ? objState : null; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			m_dicStates[newName] = new AnimationState { name = newName, length = clip.length, wrapMode = clip.wrapMode };
		}

		// Stops the others; a clip that is already playing goes on, as the engine's does.
		public bool Play(string animation)
		{
			AnimationState objPlay = this[animation];
			if (objPlay == null)
			{
				return false;
			}
			foreach (AnimationState objState in m_dicStates.Values.Where(s => s != objPlay))
			{
				objState.enabled = false;
				objState.time = 0;
			}
			if (!objPlay.enabled)
			{
				objPlay.enabled = true;
				objPlay.time = 0;
			}
			return true;
		}

		// The name of the clip that plays, for the host to show.
		public string Playing { get { return m_dicStates.Values.FirstOrDefault(s => s.enabled)?.name; } }

		internal void Advance(float sngDeltaTime)
		{
			foreach (AnimationState objState in m_dicStates.Values.Where(s => s.enabled))
			{
				objState.time += sngDeltaTime * objState.speed;
				if (objState.time < objState.length)
				{
					continue;
				}
				if (objState.wrapMode == WrapMode.Loop)
				{
					objState.time = objState.length > 0 ? objState.time % objState.length : 0;
				}
				else if (objState.wrapMode == WrapMode.ClampForever)
				{
					objState.time = objState.length;
				}
				else
				{
					objState.enabled = false;
					objState.time = 0;
				}
			}
		}

		internal override Component Copy()
		{
			Animation objCopy = (Animation)base.Copy();
			objCopy.m_dicStates = m_dicStates.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, length = p.Value.length, wrapMode = p.Value.wrapMode, speed = p.Value.speed });
			return objCopy;
		}
	}

	public class Animator : Behaviour
	{
		public List<string> Triggers = new List<string>();
		/// <summary>
		/// Only records the name, unlike Unity's Animator, which sets the trigger for its state
		/// machine to consume.
		/// </summary>
		public void SetTrigger(string name) { Triggers.Add(name); }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];
		public int length { get { return keys.Length; } }

		public int AddKey(float time, float value)
		{
			// A second key at a time already present is added here too, and the index of the first
			// such key is returned, whereas Unity refuses it and returns -1.
			keys = keys.Append(new Keyframe(time, value)).OrderBy(k => k.time).ToArray();
			return System.Array.FindIndex(keys, k => k.time == time);
		}
	}
}
