/*
 * Per-object info rows and an optional subtype, all held as nullable values.
 */
using UnityEngine;


public struct InfoInstanceObject{
	public InfoLine[] info;
	public int? subType;
}

public struct InfoLine{

	public int?[] info;
	public int? indexToPos;
	public bool SubInfo;
	public bool NoCorrectInfo;
}
