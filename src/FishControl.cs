/*
 * Holds the static state of the fishing scene: a 15 by 21 grid of world positions for fish, a
 * smaller inner grid of positions where the float may land, and the float's current status.
 * CreateFishes builds both grids once through CreatePlaces and then spawns fish prefabs at random
 * cells. SetPosFloat and GetRandomPosition only read the grids, so CreateFishes must run before
 * them. HitBtn moves the float between casting and catching, and the camera that OnEnable stores
 * lets StateFishCamera switch it on or off.
 */
using UnityEngine;

public class FishControl : MonoBehaviour
{
	private static int Height = 15;
	private static int Weight = 21;
	public static Vector3[,] arPlacesForFish;
	public static Vector3[,] arPlacesForFloat;
	private static float x, z, _x, _z;
	private static float Steep = 1.2f;
	public static FloatStatus CurStatus = FloatStatus.OutSea;
	/// <summary>
	/// Copies the inspector camera into the static field so the static StateFishCamera setter can
	/// reach it; until an instance is enabled the setter does nothing.
	/// </summary>
	private void OnEnable()//инициализация камеры
	{
		seaFishCamera = myCamera;
	}
	public Camera myCamera;
	private static Camera seaFishCamera;
	/// <summary>
	/// Состояние камеры рыболовного процесса
	/// </summary>
	public static bool StateFishCamera
	{
		set
		{
			if (seaFishCamera != null)
				seaFishCamera.enabled = value;
		}
	}
	/// <summary>
	/// Hit
	/// </summary>
	public static void HitBtn()
	{
		// Nothing happens while fishing is paused, while the Sea object is inactive, or while the
		// float is in the Catch state; in the sea a hit catches, otherwise it activates the float
		// and casts it.
		if (!bPauseFishing)
		{
			if (StaticValues.Sea.gameObject.active && CurStatus != FloatStatus.Catch)
			{
				if (CurStatus == FloatStatus.InSea)
				{
					StaticValues.ScrFloat.Catch();
				}
				else
				{
					StaticValues.ScrFloat.gameObject.active = true;
					StaticValues.ScrFloat.FloatInSea();
				}
			}
		}
	}
	/// <summary>
	/// Create fishes
	/// <param name="_count">fish count</param>
	/// </summary>
	public static void CreateFishes(int _count)
	{
		CreatePlaces();
		GameObject go;
		Object CurObjs = Resources.Load("Prefabs/BrameRoPrefabs/Fish");
		float size;
		for (int i = 0; i < _count; i++)
		{
			go = (GameObject)Instantiate(CurObjs,
				arPlacesForFish[Random.Range(0, FishControl.Height), Random.Range(0, FishControl.Weight)], Quaternion.identity);
			// The float overload of Random.Range includes both ends, so size runs from 0.3 to 1;
			// for 0.5 the scale is (0.5, 0.1, 0.6).
			size = Random.Range(.3f, 1);
			go.transform.localScale = new Vector3(size, 0.1f, size * 1.2f);
		}
	}
	public static int HeightFloat;
	public static int WeightFloat;
	/// <summary>
	/// Определяет индекс области для поплавка 
	/// </summary>
	public static void SetPosFloat()
	{
		// Rows 0 to 6 and columns 2 to 14 of the float grid are drawn, because the int
		// Random.Range excludes its upper bound, so the two outer columns on each side are never
		// chosen.
		StaticValues.vecStartFloat = arPlacesForFloat[Random.Range(0, HeightFloat), Random.Range(2, WeightFloat - 2)];
	}
	/// <summary>
	/// Create matrix of fish places
	/// </summary>
	static void CreatePlaces()
	{
		// The grids are built only once, and later calls keep them. Cell [i, j] lies at x = 1942 +
		// 1.2 j and z = 724 - 1.2 i at height -11, so [1, 2] is (1944.4, -11, 722.8).
		if (arPlacesForFish == null)
		{
			float h = -11;
			x = 1942;
			z = 724;
			_x = x;
			_z = z;
			Steep = 1.2f;
			arPlacesForFish = new Vector3[Height, Weight];
			for (int i = 0; i < Height; i++)
			{
				_x = x;
				for (int j = 0; j < Weight; j++)
				{
					arPlacesForFish[i, j] = new Vector3(_x, h, _z);
					_x += Steep;
				}
				_z -= Steep;
			}
			HeightFloat = Height - 8;
			WeightFloat = Weight - 4;
			arPlacesForFloat = new Vector3[HeightFloat, WeightFloat];
			int ii = 0;
			int jj = 0;
			// Copies fish rows 2 to 8 and columns 2 to 18 into the 7 by 17 float grid, so
			// arPlacesForFloat[0, 0] equals arPlacesForFish[2, 2].
			for (int i = 2; i < Height - 6; i++)
			{
				for (int j = 2; j < Weight - 2; j++)
				{
					arPlacesForFloat[ii, jj] = arPlacesForFish[i, j];
					jj++;
				}
				ii++;
				jj = 0;
			}
		}
	}
	/// <summary>
	/// Создать плоскости
	/// </summary>
	public static void CreatePlane(Vector3[,] arPlaces, Color CurColor, bool bBig)//Создать плоскости
	{
		// Puts a coloured plane primitive on every grid cell. Small planes are scaled 0.3 and
		// named L; big ones are scaled 0.6, lowered by 0.2 and named B. The index counts cells row
		// by row across the whole grid.
		GameObject go;
		int index = 0;
		for (int i = 0; i < arPlaces.GetLength(0); i++)
		{
			for (int j = 0; j < arPlaces.GetLength(1); j++)
			{
				go = GameObject.CreatePrimitive(PrimitiveType.Plane);
				go.transform.position = arPlaces[i, j];
				go.renderer.material.color = CurColor;
				if (!bBig)
				{
					go.transform.localScale *= .3f;
					go.name = "L " + index;
				}
				else
				{
					go.transform.localScale *= 0.6f;
					go.transform.position = new Vector3(go.transform.position.x,//
               (go.transform.position.y - 0.2f),//
               go.transform.position.z);
					go.name = "B " + index;
				}
				index++;
			}
		}
	}
	/// <summary>
	/// Создать плоскости
	/// </summary>
	public static void CreatePlane(Vector3[] arPlaces, Color CurColor, bool bBig)//Создать плоскости
	{
		// Works like the grid overload, but names each plane ar plus its array index and destroys
		// it after 5 seconds.
		GameObject go;
		for (int i = 0; i < arPlaces.Length; i++)
		{
			go = GameObject.CreatePrimitive(PrimitiveType.Plane);
			go.transform.position = arPlaces[i];
			go.renderer.material.color = CurColor;
			if (!bBig)
			{
				go.transform.localScale *= .3f;
			}
			else go.transform.localScale *= 0.6f;
			go.name = "ar " + i;
			Destroy(go, 5);
		}
	}
	public static bool bPauseFishing = false;
	/// <summary>
	/// Получить случайную позицию
	/// </summary>
	public static Vector3 GetRandomPosition()
	{
		// Picks any row but only columns 0 to 16, which leaves the last four columns of the fish
		// grid out.
		return arPlacesForFish[Random.Range(0, FishControl.Height), Random.Range(0, FishControl.Weight - 4)];
	}
	public static int countFishCatch = 0;
	public static ScrFishIndicator scrFishIndicator;
	
	public enum FloatStatus
	{
		InSea = 1,
		OutSea = 2,
		Catch = 3
	}
}
