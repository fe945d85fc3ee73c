using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1, 2, 19 and the start of 24: the main menu starts a location (a new game with the first
/// comics, job 22), villagers walk the grid, chat
/// and sleep in a tent, the HUD button returns to the menu, the camera coasts after a drag and
/// scrolls at the screen's edges within its bounds.
/// </summary>
public class StartTests
{
	[Fact]
	public void PlayStartsALocationAndBackReturnsToTheMenu()
	{
		EngineHost.Reset();
		Scene.Build();
		EngineHost.Frames(2);
		Assert.True(Control.MainMenu);

		StaticValues.MainMenu_GUI.GetComponent<ScrMainMenu_GUI>().uiEnterName.text = "Anna";
		Scene.ClickMenu("OkEn");
		Scene.ClickMenu("BtnPlay");

		Assert.False(Control.MainMenu);
		Assert.Equal(1, Player.currentLocation);
		Assert.Equal(52, MyMatrix.Weight);                            // walk grid of location 1
		Assert.True(_MatrixCell.mC[5630].Free);                       // the rock is occupied
		Assert.NotNull(ControlWindow.use);                            // windows registered
		Assert.Equal(Player.CountManGame, StaticValues.lstScrMans.Count);
		Assert.True(Player.CountManGame > 0);
		foreach (ScrMan m in StaticValues.lstScrMans)
			Assert.True(Green(m.transform.position));
		PanelResourcGUI hud = Object.FindObjectsOfType(typeof(PanelResourcGUI))[0] as PanelResourcGUI;
		Assert.Equal(Player.CountManGame.ToString(), hud.myNumsStruct[4].text);
		GameObject comics = StaticValues.Comics;						// a new game opens with its intro, the first comics
		Assert.Equal(LangXML.Label(175), comics.transform.Find("Text").GetComponent<UILabel>().text);
		Assert.False(msCamera.StateGameGUI);
		Scene.CloseComics();											// their button goes on into the location
		Assert.True(comics == null);
		Assert.True(msCamera.StateGameGUI);
		ControlCellShop cell;
		myTent held = StorageShopTests.BuyTent(out cell);				// a tent in the hand

		Scene.ClickGUI("Dp_15");
		EngineHost.SetMouse(new Vector3(100, 100, 0));					// the mouse moves on in the menu
		EngineHost.Frames(10);

		Assert.True(Control.MainMenu);
		Assert.Equal(0, Player.currentLocation);
		Assert.Empty(StaticValues.lstScrMans);
		Assert.False(ControlTouch.ModeHand);
		Assert.True(held == null);										// not bought
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void VillagersWalkOnlyOverWalkableCells()
	{
		EngineHost.Reset();
		Scene.Build();
		EngineHost.Frames(2);
		Scene.Play();
		int steps = 0;
		for (int i = 0; i < 500; i++)
		{
			Vector3[] last = StaticValues.lstScrMans.ConvertAll(m => m.CurPos).ToArray();
			EngineHost.Frame();
			for (int k = 0; k < last.Length; k++)
			{
				ScrMan m = StaticValues.lstScrMans[k];
				Assert.True(Green(m.CurPos), m.name + " on " + m.CurPos);
				if (m.CurPos != last[k]) steps++;
			}
		}
		Assert.True(steps > 3);								// they walk, cell by cell
	}

	/// <summary>
	/// Left to themselves (ScrMan's AutoChoice), two villagers meet to chat, the one who walked over
	/// talking and the one who waited hidden, and a villager sleeps in the shop's tent once it is built:
	/// hidden at its entrance under the sleep effect, until it walks out 30 s later.
	/// </summary>
	[Fact]
	public void VillagersChatAndSleepInATentOnTheirOwn()
	{
		EngineHost.Reset();
		Village.Start();
		int housing = Player.HousingSpace;
		Player.Money = 30;
		Village.Build("Tent");
		Assert.Equal(housing + 1, Player.HousingSpace);				// a villager more may live here
		TentBrameRo beds = StaticValues.lstTents[0];				// with two places to sleep
		Assert.Equal(2, beds.CountFreePlaces);

		ScrMan talker = Until(m => m.CurOrder == ManStatus.FreeFriendSpeak);
		ScrMan friend = talker.scrMyFriend;
		Assert.Same(talker, friend.scrMyFriend);
		Assert.Equal(ManStatus.FreeFriendSpeak, friend.CurOrder);
		Assert.Equal(talker.CurPos, friend.CurPos);
		Assert.NotEqual(talker.rendAnimMan.enabled, friend.rendAnimMan.enabled);

		ScrMan sleeper = Until(m => m.CurOrder == ManStatus.FreeInTent);
		Assert.Equal(beds.PosEnter, sleeper.CurPos);
		Assert.Equal(1, beds.CountNotFreePlaces);
		Assert.False(sleeper.rendAnimMan.enabled);
		Assert.True(beds.goZzzz != null);
		EngineHost.Frames(1510);									// 30 s
		Assert.True(sleeper.rendAnimMan.enabled);
		Assert.Null(sleeper.myCurTent);
	}

	[Fact]
	public void CameraCoastsAfterAVerticalFlick()
	{
		EngineHost.Reset();
		Scene.Build();
		EngineHost.Frames(2);
		Scene.Play();
		Transform cam = Scene.GameCamera.transform;
		EngineHost.SetMouse(new Vector3(512, 384, 0));
		EngineHost.SetButton(0, true);
		EngineHost.Frames(15);					// held still: not a tap
		Vector3 held = cam.position;
		for (int y = 372; y >= 360; y -= 12) { EngineHost.SetMouse(new Vector3(512, y, 0)); EngineHost.Frame(); }
		Assert.True(cam.position.z > held.z);	// a flick down, 12 pixels a frame: the camera goes up the map (+z)
		EngineHost.SetButton(0, false);
		EngineHost.Frame();
		Vector3 released = cam.position;

		EngineHost.Frames(10);

		Assert.True(cam.position.z - released.z > 0.3f);
	}

	[Fact]
	public void EdgeScrollingMovesTheViewStraightAndStopsAtTheBounds()
	{
		EngineHost.Reset();
		Scene.Build();
		EngineHost.Frames(2);
		Scene.Play();
		EngineHost.Frames(40);									// edge scrolling waits 0.75 s after Play's click
		Transform cam = Scene.GameCamera.transform;
		Vector3 middle = cam.position + cam.forward * 10;		// at the screen's middle
		EngineHost.SetMouse(new Vector3(0, 384, 0));			// the left edge, not yet at the bounds
		EngineHost.Frames(8);
		Vector3 seen = Camera.main.WorldToScreenPoint(middle);
		Assert.True(seen.x > 600);
		Assert.Equal(384, seen.y, 1);

		EngineHost.SetMouse(new Vector3(1023, 0, 0));			// the bottom-right corner, for 10 s
		EngineHost.Frames(500);
		Vector3 p = cam.position;
		Vector2 turned = new Vector2(p.x - p.z, p.x + p.z) * (1 / Mathf.Sqrt(2));
		Assert.InRange(turned.x, 193.16f, 227.87f);
		Assert.InRange(turned.y, 1160.89f, 1178.12f);
	}

	// frames until a villager is in the state asked for (at most 100 s)
	static ScrMan Until(System.Predicate<ScrMan> state)
	{
		for (int i = 0; i < 5000; i++)
		{
			EngineHost.Frame();
			ScrMan m = StaticValues.lstScrMans.Find(state);
			if (m != null) return m;
		}
		return null;
	}

	static bool Green(Vector3 pos)
	{
		foreach (MyMatrix.Point p in MyMatrix.arPoints)
			if (p.myPos == pos) return p.Status != -2;
		return false;
	}
}
