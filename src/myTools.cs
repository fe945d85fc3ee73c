using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Parsing helpers for the numbers kept in names and data strings, and the scatter paths of
/// bonus icons.
/// </summary>
public class myTools {

	/// <summary>
	/// The number written in the text, corrected: characters that are not digits (spaces, line
	/// ends, separators) are skipped, a leading '-' is kept. -1 when there are no digits.
	/// </summary>
	public static int IntParse(string text)
	{
		if(string.IsNullOrEmpty(text)) return -1;
		int value = 0;
		bool digits = false;
		for(int i = 0; i < text.Length; i++)
		{
			if(char.IsDigit(text[i]))
			{
				value = value * 10 + (text[i] - '0');
				digits = true;
			}
		}
		if(!digits) return -1;
		return text.TrimStart()[0] == '-' ? -value : value;
	}

	/// <summary>
	/// The text read as a number as it is, without correction; -1 when it is not a number.
	/// </summary>
	public static int IntNoCorrect(string text)
	{
		int value;
		return int.TryParse(text, out value) ? value : -1;
	}

	/// <summary>
	/// The numbers of a list such as "1,0,3," split by separator; null for an empty text.
	/// </summary>
	public static int[] GetIntArray(string text, char separator)
	{
		if(string.IsNullOrEmpty(text)) return null;
		string[] split = text.Split(new char[] {separator}, System.StringSplitOptions.RemoveEmptyEntries);	// lists end with a separator
		int[] array = new int[split.Length];
		for(int i = 0; i < split.Length; i++)
		{
			array[i] = IntParse(split[i]);
		}
		return array;
	}

	/// <summary>
	/// Paths of count coins or icons scattered from start: each path has 20 points from start that fly
	/// out in a low arc to its own place on a circle of the given radius.
	/// </summary>
	public static HashSet<Vector3[]> InstantMoney(Vector3 start, float radius, int count)
	{
		HashSet<Vector3[]> paths = new HashSet<Vector3[]>();
		for(int i = 0; i < count; i++)
		{
			float angle = (360.0f / count * i + Random.Range(-15.0f, 15.0f)) * Mathf.Deg2Rad;
			Vector3 end = start + new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius;
			Vector3[] path = new Vector3[20];
			for(int k = 0; k < 20; k++)
			{
				float t = k / 19.0f;
				path[k] = Vector3.Lerp(start, end, t);
				path[k].y += Mathf.Sin(t * Mathf.PI) * radius * 0.5f;
			}
			paths.Add(path);
		}
		return paths;
	}
}
