/*
 * Runs as a camera image effect. It passes the ramp texture and ramp offset to the shader
 * material's _RampTex and _RampOffset, then blits each rendered frame through it.
 */
using UnityEngine;

[ExecuteInEditMode()]
[AddComponentMenu("Image Effects/Color Adjustments/Grayscale")]
public class GrayscaleEffect : ImageEffectBase 
{
	public Texture textureRamp;
	public float rampOffset;

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		// Both values are set on every render, so inspector changes take effect on the next frame,
		// including in edit mode.
		material.SetTexture("_RampTex", textureRamp);
		material.SetFloat("_RampOffset", rampOffset);
		Graphics.Blit (source, destination, material);
	}		
}
