using UnityEngine;

/// <summary>
/// Sprite-sheet animation of a man or an enemy. CorrectAnimationMoved picks the sheet of an
/// animManType, calls back the owner's ChangeAnimationOn (ScrMan, ScrEnemy), which waits for it
/// before moving, at once, and plays its frames at the given fps. A negative type whose positive
/// pair has a sheet is that sheet mirrored (LeftUp=1, RightUp=-1).
/// </summary>
public class pControlAnim : MonoBehaviour
{
	[System.Serializable]
	public class myAnimSheet
	{
		public animManType myType = animManType.Stay;
		public Texture sheet;
		public int CellRow = 4;
		public int Length = 8;
	}
	[SerializeField]
	myAnimSheet[] myAnimList = new myAnimSheet[0];
	[SerializeField]
	Renderer myRend;
	/// <summary>
	/// The object told by ChangeAnimationOn; by default the nearest ScrMan/ScrEnemy above.
	/// </summary>
	[SerializeField]
	GameObject myOwner;

	myAnimSheet currentSheet;
	int currentFps = 10;
	int frame;
	float timeNextFrame;

	public void CorrectAnimationMoved(animManType type, int fps)
	{
		bool mirror = false;
		myAnimSheet sheet = FindSheet(type);
		if(sheet == null && System.Enum.IsDefined(typeof(animManType), -(int)type))
		{
			sheet = FindSheet((animManType)(-(int)type));
			mirror = sheet != null;
		}
		currentFps = fps > 0 ? fps : 1;
		if(sheet != currentSheet)
		{
			currentSheet = sheet;
			frame = 0;
			timeNextFrame = 0f;
		}
		if(myRend != null)
		{
			if(sheet != null && sheet.sheet != null)
				myRend.material.mainTexture = sheet.sheet;
			Transform tr = myRend.transform;
			Vector3 sc = tr.localScale;
			sc.x = mirror ? -Mathf.Abs(sc.x) : Mathf.Abs(sc.x);
			tr.localScale = sc;
		}
		Owner.SendMessage("ChangeAnimationOn", SendMessageOptions.DontRequireReceiver);
	}

	GameObject Owner
	{
		get {
			if(myOwner == null)
			{
				Transform t = transform;
				while(t.parent != null && t.GetComponent<ScrMan>() == null && t.GetComponent<ScrEnemy>() == null)
					t = t.parent;
				myOwner = t.gameObject;
			}
			return myOwner;
		}
	}

	myAnimSheet FindSheet(animManType type)
	{
		for(int i = 0; i < myAnimList.Length; i++)
			if(myAnimList[i].myType == type)
				return myAnimList[i];
		return null;
	}

	/// <summary>
	/// Steps the sheet: CellRow frames a row, rows from the top, Length frames in all.
	/// </summary>
	void Update()
	{
		if(currentSheet == null || myRend == null || Time.time < timeNextFrame) return;
		timeNextFrame = Time.time + 1f / currentFps;
		int rows = Mathf.CeilToInt(currentSheet.Length * 1f / currentSheet.CellRow);
		Vector2 offset = new Vector2((frame % currentSheet.CellRow) * 1f / currentSheet.CellRow,
			1f - (frame / currentSheet.CellRow + 1) * 1f / rows);
		myRend.material.SetTextureOffset("_MainTex", offset);
		frame = (frame + 1) % currentSheet.Length;
	}
}
