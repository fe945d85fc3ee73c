using UnityEngine;

/// <summary>
/// Links to the prefabs of InfoPrefabs: the category (TypeInstPrefabs) and the place in its list.
/// Quest objects taken from the storage sit in Recreational, what they open into in Decor, the
/// detectors in Production.
/// </summary>
public class GetLink {

	public struct LinkIndexPrefabs
	{
		public int TypeIndex;
		public int ArrayIndex;
	}

	public static readonly LinkIndexPrefabs SignalLights = new LinkIndexPrefabs { TypeIndex = (int)InfoPrefabs.TypeInstPrefabs.Recreational, ArrayIndex = 0 };
	public static readonly LinkIndexPrefabs CampFire = new LinkIndexPrefabs { TypeIndex = (int)InfoPrefabs.TypeInstPrefabs.Recreational, ArrayIndex = 1 };
	public static readonly LinkIndexPrefabs FireWork = new LinkIndexPrefabs { TypeIndex = (int)InfoPrefabs.TypeInstPrefabs.Recreational, ArrayIndex = 2 };
	public static readonly LinkIndexPrefabs Container = new LinkIndexPrefabs { TypeIndex = (int)InfoPrefabs.TypeInstPrefabs.Recreational, ArrayIndex = 3 };
	public static readonly LinkIndexPrefabs Seif = new LinkIndexPrefabs { TypeIndex = (int)InfoPrefabs.TypeInstPrefabs.Recreational, ArrayIndex = 4 };

	public static readonly LinkIndexPrefabs BoxContainer = new LinkIndexPrefabs { TypeIndex = (int)InfoPrefabs.TypeInstPrefabs.Decor, ArrayIndex = 0 };
	public static readonly LinkIndexPrefabs DecorSeif = new LinkIndexPrefabs { TypeIndex = (int)InfoPrefabs.TypeInstPrefabs.Decor, ArrayIndex = 1 };

	public static readonly LinkIndexPrefabs WaveDetector = new LinkIndexPrefabs { TypeIndex = (int)InfoPrefabs.TypeInstPrefabs.Production, ArrayIndex = 0 };
	public static readonly LinkIndexPrefabs WaveDetectorRusted = new LinkIndexPrefabs { TypeIndex = (int)InfoPrefabs.TypeInstPrefabs.Production, ArrayIndex = 1 };
}
