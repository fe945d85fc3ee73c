// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: sprites hold the name of their atlas sprite.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}

/// <summary>
/// Nine-sliced sprite: drawn in slices, otherwise a UISprite.
/// </summary>
public class UISlicedSprite : UISprite
{
}
