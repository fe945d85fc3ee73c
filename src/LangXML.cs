using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Texts of the game by number, read once from Resources/LangXML: label N for Label(N), shop N for
/// ShopCellLabel(N). A number the file lacks gives an empty string.
/// </summary>
public class LangXML {

	static Dictionary<int, string> labels;
	static Dictionary<int, string> shopLabels;

	public static string Label(int index)
	{
		LoadXML();
		string text;
		return labels.TryGetValue(index, out text) ? text : string.Empty;
	}

	public static string ShopCellLabel(int index)
	{
		LoadXML();
		string text;
		return shopLabels.TryGetValue(index, out text) ? text : string.Empty;
	}

	static void LoadXML()
	{
		if(labels != null) return;
		labels = new Dictionary<int, string>();
		shopLabels = new Dictionary<int, string>();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml((Resources.Load("LangXML") as TextAsset).text);
		foreach(XmlNode node in doc.DocumentElement.ChildNodes)
		{
			int id = int.Parse(node.Attributes["id"].Value);
			if(node.Name == "shop") shopLabels[id] = node.InnerText;
			else labels[id] = node.InnerText;
		}
	}
}
