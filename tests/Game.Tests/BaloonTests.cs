using UnityEngine;
using Xunit;

/// <summary>
/// The balloon flight (job 16), steered by the arrow buttons of its panel, and the signal-rocket
/// puzzle (job 17): both are GUI buttons of the first scene that ControlTouch routes by their names,
/// on panels that an accepted quest shows.
/// </summary>
public class BaloonTests
{
	/// <summary>
	/// Location 1's balloon flies to its start with the arrows locked; its accepted quest shows the
	/// panel, each arrow moves it 5 units, also on slow frames (longer than its 0.2 s speed-up);
	/// reaching a checkpoint lights its star, the last one ends the flight: the panel closes, the
	/// quest counts and the balloon flies home.
	/// </summary>
	[Fact]
	public void BalloonIsSteeredByTheArrowsThroughItsCheckpoints()
	{
		EngineHost.Reset();
		Village.Start();
		GUIControlBaloon gui = (GUIControlBaloon)Object.FindObjectsOfType(typeof(GUIControlBaloon))[0];
		UISlicedSprite[] arrows = (UISlicedSprite[])Village.Get(gui, "ButtonControl");	// Up, Right, Down, Left
		UISprite[] stars = (UISprite[])Village.Get(gui, "iconEtapCur");
		UISlider progress = (UISlider)Village.Get(gui, "myProgress");
		Transform baloon = Scene.Balloon.transform;
		Vector3 start = new Vector3(1000, 2.5f, 700);	// its start point on location 1, checkpoints 10 up, then 10 left

		Assert.False(arrows[0].collider.enabled);	// locked while it flies to the start
		EngineHost.Frames(150);
		Assert.True(arrows[0].collider.enabled);
		Assert.InRange(progress.sliderValue, 0.85f, 0.87f);
		Assert.False(ControlWindow.StateBaloonPanel);
		EditorJobs.myTasksGame quest = EnemyTests.Accept("FindAltair");
		Assert.True(ControlWindow.StateBaloonPanel);

		for (int i = 0; i < 2; i++) { Scene.ClickGUI("Ar_6"); EngineHost.Frames(12, 0.25f); }
		Assert.Equal("Upgrade_star", stars[0].spriteName);
		Assert.InRange(progress.sliderValue, 0.85f, 0.87f);	// now to the next one
		Assert.Equal("Upgrade_star_na", stars[1].spriteName);
		for (int i = 0; i < 2; i++) { Scene.ClickGUI("Ar_9"); EngineHost.Frames(150); }

		Assert.Equal("Upgrade_star", stars[1].spriteName);
		Assert.False(ControlWindow.StateBaloonPanel);
		Assert.True(quest.ListCondition[0].GetCorrect);
		EngineHost.Frames(1300);				// home in 25 s
		Assert.Equal(start.x, baloon.position.x, 1);
		Assert.Equal(start.z, baloon.position.z, 1);
	}

	/// <summary>
	/// Four signal guns, on the panel that their accepted quest shows: too many shots of one colour
	/// fail the round and zero it; 2, 3, 4 and 2 shots of the four colours, in any order, solve it:
	/// a message, the panel closes and the quest counts. Each shot bursts above the villager nearest
	/// the screen's centre.
	/// </summary>
	[Fact]
	public void SignalRocketsSolveThePanelWithTheRightCountOfEachColour()
	{
		EngineHost.Reset();
		Village.Start();
		UILabel text = (UILabel)Village.Get(Village.Find<MessageControl>("Messages"), "TextMessage");
		Assert.False(ControlWindow.StateGunPanel);
		EditorJobs.myTasksGame quest = EnemyTests.Accept("GunSignalTrue");
		Assert.True(ControlWindow.StateGunPanel);
		EngineHost.Frames(5);

		for (int i = 0; i < 3; i++) Scene.ClickGUI("Sg_0");
		EngineHost.Frame();
		Assert.Equal(LangXML.Label(351), text.text);	// a wrong mix: start again
		Assert.NotNull(GameObject.Find("Effect6(Clone)"));
		Assert.True(ControlWindow.StateGunPanel);

		int[] order = { 2, 1, 2, 0, 3, 2, 1, 3, 0, 1, 2 };
		foreach (int gun in order) Scene.ClickGUI("Sg_" + gun);
		Assert.False(ControlWindow.StateGunPanel);
		Assert.True(quest.ListCondition[0].GetCorrect);
		EngineHost.Frames(500);					// the first message slides out, the next one in
		Assert.Equal(LangXML.Label(350), text.text);
	}
}
