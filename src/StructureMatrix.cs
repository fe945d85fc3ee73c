using UnityEngine;

/// <summary>
/// One cell of the map grid. Free == true means the cell is occupied. posCell is the cell centre,
/// posMan the point on the ground where a villager stands in it.
/// </summary>
[System.Serializable]
public class StructureMatrix
{
	public Vector3 posCell;
	public Vector3 posMan;
	public bool Free;
	/// <summary>
	/// Coverage plate of the cell editor: green for a free cell under the drawn block, red for an
	/// occupied one.
	/// </summary>
	[System.NonSerialized]
	GameObject coverage;

	public StructureMatrix(Vector3 pos, bool free)
	{
		posCell = pos;
		posMan = new Vector3(pos.x - 0.5f, 0f, pos.z + 0.5f);	// the walk grid's point: half a cell to -x, +z (MyMatrix)
		Free = free;
	}

	public void Active(bool state)
	{
		Active(state, 0);
	}

	/// <summary>
	/// state: the cell is under the block being drawn. fixedCell 1: the cell was just fixed as
	/// occupied and keeps its red plate.
	/// </summary>
	public void Active(bool state, int fixedCell)
	{
		bool show = state || fixedCell > 0;
		if(coverage == null)
		{
			if(!show) return;
			coverage = GameObject.CreatePrimitive(PrimitiveType.Plane);
			coverage.name = "Coverage";
			coverage.transform.position = posCell;
			coverage.transform.localScale = new Vector3(0.25f, 1f, 0.25f);
		}
		coverage.active = show;
		if(show)
			coverage.renderer.material.color = (Free || fixedCell > 0) ? Color.red : Color.green;
	}
}
