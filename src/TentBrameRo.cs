/*
 * Holds a tent's free-place count and entry position; the occupied count and goZzzz start at zero
 * and null.
 */
using UnityEngine;

public class TentBrameRo {
	public int CountFreePlaces;
	public int CountNotFreePlaces;
	
	public Vector3 PosEnter;
	public GameObject goZzzz;
	
	public TentBrameRo(int _CountFreePlaces, Vector3 _PosEnter) {
		CountFreePlaces = _CountFreePlaces;
		PosEnter 		= _PosEnter;
	}
}
