/*
 * Icon for cutting a tree that then regrows. A click copies the tree's data on first use and sends
 * a free person. When that person calls StartHelping, the collider is disabled, the object is
 * renamed and a slider drains over TimeProcessing seconds. Awards are then paid out, and
 * myRestartProcess swaps the material and waits TimeRestartAwards before restoring everything.
 * GetInfoSave and SetRestartTime let the remaining restart time be saved and resumed. Hovering
 * while idle opens a sub-information panel after 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class IconOnTree : myIcon {
	[SerializeField]
	[HideInInspector]
	private NotCollected parentLink;
	[SerializeField]
	private SkinnedMeshRenderer myRender;
	[HideInInspector]
	[SerializeField]
	private pFilledS _mySlider;
	[SerializeField]
	[HideInInspector]
	private pSprite _myIcon;
	[SerializeField]
	[HideInInspector]
	private AudioSource myAudio;
	[SerializeField]
	private AwardsClick[] myAwardsGetBonus;
	[SerializeField]
	private AwardsClick skillBonus;
	public float TimeProcessing = 10f;
	public float TimeRestartAwards = 10f;
	bool getRet = false;
	public int indexChangeMat = 6;
	string currentName = string.Empty;
	[SerializeField]
	private ManStatus statusGetResources = ManStatus.GetResourcesGrass;
	private Material currentMat;
	[SerializeField]
	private InitializeSubInformation mySubInfo;
	float timeStatOver;
	bool startShowInfoPanel;
	bool startInitOver;
	float timeCorrectOver = 0.3f;
	Material myMat;
	[SerializeField]
	private TypeSkill mySkill = TypeSkill.None;
	bool skillGetTrue;
	bool StartRestart;
	float startTime;
	bool startFlyGetIcon;
	myInfoStruct initInfo;
	Collider curCol;
	
	void Start() {
		// Stored before any renaming, so StartName and the restart can restore it.
		currentName = base.name;
		if (!startFlyGetIcon && _myIcon != null) {
			startFlyGetIcon = true;
			// Outside the current location the icon stays hidden and its audio source is not
			// registered.
			if (!Player.LocationCurrent) {
				_myIcon.enabled = false;
				return;
			}
			StartCoroutine(pCor.use.FlyIcon(_myIcon.transform.parent));
		}
		SoundManager.ToList = myAudio;
	}
	
	public override bool OnClickIcon() {
		// Location data is copied once from parentLink; if no parentLink is set before the first
		// click, clicks do nothing.
		if (parentLink && !initInfo.InfoInit) {
			initInfo.Init(base.transform.position, parentLink.pIndex, parentLink.pHeight, parentLink.centrCreate);
		}
		if (initInfo.InfoInit) {
			ClickObject();
		}
		return true;
	}
	
	void ClickObject() {
		if (!getRet) {
			ScrMan myRab = StaticMethods.GetFreeman(initInfo.Pos);
			if (myRab != null) {
				getRet = true;
				myRab.GoToResources(this, initInfo.startIndex, initInfo.heightLength, statusGetResources);
				// Half alpha marks the icon as taken; setting StateIcon to false restores full
				// alpha.
				_myIcon.alpha = 0.5f;
				SoundManager.PlayGUI = msTrack.GetEnvir;
			} else {
				MessageControl.Show(0);
			}
		}
	}
	
	public override void StartHelping(ScrMan myRab) {
		if (myRab != null && getRet) {
			GetCollider.enabled = false;
			base.name = "FixTree";
			StartCoroutine(myStartProcess(myRab));
		} else {
			getRet = false;
		}
	}
		
	/// <summary>
	/// The tree's own name, also while it is cut and named "FixTree".
	/// </summary>
	public string StartName {
		get { return base.name == "FixTree" ? currentName : base.name; }
	}

	public string GetInfoSave {
		get {
			// Whole seconds left in the restart, rounded up; a value of 1 or less is saved as
			// empty. Example: with TimeRestartAwards 10 and 3.2 s elapsed, the saved value is 7.
			int t = StartRestart ? Mathf.CeilToInt(TimeRestartAwards - (Time.time - startTime)) : 0;
			return t > 1 ? t.ToString() : string.Empty;
		}
	}
	
	bool StateIcon { set { if (_myIcon != null) {  _myIcon.enabled = value; if (value) { _myIcon.UpdateUVs(true); } else { _myIcon.alpha = 1f; } } } }
	
	bool StateSlider { set { if (_mySlider != null) {  _mySlider.enabled = value; if (value) { _mySlider.UpdateUVs(true); } else { _mySlider.fillAmount = 1f; } } } }
	
	IEnumerator myStartProcess(ScrMan myRab) {
		StateSlider = true;
		// With the tea effect the cut takes a quarter of TimeProcessing.
		float rate = !ScrMan.bEfTea ? 1f / TimeProcessing : 1f / (TimeProcessing * 0.25f);
		float t = 0f;
		while (t < 1f) {
			t += rate * Time.smoothDeltaTime;
			_mySlider.fillAmount = 1f - t;
			yield return null;
		}
		myRab.SetRandomDestination();
		SoundManager.PlayGameScene(myAudio, msTrack.CutTree);
		// The skill bonus is appended to the award list once, the first time the skill is active
		// when a cut ends; later cuts keep it.
		if (!skillGetTrue && Skill.state(mySkill)) {
			skillGetTrue = true;
			int count = myAwardsGetBonus.Length;
			System.Array.Resize<AwardsClick>(ref myAwardsGetBonus, count + 1);
			myAwardsGetBonus[count] = skillBonus;
		}
		EnvirAwardsControl.use.DeductBonus(myAwardsGetBonus, initInfo.centrBonus, 1f);
		StateSlider = false;
		StateIcon = false;
		EditorJobs.RegisterPerformAction(myGameIDs.indAxesTree);
		StartCoroutine(myRestartProcess(TimeRestartAwards));
	}
	
	void OnMouseOver() {
		if (getRet) { return; }
		// While the panel is shown, it is repositioned every frame.
		if (startShowInfoPanel) { SubInformation.use.CorrectPosition(); }
		// The hover timer uses Time.time, so it follows the scaled game clock.
		if (!startInitOver && Player.LocationCurrent) { 
			timeStatOver = Time.time + timeCorrectOver; 
			startInitOver = true;
		}
		if (!startShowInfoPanel && startInitOver && Time.time > timeStatOver) {
			SubInformation.use.CorrectPosition();
			ControlWindow.EnableSubInformation(mySubInfo);
			startShowInfoPanel = true;
		}
	}
	
	void OnMouseExit() {
		// An exit that never started the hover timer leaves the panel alone.
		if (!startInitOver) { return; }
		ControlWindow.DisableSubInformation();
		startInitOver = false;
		startShowInfoPanel = false;
	}
	
	public int SetRestartTime {
		set {
			// A saved time of zero or less means no restart is pending.
			if (value > 0) {
				GetCollider.enabled = false;
				getRet = true;
				StateIcon = false;
				StartCoroutine(myRestartProcess(value * 1f));
			}
		}
	}
	
	IEnumerator myRestartProcess(float timeRestart) {
		StartRestart = true;
		// A resumed restart (shorter than TimeRestartAwards) counts as begun that much earlier.
		startTime = Time.time - (TimeRestartAwards - timeRestart);
		// The original material is captured only once, so a later restart never records the
		// restart material as the original.
		if (!currentMat) {
			currentMat = myRender.material;
		}
		this.myRender.material = Init.use.matGame[indexChangeMat];	
		yield return new WaitForSeconds(timeRestart);
		StartRestart = false;
		GetCollider.enabled = true;
		getRet = false;
		this.myRender.material = currentMat;
		StateIcon = true;
		this.name = currentName;
	}
	Collider GetCollider {
		get {
			// The collider is looked up on first use and then cached.
			if (curCol == null) {
				curCol = collider;
			}
			return curCol;
		}
	}
	
	/// <summary>
	/// Click-time data copied from the NotCollected parent: the position used to find a free
	/// person, the index and height passed to GoToResources, and the centre for the award payout.
	/// </summary>
	struct myInfoStruct {
		public Vector3 Pos;
		public int startIndex;
		public int heightLength;
		public bool InfoInit;
		public Vector3 centrBonus;
		public void Init(Vector3 _pos, int _startIndex, int _heightLength, Vector3 _centrBonus) {
			InfoInit = true;
			Pos = _pos;
			startIndex = _startIndex;
			heightLength = _heightLength;
			centrBonus = _centrBonus;
		}
	}
}
