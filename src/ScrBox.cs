using UnityEngine;

/// <summary>
/// One tile ("box") of the mine board, on Prefab/DeepDive/Box (collider on layer 23). Its cell is
/// ClsBox.arClsBoxes[MyNum]. Every move is counted in ClsBox.iCountBoxesInFly and ends in
/// ClsBox.MinusOneBoxInFly, so the next match search runs once the last tile lands.
/// </summary>
public class ScrBox : MonoBehaviour
{
	public eGroupBoxes MyGroup = eGroupBoxes.BoxZero;
	public int MyNum = -1;
	public int Health = 1;		// earth: gold ore 1, iron ore 2

	Transform myTrans;
	GameObject goRes;			// hidden ore (Prefab/DeepDive/BoxRes), freed when the box dies
	bool bDead;

	// flight
	bool bFly;
	bool bGoBack;			// a swap that is not kept comes back to vecBack
	bool bEndPath;			// leaves the board at the top and is removed
	Vector3 vecTarget;
	Vector3 vecBack;
	float Speed;

	// pulse
	Vector3 vecStartScale;
	Vector3 tempScale;
	int CountScale;
	float ScaleStep;

	void Awake()
	{
		myTrans = transform;
		vecStartScale = myTrans.localScale;
	}

	void Update()
	{
		Fly();
		Scale();
	}

	#region Move
	/// <summary>
	/// Swap move. Kept: the tile stays at pos. Not kept: it goes to pos and comes back to its own
	/// cell. The reshuffle (bNeedNewTable) moves at falling speed.
	/// </summary>
	internal void ChangePlaceBoxes(Vector3 pos, bool bKeep, bool bNeedNewTable)
	{
		vecBack = ClsBox.arClsBoxes[MyNum].myPos;
		StartFly(pos, bNeedNewTable ? ClsBox.SpeedDown : ClsBox.SpeedLeftRight * ClsBox.SizeBox);
		bGoBack = !bKeep;
	}

	/// <summary>
	/// Falls into a lower cell, or rises with the board (bUp).
	/// </summary>
	internal void GoUpDown(Vector3 pos, bool bUp)
	{
		StartFly(pos, bUp ? ClsBox.SpeedUp : ClsBox.SpeedDown);
	}

	/// <summary>
	/// The board rises: a tile of the two top rows goes up out of the board and is removed.
	/// </summary>
	internal void SetEndPath(Vector3 pos)
	{
		bDead = true;
		bEndPath = true;
		StartFly(pos, ClsBox.SpeedUp);
	}

	void StartFly(Vector3 pos, float _Speed)
	{
		// a tile already moving only gets a new target, it is counted once
		if (!bFly)
		{
			bFly = true;
			ClsBox.iCountBoxesInFly++;
		}
		bGoBack = false;
		vecTarget = pos;
		Speed = _Speed * ClsBox.SpCoef;
	}

	void Fly()
	{
		if (!bFly) { return; }

		Vector3 pos = myTrans.position;
		float dist = Vector3.Distance(pos, vecTarget);
		float steep = Speed * Time.deltaTime;
		if (dist > steep)
		{
			myTrans.position = Vector3.Lerp(pos, vecTarget, steep / dist);
			return;
		}
		myTrans.position = vecTarget;

		if (bGoBack)
		{
			bGoBack = false;
			vecTarget = vecBack;
			return;
		}

		bFly = false;
		if (bEndPath)
		{
			Destroy(gameObject);
		}
		ClsBox.MinusOneBoxInFly();
	}
	#endregion

	#region Look
	public void SetMaterial()
	{
		renderer.material = ClsBox.arMaterials[(int)MyGroup];
		if (goRes != null)
		{
			// gold in the gold mine and in gold ore, iron otherwise; ScrResources counts it by name
			bool bGold = ClsBox.GoldEnter || MyGroup == eGroupBoxes.BoxGoldOre;
			goRes.name = bGold ? "Gold" : "Iron";
			goRes.renderer.material = ClsBox.arMaterials[bGold ? 30 : 31];
		}
	}

