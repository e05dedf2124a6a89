// Stand-in for the NGUI widgets: UIWidget, UILabel, UISprite, UITexture, UIPanel, UIAtlas.
// Widgets hold their state; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { Center, Left }

	public Color color = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";

	float mFill = 1f;
	public float fillAmount
	{
		get { return mFill; }
		set { mFill = Mathf.Clamp01(value); }
	}

	// Sizing a sprite to its art is drawing only; the art is blank here.
	public void MakePixelPerfect() { }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;
	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
