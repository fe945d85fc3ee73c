using UnityEngine;

/// <summary>
/// One award, a resource with its base amount, as serialized on prefabs.
/// </summary>
[System.Serializable]
public class AwardsClick {

    [SerializeField]
    GameResources awardsGet;

    [SerializeField]
    int countAwards;

    public AwardsClick(GameResources myres, int count)
    {
        this.awardsGet = myres;
        this.countAwards = count;
    }

    /// <summary>
    /// The enum's integer value, the index Player.AddCount takes.
    /// </summary>
    public int GetIndex
    {
        get
        {
            return (int)this.awardsGet;
        }
    }

	public int BaseCount
	{
		get
		{
			return this.countAwards;	
		}
	}

    /// <summary>
    /// While Player.EfFood is set, every award gives 3 more: a base of 10 yields 13. BaseCount always
    /// returns the base amount.
    /// </summary>
    public int Count
    {
        get
        {
			return (Player.EfFood) ? this.countAwards + 3: this.countAwards;
        }
    }

    public string GetName
    {
        get
        {
            return awardsGet.ToString();
        }
    }
    /// <summary>
    /// Zero and negative values are ignored.
    /// </summary>
    public void SetNewCountAwards(int val)
    {
        if (val > 0)
        {
            this.countAwards = val;
        }
    }
}
