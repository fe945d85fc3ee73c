/*
 * Queues short text messages and shows them one at a time on a panel that slides up, waits, and
 * slides back down. A message comes either from the serialized myMessage list by index or as raw
 * text. It is wrapped in a MesTime, skipped if the same text is already queued, and appended to
 * myListMessage. The first queued message starts MessageApply, which removes the head when done
 * and starts the next. Nothing is queued unless Start found all the panel references.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MessageControl : MonoBehaviour {
	
	/// <summary>
	/// A preset message. Its text comes from indexXML when GetTextXML is set and indexXML is not
	/// negative; otherwise it comes from messageText.
	/// </summary>
	[System.Serializable]
	public class OneMessage
	{
		private OneMessage() {
			messageText = "Message_0";
			delayMessage = 0.5f;
		}
		public string messageText;
		public int indexXML;
		public string nameSpriteIcon;
		public float delayMessage;
	}
	public bool GetTextXML = true;
	
	[SerializeField][HideInInspector]
	private GameObject[] objPanel;
	private List<MesTime> myListMessage = new List<MesTime>();
	[SerializeField][HideInInspector]
	private Transform	messageTransPanel;
	[SerializeField][HideInInspector]
	private UISprite IconMessage;
	[HideInInspector][SerializeField]
	private UILabel	TextMessage;
	[SerializeField]
	private float minYlocal = -66,maxYLocal = 52,IconLeftTextX = -46,LeftTextX = -79;
	private static MessageControl use;
	[SerializeField]
	private OneMessage[] myMessage;	
	private	bool CorrectSettings = false,OffsetPosLabel = false,startMessage = false;
	
	private Vector2 startPanel,endPanel;
	private int CountMessage = 0;
	[SerializeField]
	private float speedPanelMessage = 2;
	
	public struct MesTime
	{
		private string Text;
		private float Delay;
		public string nameSpriteIcon;
		/// <summary>
		/// Keeps the text and delay only when the text is non-empty and the time is positive;
		/// otherwise the entry stays empty.
		/// </summary>
		public MesTime(string mText,float mTime)
		{
			Text = string.Empty;
			Delay = 0;
			nameSpriteIcon = string.Empty;
			if(!string.IsNullOrEmpty(mText)&&(mTime>0))
			{
				Text = mText;
				Delay = mTime;				
			}	
		}
		public MesTime(string mText,float mTime,string nameSpr)
		{
			Text = string.Empty;
			Delay = 0;
			nameSpriteIcon = string.Empty;
			if(!string.IsNullOrEmpty(mText)&&(mTime>0))
			{
				Text = mText;
				Delay = mTime;
				nameSpriteIcon = nameSpr; 		
			}				
		}
		public string GetText{
			get{ return Text;}
		}
		public float GetDelay{
			get{ return Delay;}
		}
		public bool EmptySprite{
			get{
				return string.IsNullOrEmpty(nameSpriteIcon);
			}
		}
		/// <summary>
		/// A delay below 0.1 also counts as empty, so mySend drops such messages.
		/// </summary>
		public bool Empty{
			get{
				return (string.IsNullOrEmpty(GetText)||(GetDelay<0.1f));
			}
		}
	}
	public static void Show(int index)
	{
		use.StartIndexMessage(index);
	}
	private void StartIndexMessage(int index)
	{
		if((CorrectSettings)&&(index<myMessage.Length))
		{	
			string text = ((GetTextXML)&&(myMessage[index].indexXML>-1))?LangXML.Label(myMessage[index].indexXML):myMessage[index].messageText ;
			mySend(text,myMessage[index].delayMessage,myMessage[index].nameSpriteIcon);
		}	
	}
	private Vector3 PosLabel;
	/// <summary>
	/// use is assigned only when all three references are present, so the static Show calls depend
	/// on that.
	/// </summary>
	private void Start () {		
		if(((messageTransPanel)&&(IconMessage)&&(TextMessage)))
		{
			use = this;
			startPanel = endPanel = messageTransPanel.localPosition;
			startPanel.y = minYlocal;
			messageTransPanel.localPosition = startPanel;		
			endPanel.y = maxYLocal;
			PosLabel = TextMessage.transform.localPosition;
			PosLabel.x = LeftTextX;
			TextMessage.transform.localPosition = PosLabel;
			CorrectSettings = true;
		}		
	}	
	public static void Show(string text,float timeShow)
	{
		if(!string.IsNullOrEmpty(text))
		{
			use.mySend(text,timeShow,string.Empty);
		}
	}
	private void mySend(string message,float delay,string sprName)
	{
		if(CorrectSettings)
		{
			MesTime send = (string.IsNullOrEmpty(sprName))?new MesTime(message,delay):new MesTime(message,delay,sprName);
			if((!send.Empty)&&(!ContainsKey(send.GetText)))
			{
				myListMessage.Add(send);
				CountMessage++;		
				// Starts the display only when the new entry is the only one queued; later entries
				// wait for MessageApply to chain to them.
				if((((CountMessage==1)&&(!startMessage))))
				{
					StartCoroutine("MessageApply",myListMessage[0]);
				}
			}
		}		
	}
	private IEnumerator MessageApply(MesTime send)
	{
		TextMessage.text = send.GetText;					
		startMessage = true;
		if(!send.EmptySprite)
		{			
			IconMessage.spriteName = send.nameSpriteIcon;
			IconMessage.enabled = true;
			// Shifts the label to make room for the icon, and back again when there is no icon.
			// OffsetPosLabel stops the shift from being repeated.
			if(!OffsetPosLabel)
			{
				PosLabel.x = IconLeftTextX;
				TextMessage.transform.localPosition = PosLabel;
				OffsetPosLabel = true;
			}
		}
		else
		{			
			IconMessage.enabled = false;	
			if(OffsetPosLabel)
			{
				PosLabel.x = LeftTextX;
				TextMessage.transform.localPosition = PosLabel;
				OffsetPosLabel = false;
			}
		}
		PanelEnabled = true;
		yield return StartCoroutine(MovedPanel(startPanel,endPanel,messageTransPanel));
		yield return new WaitForSeconds(send.GetDelay);
		yield return StartCoroutine(MovedPanel(endPanel,startPanel,messageTransPanel));
		PanelEnabled = false;
		TextMessage.text = string.Empty;
		if(CountMessage>0)
		{
			myListMessage.RemoveAt(0);
			CountMessage--;
			if(CountMessage>0)
			{
				StartCoroutine("MessageApply",myListMessage[0]);
			}
		}
		startMessage = false;
		yield break;
	}
	private bool ContainsKey(string str)
	{
		foreach (MesTime key in myListMessage)
		{
			if(key.GetText == str)
			{
				return true;
			}
		}
		return false;
	}
	private IEnumerator MovedPanel(Vector2 start,Vector2 end,Transform myTrans)
	{
		float t = 0;
		float curSpeed = 0;
		while(t<1)
		{
			// Speed falls as t nears 1, so the motion eases out: with speed 2, each frame adds
			// 2·(1−t)·dt. Since the step shrinks toward zero, t would only approach 1, so it is
			// snapped at 0.999 to end the loop.
			curSpeed =  speedPanelMessage*(1-t);
			t+= Time.smoothDeltaTime*curSpeed;
			Vector3 lerp = Vector3.Lerp(start,end,t);
			myTrans.localPosition = lerp;
			if(t>0.999f)
			{	
				t = 1;
				myTrans.localPosition = end;
			}
			yield return null;
		}		
	}
	private bool PanelEnabled{
		set{
			// Toggles the first four panel objects, so objPanel needs at least four.
			for(int i = 0;i<4;i++)
			{
				objPanel[i].active = value;
			}
		}
	}
}