	/// <summary>
	/// The dynamite tile gets a burning fuse.
	/// </summary>
	public void AddEffect(eGroupBoxes _Group)
	{
		if (_Group == eGroupBoxes.BoxBonus20_Dynamite)
		{
			GameObject goEf = Instantiate(ClsBox.uoFX_Fuse, myTrans.position, Quaternion.Euler(270, 0, 0)) as GameObject;
			goEf.transform.parent = myTrans;
		}
	}

	/// <summary>
	/// Pulse: CountSteeps frames, growing by Steep of the start scale for five frames, then shrinking
	/// for five; the start scale comes back at the end.
	/// </summary>
	public void AddScale(int CountSteeps, float Steep)
	{
		tempScale = vecStartScale;
		CountScale = CountSteeps;
		ScaleStep = Steep;
	}

	void Scale()
	{
		if (CountScale < 1) { return; }
		CountScale--;
		if ((CountScale / 5) % 2 == 0) { tempScale += vecStartScale * ScaleStep; }
		else { tempScale -= vecStartScale * ScaleStep; }
		if (CountScale == 0) { tempScale = vecStartScale; }
		myTrans.localScale = tempScale;
	}
	#endregion

	/// <summary>
	/// Hides an ore piece in this earth tile; it flies to the counter when the tile dies.
	/// </summary>
	public void CreateResources()
	{
		if (goRes != null) { return; }
		goRes = Instantiate(ClsBox.uoRes, myTrans.position, Quaternion.identity) as GameObject;
		goRes.transform.parent = myTrans;
	}

	/// <summary>
	/// A line of 4 gives dynamite, bore, rocket or water; 5 the lightning pick; 6 and more the shovel.
	/// </summary>
	public void CreateBonus(int CountBoxes)
	{
		switch (CountBoxes)
		{
			case 4: MyGroup = (eGroupBoxes)Random.Range((int)eGroupBoxes.BoxBonus20_Dynamite, (int)eGroupBoxes.BoxBonus23_Water + 1); break;
			case 5: MyGroup = eGroupBoxes.BoxBonus24_LightingPick; break;
			default: MyGroup = eGroupBoxes.BoxBonus27_Shovel; break;
		}
		ClsBox.arClsBoxes[MyNum].MyGroup = MyGroup;
		Health = 1;
		SetMaterial();
		AddEffect(MyGroup);
		AddScale(20, 0.03f);
	}

	/// <summary>
	/// Damage. At zero health the tile dies: it is counted, a bonus tile fires its bonus, the hidden
	/// ore flies out, the cell is emptied and the tiles above drop into it.
	/// </summary>
	public void OnHit(int Damage)
	{
		if (bDead) { return; }
		Health -= Damage;
		if (Health > 0)
		{
			AddScale(10, 0.03f);
			return;
		}

		// a dead tile keeps its group: the dynamite scores its blasted tiles after the hit
		bDead = true;
		ClsBox.CountDeadBoxes++;

		// the bonus fires while the tile still holds its cell (its position and neighbours)
		if ((int)MyGroup > 19 && (int)MyGroup < 30)
		{
			ClsBox.BonusActivated(MyGroup, MyNum);
		}
		else if ((int)MyGroup > 9)
		{
			GameObject goEf = Instantiate(ClsBox.uoFX_BlockFall, myTrans.position, Quaternion.Euler(270, 0, 0)) as GameObject;
			Destroy(goEf, 2);
		}

		if (goRes != null)
		{
			goRes.transform.parent = null;
			goRes.GetComponent<ScrResources>().YouAreFree();
			goRes = null;
		}

		// MyNum may have changed while the bonus dropped other tiles
		ClsBox clsBox = ClsBox.arClsBoxes[MyNum];
		if (clsBox.scrBox == this)
		{
			clsBox.scrBox = null;
			clsBox.bNeedNewBox = true;
		}
		if (bFly)
		{
			bFly = false;
			ClsBox.iCountBoxesInFly--;
		}
		Destroy(gameObject);

		ClsBox.BoxGoDown();
		ScrMyGui.RefreshWindowParameters();
	}
}
