// Stand-in for the engine's rendering and sound, with no pixels and no audio: cameras, renderers,
// materials that keep what is set on them, blits that record their materials, GUI labels, audio sources.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float farClipPlane = 1000;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
	}

	public class Renderer : Component
	{
		Material m_objMaterial;
		public Material material { get { return m_objMaterial ?? (m_objMaterial = new Material((Shader)null)); } set { m_objMaterial = value; } }

		// Within the main camera's far clip plane.
		public bool isVisible { get { Camera objCamera = Camera.main; return objCamera != null && Vector3.Distance(objCamera.transform.position, transform.position) <= objCamera.farClipPlane; } }

		internal override Component Copy()
		{
			Renderer objCopy = (Renderer)base.Copy();
			objCopy.m_objMaterial = m_objMaterial == null ? null : new Material(m_objMaterial);
			return objCopy;
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always true in this stub, for any shader or none; Unity reports whether the shader can
		/// run on the current hardware.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Texture : Object { }

	// Records the materials that filtered it, in order.
	public class RenderTexture : Texture
	{
		public List<Material> Materials = new List<Material>();
	}

	public class Material : Object
	{
		Dictionary<string, object> m_dicProperties = new Dictionary<string, object>();
		public Shader shader;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; m_dicProperties = new Dictionary<string, object>(source.m_dicProperties); }
		public void SetTexture(string name, Texture value) { m_dicProperties[name] = value; }
		public void SetFloat(string name, float value) { m_dicProperties[name] = value; }
		public void SetVector(string name, Vector4 value) { m_dicProperties[name] = value; }
		public Texture GetTexture(string name) { return (Texture)m_dicProperties.GetValueOrDefault(name); }
		public float GetFloat(string name) { return (float)m_dicProperties.GetValueOrDefault(name, 0f); }
		public Vector4 GetVector(string name) { return (Vector4)m_dicProperties.GetValueOrDefault(name, new Vector4()); }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			dest.Materials = ((source as RenderTexture)?.Materials ?? new List<Material>()).Append(mat).ToList();
		}
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
	}

	public static class QualitySettings
	{
		static int m_intLevel = 5;
		public static int GetQualityLevel() { return m_intLevel; }
		/// <summary>
		/// The level is clamped to 0..5 and the second argument is ignored; in Unity the range is
		/// the project's own list of quality levels.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { m_intLevel = Mathf.Clamp(index, 0, 5); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 that tests may overwrite; Unity's Screen sizes are read-only and
		/// follow the real window.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	// Keeps the labels of the frame for the host to print.
	public static class GUI
	{
		public static void Label(Rect position, string text) { CEngine.Labels.Add(text); }
	}

	public class AudioClip : Object { }

	// Keeps its volume and clip, and what it played.
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying;
		public List<AudioClip> PlayedClips = new List<AudioClip>();
		public void Play() { isPlaying = true; PlayedClips.Add(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayedClips.Add(clip); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
