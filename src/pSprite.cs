using UnityEngine;

/// <summary>
/// World-space sprite (status icons, digits) drawn by the renderer on the same object.
/// Switching the component on or off shows or hides the sprite; color and alpha go to the
/// renderer's material.
/// </summary>
public class pSprite : MonoBehaviour
{
	public string spriteName = string.Empty;
	[SerializeField] private Color myColor = Color.white;

	public Color color
	{
		set { myColor = value; ApplyColor(); }
	}

	public float alpha
	{
		get { return myColor.a; }
		set { myColor.a = value; ApplyColor(); }
	}

	void OnEnable()
	{
		if (renderer != null) renderer.enabled = true;
	}

	void OnDisable()
	{
		if (renderer != null) renderer.enabled = false;
	}

	/// <summary>
	/// Refreshes the sprite after spriteName changed; with updateColors the color goes to the
	/// material again (no atlas here, so the frame itself is only the name).
	/// </summary>
	public void UpdateUVs(bool updateColors)
	{
		if (updateColors) ApplyColor();
	}

	void ApplyColor()
	{
		if (renderer != null && renderer.material != null) renderer.material.color = myColor;
	}
}
