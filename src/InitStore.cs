/*
 * Runs scripted story scenes from the entries in myStoreGame. StartingShow picks an entry. After
 * that entry's DelayStartStory, StartStory closes the current window, resets the per-story state,
 * shows the first message and opens the story panel. Each later Next call shows one more message,
 * and the call after the last one closes the panel and starts any follow-up training or quest.
 * Dialog entries can switch the speaking persona on each message, while other entries show one
 * fixed persona or hide the persona block; i, indexStore, lastPersona and the shared
 * ControlWindow.ShowStory flag carry state between these calls.
 */
using System;

using UnityEngine;

public class InitStore : InitNGUIObject 
{
	/// <summary>
	/// Its value, read through PersonaType.GetTypePos, indexes posOrienGUI, so that array needs one
	/// position per value in this order.
	/// </summary>
	private enum OrientationGUI
	{
		Left,
		Right,
		Bottom
	}
	
	/// <summary>
	/// None is -1, so Airis through Shaman take 0 to 6; those values index myPersona, so keep the
	/// array order matching.
	/// </summary>
	private enum Persona
	{
		None = -1,
		Airis,
		Bat,
		Professor,
		Radio,
		Gnosser,
		Altair,
		Shaman
	}
	
	[System.Serializable]
	private class InfoStore
	{
		public TypeMessageStory[] message;
		public float DelayStartStory = 0;
		
		public string Description = string.Empty;

		/// <summary>
		/// When true each message may switch the persona; when false standartPersona is used for
		/// the whole story.
		/// </summary>
		public bool Dialog = true;
		public int IdQuestRun = -1;
		/// <summary>
		/// -1 means no training follows; otherwise Next passes this value to
		/// TrainingGamePlay.StartShow when the story ends.
		/// </summary>
		public int TrainingToStartEndedStore = -1;

		public Persona standartPersona = Persona.None;
	}
	
	[System.Serializable]
	private class TypeMessageStory
	{
		public Persona standartPersona;
		public int IndexMessage;
	}
	
	[System.Serializable]
	private class GUIPersona
	{
		public UILabel nameHero;	
		public UISprite IconHero;	
		public Renderer rendHero;
	}
	
	[System.Serializable]
	private class PersonaType
	{
		[SerializeField]
		private OrientationGUI myPos;
	
		public string namePersona = string.Empty;
		public string nameIcon = string.Empty;
		/// <summary>
		/// Above 0 the displayed name comes from LangXML.Label with this value; otherwise
		/// namePersona is shown.
		/// </summary>
		public int indexXML = -1;

		public Vector3 offsetIcon = Vector3.zero;
		public Vector3 scaleIcon = new Vector3(210, 1, 270);	
		
		public Material currentMaterial;
		public int GetTypePos{get{return (int)myPos;}}
	}
	
	[SerializeField]
	private PersonaType[] myPersona;
	
	[SerializeField]
	private InfoStore[] myStoreGame;
	
	public static InitStore use;
	
	int lastPersona = -1;
	
	bool ProblemPersona = false;
	bool isLocalize = false;
	int i = 0, indexStore = 0;

	float timeDelay = 0;
	
	[HideInInspector][SerializeField] UILabel Description;	
	[SerializeField][HideInInspector] UILabel button;
	
	[HideInInspector][SerializeField]Vector3[] posOrienGUI;
	
	[SerializeField]OrientationGUI SettingsOrientation;
	
	[SerializeField]Persona SettingsPersona = Persona.None;
	
	[HideInInspector][SerializeField]Transform transPersona;
	[HideInInspector][SerializeField]Transform transIcon;
	[HideInInspector][SerializeField]Vector3 standartPosIcon = Vector3.zero;
	[HideInInspector][SerializeField]Vector3 standartLocalScale = Vector3.zero;
	
	[HideInInspector][SerializeField]GUIPersona currentGUIPersona;
	
	/// <summary>
	/// Holds the index StartingShow was given while Skill.Show blocked it, and is reset to -1 when
	/// a story actually starts.
	/// </summary>
	public static int defferedStory = -1;

	public override void StartInit ()
	{
		// A second instance only logs this message, and whichever instance runs StartInit last
		// becomes use.
		if(use) Debug.Log("НЕ может быть несколько ссылок на InitStore");
		use = this;
	}
	
