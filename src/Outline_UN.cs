/*
 * Pushes a sprite's outline colour, size and on/off flag to its SpriteRenderer every frame through
 * a MaterialPropertyBlock, which leaves the shared material unchanged. OnEnable must run first
 * because it caches the renderer that Update and OnDisable use.
 */
using UnityEngine;

public class Outline_UN : MonoBehaviour
{
	public bool SetActive
	{ 
		set { isEnable = value; }
	}

	public bool isEnable;   
	public Color32 GetColor { get { return color; } }
	public Color color = Color.white;	
	[Range (0, .1f)]
	public float outlineSize;	
	SpriteRenderer spriteRenderer;	
	void OnEnable ()
	{		
		spriteRenderer = GetComponent<SpriteRenderer>();
		isEnable = true;
	}

	void OnDisable ()
	{		
		isEnable = false;
		UpdateOutline(isEnable);
	}

	void Update () 
	{
		UpdateOutline(isEnable);
	}

	void UpdateOutline(bool outline) 
	{		
		MaterialPropertyBlock mpb = new MaterialPropertyBlock();
		spriteRenderer.GetPropertyBlock(mpb);		
		mpb.SetFloat("_isEnable", outline ? 0 : 1);
		mpb.SetColor("_Color", color);
		mpb.SetFloat("_OutLineSpreadX", outlineSize);		
		spriteRenderer.SetPropertyBlock(mpb);
	}
}
