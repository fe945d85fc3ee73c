using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Общие ресурсы игры: материалы, эффекты, меши, данные локаций, машина. Sits on the managers'
/// object of the first scene.
/// </summary>
public class Init : MonoBehaviour
{
	public static Init use;
	
	public Material[] matGame;					// 0 green, 1 red cell of a placed house, then house looks
	[SerializeField] Transform[] myEffects;		// prefabs of the effects (EffPosition names some)
	[SerializeField] Mesh[] myMesh;				// meshes of quest objects
	[SerializeField] GameObject[] locationData;	// objects of the locations 1..4
	[SerializeField] GameObject movedHelp;		// shown while a house is moved
	
	List<Renderer> listOptimization = new List<Renderer>();
	
	public static int currentMeshCar = 0;		// the car the player has
	public static int carShop = 0;				// a car bought, given on the car's return
	public static int countHelpMan = 0;			// wounded men waiting for a doctor
	public static int sumControlHelpsMan = 0;	// men healed
	public static bool BuildStorage = false;
	public static bool plantGold = false;
	
	void Awake()
	{
		use = this;
	}
	
	public static Transform GetEffects(int index)
	{
		return use.myEffects[index];
	}
	
	public static Mesh GetMesh(int index)
	{
		return use.myMesh[index];
	}
	
	public static int countMesh {
		get { return use.myMesh.Length; }
	}
	
	/// <summary>
	/// A renderer of the scenery that is switched off with its location.
	/// </summary>
	public void AddComponentStruct(Renderer rend)
	{
		if(rend != null && !listOptimization.Contains(rend)) { listOptimization.Add(rend); }
	}
	
	/// <summary>
	/// false: every location's objects off (the mine shows); true: only those of location on.
	/// </summary>
	public void StateDataPrefabsOptimization(int location, bool state)
	{
		for(int i = 0; i < locationData.Length; i++) {
			if(locationData[i] != null) { locationData[i].SetActiveRecursively(state && i == location - 1); }
		}
		listOptimization.RemoveAll(r => r == null);
		foreach(Renderer r in listOptimization) { r.enabled = state; }
	}
	
	/// <summary>
	/// Hand mode: a house is picked up or bought.
	/// </summary>
	public static void MovedOnClick()
	{
		if(use.movedHelp != null) { use.movedHelp.SetActiveRecursively(true); }
	}
	
	public static void CancelMovedHouse()
	{
		if(use.movedHelp != null) { use.movedHelp.SetActiveRecursively(false); }
	}
}
