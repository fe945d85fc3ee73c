/*
 * Keeps a scrolling strip of icons under PanelLeftIcon, vertical or horizontal, with at most
 * CountRowIcon of them active at a time. IconTask holds the icons in the order added,
 * countCurrentTask counts them, and CountHideUp is how many at the front are scrolled out of view.
 * The panel is shifted by upHeight for each scroll step. The add methods place each icon one
 * upHeight past the previous one and scroll forward when it falls outside the window, UpPanelIcon
 * and DownPanelIcon move the window by one, and the delete methods close the gap. HideUp and
 * HideDown mirror the two arrow objects through ChangeState.
 */
using UnityEngine;
using System.Collections.Generic;

public struct SendIcon
{
	public TypeIcon typeSend;
	public string nameIcon;
	
	public SendIcon(TypeIcon t, string nam)
	{
		nameIcon = nam;
		// TypeIcon.None is replaced by Effects, so a SendIcon never carries None.
		typeSend = t != TypeIcon.None ? t : TypeIcon.Effects;
	}
}

public class SliderIcon : MonoBehaviour 
{	
	private enum TypeSlider
	{
		Vertical,
		Horizontal
	}
		
	[SerializeField]private Transform PanelLeftIcon;
	[SerializeField]private GameObject IconTaskPanel;
	[SerializeField]private GameObject IconTaskStartPanel;
	
	[SerializeField]private GameObject EffectSaleIcon;
	
	[SerializeField] private GameObject UpArrow;
	[SerializeField] private GameObject DownArrow;
	
	[SerializeField]private Vector3 scaleIcon = new Vector3(0.8f, 0.8f, 0.8f);	
	[SerializeField]private Vector3 posIcon = new Vector3(52.3f, 578f, -410);	
	[SerializeField]private Vector3 upHeight = new Vector3(0, 75, 0);
	
	private int countCurrentTask = 0;
	
	[SerializeField]private List<Transform> IconTask = new List<Transform>();
	
	[SerializeField]private int CountRowIcon = 5;
	private int CountHideUp = 0;

	[SerializeField]private TypeSlider CurrentTypeSlider = TypeSlider.Vertical;
	public int DeleteNumberTask = 0;
	
	/// <summary>
	/// HideUp is true when icons exist past the end of the window and goes with UpArrow; HideDown
	/// is true when CountHideUp is above zero and goes with DownArrow.
	/// </summary>
	private bool HideUp;
	private bool HideDown;
	
	public bool StatePanel
	{
		set 
		{
			int countIc = IconTask.Count;
			
			// Hiding clears both arrow flags too, so showing again recomputes them from the
			// counts.
			if(!value)
			{
				ChangeState(ref HideUp, ref UpArrow, false);
				ChangeState(ref HideDown, ref DownArrow, false);
				
				for(int i = 0; i < countIc; i ++)
				{
					IconTask[i].gameObject.SetActiveRecursively(false);
				}
			}
			else
			{
				// Example: 8 icons, CountHideUp 2 and CountRowIcon 5 give countEnd 7, so icons 2
				// to 6 are activated; UpArrow shows because 8 - 2 - 5 = 1, and DownArrow because 2
				// > 0. Icons outside the window are not touched here.
				int countEnd = countIc - CountHideUp >= CountRowIcon ? CountHideUp + CountRowIcon : countIc;
				
				for(int i = CountHideUp; i < countEnd; i ++)
				{
					IconTask[i].gameObject.SetActiveRecursively(true);
				}
				
				ChangeState(ref HideUp, ref UpArrow, countIc - CountHideUp - CountRowIcon > 0);
				ChangeState(ref HideDown, ref DownArrow, CountHideUp > 0);
			}
		}
	}
	
