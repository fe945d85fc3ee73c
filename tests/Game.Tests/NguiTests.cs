using UnityEngine;
using Xunit;

// The mine's HUD (ScrMyGui, the scene's Minigame_GUI) keeps its first-run flag in PreviewLabs.PlayerPrefs.
public class NguiTests
{
	[Fact]
	public void MineHelpWindowOpensOnlyOnTheFirstEnter()
	{
		MineHost.Enter();
		Assert.True(ScrMyGui.myThis.goHelpWindow.active);
		Assert.True(ScrMyGui.myThis.arHelpPages[0].active);
		Assert.False(ScrMyGui.myThis.arHelpPages[1].active);

		PreviewLabs.PlayerPrefs.FilePath = PreviewLabs.PlayerPrefs.FilePath;	// the next run reads the flag back from its file
		MineHost.Enter();

		Assert.False(ScrMyGui.myThis.goHelpWindow.active);
		Assert.Empty(EngineHost.Exceptions);
	}
}
