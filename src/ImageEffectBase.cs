using UnityEngine;

[RequireComponent (typeof(Camera))]
[AddComponentMenu("")]
public class ImageEffectBase : MonoBehaviour 
{
	/// Provides a shader property that is set in the inspector
	/// and a material instantiated from the shader
	public Shader shader;
	private Material m_Material;

	/// <summary>
	/// A disabled effect gets no OnRenderImage call, so the camera renders unfiltered.
	/// </summary>
	protected virtual void Start() 
	{
		// Disable if we don't support image effects
		if (!SystemInfo.supportsImageEffects) 
		{
			enabled = false;
			return;
		}
		
		// Disable the image effect if the shader can't
		// run on the users graphics card
		if (!shader || !shader.isSupported)
			enabled = false;
	}

	/// <summary>
	/// Created on first use. HideAndDontSave keeps it out of the hierarchy and scene saves, so it
	/// is freed only in OnDisable.
	/// </summary>
	protected Material material 
	{
		get 
		{
			if (m_Material == null) 
			{
				m_Material = new Material(shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}

	protected virtual void OnDisable() 
	{
		if( m_Material ) 
		{
			// DestroyImmediate is used because Destroy is not allowed in edit mode, where this
			// effect also runs.
			DestroyImmediate( m_Material );
		}
	}
}
