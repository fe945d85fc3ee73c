/*
 * Loading data: jagged nullable index lists, subtype info and a type index.
 */
using UnityEngine;


public struct myLoadingPrefabs{

	public int?[][] myListIndex;
	public InfoInstanceObject[] infoSubType;
	public int IndexType;

}
