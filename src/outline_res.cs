/*
 * Gives a sprite its own outline material on every enable and drives that outline each frame
 * through a MaterialPropertyBlock. On disable it puts the default sprite shader back on that
 * material.
 */
using UnityEngine;

public class outline_res : MonoBehaviour
{
	public bool SetActive
	{ 
		set { isEnable = value; }
	}

	public bool isEnable;   
	public Color32 GetColor { get { return color; } }
	public Color color = Color.white;	
	[Range (0, .1f)]
	public float outlineSize = 0.0013f;
	Material tempMaterial;
	SpriteRenderer spriteRenderer;	
	void OnEnable ()
	{		
		spriteRenderer = GetComponent<SpriteRenderer>();
		// A new material on every enable, the previous one destroyed; Shader.Find only finds shaders
		// included in the build.
		Destroy(tempMaterial);
		tempMaterial = new Material(Shader.Find("EasySprite2D/Outline_EasyS2D"));
		GetComponent<Renderer> ().sharedMaterial = tempMaterial;
		isEnable = true;
	}

	void OnDisable ()
	{			
		// Changes only the shader of the material created in OnEnable. The next OnEnable destroys
		// that material and makes a new one rather than restoring the shader.
		GetComponent<Renderer> ().sharedMaterial.shader = Shader.Find ("Sprites/Default");
		isEnable = false;
	}

	void Update () 
	{
		UpdateOutline(isEnable);
	}

	void UpdateOutline(bool outline) 
	{		
		MaterialPropertyBlock mpb = new MaterialPropertyBlock();
		spriteRenderer.GetPropertyBlock(mpb);
		mpb.SetFloat("_isEnable", isEnable ? 1 : 0);
		mpb.SetColor("_Color", color);
		mpb.SetFloat("_OutLineSpread", outlineSize);		
		spriteRenderer.SetPropertyBlock(mpb);
	}
}
