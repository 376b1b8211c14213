/*
 * Shifts hue, saturation and lightness on a list of sprites and UI images by giving each its own
 * material copy with an HSL shader. OnEnable builds the per-object records through Init and swaps
 * in the shader that matches each object type. Update pushes the five parameters to every copy,
 * and OnDisable puts back each copy's previous shader. It also runs in edit mode, so the swap and
 * restore happen in the editor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class HSLProcess : MonoBehaviour {

	[Range(0, 1)]
	public float hOffset = 0;
	[Range(-1,1)]
	public float sOffset = 0;
	[Range(0,2)]
	public float sScale = 1;
	[Range(-1,1)]
	public float lOffset = 0;
	[Range(0,2)]
	public float lScale = 1;

	public List<GameObject> objects;

	/// <summary>
	/// Rebuilt on every enable. Entries whose object has neither component keep a null material and
	/// are skipped by each loop.
	/// </summary>
	private List<HSLObject> hslObjects;
	enum ObjectType
	{
		NONE,
		SPRITE,
		UI,
	};
	private struct HSLObject
	{
		public ObjectType type;
		public GameObject obj;
		/// <summary>
		/// The shader the material had before the swap, put back in OnDisable.
		/// </summary>
		public Shader oldShader;
		public Material material;
	};
	// Use this for initialization
	void Start () {	
	}

	void OnEnable()
	{
		Init();

		var shaderSprite = Shader.Find("StrikersEdge/HSL Process");
		var shaderUI = Shader.Find("StrikersEdge/HSL Process (UI)");

		foreach (HSLObject o in hslObjects)
		{
			if(o.material)
			{
				if(o.type == ObjectType.SPRITE)
				{
					o.material.shader = shaderSprite;
				}
				else if(o.type == ObjectType.UI)
				{
					o.material.shader = shaderUI;
				}
			}
		}
	}
	void OnDisable()
	{
		// Returns early when Init has not yet built the list.
		if (hslObjects == null)
			return;
		
		foreach (HSLObject o in hslObjects)
		{
			if(o.material)
				o.material.shader = o.oldShader;
		}
	}
	
	// Update is called once per frame
	void Update () {
		foreach (HSLObject o in hslObjects)
		{
			if(o.material)
			{
                o.material.SetFloat("_HOffset", hOffset);
                o.material.SetFloat("_SOffset", sOffset);
                o.material.SetFloat("_SScale", sScale);
                o.material.SetFloat("_LOffset", lOffset);
                o.material.SetFloat("_LScale", lScale);
			}
		}
	}

	void Init()
	{
		hslObjects = new List<HSLObject>();

		if (objects == null)
			return;

		foreach (GameObject obj in objects)
		{
			HSLObject hslObj;
			hslObj = new HSLObject();
			
			hslObj.obj = obj;
			hslObj.material = GetMaterial(obj, out hslObj.type);

			if(hslObj.material != null)
			{
				hslObj.oldShader = hslObj.material.shader;			
				// The copy replaces the material on the object, so shader and parameter changes
				// reach only this object.
				hslObj.material = new Material(hslObj.material);
				SetMaterial(obj, hslObj.material);
			}
			else
			{
				hslObj.oldShader = null;
			}				
			
			hslObjects.Add (hslObj);
		}
		
	}

	private Material GetMaterial(GameObject obj, out ObjectType type)
	{
		//	if sprite
		SpriteRenderer ren = ((GameObject)obj).GetComponent<SpriteRenderer>();
		// A SpriteRenderer wins over an Image when both exist. SetMaterial checks in the same
		// order, so it writes back to the component read here.
		if(ren != null)
		{
			type = ObjectType.SPRITE;
			return ren.material;
		}
		//	if image
		Image img = ((GameObject)obj).GetComponent<Image>();
		if(img != null)
		{
			type = ObjectType.UI;
			return img.material;
		}

		//	if none of the above
		type = ObjectType.NONE;
		return null;
	}

	private void SetMaterial(GameObject obj, Material mat)
	{
		//	if sprite
		SpriteRenderer ren = ((GameObject)obj).GetComponent<SpriteRenderer>();
		if(ren != null)
		{
			ren.material = mat;
			return;
		}
		//	if image
		Image img = ((GameObject)obj).GetComponent<Image>();
		if(img != null)
		{
			img.material = mat;
			return;
		}
	}
}
