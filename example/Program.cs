// The start: does the engine's and the player's part for the race and the garage scenes, and prints what the
// scripts show as it changes. Run with `dotnet run --project example`.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Seconds per simulated frame; every tick advances the engine clock by this much, so 10 frames
	/// make one second of Time.time.
	/// </summary>
	const float frameTime = 0.1f;
	/// <summary>
	/// Last value printed under each label; show reads and updates it, and Main clears it between
	/// the two scenes.
	/// </summary>
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

	/// <summary>Prints a value when it differs from the one printed last under that label.</summary>
	static void show(string label, string value)
	{
		// A label seen for the first time is always printed; after that only a changed value is,
		// so a steady state prints once.
		if (shown.TryGetValue(label, out string last) && last == value) return;
		shown[label] = value;
		Console.WriteLine("  [{0,5:0.0}s] {1}: {2}", Time.time, label, value);
	}

	/// <summary>
	/// Steps the engine frames times and runs eachFrame after each step, so the callback sees the
	/// state left by that frame's Start, physics, Update and coroutines.
	/// </summary>
	static void tick(int frames = 1, Action eachFrame = null)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.Tick(frameTime);
			eachFrame?.Invoke();
		}
	}

	public static void Main()
	{
		// The garage first: the bus chosen there is saved and is the one the race shows.
		garage();
		// Reset switches off and drops every garage object and zeroes the clock, but PlayerPrefs
		// is a separate static store and keeps the saved bus; clearing shown lets the race print
		// every label afresh.
		Engine.Reset();
		shown.Clear();
		race();
	}

	static void race()
	{
		Console.WriteLine("== Race: 2 laps (laps setting 3), you against two computer drivers");
		// GameManager ends the race when the user's currentLap equals playerPrefs.getLaps(), so
		// this value decides when the game-over popup appears.
		playerPrefs.setLaps(3);
		// These events are static, so the handlers stay attached for the rest of the run; way and
		// tires each share one label, so repeated firings print only when the message changes.
		WWI_Vehical.correctWay += () => show("way", "correct way");
		WWI_Vehical.wrongWay += () => show("way", "WRONG WAY");
		// Written directly instead of through show, so every firing prints, even a repeat.
		VehicalSpeedMonitor.onOverSpeedLimit += () => Console.WriteLine("  [{0,5:0.0}s] over the speed limit", Time.time);
		VehicalFunctionality.carCollide_Enter += () => show("tires", "ray meets the ground layer: carCollide_Enter, tires tween to -90 on Z");
		VehicalFunctionality.carCollide_Exit += () => show("tires", "ray finds no ground: carCollide_Exit, tires tween back to 0");

		RaceScene scene = new RaceScene("Alex", "Sara");
		UIManager ui = scene.ui;
		ui.showLoadingScreen();
		ui.closeLoadingScreen();
		ui.showStartingPopup(new[] { "You", "Alex", "Sara" }, new[] { scene.userCar.name, "Computer Bus 1", "Computer Bus 2" });
		Console.WriteLine("  starting popup: " + string.Join(", ", ui.startingPopupUI.drivers.Select((d, i) => d.text + " in " + ui.startingPopupUI.vehicals[i].text)));
		ui.closeStartingPopup();
		// One showCountdown call and ten frames (one second) for each of the four countdown
		// objects, listing the active ones after each call.
		for (int i = 0; i < ui.countdown.Length; i++)
		{
			ui.showCountdown();
			show("countdown", string.Join(" ", ui.countdown.Where(c => c.activeSelf).Select(c => c.name)));
			tick(10);
		}
		ui.showTopbar();
		ui.showRanking();

		// The drivers: you at 15 m/s (turning back once, at 70 degrees, through the first wrong-way point), the
		// computer drivers at 13 and 14 m/s. Angles are degrees round the track.
		float userAngle = 10;
		// The computer cars start at 14 and 18 degrees, where RaceScene placed them, just ahead of
		// the user's bus at 10.
		float[] computerAngles = { 14, 18 }, computerSpeeds = { 13, 14 };
		bool reversed = false, turnedBack = false;
		// Turns metres into degrees round the track: at radius 40 a lap is about 251.3 m, so the
		// user's 15 m/s × 0.1 s = 1.5 m per frame is about 2.15 degrees.
		Func<float, float> degreesFor = metres => metres / (2 * (float)Math.PI * RaceScene.radius) * 360;
		// Ends when the game-over popup is shown or after 1200 frames (120 s), whichever comes
		// first.
		for (int frame = 0; frame < 1200 && !ui.gameoverPopupUI.main.activeSelf; frame++)
		{
			// The user reverses once, on first passing 70 degrees, and drives forward again once
			// back under 28, so the bus runs backwards through the out and in boxes of the
			// wrong-way point at 45; turnedBack stops a second reversal.
			if (!turnedBack && userAngle > 70) reversed = turnedBack = true;
			if (reversed && userAngle < 28) reversed = false;
			userAngle += (reversed ? -1 : 1) * degreesFor(15 * frameTime);
			// Positions are set directly, and the tick that follows sees them in its physics pass.
			RaceScene.place(scene.userCar.transform, userAngle, reversed);
			for (int i = 0; i < computerAngles.Length; i++)
			{
				computerAngles[i] += degreesFor(computerSpeeds[i] * frameTime);
				RaceScene.place(scene.computerCars[i].transform, computerAngles[i]);
			}
			// At frame 150 (15 s into the loop) the pause panel is opened and closed with no tick
			// between them.
			if (frame == 150) { ui.showPausePanel(); show("pause", "paused"); ui.closePausePanel(); show("pause", "resumed"); }
			tick();
			// Rows whose name text is still empty are left out, so only filled ranking rows print.
			show("ranking", string.Join(" ", ui.rankDetail.rankDetails.Where(d => d.name.text != "").Select(d => d.no.text + "." + d.name.text)));
			show("position", ui.playerPosText.text);
			show("lap", scene.gameManager.currentLapTime.text + "   best: " + scene.gameManager.playerBestTime.text);
			show("arrow", "at point " + scene.wwi.currentPoint + " " + scene.wwi.arrow.transform.position);
		}
		Console.WriteLine("  game over at " + ui.timer.timerText.text + " on the HUD timer; rank / driver / vehicle / best lap / total:");
		GameoverPopupUI over = ui.gameoverPopupUI;
		// Stops at the first row with an empty driver, so of the five rows only those filled by
		// the game-over call print.
		for (int i = 0; i < over.drivers.Length && over.drivers[i].text != ""; i++)
			Console.WriteLine("    {0} {1,-5} {2,-15} {3,-10} {4}", over.rankNos[i].text, over.drivers[i].text, over.vehicals[i].text, over.bestLapTime[i].text, over.totalTime[i].text);
		// Unset vectors read back as zero from the stub Material, and the keyword shows whatever
		// the water scripts left enabled.
		Console.WriteLine("  water: wave offset " + scene.water.GetComponent<MeshRenderer>().sharedMaterial.GetVector("_WaveOffset")
			+ ", light dir " + scene.water.GetComponent<UnityStandardAssets.Water.WaterBase>().sharedMaterial.GetVector("_WorldLightDir")
			+ ", displacement keyword on: " + Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
	}

	static void garage()
	{
		Console.WriteLine("== Garage: three buses, bus 1 owned, bus 2 for 500, bus 3 for 1500");
		GarageScene scene = new GarageScene();
		VehicalSelectionController garage = scene.garage;
		// Runs after every garage frame: lowers the shown buses, then reports for each shown bus
		// whether its first splash particle system is playing.
		Action splash = () =>
		{
			scene.dropBuses(frameTime);
			foreach (vehicalSelectionInfo bus in garage.vehicals.Where(b => b.vehical.activeSelf))
				show("splash " + bus.vehical.name, bus.vehical.GetComponent<VehicalSelectionVehicalFall>().waterParticals[0].isPlaying ? "water particles playing" : "falling");
		};
		tick(20, splash);
		// Each click runs the button's method, then five frames (half a second) so falls and timed
		// steps can move, then prints buttons, panels, coins and the saved bus, which is shown
		// one-based.
		Action<string, Action> click = (what, action) =>
		{
			action();
			tick(5, splash);
			Func<GameObject, string> on = g => g.activeSelf ? "on" : "off";
			Console.WriteLine("  {0,-26} coins {1,-4} on screen: Select {2,-3} Selected {3,-3} Buy {4,-3} | per bus (select/selected/buy): {5} | unlock panel {6}, watch-video panel {7}, level selection {8}, saved bus {9}",
				what, scene.sharedContent.coinsText.text, on(garage.SelectBtn), on(garage.SelectedBtn), on(garage.buyBtn),
				string.Join(" ", garage.vehicals.Select(b => on(b.selectBtn) + "/" + on(b.selectedBtn) + "/" + on(b.buyBtn))),
				on(garage.unlockPanel), on(garage.watchVideoPanel), on(scene.sharedContent.levelselection), playerPrefs.getSelectedBus() + 1);
		};
		click("next", garage.nextBtnClick);
		click("back", garage.backBtnClick);
		click("select", garage.selectVehical);
		click("next", garage.nextBtnClick);
		click("buy bus 2 (short of cash)", garage.selectVehical);
		click("watch video", garage.wathcVideo);
		click("free cash", scene.watchVideo.FreeCash);
		Console.WriteLine("  awarded dialogue: " + (scene.watchVideo.awardedDialogue.activeSelf ? "shown" : "hidden") + ", gift button: " + (scene.watchVideo.freeCashBTN.interactable ? "on" : "off"));
		click("free cash again", scene.watchVideo.FreeCash);
		// Thirty frames are three seconds, after which the awarded dialogue's state is printed
		// again.
		tick(30, splash);
		Console.WriteLine("  3 s on, awarded dialogue: " + (scene.watchVideo.awardedDialogue.activeSelf ? "shown" : "hidden"));
		click("buy bus 2", garage.selectVehical);
		click("yes", garage.buyYesClick);
		click("select bus 2", garage.selectVehical);
		click("level selection", garage.openLevelSelection);
		// Clip names come from GarageScene: click is clips[0] and purchase clips[1].
		Console.WriteLine("  last sound: " + scene.sound.audioSource.clip.name);
	}
}
