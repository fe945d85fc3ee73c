/*
 * Steps the main texture offset through a 4x4 sprite grid, one cell per TimeStep, then hides the
 * object; static Refresh resets the offset and shows it again.
 */
using UnityEngine;

public class Animat : MonoBehaviour {

	static float OldTimeAnim = 0;

	
	static Renderer myRen;
	float TimeAnim = 0.7f;
	
	public static GameObject goThis;
	
	Vector2		vec;
	static float _x = 0f;static float _y = 0.75f;
	float TimeStep;
	
	float	TimeNextMatEf;
	void Start () {
		// With TimeAnim at 0.7 this is 0.7/16, about 0.044 seconds per cell.
		TimeStep = TimeAnim/16;
		
		myRen = renderer;
		
		goThis = gameObject;
		goThis.active = false;
	}
	
	public static void Refresh() {
		_x = 0f;_y = 0.75f;
		
		myRen.material.SetTextureOffset ("_MainTex", new Vector2(_x, _y));
		
		goThis.active = true;
	}
	
	void Update () {
		Anim();
	}
	
	void Anim() {
		if( TimeNextMatEf < Time.time ) {
			vec = new Vector2(_x, _y);
			
			_x+=0.25f;
			if( _x == 1f ) {
				_x = 0f;
				_y-=0.25f;
				if( _y == -0.25f ) {
					_y = 0.75f;
					goThis.active = false;
				}
			}
			
			myRen.material.SetTextureOffset ("_MainTex", vec);
			
			
			TimeNextMatEf = Time.time + TimeStep;
		}
	}
}
