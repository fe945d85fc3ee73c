/*
 * Decides whether a shop cell can be bought and shows why not. OnEnable schedules CorrectRequired
 * 0.02 s later; it checks the cell's count flag, the player's resources and the quest or vehicle
 * state, then sets FalseBuy and a label index. StateCell uses these to toggle the OK button, the
 * reason label and the background tint. OnDisable turns red counts back to white.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Скрипт события на клеток своего окна покупки общей системы магазина
/// </summary>
public class ControlCellShop : MonoBehaviour{
	public CellShop myCellShop;
	public bool InitXML = false;
	private int _id = -100;
	private bool FalseBuy = false;
	private int LabelShow = -1;
	[HideInInspector]
	public DescriptionUINGUI myUICell;
	[HideInInspector]
	public GameObject buttonOk;
	[HideInInspector]
	public GameObject objectRequired;
	[HideInInspector]
	public UISlicedSprite myBackFon;
	[HideInInspector]
	public UILabel ShowTextButton;
	private HashSet<UILabel> myReqLabel = new HashSet<UILabel>();
	[SerializeField]
	private IdentifierQuest myIdQuest = IdentifierQuest.None;
	private Color disable = new Color(0.4f,0.4f,0.4f);
	private Color enableColor = Color.white;
	public int IdQuest{ get{
			// _id starts at -100, so the first read copies myIdQuest; later reads reuse _id. For
			// example, 27 becomes 121 once lastLocationInputGame exceeds 1 and stays 121.
			if(_id<-1) _id = (int)myIdQuest;
			if(_id==27 && Player.lastLocationInputGame>1) _id = 121;
			return _id;
		}
	}
	void OnDisable(){
		if(FalseBuy) foreach(UILabel bLabel in myReqLabel) bLabel.color = enableColor;
	}
	void OnEnable(){
		if(!IsInvoking("CorrectRequired")) Invoke("CorrectRequired",0.02f);
	}
	public void CorrectRequired(){
		// LabelShow selects the LangXML text: 3 count flag set, 0 resources short, 1 quest not
		// accepted, 2 current car mesh, -1 none.
		LabelShow = -1;
		FalseBuy = myCellShop.CorrectCount;
		myReqLabel.Clear();
		if(FalseBuy) LabelShow = 3;
		if(!FalseBuy){
			for(int i = 0; i < myCellShop.myRequired.Length; i++){
				// Each short resource turns its count red and is remembered, so OnDisable can
				// restore it.
				if(Player.GetCount(myCellShop.myRequired[i].myTypeRes) < myCellShop.myRequired[i].countRes){
					myUICell.myTextRequired[i].CountText.color = Color.red;
					myReqLabel.Add(myUICell.myTextRequired[i].CountText);
					FalseBuy = true;
				}
			}
			if(FalseBuy) LabelShow = 0;
		}
		if(IdQuest == -1) {
			if(LabelShow!=0 && myCellShop.TrueUse && Car.enableVehicle){
				bool currentMesh = myCellShop.IndexMeshChange == Init.currentMeshCar; LabelShow = -1;
				// Here FalseBuy is recomputed, so the cell stays blocked only when SetUseBuy holds
				// and the mesh is current or carShop is above 0.
				if(currentMesh) LabelShow = 2; if(Car.Moved) Car.UpdateShopAfterOpen = true; FalseBuy = myCellShop.SetUseBuy && (currentMesh || Init.carShop>0);
				if(myCellShop.SetUseBuy){
					if(objectRequired != null) objectRequired.SetActiveRecursively(false);
				}
			}
		} else {
			if(!EditorJobs.idAcceptingQuest(IdQuest)){
				LabelShow = 1;
				if(objectRequired != null) objectRequired.SetActiveRecursively(false);
				FalseBuy = true;
			}
		}
		StateCell = FalseBuy?false:true;
	}
	private bool StateButton{ set{
			if(buttonOk != null){
				if(value && !buttonOk.active) buttonOk.SetActiveRecursively(true);
				else if(!value){
					buttonOk.SetActiveRecursively(false);
					if(LabelShow>-1){
						ShowTextButton.text = LangXML.ShopCellLabel(LabelShow);
						ShowTextButton.enabled = true;
					}
				}
				// The label is cleared only when no reason is pending, so it shows on a hidden
				// button.
				if(LabelShow == -1 && ShowTextButton.enabled){
					ShowTextButton.enabled = false; ShowTextButton.text = string.Empty;
				}
			}
		}
	}
	private bool StateCell{ set{
			StateButton = value; myBackFon.color = !value?disable:enableColor;
		}
	}
	public void Localize(string strbutton, string strlabel, string strlevel){
		ShowTextButton.text = strlabel; myCellShop.ButtonLabel.text = strbutton;
		myUICell.strValueMain = strlevel;
	}
}