	public void ClearPanel()
	{
		int countIc = IconTask.Count;
		
		for(int i = 0; i < countIc; i ++)
		{
			if(IconTask[i] != null)
				DestroyImmediate(IconTask[i].gameObject);
		}
		
		if(PanelLeftIcon.GetChildCount() > 0)
		{
			foreach(Transform tr in PanelLeftIcon)
			{
				Destroy(tr.gameObject);
			}
		}

		countCurrentTask = 0;
		CountHideUp = 0;
		IconTask.Clear();
		// The panel returns to its starting position because scrolling had moved it in upHeight
		// steps.
		PanelLeftIcon.localPosition = Vector3.zero;
		
		IconTask = null;
		IconTask = new List<Transform>();
		
		HideDown = false;
		HideUp = false;
		
		if(DownArrow.active) DownArrow.SetActiveRecursively(false);
		if(UpArrow.active) UpArrow.SetActiveRecursively(false);
	}

	public void AddTaskIcon(string nameAddIcon, string sprName, bool Show)
	{
		// Show selects the IconTaskStartPanel prefab instead of IconTaskPanel.
		GameObject useObj = Instantiate(Show ? IconTaskStartPanel : IconTaskPanel) as GameObject;
		Transform fromObj = useObj.transform;
		
		fromObj.parent = PanelLeftIcon;
		
		if(!string.IsNullOrEmpty(sprName))
		fromObj.Find("ico").GetComponent<UISprite>().spriteName = sprName;
		
		Vector3 useVector = posIcon;
		
		// The first icon sits at posIcon; each later one is one upHeight step past the previous
		// icon on the slider's axis and keeps the other coordinates of posIcon.
		if(countCurrentTask > 0)
		{
			if(CurrentTypeSlider == TypeSlider.Vertical) useVector.y = IconTask[countCurrentTask - 1].localPosition.y - upHeight.y;
			else useVector.x = IconTask[countCurrentTask - 1].localPosition.x - upHeight.x;
		}
		
		fromObj.localPosition = useVector;
		fromObj.localScale = scaleIcon;
		fromObj.name = nameAddIcon;
		
		IconTask.Add(fromObj);

		
		// countCurrentTask is the new icon's index here, and countLink is how many steps the
		// window must move to include it. With 5 icons, CountHideUp 0 and CountRowIcon 5, adding
		// index 5 gives 1, so only icon 0 is hidden.
		if(countCurrentTask >= CountRowIcon)
		{
			int countLink = countCurrentTask - CountHideUp - CountRowIcon + 1;
			
			if(countLink == 1) IconTask[CountHideUp].gameObject.SetActiveRecursively(false);
			else
			{
				// Used when the window was scrolled back: with 7 icons, CountHideUp 0 and a new
				// index 7, countLink is 3. Icons 7, 6 and 5 are activated, 4 and 3 are left as
				// they are, and 2, 1 and 0 are hidden, leaving the window at 3 to 7.
				for(int i = 0, j = countCurrentTask - CountHideUp; i <= j; i ++)
				{
					if(i < CountRowIcon)
					{
						if(i < countLink) IconTask[countCurrentTask - i].gameObject.SetActiveRecursively(true);
					}
					else IconTask[countCurrentTask - i].gameObject.SetActiveRecursively(false);
				}
			}
			
			CountHideUp += countLink;
			
			// The panel moves by one upHeight per step, matching the spacing between icons.
			PanelLeftIcon.localPosition += upHeight * countLink;
			
			if(CountHideUp > 0 && !HideDown) ChangeState(ref HideDown, ref DownArrow, true);
			
			// The new icon is now the last one in the window, so nothing lies beyond it and
			// UpArrow is turned off.
			ChangeState(ref HideUp, ref UpArrow, false);
		}
		
		countCurrentTask ++;
	}
	
	public Vector3 GetPosFirstIcon
	{get{return IconTask != null && IconTask.Count > 0 ? IconTask[0].position : Vector3.zero;}}
	
