using System;
using UnityEngine;

/// <summary>
/// The host's part: builds the first scene, runs frames, clicks Play in the main menu through the
/// input, and prints what the game then shows.
/// </summary>
static class Program
{
	static void Main()
	{
		EngineHost.Reset();
		Scene.Build();
		EngineHost.Frames(2);
		Console.WriteLine("Main menu: " + Control.MainMenu + ", players: " + Player.CountProfiles);

		// a first start asks for the player's name (typed and confirmed), then Play
		Scene.Play();
		Console.WriteLine("Player: " + Player.Name);

		Console.WriteLine("Location " + Player.currentLocation + ", main menu " + Control.MainMenu
			+ ", walk grid " + MyMatrix.Height + " x " + MyMatrix.Weight);
		Print();
		for (int s = 1; s <= 3; s++)
		{
			EngineHost.Frames(150);
			Console.WriteLine("-- after " + (s * 3) + " s");
			Print();
		}

		// a click on location 1's bush with a starting stock of food: the nearest free villager gathers it
		Player.Food = 20;
		GameObject bush = GameObject.Find("BerryBush");
		int berries = Player.GetCount(GameResources.BlueBerry);	// the saved profile's stock
		if (bush == null) Console.WriteLine("No bush: an earlier run gathered it, and the saved location keeps it gone");
		else
		{
			Scene.Click(Camera.main.WorldToScreenPoint(bush.transform.position));
			Console.WriteLine("Bush clicked: food " + Player.Food + ", sent " + StaticValues.lstScrMans.FindAll(m => !m.bAutoControl).Count);
			EngineHost.Frames(1500);
			Console.WriteLine("30 s later: bush " + (bush ? "still there" : "gone") + ", blueberries " + berries + " -> " + Player.GetCount(GameResources.BlueBerry)
				+ ", villagers free " + StaticValues.lstScrMans.FindAll(m => m.bAutoControl).Count);
		}

		// the HUD's "back to the menu" button
		Scene.ClickGUI("Dp_15");
		EngineHost.Frames(2);
		Console.WriteLine("Back in the main menu: " + Control.MainMenu + ", villagers " + StaticValues.lstScrMans.Count);
	}

	static void Print()
	{
		foreach (ScrMan m in StaticValues.lstScrMans)
		{
			Vector3[] route = (Vector3[])typeof(ScrMan).GetField("myRoute", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(m);
			Console.WriteLine("  " + m.name + " at " + m.transform.position + " " + m.CurOrder
				+ (route != null && route.Length > 0 ? ", walks to " + route[route.Length - 1] + " in " + route.Length + " steps" : ""));
		}
		PanelResourcGUI hud = UnityEngine.Object.FindObjectsOfType(typeof(PanelResourcGUI))[0] as PanelResourcGUI;
		string[] names = { "water", "money", "food", "level", "villagers", "free" };
		string line = "  HUD:";
		for (int i = 0; i < names.Length; i++) line += " " + names[i] + " " + hud.myNumsStruct[i].text;
		Console.WriteLine(line);
	}
}
