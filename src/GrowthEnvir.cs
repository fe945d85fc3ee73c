/*
 * Grows environment objects over the map grid on a timer. StartGrowth, begun in Start, waits a
 * random delay, then scans grid cells from a random start for spots passing the column, occupancy
 * and block checks, spawning a batch of objects there. Each type is drawn from the current
 * location's index range, and upScale grows each new object from a tenth of its size before
 * enabling its collider.
 */
using UnityEngine;
using System.Collections;

public class GrowthEnvir : MonoBehaviour
{
	[HideInInspector][SerializeField]private int[] LeftLocationEnvir;
	[HideInInspector][SerializeField]private int[] RightLocationEnvir;
	
	[HideInInspector][SerializeField]private myEnvir[] EnvirGrowth;

	[SerializeField]private float TimeRiseMin = 60f;
	[SerializeField]private float TimeRiseMax = 360f;
	[SerializeField]private int CountMax = 13;
	[SerializeField]private int CountMin = 5;
	
	Vector3 instTr = new Vector3(970f, 0f, 730f);
	
	int GetIndexEnvir
	{
		get
		{
			// Player.currentLocation is 1-based; the pick runs from the left bound up to, not
			// including, the right bound.
			int curIndexLocation = Player.currentLocation - 1;
			return Random.Range(LeftLocationEnvir[curIndexLocation], RightLocationEnvir[curIndexLocation]);
		}
	}
	private int offsetIndex
	{
		get
		{
			// Random.Range(1, 10) gives 1 to 9, so the jump is 9 to 65 cells.
			return Random.Range(1, 10) * 7 + 2;
		}
	}
	
	
	/// <summary>
	/// Cells form rows of 100, as i % 100 gives the column, 8850 in all.
	/// </summary>
	int allCountCell = 8850;
	int minStartIndex = 2924;
		
	int GetStartFreeIndex
	{
		get
		{
			int[] buf = _MatrixCell.GetArrayFreeRandomIndex(1);
			// With no free cell in the work area the scan starts at cell 2924.
			if(buf.Length == 0) return minStartIndex;
			// A lower pick is raised, e.g. 1000 becomes 2924.
			if(buf[0] < minStartIndex) buf[0] = minStartIndex;
			return buf[0];
		}
	}
	
	
	IEnumerator StartGrowth()
    {
        // The first batch waits the full TimeRiseMax.
        float delay = TimeRiseMax;
        // Integer Random.Range excludes the maximum, so batches hold 5 to 12 objects by default.
        int currentInstant = Random.Range(CountMin, CountMax);
        int	countCurrent = 0;
        int indexInstant = 0;
		int startIndex = minStartIndex;
        int curWidth = 1;
        int curHeight = 1;
        while (true)
        {
            yield return new WaitForSeconds(delay);
			if(Player.AllowedPerformInGame)
			{
				indexInstant = GetIndexEnvir;
				startIndex = GetStartFreeIndex;
	            int i= startIndex;
				curWidth = EnvirGrowth[indexInstant].pWidth;
				curHeight = EnvirGrowth[indexInstant].pHeight;
				
	                while (i < allCountCell && countCurrent < currentInstant)
	                {
						int mod = i % 100;
						// Only columns 15 to 68 qualify, and the cell's Free flag must be false,
						// play must still be allowed and KandidatBlock must accept the current
						// type's size.
						if( mod < 69 && mod > 14 && !_MatrixCell.mC[i].Free
							&& Player.AllowedPerformInGame &&	_MatrixCell.KandidatBlock(i, curWidth, curHeight, 100))
	                    {
							// Even cell indices are passed negated: 3000 becomes -3000, while 3001
							// stays 3001.
							int indexInst = (i%2 == 0)?-i:i;
	                        StartCoroutine(upScale(Instantiate(EnvirGrowth[indexInstant], instTr, Quaternion.identity) as myEnvir, indexInst));
	                        // The next type is picked at once so the next cell is checked against
	                        // its size.
	                        indexInstant = GetIndexEnvir;
							curWidth = EnvirGrowth[indexInstant].pWidth;
							curHeight = EnvirGrowth[indexInstant].pHeight;
	                        countCurrent ++;
	                        i+= offsetIndex;
							if(i > allCountCell)
							{
								i = GetStartFreeIndex;
							}
	                        yield return new WaitForSeconds(2.25f);
	                    }
						// Runs after a spawn too, so a jump is offsetIndex plus one.
						i++;
	                }
			}
            // With a 200 s roll and Skill.botanist 1, location 2 waits 106 s; other locations wait
            // 200 s.
            delay = Random.Range(TimeRiseMin, TimeRiseMax) * Skill.botanist * correctDelay;
             currentInstant = Random.Range(CountMin, CountMax);
             countCurrent = 0;
        }
    }
	
	float correctDelay{get{return (Player.currentLocation == 2) ? 0.53f : 1f;}}
	const float scaleMyEnvirAppearanceSeed = 0.1f;
	/// <summary>
	/// Initializes the object at its cell with renderer and collider off, then grows it at speed
	/// 1.5, about 0.67 s, enabling the collider only when full size is reached.
	/// </summary>
	IEnumerator upScale(myEnvir envir, int indexStart)
    {
      	
		Renderer renObj = envir.getRend;
        renObj.enabled = false;
		Transform upSc = renObj.transform;
		
        Collider myCol = envir.collider;
        myCol.enabled = false;
		envir.InitStartSettings(indexStart);
        Vector3 toV = upSc.localScale;
        Vector3 fromV = toV * scaleMyEnvirAppearanceSeed;
       
        upSc.localScale = fromV;
        float factor = 0.0f;
        float speed = 1.5f;
        renObj.enabled = true;
		envir = null;
		renObj = null;	
		
        while (factor < 1.0)
        {
			// Stops if the object was destroyed while growing.
			if(!upSc)yield break;
            upSc.localScale = fromV * (1.0f - factor) + toV * factor;
            factor += Time.deltaTime * speed;
            yield return null;
        }
        upSc.localScale = toV;
        myCol.enabled = true;
		
		upSc = null;
		myCol = null;
    
	}
	
	void Start()
	{
		StartCoroutine(StartGrowth());
	}
}