	public void AddIconToPanel(TypeIcon myTypeAdd, string nameAddIcon, string sprName)
	{
		Transform useObj = (Instantiate(EffectSaleIcon) as GameObject).transform;
		useObj.name = nameAddIcon;
		
		// SendMessage here uses the default options, so the prefab is expected to have an
		// InitStart receiver.
		useObj.SendMessage("InitStart", new SendIcon(myTypeAdd, sprName));
		
		AddIconToPanel(useObj);
	}

	public void ToInfoIcon(string nameAddIcon)
	{
		Transform f = PanelLeftIcon.FindChild(nameAddIcon);

		if (f != null)
		{
			// A missing icon or a missing receiver is silently ignored.
			f.SendMessage("AddTimeProcessing", SendMessageOptions.DontRequireReceiver);
		}
	}

	[ContextMenu("Up Line System")]
	public void UpPanelIcon()
	{
		// Example: 7 icons, window 5, CountHideUp 0. The first call hides icon 0, shows icon 5 and
		// leaves f at 1; the second hides icon 1, shows icon 6 and f becomes 0, turning UpArrow
		// off.
		if(HideUp)
		{
			IconTask[CountHideUp].gameObject.SetActiveRecursively(false);
			CountHideUp ++;
			IconTask[CountRowIcon + CountHideUp - 1].gameObject.SetActiveRecursively(true);
			
			PanelLeftIcon.localPosition += upHeight;
			
			int f = countCurrentTask - CountHideUp - CountRowIcon;
			
			if(f == 0)	ChangeState(ref HideUp, ref UpArrow, false);
			
			if(CountHideUp > 0 && !HideDown) ChangeState(ref HideDown, ref DownArrow, true);
		}
	}
	
	[ContextMenu("Down System")]
	public void DownPanelIcon()
	{
		if(HideDown)
		{
			// Reverses one UpPanelIcon step: the hidden icon just before the window is shown and
			// the last icon of the window is hidden.
			CountHideUp --;
			IconTask[CountHideUp].gameObject.SetActiveRecursively(true);
			IconTask[CountRowIcon + CountHideUp].gameObject.SetActiveRecursively(false);
			
			PanelLeftIcon.localPosition -= upHeight;
			
			if(CountHideUp == 0) ChangeState(ref HideDown, ref DownArrow, false);
			
			int f = countCurrentTask - CountHideUp - CountRowIcon;
			
			if(f > 0 && !HideUp) ChangeState(ref HideUp, ref UpArrow, true);
		}
	}
	
	public void DeleteIconTransform(Transform find)
	{
		if(find != null)
		{	
			bool start = false;
			bool isUp = false;
			// Once the icon is found and removed, the rest of the loop shifts neighbours to close
			// the gap. With CountHideUp at 0 the icons after it move back by upHeight, each read
			// at i - 1 because RemoveAt shifted them down, and the one landing in the last window
			// slot is activated. Otherwise the loop restarts from 0 up to the removed index. It
			// moves the earlier icons by -upHeight and activates the one at the new CountHideUp,
			// so a hidden icon from the front fills the window.
			for(int i = 0, j = countCurrentTask; i <= j; i ++)
			{
				if(start)
				{
					if(isUp)
					{
						IconTask[i - 1].localPosition += upHeight;
						
						if(i - 1 == CountHideUp + CountRowIcon - 1)
						IconTask[i - 1].gameObject.SetActiveRecursively(true);
					}
					else 
					{
						IconTask[i].localPosition -= upHeight;
						
						if(CountHideUp == i)
						IconTask[i].gameObject.SetActiveRecursively(true);
					}
				}
				else if(!start && IconTask[i] == find)
				{
					// f is how many icons lay past the window before removal; when it was 1
					// nothing remains past it, so UpArrow is turned off.
					int f = countCurrentTask - CountHideUp - CountRowIcon;
				
					start = true;
					IconTask.RemoveAt(i);
					
					Destroy(find.gameObject);
					countCurrentTask --;
					
					if(CountHideUp == 0) 
					{
						isUp = true;
						
						if(f == 1) ChangeState(ref HideUp, ref UpArrow, false);	
						
						j = countCurrentTask;
						
					}else
					{
						// Example: 8 icons, CountHideUp 3, deleting icon 5 leaves 7 icons and
						// CountHideUp 2. Icons 0 to 4 are moved and icon 2 is activated, so the
						// window becomes 2 to 6 without moving the panel.
						j = i - 1;
						i = -1;
						CountHideUp --;
						if(CountHideUp == 0) ChangeState(ref HideDown, ref DownArrow, false);	
					}
				}
			}
		}
	}
	
