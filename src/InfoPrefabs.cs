/*
 * Holds inspector-filled prefab lists grouped by placement type, each entry pairing a prefab with
 * its resource path, description and grid settings. Get resolves a GetLink.LinkIndexPrefabs to a
 * prefab by TypeIndex and ArrayIndex through the static instance, which is set only once Start has
 * run.
 */
using System;
using UnityEngine;

public class InfoPrefabs : MonoBehaviour
{
	[Serializable]
	public class myInstantingPrefabs
	{
		public TypeInstPrefabs myType = TypeInstPrefabs.None;
		[HideInInspector]
		public string TypeObject;
		public InfoObject[] ListPrefabs;
   	}
	
	[Serializable]
	public class SettingsPrefabs
	{
		public bool Place = false;
		public bool StructOkNo = false;
		public int CountCellWidth;
		public int CountCellHeight;
		public string nameControlScript;
	}
	
	[Serializable]
	public class InfoObject
	{
		public int SubType = -1;
		public string nameDescription = string.Empty;
		[HideInInspector]
		public string FindName = string.Empty;
		public GameObject prefab;
		public string ResDataPath;
		public SettingsPrefabs mySetting;
	}
	
	public enum TypeInstPrefabs
	{
		Tents = 0,
		Vehicle = 1,
		Environment = 2,
		Production = 3,
		Decor = 4,
		Recreational = 5,
		None = -1,
	}
	
	public static InfoPrefabs use; 
	
	public myInstantingPrefabs[] ListInstant;
	
	
	public TypeInstPrefabs updateType = TypeInstPrefabs.None;
	[SerializeField]
	private string subFolderPrefabs = "Prefabs/";
	
	
	void Start()
	{
		use = this;
	}
	
	public static GameObject Get(GetLink.LinkIndexPrefabs myShortLink)
	{
		// TypeIndex must be in range for ListInstant and ArrayIndex for that group's ListPrefabs.
		return use.ListInstant[myShortLink.TypeIndex].ListPrefabs[myShortLink.ArrayIndex].prefab;
	}
}