	public void StartingShow(int index)
	{
		// Indexes of 100 and above are ignored, as is any request while a story is already
		// showing.
		if(index >= 100) 
		{
			return;
		}
		
		if(ControlWindow.ShowStory)
		{
			return;
		}
		
		// While Skill.Show is set the request is only remembered in defferedStory. Otherwise
		// ShowStory is set at once, so further calls during the delay return early, and the
		// IsInvoking check keeps a single pending StartStory.
		if(!Skill.Show)
		{
			ControlWindow.ShowStory = true;
		
			indexStore = index;
			defferedStory = -1;
			
			if(!IsInvoking("StartStory"))
			Invoke("StartStory", myStoreGame[indexStore].DelayStartStory);
		}
		else defferedStory = index;
	}
	
	void StartStory()
	{
		ControlWindow.CloseCurrentWindow();
	
		StartingInitStory();	
		
		// Shows the first message, so the player's first Next call already shows the second one.
		Next();
		
		ControlWindow.ActivatedPanel((int)WindowType.story);
		
		// ProblemPersona is set only for a non-dialog entry with no standard persona, and then the
		// whole persona block is hidden.
		if(ProblemPersona) transPersona.gameObject.SetActiveRecursively(false);
		
		ControlTouch.myWindow = TypeWindowCurrent.ActiveAction;
	}
	
	
	void StartingInitStory()
	{
		ProblemPersona = false;
		i = 0;
		// Resetting lastPersona to -1 forces the next InitCurrentPersona call to apply its persona
		// even if it matches the one from the previous story.
		lastPersona = -1;
		
		if(!myStoreGame[indexStore].Dialog)
		{
			int newInd = (int)myStoreGame[indexStore].standartPersona;
			
			if(newInd > (int)Persona.None)
			InitCurrentPersona(newInd);
			else ProblemPersona = true;
		}

	}
	
	#region Private Voids
	void InitCurrentPersona(int index)
	{
		// Skipping a repeat of the current persona avoids re-setting the material, name and icon
		// for consecutive messages by the same speaker.
		if(lastPersona != index)
		{
			lastPersona = index;
			
			transPersona.localPosition = posOrienGUI[myPersona[index].GetTypePos];
			
			currentGUIPersona.rendHero.material = myPersona[index].currentMaterial;
			
			// The name label is only written in play mode.
			if(Application.isPlaying)
			currentGUIPersona.nameHero.text = myPersona[index].indexXML > 0 ? LangXML.Label(myPersona[index].indexXML) : myPersona[index].namePersona;
			
			// The icon is placed from the stored standartPosIcon each time, so offsets don't
			// accumulate between personas.
			transIcon.localPosition = standartPosIcon + myPersona[index].offsetIcon;
			transIcon.localScale = myPersona[index].scaleIcon;
		}
	}
	#endregion
	
	
	int GetCount
	{get{return myStoreGame[indexStore].message.Length;}}
	
	public override void Next ()
	{	
		// Example with three messages: StartStory shows message 0, two Next calls show 1 and 2,
		// and the fourth call takes the else branch. A call less than 0.2 seconds after the
		// previous message does nothing, but the closing branch has no such delay.
		if(i < GetCount)
		{
			if(Time.time >= timeDelay)
			{
				InitMessage(i);
				i ++;
				
				timeDelay = Time.time + 0.2f;
			}
		}
		else 
		{
			i = 0;
			ControlWindow.ShowStory = false;
			
			//Запуск обучения вслед за развязкой сюжета
			int idTrainToRun = myStoreGame[indexStore].TrainingToStartEndedStore;
			// A training run takes precedence; only when none is set does finishing the last entry
			// of myStoreGame set Control.StateComics to 1.
			if(idTrainToRun > -1)
			TrainingGamePlay.StartShow(idTrainToRun);
			else if(indexStore == myStoreGame.Length - 1)
			Control.StateComics = 1;
			
			ControlWindow.DisablePanel((int)WindowType.story);
			
			int findIdQuest = myStoreGame[indexStore].IdQuestRun;
			// The quest is started after the story panel has been disabled.
			if(findIdQuest > -1) EditorJobs.use.FromStoryRunQuest(findIdQuest);
		}
	}
	
	void InitMessage(int index)
	{
		// Each message's text is the LangXML label picked by its IndexMessage.
		Description.text = LangXML.Label(myStoreGame[indexStore].message[index].IndexMessage);

		if(!isLocalize)
		{
			isLocalize = true;
			button.text = LangXML.Label(419);
		}
		
		if(myStoreGame[indexStore].Dialog)
		{
			int newInd = (int)myStoreGame[indexStore].message[index].standartPersona;
			
			// A message with persona None keeps whatever persona was shown before it.
			if(newInd > (int)Persona.None)
			InitCurrentPersona(newInd);	
		}
	}
}