	public void DeleteAnim(string nameFind)
	{
		Transform find  = PanelLeftIcon.FindChild(nameFind);
		
		if(find != null)
		{
			// Only the child named z is destroyed; the icon itself stays in the strip.
			Transform f = find.FindChild("z");
			
			if(f != null) 
			{
				Destroy(f.gameObject);
			}
		}
	}

	public void StateIconShow(string nameFind, string nameIcon, bool state)
	{
		Transform find  = PanelLeftIcon.FindChild(nameFind);
		
		if(find != null)
		{
			Transform f = find.FindChild(nameIcon);
			
			if(f != null)
			{
				UISprite sp = f.GetComponent<UISprite>();
				
				// The sprite is toggled in place; turning it on also spawns an effect from
				// Init.GetEffects centred on the icon, on every such call.
				if(sp != null) sp.enabled = state;
				
				if(state)
				{
					Transform effect = (Instantiate(Init.GetEffects(17)) as Transform);
				
					effect.parent = find;
					effect.localPosition = Vector3.zero;
				}
			}
		}
	}
	
	public void DeleteTaskIcon(string deleteName)
	{
		// Same removal and shifting as DeleteIconTransform, with the icon looked up by name among
		// PanelLeftIcon's children.
		Transform find  = PanelLeftIcon.FindChild(deleteName);
		
		if(find != null)
		{	
			bool start = false;
			bool isUp = false;
			for(int i = 0, j = countCurrentTask; i <= j; i ++)
			{
				if(start)
				{
					if(isUp)
					{
						IconTask[i - 1].localPosition += upHeight;
						
						if(i - 1 == CountHideUp + CountRowIcon - 1)
						IconTask[i - 1].gameObject.SetActiveRecursively(true);
					}
					else 
					{
						IconTask[i].localPosition -= upHeight;
						
						if(CountHideUp == i)
						IconTask[i].gameObject.SetActiveRecursively(true);
					}
				}
				else if(!start && IconTask[i] == find)
				{
					int f = countCurrentTask - CountHideUp - CountRowIcon;
				
					start = true;
					IconTask.RemoveAt(i);
					
					Destroy(find.gameObject);
					countCurrentTask --;
					
					if(CountHideUp == 0) 
					{
						isUp = true;
						
						if(f == 1) ChangeState(ref HideUp, ref UpArrow, false);	
						
						j = countCurrentTask;
						
					}else
					{
						j = i - 1;
						i = -1;
						CountHideUp --;
						if(CountHideUp == 0) ChangeState(ref HideDown, ref DownArrow, false);	
					}
				}
			}
		}
	}
	
