/*
 * Runs the balloon mini-game's arrow controls. SetBaloon assigns a Baloon, blocks input and resets
 * counts, stars and progress. InputArrow then passes a direction index to StartMovedBaloon, which
 * moves the balloon by directDriving[index]. CountInputArrow holds the presses left per arrow, in
 * the order up, right, down, left used by PrintCountInput. StartInit must run first to set `use`.
 */
using UnityEngine;

public class GUIControlBaloon : MonoBehaviour {
	
	private static GUIControlBaloon use = null;
	
	private int[]CountInputArrow = new int[]{6,2,2,10};
	
	private static bool _blockedInput = false;
	
	/// <summary>
	/// Reset template copied into CountInputArrow by ClearData.
	/// </summary>
	private static int [] ClearCountInputArrow = new int[]{6,2,2,10};
	
	[HideInInspector][SerializeField]private Vector3[] directDriving;
	
	private Baloon currentBaloon;
	private bool procces = false;
	
	
	[SerializeField]
	[HideInInspector]private UISprite[] iconEtapCur;
	[HideInInspector][SerializeField]private UISlider myProgress;
	
	private int pressedArrow = -1; 
	
	[SerializeField]
	[HideInInspector]private UISlicedSprite[] ButtonControl;
	
	public void StartInit()
	{
		use = this;
	}
	
	public static float SetProgress
	{
		
		get {
			return use._progressValue;
		}
		
		set {
			use._progressValue = value;
		}
	}
	
	public static Baloon SetBaloon
	{
		get {return use.currentBaloon;}
		set {if(value != null) {blockedInput=true;use.currentBaloon = value;use.ClearData();}}
	}
	
	
	public static int InputArrow
	{
		set
		{
			if(!blockedInput) {use.StartMovedBaloon(value);}
		}
	}
	
	public static bool StateArrow
	{
		set
		{
			use._stateArrow = value;
		}
	}
	
	public static int SetEnabledFinishEtap
	{
		set
		{
			// Indices outside iconEtapCur are ignored.
			if(value > -1 && value < use.iconEtapCur.Length) {use.iconEtapCur[value].spriteName = "Upgrade_star";}
		}
	}
	
	/// <summary>
	/// pressedArrow is stored before the check, so an index outside 0–3 or a move already in progress is
	/// ignored.
	/// </summary>
	private void StartMovedBaloon(int index)
	{
			pressedArrow = index;
			if(correct) {
			// Disables every arrow and sets procces, so further presses are refused until
			// StateArrow is set true.
			_stateArrow = false;
			
				if(CountInputArrow[index] > 0){
					CountInputArrow[index]--;
					// Spending a press returns one to the opposite arrow; for example, up (0) goes
					// from 6 to 5 and down (2) goes from 2 to 3.
					CountInputArrow[index < 2 ? index + 2 : index - 2]++;
				}
			
			
			currentBaloon.StartMovedDirection(directDriving[index]);	
			}
	}
	
	
	
	private bool _stateArrow {
		set 
		{
					procces = !value;
			for(int i=0;i<4;i++)
			{
				
				if(!value) {
					ArrowState(i,false);
				}else{
					// Only arrows with presses left are re-enabled.
					if(CountInputArrow[i] > 0) { ArrowState(i,true);}
				}
			}
		}
	}
	
	private void ArrowState(int i, bool state)
	{
		ButtonControl[i].alpha = !state ? 0.35f : 1;
		ButtonControl[i].collider.enabled = state;
	}
	
	
	public static bool blockedInput
	{
		get{return _blockedInput;}
		
		// Applies to all four arrows regardless of their remaining counts.
		set {
			for(int i=0;i<4;i++)
			{
			use.ArrowState(i,!value);
			}
			_blockedInput = value;
		}
	}
	
	private void ClearData()
	{
		procces = false;
		pressedArrow = -1;
		ClearCountInputArrow.CopyTo(CountInputArrow, 0);
		_progressValue = 0;
		iconEtapCur[0].spriteName = "Upgrade_star_na";
		iconEtapCur[1].spriteName = "Upgrade_star_na";
		iconEtapCur[2].spriteName = "Upgrade_star_na";
		iconEtapCur[3].spriteName = "Upgrade_star_na";
		iconEtapCur[4].spriteName = "Upgrade_star_na";
	}
	
	private void PrintCountInput()
	{
		Debug.Log("Up " + CountInputArrow[0] + " Right " + CountInputArrow[1] + " Down " + CountInputArrow[2] + " Left " + CountInputArrow[3] );
	}
	
	
	private bool correct {
		get { return pressedArrow > -1 && pressedArrow < 4 && !procces; }
	}
	
	private float _progressValue
	{
		get{return myProgress.sliderValue;}
		set{myProgress.sliderValue = value;}
	}
}
