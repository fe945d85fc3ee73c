/*
 * Runs the catch interface: five progress indicators, one shown at a time, and a catch button
 * whose label, colours and layer follow a numbered state. SetNewIndic shows the chosen indicator
 * and starts its ScrProgressControl with speeds for that index. SetTextButtonCatch is static and
 * works through the button references cached in Start, so it has no effect until an instance's
 * Start has run. State 3 also starts the pulse that ChangeScale plays each frame.
 */
using UnityEngine;

public class ScrFishIndicator : MonoBehaviour {
		
	public ScrProgressControl[] arPrControl 		= new ScrProgressControl[5];
	public GameObject[] arGo 						= new GameObject[5];
	public Renderer[] arRenderers 					= new Renderer[5];

	public int NumIndic;
	private Transform tButtonCatch;
	private static UILabel uilButtonCatch;
	private static UISlicedSprite uilBackground;
	private static GameObject goButtonCatch = null;

	private static Color StartColor1;
	private static Color StartColor2;
	private static Color SpirColor1 ;
	private static Color SpirColor2 ;
	public static ScrFishIndicator myThis;


	/// <summary>
	/// The last state applied. It starts at 0, so the first call with 1 is not skipped.
	/// </summary>
	public static int oldNumText;
	private static bool bStartChangeScale;
	private Vector3 StartScale;
	/// <summary>
	/// Set from outside to let the pulse finish while the state is still 3.
	/// </summary>
	public static bool bEndChangeScale;
	private Vector3 BigScale;
	private float TimeNextChangeScale;
	private bool AddScale = true;
	
	void Start () {
		myThis = this;
		tButtonCatch = GameObject.Find("ButtonCatch").transform;
		uilButtonCatch = tButtonCatch.FindChild("Label").GetComponent<UILabel>();
		uilBackground = tButtonCatch.FindChild("Background").GetComponent<UISlicedSprite>();

		StartColor1 = uilBackground.color;
		StartColor2 = uilButtonCatch.color;
		// Dimmed copies of the original colours at alpha 0.75, used while the button is in state
		// 2.
		SpirColor1 = StartColor1;
		SpirColor1.a = 0.75f;
		SpirColor2 = StartColor2;
		SpirColor2.a = 0.75f;
		StartScale = tButtonCatch.localScale;
		BigScale = StartScale * 1.1f;

		goButtonCatch = tButtonCatch.gameObject;
		SetTextButtonCatch(1);
	}

	public static void SetTextButtonCatch(int _NumText)
	{
		// Repeating the current state does nothing, so label, colours and layer change only on a
		// transition.
		if(oldNumText != _NumText && uilButtonCatch != null)
		{
			oldNumText = _NumText;
			switch(_NumText)
			{
			    case 1:
					uilButtonCatch.text = LangXML.Label(201);
					uilBackground.color = StartColor1;
					// Colours are restored only when the button was on another layer, as when
					// coming back from state 2.
					if(goButtonCatch.layer != 12)
					{
						goButtonCatch.layer = 12;
						uilBackground.color = StartColor1;
						uilButtonCatch.color = StartColor2;
					}
				break;
			    case 2:
					uilButtonCatch.text = LangXML.Label(202);
					uilBackground.color = StartColor1;
					if(goButtonCatch.layer != 2)
					{
						// Layer 2 is Unity's built-in Ignore Raycast layer.
						goButtonCatch.layer = 2;
						uilBackground.color = SpirColor1;
						uilButtonCatch.color = SpirColor2;
					}
				break;
			    case 3:
				 	uilButtonCatch.text = LangXML.Label(203);
					uilBackground.color = Color.green;
					bEndChangeScale = false;
					bStartChangeScale = true;
					if(goButtonCatch.layer != 12)
					{
				 		goButtonCatch.layer = 12;
						uilButtonCatch.color = StartColor2;
					}
				break;
			    case 4:
					Debug.Log("Не реализ");
				break;
			    case 5:
					Debug.Log("Не реализ");
				break;
			    default:
					Debug.LogError("Unknown _NumText !" + _NumText + "!");
				break;
			}
		}
	}

	public void Sleep()
	{
		for(int j = 0; j < arGo.Length; j++)
		{
			arGo[j].SetActiveRecursively(false);
		}
	}

	public void SetNewIndic(int _NumIndic)
	{
		// NumIndic must still hold the old index here so that its object is hidden first.
		arGo[NumIndic].SetActiveRecursively(false);
		NumIndic = _NumIndic;
		arGo[NumIndic].SetActiveRecursively(true);
		float SpeedRed = 0f;
		float SpeedAdd = 0f;
		float Coof = 0.7f; //Коэф для того что бы слить скорость таймеров
		// Higher indices get smaller values for both speeds; index 0, for example, passes 0.028
		// and 0.9 to StartCatch.
		switch(_NumIndic)
		{
			case 0:
				SpeedRed = 0.04f * Coof;	
				SpeedAdd = 0.9f;
				break;
			case 1:
				SpeedRed = 0.03f * Coof;
				SpeedAdd = 0.86f;
				break;
			case 2:
				SpeedRed = 0.03f * Coof;
				SpeedAdd = 0.84f;
				break;
			case 3:
				SpeedRed = 0.02f * Coof;
				SpeedAdd = 0.82f;
				break;
			case 4:
				SpeedRed = 0.01f * Coof;
				SpeedAdd = 0.78f;
				break;
			default:
				Debug.LogError("BrameRoMes Расширь");
				break;
		}
		arPrControl[NumIndic].StartCatch(SpeedRed, SpeedAdd, NumIndic);	
	}
	
	void Update ()
	{
		ChangeScale();
	}

	private void ChangeScale()
	{
		// Steps every 0.03 s: the scale grows by 3% until x reaches 1.1 times the start, then
		// shrinks by 3% until it is back at or below the start. From 1.0 it goes 1.03, 1.061,
		// 1.093, 1.126, then 1.092, 1.059, 1.027, 0.996, where a cycle ends.
		if(TimeNextChangeScale < Time.time)
		{
			TimeNextChangeScale = Time.time + 0.03f;
			if(bStartChangeScale)
			{
				if(AddScale)
				{
					if(tButtonCatch.localScale.x < BigScale.x)
					{
						tButtonCatch.localScale *= 1.03f;
					}
					else
					{
						AddScale = false;
					}
				}
				else
				{
					if(tButtonCatch.localScale.x > StartScale.x)
					{
						tButtonCatch.localScale *= 0.97f;
					}
					else
					{
						AddScale = true;
						// The pulse repeats while the state stays 3 and bEndChangeScale is false;
						// otherwise it stops and the scale snaps back to StartScale.
						if(oldNumText != 3 || bEndChangeScale)
						{
							bStartChangeScale = false;
							tButtonCatch.localScale = StartScale;
						}
					}
				}
			}
		}
	}
}
