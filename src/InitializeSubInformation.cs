using UnityEngine;

/// <summary>
/// Data of the SubInformation tooltip of a bush, tree or forest: its name, what gathering costs
/// and what it brings. Icons are named after the resource, as in the atlas.
/// </summary>
[System.Serializable]
public class InitializeSubInformation {
	[System.Serializable]
	public class InfoProduct {
		[SerializeField] GameResources typeProduct = GameResources.None;
		public int count = 0;
		public string nameIcon {
			get { return typeProduct.ToString(); }
		}
	}
	public int indexXMLName = 0;
	[SerializeField] InfoProduct[] costs = null;
	[SerializeField] InfoProduct[] awards = null;

	public string strName {
		get { return LangXML.Label(indexXMLName); }
	}

	public InfoProduct[] CostsInfo {
		get { return costs; }
	}

	public InfoProduct[] AwardsInfo {
		get { return awards; }
	}

	/// <summary>
	/// There is something to show.
	/// </summary>
	public bool Correct {
		get { return costs != null || awards != null; }
	}
}
