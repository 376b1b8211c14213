/*
 * Recolors a sprite or UI image through 3D lookup textures built from 2D remap textures. OnEnable
 * swaps a generated remap material onto the Renderer or Image and keeps the original, which
 * OnDisable restores before destroying the generated one. Update rebuilds the primary and
 * secondary lookups when their sources change, switches between the single and dual shaders as the
 * secondary lookup comes and goes, and pushes the textures and modulation color to the material.
 * The IReplayableScript members record the remap texture and modulation over time through slot
 * numbers shared by all instances.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SpriteColorRemap : MonoBehaviour, IReplayableScript
{
    /// <summary>
    /// These are static, so every instance reads and writes the slot numbers set by the most recent
    /// GetInitData or SetInitData call.
    /// </summary>
    private static int SlotSpriteColorRemapTexture2D = -1;
    private static int SlotSpriteColorModulate = -1;
	public Texture2D remapTexture;
	public Texture3D remapTexture3d;
	protected Texture2D prevRemapTexture;
	/// <summary>
	/// The lookup this component built itself. Only that one is destroyed on rebuild, so a
	/// remapTexture3d assigned from outside is left alone.
	/// </summary>
	private Texture3D builtRemapTexture3d;
	[Range(0, 1)]
	public float remapPrecision = 0.25f;
	[Range(0, 8)]
	public int remapMargin = 1;
	public Color remapModulate = new Color(1, 1, 1, 1);
	protected Renderer renderer;
	protected Image imageRenderer;
	protected Material material;
	protected Material originalMaterial;

	[Header("---Secondary Remap---")]
	public Texture2D secondaryRemapTexture;
	public Texture3D secondaryRemapTexture3d;
	protected bool shaderSecondaryTextureSetup = false;
	protected Texture2D prevSecondaryRemapTexture;


	// Use this for initialization
	void Start () 
	{
		// Calls OnEnable again only when no material has been built yet.
		if (material == null)
			OnEnable();
	}

	protected virtual void OnEnable ()
	{		
		renderer = GetComponent<Renderer>();
		imageRenderer = GetComponent<Image>();

		if(!renderer && !imageRenderer)
		{
			Debug.LogWarning("SpriteColorRemap linked to an object that doesn't have a renderer or an image component!");
			return;
		}

		Shader shader = null;

		if (renderer)
		{
			if (secondaryRemapTexture3d == null)
			{
				shader = Shader.Find("StrikersEdge/SpriteColorRemap");
				shaderSecondaryTextureSetup = false;
			}
			else
			{
				shader = Shader.Find("StrikersEdge/SpriteColorRemapDual");
				shaderSecondaryTextureSetup = true;
			}
		}
		else
		{
			shader = Shader.Find("StrikersEdge/SpriteColorRemapUI");
		}


		if (shader)
		{
			material = new Material(shader);
			material.name = "Color Remap Material " + this.name;
			// DontSave keeps the generated material out of saved scenes.
			material.hideFlags = HideFlags.DontSave;

			if (renderer)
			{
				// Play mode uses the per-renderer material. Edit mode uses sharedMaterial, because
				// reading material outside play mode makes Unity create an instanced copy.
				if (Application.isPlaying)
				{
					originalMaterial = renderer.material;
					renderer.material = material;
				}
				else
				{
					originalMaterial = renderer.sharedMaterial;
					renderer.sharedMaterial = material;
				}
			}
			else
			{
				originalMaterial = imageRenderer.material;
				imageRenderer.material = material;
			}			
		}
		else
			Debug.LogError("Can't find shader SpriteColorRemap");
	}
	
	protected virtual void OnDisable()
	{
		if(imageRenderer)
			imageRenderer.material = originalMaterial;
		else if(Application.isPlaying)
			renderer.material = originalMaterial;
		else
			renderer.sharedMaterial = originalMaterial;
			
		// Destroying and nulling the material lets the next enable, or Start, build a fresh one.
		DestroyImmediate(material);
		material = null;
	}
	public void _BuildRemapTexture()
	{
		if (remapTexture3d != null && remapTexture3d == builtRemapTexture3d)
			DestroyImmediate(remapTexture3d);
		remapTexture3d = BuildRemapTexture(remapTexture, remapPrecision, remapMargin);
		builtRemapTexture3d = remapTexture3d;
	}

	public void _BuildSecondaryRemapTexture()
	{
		secondaryRemapTexture3d = BuildRemapTexture(secondaryRemapTexture, remapPrecision, remapMargin);
	}

	public static Texture3D BuildRemapTexture(Texture2D remapTexture, float remapPrecision, int remapMargin)
	{
		// The default precision of 0.25 gives a 64-voxel cube. A result at or below 0 falls back
		// to 16, and anything above 256 is capped at 256.
		int size = (int)(remapPrecision * 256);
		if(size <= 0)
			size = 16;
		if(size > 256)
			size = 256;

		Texture3D newRemapTex3d = new Texture3D(size, size, size, TextureFormat.RGBA32, false);
		Color[] pixels3d = new Color[size * size * size];
		float invSize = 1.0f / (size - 1);

		for(int z = 0; z < size; z++)
		{
			for(int y = 0; y < size; y++)
			{
				for(int x = 0; x < size; x++)
				{
					// The cube starts as the identity, with x running fastest, then y, then z, as
					// SetPixels expects. Each voxel holds its own normalized coordinates with
					// alpha 0; e.g. voxel (63, 0, 0) of 64 is pure red. Remapped voxels later take
					// the remap pixel's alpha instead.
					pixels3d[x + (y) * size + (z) * size * size] = new Color(x * invSize, y * invSize, z * invSize, 0);
				}
			}
		}

		if(remapTexture)
		{
			Color[] pixels2d = remapTexture.GetPixels();

			// Each column pairs a source color in the second row with its replacement in the first
			// row, so the texture needs at least two rows.
			for(int i = 0; i < remapTexture.width; i++)
			{
				Color per = pixels2d[i + remapTexture.width];
				Color nuc = pixels2d[i];
				
				// Source channels are quantized to voxel indices; with size 64, red 0.5 gives x =
				// (int)31.5 = 31.
				int x = (int)(per.r * (size - 1));
				int y = (int)(per.g * (size - 1));
				int z = (int)(per.b * (size - 1));
				
				// The replacement fills a cube of ±remapMargin voxels around that index, clamped
				// to the grid, so a margin of 1 covers up to 27 voxels. Where cubes overlap, later
				// columns overwrite earlier ones.
				for(int u = Mathf.Clamp(z - remapMargin, 0, size - 1); u <= Mathf.Clamp(z + remapMargin, 0, size - 1); u++)
				{
					for(int v = Mathf.Clamp(y - remapMargin, 0, size - 1); v <= Mathf.Clamp(y + remapMargin, 0, size - 1); v++)
					{
						for(int w = Mathf.Clamp(x - remapMargin, 0, size - 1); w <= Mathf.Clamp(x + remapMargin, 0, size - 1); w++)
						{
							pixels3d[w + (v) * size + (u) * size * size] = nuc;
						}
					}
				}
			}
		}

		// Point filtering keeps lookups from blending replacement voxels with identity voxels.
		newRemapTex3d.filterMode = FilterMode.Point;
		newRemapTex3d.wrapMode = TextureWrapMode.Clamp;
		newRemapTex3d.SetPixels(pixels3d);
		newRemapTex3d.Apply();

		return newRemapTex3d;
	}

	protected virtual void Update ()
	{		
		// && binds tighter than ||, so a missing lookup is always built, even as a plain identity
		// cube when there is no remapTexture. Setting remapTexture to null keeps the last lookup.
		if(remapTexture3d == null || prevRemapTexture != remapTexture && remapTexture != null)
		{
			_BuildRemapTexture();
			prevRemapTexture = remapTexture;
		}

		// check if second texture needs updating
		bool updateSecondaryTexture = false;
		// The secondary lookup is built only when a source exists and either no lookup exists yet
		// or the source has changed.
		if (secondaryRemapTexture3d == null)
		{
			if (secondaryRemapTexture != null)
			{
				updateSecondaryTexture = true;
			}
		}
		else
		{
			if (secondaryRemapTexture != null && prevSecondaryRemapTexture != secondaryRemapTexture)
			{
				updateSecondaryTexture = true;
			}
		}

		if (updateSecondaryTexture)
		{
			_BuildSecondaryRemapTexture();
			prevSecondaryRemapTexture = secondaryRemapTexture;
		}

		// The shader is swapped only when the secondary texture appears or disappears, to avoid
		// repeated Shader.Find calls. The outline and wave variants keep their own shader.
		if (material)
		{
			if (secondaryRemapTexture3d != null)
			{
				if (!shaderSecondaryTextureSetup && GetType() == typeof(SpriteColorRemap))
				{
					material.shader = Shader.Find("StrikersEdge/SpriteColorRemapDual");
					shaderSecondaryTextureSetup = true;
				}
				material.SetTexture("_RemapTex2", secondaryRemapTexture3d);
			}
			else
			{
				if (shaderSecondaryTextureSetup)
				{
					if (renderer)
					{
						material.shader = Shader.Find("StrikersEdge/SpriteColorRemap");
					}
					else
					{
						material.shader = Shader.Find("StrikersEdge/SpriteColorRemapUI");
					}
					shaderSecondaryTextureSetup = false;
				}
			}

			// Pushed every frame, so remapModulate edits and rebuilt lookups apply at once.
			material.SetTexture("_RemapTex", remapTexture3d);
			material.SetColor("_RemapColor", remapModulate);
		}
	}


    string IReplayableScript.GetName()
    {
        return "SpriteColorRemap";
    }

    void IReplayableScript.GetInitData( ReplayableObject objData )
    {
        SlotSpriteColorRemapTexture2D = ReplaySystem.SetupDataPositionRef( "SpriteColorRemap/Texture2D", objData );
        SlotSpriteColorModulate = ReplaySystem.SetupDataPositionColor( "SpriteColorRemap/Modulation", objData );

        if ( objData.additionalParams == null )
            objData.additionalParams = new Dictionary<string, object>();
        // Dictionary.Add throws on an existing key, so these entries can be added only once per
        // objData.
        objData.additionalParams.Add( "SpriteColorRemap/remapPrecision", remapPrecision );
        objData.additionalParams.Add( "SpriteColorRemap/remapMargin", remapMargin );
    }

    void IReplayableScript.SetInitData( ReplayableObject objData )
    {
        SlotSpriteColorRemapTexture2D = ReplaySystem.SetupDataPositionRef( "SpriteColorRemap/Texture2D", null );
        SlotSpriteColorModulate = ReplaySystem.SetupDataPositionColor( "SpriteColorRemap/Modulation", null );

        // The unboxing casts need a boxed float and a boxed int, which match the types stored in
        // GetInitData.
        remapPrecision = (float)objData.additionalParams["SpriteColorRemap/remapPrecision"];
        remapMargin = (int)objData.additionalParams["SpriteColorRemap/remapMargin"];
    }

    void IReplayableScript.GetState( float time, ReplayableObject objData )
    {
        objData.refs[SlotSpriteColorRemapTexture2D].Add( time, remapTexture );
        objData.colors[SlotSpriteColorModulate].Add( time, remapModulate );
    }

    void IReplayableScript.SetState( float time, ReplayableObject objData )
    {
        // Only the texture reference is restored here. Update then sees it differ from
        // prevRemapTexture and rebuilds the lookup.
        remapTexture = ReplaySystem.GetTexture2D( objData.refs[SlotSpriteColorRemapTexture2D].Get( time ) );
    }
}