	public void AddTaskIconStorage(string nameAddIcon, int TypeStorageRes, int CountResources)
	{
		GameObject useObj = Instantiate(IconTaskPanel) as GameObject;
		Transform fromObj = useObj.transform;
		// The cell is configured from ControlStorage.use.myTypeList and the resource count before
		// it is parented and enabled.
		ControlCellStorage control = fromObj.GetComponent<ControlCellStorage>();
		control.myTypeStorage = ControlStorage.use.myTypeList[TypeStorageRes];
		control.CorrectingStorageCell(CountResources);
		
		fromObj.parent = PanelLeftIcon;
		
		control.enabled = true;
		
		Vector3 useVector = posIcon;
		
		if(countCurrentTask > 0)
		{
			if(CurrentTypeSlider == TypeSlider.Vertical) useVector.y = IconTask[countCurrentTask - 1].localPosition.y - upHeight.y;
			else 
			{
				useVector.x = IconTask[countCurrentTask - 1].localPosition.x - upHeight.x;
			}
		} 
		
		fromObj.localPosition = useVector;
		fromObj.localScale = scaleIcon;
		fromObj.name = nameAddIcon;
		
		IconTask.Add(fromObj);
		
		if(countCurrentTask >= CountRowIcon)
		{
			int countLink = countCurrentTask - CountHideUp - CountRowIcon + 1;
			
			if(countLink == 1) IconTask[CountHideUp].gameObject.SetActiveRecursively(false);
			else
			{
				for(int i = 0, j = countCurrentTask - CountHideUp; i <= j; i ++)
				{
					if(i < CountRowIcon)
					{
						if(i < countLink) IconTask[countCurrentTask - i].gameObject.SetActiveRecursively(true);
					}
					else IconTask[countCurrentTask - i].gameObject.SetActiveRecursively(false);
				}
			}
			
			CountHideUp += countLink;
			
			PanelLeftIcon.localPosition += upHeight * countLink;
			
			if(CountHideUp > 0 && !HideDown) 
			{
				// While the storage view is hidden only the HideDown flag is set and DownArrow
				// stays inactive; StatePanel activates the arrow when the panel is shown.
				if(!ControlStorage.Show) HideDown = true;
				else ChangeState(ref HideDown, ref DownArrow, true);
			}
			
			ChangeState(ref HideUp, ref UpArrow, false);
		}
		
		countCurrentTask ++;
	}
	
	#region Priavte Voids
	/// <summary>
	/// Same placement and overflow scrolling as AddTaskIcon, for an icon built by the caller; it
	/// does not rename the icon.
	/// </summary>
	void AddIconToPanel(Transform obj)
	{

		Vector3 useVector = posIcon;
		obj.parent = PanelLeftIcon;
		
		if(countCurrentTask > 0)
		{
			if(CurrentTypeSlider == TypeSlider.Vertical) 
				useVector.y = IconTask[countCurrentTask - 1].localPosition.y - upHeight.y;
			else 
				useVector.x = IconTask[countCurrentTask - 1].localPosition.x - upHeight.x;
		} 

		
		obj.localPosition = useVector;
		obj.localScale = scaleIcon;
		
		IconTask.Add(obj);
		
		
		if(countCurrentTask >= CountRowIcon)
		{
			int countLink = countCurrentTask - CountHideUp - CountRowIcon + 1;
			
			if(countLink == 1) IconTask[CountHideUp].gameObject.SetActiveRecursively(false);
			else
			{
				for(int i = 0, j = countCurrentTask - CountHideUp; i <= j; i ++)
				{
					if(i < CountRowIcon)
					{
						if(i < countLink) IconTask[countCurrentTask - i].gameObject.SetActiveRecursively(true);
					}
					else IconTask[countCurrentTask - i].gameObject.SetActiveRecursively(false);
				}
			}
			
			CountHideUp += countLink;
			
			PanelLeftIcon.localPosition += upHeight * countLink;
			
			if(CountHideUp > 0 && !HideDown) ChangeState(ref HideDown, ref DownArrow, true);
			
			ChangeState(ref HideUp, ref UpArrow, false);
		}
		
		countCurrentTask ++;
	}
	
	void ChangeState(ref bool state, ref GameObject obj, bool flag)
	{
		// Setting the flag and the arrow object together keeps them in step; every arrow change in
		// the class goes through here except in ClearPanel and the storage case.
		state = flag;
		
		obj.SetActiveRecursively(flag);
	}
	#endregion
}
