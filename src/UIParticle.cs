/*
 * Lets a ParticleSystem sort inside NGUI's draw order. The widget reports the particle renderer's
 * shared material, texture and shader, and fills four zero-position clear vertices so NGUI gives
 * it a draw call without drawing anything. In play mode OnUpdate copies the renderer's material
 * with that draw call's render queue whenever the two differ. OnDisable destroys the copy and
 * restores the material recorded in Start.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
[AddComponentMenu("NGUI/Support/NGUI Particle")]
[ExecuteInEditMode]
public class UIParticle : UIWidget
{
	private Material material_;
	private Material orgMaterial_;
	
	public override Texture mainTexture
	{
		get
		{
			return GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial.mainTexture;
		}
		
		set
		{
			// The material comes from the particle renderer, so it can't be assigned here.
			throw new NotImplementedException(GetType() + " has no mainTexture setter");
		}
	}
	
	public override Material material
	{
		get
		{
			return GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial;
		}
		
		set
		{
			throw new NotImplementedException(GetType() + " has no material setter");
		}
	}
	
	public override Shader shader
	{
		get
		{
			return GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial.shader;
		}
		
		set
		{
				throw new NotImplementedException(GetType() + " has no shader setter");
		}
	}
	
	protected override void OnUpdate ()
	{
		base.OnUpdate();

		// Edit mode skips this step, so no material copies are made in the editor.
		if (!Application.isPlaying)
			return;
		
		
		if (drawCall == null)
		{
			return;
		}
		// Once the copy is assigned, the shared material's queue matches, so this runs again only
		// when the draw call's queue changes; the previous copy is destroyed first.
		if (GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial.renderQueue != drawCall.renderQueue)
		{
			if (material_ != null)
				Destroy(material_);
			material_ = new Material(GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial);
			material_.renderQueue = drawCall.renderQueue;
			GetComponent<ParticleSystem>().GetComponent<Renderer>().material = material_;
		}
	}
	
	protected override void OnDisable()
	{
		if (material_ != null)
		{
			Destroy(material_);
			material_ = null;
			GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial = orgMaterial_;
		}
		
		base.OnDisable();
	}
	
	void Start()
	{
		orgMaterial_ = GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial;
		base.Start();
	}
	
	
	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		verts.Add(Vector3.zero);
		verts.Add(Vector3.zero);
		verts.Add(Vector3.zero);
		verts.Add(Vector3.zero);

		uvs.Add(Vector2.zero);
		uvs.Add(Vector2.zero);
		uvs.Add(Vector2.zero);
		uvs.Add(Vector2.zero);
		
		cols.Add((Color32)Color.clear);
		cols.Add((Color32)Color.clear);
		cols.Add((Color32)Color.clear);
		cols.Add((Color32)Color.clear);

	}
}
