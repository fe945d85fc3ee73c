/*
 * Shows a sequence of comic pages by fading a child renderer's material in and out, together with
 * a caption, a page counter and arrow buttons. BrameRoStart sets up either the four-page intro,
 * which then advances on its own, or the single closing page. RefreshValues picks a fade and
 * restarts the ChangeColor coroutine, which steps through the Add, Stay, Delete and Zero states.
 * Buttons jump between pages through static ChangeList and the instance recorded in Awake.
 * Reaching the fourth intro page starts a one-time airplane and cloud effect.
 */
using UnityEngine;
using System.Collections;

public class ScrComics : MonoBehaviour {
	
	/// <summary>
	/// Zero is the idle state: the coroutine keeps polling every half second without changing
	/// anything.
	/// </summary>
	public	enum 	Status { Add, Delete, Stay, Zero } Status CurStatus = Status.Zero; 
	
	public	float	TimeToAdd = 5f;
	public	float 	TimeToDelete = 3f;
	public 	float 	TimeStay = 5f;
	
	public 	bool 	lastComics = false;
	#region проверки
	Material[]		arMaterials = new Material[4];
	int IndCurMaterial = -1;
	string[] arMessage = new string[5];
	#endregion
	public 		Renderer renChild;
	
	Color CurColor;
	
	public	Transform	tBtn_Start;
	public	Transform	tBtn_End;
	
	public	UILabel		uilBtn_Start;
	public	UILabel		uilBtn_End;
	
	Vector3 vecStartPosBtn;
	
	public 	UILabel	uilabel;
	
	public	ParticleSystem	FX_Clouds;
	
	public GameObject leftAr;
	public GameObject rightAr;
	public GameObject Page;
	
	public UILabel uilPage;
	
	
	float	EndStay;
	
	bool 	bStartAirPlane = false;
	public	Transform tAirPlane;
	
	public	float IntSteep = 0.01f;
	
	float	IntChangeInvis;
	float	SteepChangeColor;
	
	public float	coef = 0.01f;
	public float	CountSteep = 20f;
	

	
	/// <summary>
	/// Set in Awake, so static ChangeList acts on whichever instance last ran Awake.
	/// </summary>
	static ScrComics	myThis;
	
	void Awake() {
		myThis = this;
	}

	public void BrameRoStart(bool LastCommics) {
		tAirPlane.gameObject.SetActiveRecursively(false);
		
		LoadTextFromXml();
		
		lastComics = LastCommics;	

		if( !lastComics ) {
			arMaterials[0] = Resources.Load ( "Prefab/Comics/Comics1" ) as Material;
			arMaterials[1] = Resources.Load ( "Prefab/Comics/Comics2" ) as Material;
			arMaterials[2] = Resources.Load ( "Prefab/Comics/Comics3" ) as Material;
			arMaterials[3] = Resources.Load ( "Prefab/Comics/Comics4" ) as Material;

			vecStartPosBtn = tBtn_Start.position;
		} else {
			// The closing comic is put in slot 3, the last index; on reaching full alpha the
			// coroutine ends instead of moving to Stay.
			IndCurMaterial = 3;
			arMaterials[3] = ( Resources.Load ( "Prefab/Comics/Comics5" ) as Material);
			
			vecStartPosBtn = tBtn_End.position;
		}
		

		
		if( !lastComics ) {
			// Moves the unused button 100 units aside; SeeBtn later puts the used one back at its
			// saved position.
			tBtn_End.Translate(100f, 0f, 0f);
		} else {
			tBtn_Start.Translate(100f, 0f, 0f);			
		}
		
		if( !lastComics) {
			ChangeList(true);
		} else {
			uilPage.gameObject.SetActiveRecursively(false);
			
			leftAr.active = false;
			rightAr.active = false;
			
			Page.active = false;
			
			RefreshValues(Status.Add);
		}
		
		
		SeeBtn();
		
		// RefreshValues above started the loop already: it runs once.
		StopCoroutine("ChangeColor");
		StartCoroutine("ChangeColor");
	}
	
	void LoadTextFromXml() {
		arMessage[0] = LangXML.Label( 175 );
		arMessage[1] = LangXML.Label( 176 );
		arMessage[2] = LangXML.Label( 177 );
		arMessage[3] = LangXML.Label( 178 );
		arMessage[4] = LangXML.Label( 179 );
		
		uilBtn_Start.text = LangXML.Label( 180 );
		uilBtn_End.text = LangXML.Label( 181 );
	}

	
	/// <summary>
	/// Each step moves by (coef, -1.3*coef) locally; with the defaults that is 0.01 and -0.013
	/// every 0.01 seconds until Arrows stops it by name.
	/// </summary>
	public IEnumerator AirPlane() {
		while( true ) {
			tAirPlane.Translate(coef, -coef*1.3f, 0f);
			yield return new WaitForSeconds(IntSteep);
		}
	}
	
