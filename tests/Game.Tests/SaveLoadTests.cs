/*
 * Tests that two saved profiles and the chosen one's money and catch count come back after
 * everything is cleared, and that removing the chosen profile falls back to the other and leaves
 * no data to load under its name.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
	[Fact]
	public void AProfileIsKeptChosenAndRemoved()
	{
		EngineHost.Reset();
		Player.ClearProfiles();
		Player.ClearAll();
		Player.Profieles[0] = "h4first";
		Player.Profieles[1] = "h4second";
		Player.Name = "h4second";
		Player.Money = 120;
		Player.CountFishCatch = 3;
		SaveLoad.AdditionalData(ModeInfo.Save, SaveLoad.DataPlayer);
		Player.SaveStartInfo();

		// Everything is cleared before the asserts, so the checks below expect the saved values
		// back.
		Player.ClearProfiles();
		Player.ClearAll();
		Assert.Equal(2, Player.CountProfiles);
		Assert.Equal("h4second", Player.Name);
		Assert.Equal(120, Player.Money);
		Assert.Equal(3, Player.CountFishCatch);

		// the menu takes the name out of the list, SaveLoad forgets its data
		Player.Profieles[1] = "";
		SaveLoad.RemoveProfieles("h4second");
		Player.ClearProfiles();
		Assert.Equal(1, Player.CountProfiles);
		Assert.Equal("h4first", Player.Name);
		Player.Name = "h4second";
		Assert.False(SaveLoad.AdditionalData(ModeInfo.Load, SaveLoad.DataPlayer));
		Assert.Equal(0, Player.Money);
		Player.Profieles[0] = "";
		SaveLoad.RemoveProfieles("h4first");
	}
}
