// Stand-in for the EZ GUI package's sprites and text: they keep their text, font, UVs, size, colour and hidden state, and draw nothing.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public TextAsset font;
	public Material material;
	public Color color = Color.white;
	bool hidden;

	public string Text { get; set; } = string.Empty;

	public void SetFont (TextAsset newFont, Material newMaterial)
	{
		font = newFont;
		material = newMaterial;
	}

	public void SetColor (Color c)
	{
		color = c;
	}

	public void Hide (bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden ()
	{
		return hidden;
	}
}

public class SpriteRoot : MonoBehaviour
{
	public float width;
	public float height;
	public Rect uvRect;
	public Color color = Color.white;
	bool hidden;

	public void SetUVs (Rect uvs)
	{
		uvRect = uvs;
	}

	public void UpdateUVs ()
	{
	}

	public void SetSize (float w, float h)
	{
		width = w;
		height = h;
	}

	public void SetColor (Color c)
	{
		color = c;
	}

	public virtual void Hide (bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden ()
	{
		return hidden;
	}
}

public class SimpleSprite : SpriteRoot
{
}

public class UVSprite : SpriteRoot
{
}