	public IEnumerator ChangeColor() {
		while( true ) {
			if( CurStatus == Status.Add ) {
				CurColor.a+=SteepChangeColor;
				renChild.material.SetColor("_Color", CurColor);
				if( CurColor.a > 1f ) {
					CurColor.a = 1f;
					if( !lastComics ) {
						RefreshValues(Status.Stay);
					} else {
						CurStatus = Status.Zero;
						break;
					}
				}
				yield return new WaitForSeconds(IntChangeInvis);
			} else if( CurStatus == Status.Stay ) {
				// The final page has no timed fade-out, so the loop idles in Zero.
				if( IndCurMaterial != arMaterials.Length-1  ) {
					yield return new WaitForSeconds(TimeStay);
					RefreshValues(Status.Delete);
				} else {
					CurStatus = Status.Zero;
				}
			} else if( CurStatus == Status.Delete ) {
				CurColor.a-=SteepChangeColor;
				renChild.material.SetColor("_Color", CurColor);
				if( CurColor.a < 0f ) {
					CurColor.a = 0f;
					// After fade-out the index advances; passing the final page leaves the loop
					// idling in Zero.
					IndCurMaterial++;
					if( IndCurMaterial != arMaterials.Length ) {
						RefreshValues(Status.Add);
					} else {
						CurStatus = Status.Zero;
					}
				}
				yield return new WaitForSeconds(IntChangeInvis);
			} else if( CurStatus == Status.Zero ) {
				yield return new WaitForSeconds(0.5f);
			} else {
				Debug.LogError("BrameRoMessage Вышел из куратины, так как неизвестен статус !" + CurStatus + "!");
				break;
			}
		}
		yield break;
	}
	
	void SeeBtn() {
		if( !lastComics ) {
			tBtn_Start.position = vecStartPosBtn;
		} else {
			tBtn_End.position = vecStartPosBtn;
		}
	}
	
	public void RefreshValues(Status status) {
		// Stopping by name affects only coroutines started by name, which matches both
		// StartCoroutine calls for ChangeColor.
		StopCoroutine("ChangeColor");
		
		if( status == Status.Add ) {
			Arrows();
			SetText();
			
			Material mat = arMaterials[IndCurMaterial];
			
			CurColor = mat.GetColor("_Color");
			CurColor.a = 0f;
			mat.SetColor("_Color", CurColor);
			renChild.material = mat;
			
			// With TimeToAdd at 5 and CountSteep at 20, alpha rises by 0.05 every 0.25 seconds, so
			// a fade-in takes about 5 seconds; fade-out uses TimeToDelete the same way, 3 seconds
			// by default.
			IntChangeInvis = TimeToAdd*(1f/CountSteep);
			SteepChangeColor = 1f/CountSteep;
			
		} else if( status == Status.Delete ) {
			renChild.material = arMaterials[IndCurMaterial];
			
			CurColor = renChild.material.GetColor("_Color");
			CurColor.a = 1f;
			renChild.material.SetColor("_Color", CurColor);
			
			IntChangeInvis = TimeToDelete*(1f/CountSteep);
			SteepChangeColor = 1f/CountSteep;
		}
		
		CurStatus = status;
		
		StartCoroutine("ChangeColor");		
	}
	
	void SetText() {
		if( !lastComics ) {
			switch( IndCurMaterial ) {
				case 0:
					uilabel.text = arMessage[0];
				break;
				case 1:
					uilabel.text = arMessage[1];
				break;
				case 2:
					uilabel.text = arMessage[2];
				break;
				case 3:
					uilabel.text = arMessage[3];
				break;
				default:
					Debug.LogError("BrameRoMes: необработанный IndCurMaterial !" + IndCurMaterial + "!");
				break;
			}
		} else {
			uilabel.text = arMessage[4];
		}
	}
	
	/// <summary>
	/// Index bounds are not checked here; Arrows hides leftAr on page 0 and rightAr on page 3.
	/// </summary>
	internal static void ChangeList(bool bForward) {
		myThis.ChList(bForward);
	}
	
	void ChList(bool bForward) {
		
		if( bForward ) {
			IndCurMaterial++;
		} else {
			IndCurMaterial--;
		}
		
		RefreshValues(Status.Add);
		renChild.material = arMaterials[IndCurMaterial];
	}

	bool zagl = false;
	void Arrows() {
		switch( IndCurMaterial ) {
			case 0:
				uilPage.text = "1/4";
				
				leftAr.active = false;
				break;
			case 1:
				uilPage.text = "2/4";
				
				leftAr.active = true;
				break;
			case 2:
				// Coming back to page 3 hides the airplane, stops its coroutine and destroys the
				// clouds component if it is still playing.
				tAirPlane.gameObject.SetActiveRecursively(false);
				StopCoroutine("AirPlane");
				if( FX_Clouds != null && FX_Clouds.isPlaying ) {
					Destroy(FX_Clouds);
				}
				uilPage.text = "3/4";
				
				rightAr.active = true;
				break;
			case 3:
				uilPage.text = "4/4";

				rightAr.active = false;

				// zagl and bStartAirPlane both ensure the airplane and clouds start at most once,
				// and never for the closing comic.
				if( (!zagl) && (IndCurMaterial == arMaterials.Length-1) && !bStartAirPlane && !lastComics ) {
					zagl = true;
					tAirPlane.gameObject.SetActiveRecursively(true);
					StartCoroutine("AirPlane");
				
					FX_Clouds.Play();
				
					bStartAirPlane = true;
				}
				break;
		}
	}
}
