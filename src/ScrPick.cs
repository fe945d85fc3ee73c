/*
 * Plays a four-frame flipbook by shifting the main texture offset across a two-by-two atlas, 0.06
 * s per frame after a 0.03 s first delay, then destroys its object on the fifth step.
 */
using UnityEngine;

public class ScrPick : MonoBehaviour
{
	void	Start ()
	{
		TimeToNextSteep = 0.03f + Time.time;
	}

	void			Update ()
	{
		CurTime = Time.time;
		if (TimeToNextSteep < CurTime) {
			TimeToNextSteep = 0.06f + CurTime;
			Animat ();
		}
	}
	
	void Animat ()
	{
		switch (num) {
		case 1:
			x = 0;
			y = 0.5f;
			break;
		case 2:
			x = 0.5f;
			y = 0.5f;
			break;
		case 3:
			x = 0;
			y = 0;
			break;
		case 4:
			x = 0.5f;
			y = 0;
			break;
		case 5:
			Destroy (gameObject);
			break;
		}
		num++;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (x, y));
	}	
	private float x;
	private float y;
	private float TimeToNextSteep;
	private float CurTime;
	private int	num = 1;
}
