/*
 * Caches prefab and material references in serialized, inspector-hidden arrays that are filled by
 * an editor context-menu command, then copies them into static fields of ClsBox three seconds
 * after the scene starts. The two steps share only these two arrays. The context menu must have
 * been run, and the result saved, for the references to exist at runtime. The indices read by the
 * coroutine must match the ones filled in _LoadMaterials. Both arrays are set to null after the
 * copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadValues : MonoBehaviour {

	[SerializeField][HideInInspector]
	Material[] brameroMatPreLoad;
	
	[SerializeField][HideInInspector]
	UnityEngine.Object[] brameroObjPreLoad;
	
	/// <summary>
	/// Waits delay seconds before reading the arrays. Each brameroObjPreLoad index read here
	/// matches the Resources path stored at the same index in _LoadMaterials, so reordering one
	/// side without the other swaps the ClsBox assets.
	/// </summary>
	IEnumerator loadMaterials(float delay){
		yield return new WaitForSeconds(delay);
		
		ClsBox.uoFX_Fuse = brameroObjPreLoad[0];
		ClsBox.uoFX_ExplosionDynamite = brameroObjPreLoad[1];
		ClsBox.uoFX_BlockFall = brameroObjPreLoad[2];
		ClsBox.uoFX_Explosion1cell = brameroObjPreLoad[3];
		ClsBox.uoFX_LightingBolt = brameroObjPreLoad[4];
		ClsBox.uoFX_GroundCut = brameroObjPreLoad[5];
		ClsBox.uoFX_BackShock = brameroObjPreLoad[6];
		ClsBox.uoFX_LHammer = brameroObjPreLoad[7];
		
		
		ClsBox.vecPointForResources = new Vector3(62, 0, 56);
		ClsBox.uoBox = brameroObjPreLoad[8];
		ClsBox.uoRes = brameroObjPreLoad[9];
		ClsBox.uoNumber = brameroObjPreLoad[10];
		
		// Copies all 50 slots, nulls included, starting at index 0, so ClsBox.arMaterials must
		// already exist with at least 50 elements or CopyTo throws.
		brameroMatPreLoad.CopyTo(ClsBox.arMaterials, 0);
		brameroMatPreLoad = null;
		
		ClsBox.uoRocket = brameroObjPreLoad[11];
		ClsBox.uoBore = brameroObjPreLoad[12];
		ClsBox.uoShovel = brameroObjPreLoad[13];
		ClsBox.uoLightingPick = brameroObjPreLoad[14];
		ClsBox.uoGui = brameroObjPreLoad[15];	
		ClsBox.uoPodklForBox = brameroObjPreLoad[16];
		
		// Both arrays are cleared after copying, so this component no longer holds the assets and
		// they are reached through ClsBox.
		brameroObjPreLoad = null;
	}
	
	/// <summary>
	/// Runs from the component's context menu in the editor; Resources.Load returns null for a
	/// missing path, so a wrong path leaves a null slot instead of raising an error.
	/// </summary>
	[UnityEngine.ContextMenu("Pre load materials")]
	void _LoadMaterials() {
		// 17 slots, matching indices 0 to 16 read by loadMaterials.
		brameroObjPreLoad = new UnityEngine.Object[17];
		brameroObjPreLoad[0] = Resources.Load("Prefab/DeepDive/Effects/FX_Fuse");
		brameroObjPreLoad[1] = Resources.Load("Prefab/DeepDive/Effects/FX_ExplosionDynamite");
		brameroObjPreLoad[2] = Resources.Load("Prefab/DeepDive/Effects/FX_BlockFall");
		brameroObjPreLoad[3] = Resources.Load("Prefab/DeepDive/Effects/FX_Explosion1cell");
		brameroObjPreLoad[4] = Resources.Load("Prefab/DeepDive/Effects/FX_LightingBolt");
		brameroObjPreLoad[5] = Resources.Load("Prefab/DeepDive/Effects/FX_GroundCut");
		brameroObjPreLoad[6] = Resources.Load("Prefab/DeepDive/Effects/FX_BackShock");
		brameroObjPreLoad[7] = Resources.Load("Prefab/DeepDive/Effects/FX_LHammer");
		brameroObjPreLoad[8] = Resources.Load("Prefab/DeepDive/Box");
		brameroObjPreLoad[9] = Resources.Load("Prefab/DeepDive/BoxRes");
		brameroObjPreLoad[10] = Resources.Load("Prefab/DeepDive/NumberBrameRo");
		brameroObjPreLoad[11] = Resources.Load("Prefab/DeepDive/Rocket");
		brameroObjPreLoad[12] = Resources.Load("Prefab/DeepDive/Bore");
		brameroObjPreLoad[13] = Resources.Load("Prefab/DeepDive/Shovel");
		brameroObjPreLoad[14] = Resources.Load("Prefab/DeepDive/LightingPick");
		brameroObjPreLoad[15] = Resources.Load("Prefab/DeepDive/Minigame_GUI");
		brameroObjPreLoad[16] = Resources.Load("Prefab/DeepDive/PodklForBox");
		
		// Material slots are grouped by tens: boxes at 0 to 5 and 10 to 11, bonuses at 20 to 27,
		// resources at 30 and 31, stones at 40 to 48. Indices between groups, such as 6 to 9 or 25
		// and 26, stay null, and so does any slot whose loaded asset is not a Material.
		brameroMatPreLoad = new Material[50];
		brameroMatPreLoad[0] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Boxes/Box0" ) as Material;
		brameroMatPreLoad[1] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Boxes/Box1" ) as Material;
		brameroMatPreLoad[2] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Boxes/Box2" ) as Material;
		brameroMatPreLoad[3] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Boxes/Box3" ) as Material;
		brameroMatPreLoad[4] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Boxes/Box4" ) as Material;
		brameroMatPreLoad[5] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Boxes/Box5" ) as Material;

		brameroMatPreLoad[10] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Boxes/Box10" ) as Material;
		brameroMatPreLoad[11] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Boxes/Box11" ) as Material;

		brameroMatPreLoad[20] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Bonuses/Bonus20" ) as Material;
		brameroMatPreLoad[21] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Bonuses/Bonus21" ) as Material;
		brameroMatPreLoad[22] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Bonuses/Bonus22" ) as Material;
		brameroMatPreLoad[23] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Bonuses/Bonus23" ) as Material;
		brameroMatPreLoad[24] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Bonuses/Bonus24" ) as Material;
		brameroMatPreLoad[27] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Bonuses/Bonus27" ) as Material;
		
		brameroMatPreLoad[30] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/ResorceSS/Gold" ) as Material;
		brameroMatPreLoad[31] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/ResorceSS/Iron" ) as Material;
		
		brameroMatPreLoad[40] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Stones/St0" ) as Material;
		brameroMatPreLoad[41] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Stones/St1" ) as Material;
		brameroMatPreLoad[42] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Stones/St2" ) as Material;
		brameroMatPreLoad[43] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Stones/St3" ) as Material;
		brameroMatPreLoad[44] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Stones/St4" ) as Material;
		brameroMatPreLoad[45] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Stones/St5" ) as Material;
		brameroMatPreLoad[46] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Stones/St6" ) as Material;
		brameroMatPreLoad[47] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Stones/St7" ) as Material;
		brameroMatPreLoad[48] = Resources.Load ( "Prefab/DeepDive/ChangeMaterials/Stones/St8" ) as Material;
	}
	
	/// <summary>
	/// The ClsBox fields set by the coroutine are not filled until three seconds after Start, so
	/// code reading them earlier sees whatever they held before.
	/// </summary>
	void Start () {
		StartCoroutine(loadMaterials(3f));
	}
}
