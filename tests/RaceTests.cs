/*
 * Tests for the race scene. Cars are moved by placing them at angles round a circular track with
 * RaceScene.place, one 0.25 s frame per placement, and each test then checks the state this
 * produces. The tests cover the rank table, laps, checkpoints and lap times up to the gameover
 * table, the wrong-way arrow and its events, tire tilt, over-speed warnings, the HUD countdown,
 * timer and starting popup, the water material, and the ad plugin's version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Water;
using Xunit;

public class RaceTests : SceneTest
{
	/// <summary>
	/// Skips rows whose name is empty and formats the rest as number, dot, name, e.g. "3.You".
	/// </summary>
	static string[] rankRows(RaceScene scene)
	{
		return scene.ui.rankDetail.rankDetails.Where(d => d.name.text != "").Select(d => d.no.text + "." + d.name.text).ToArray();
	}

	[Fact]
	public void rankingOrdersByLapThenCheckpointThenDistanceWhateverTheCarsOrder()
	{
		// name -> lap, next checkpoint, angle round the track; A is nearer its checkpoint than B; D, a lap behind, is nearer than You to their checkpoint.
		var cars = new Dictionary<string, (int lap, int checkpoint, float angle)>
		{
			["A"] = (2, 2, 260), ["B"] = (2, 2, 240), ["You"] = (2, 1, 150), ["D"] = (1, 1, 170), ["E"] = (1, 1, 100),
		};
		// The computer cars are created in a fresh order on each of 30 runs, so the expected
		// ranking must not depend on creation order. The fixed seed 7 makes these orders
		// repeatable.
		System.Random random = new System.Random(7);
		for (int run = 0; run < 30; run++)
		{
			Engine.Reset();
			RaceScene scene = new RaceScene(new[] { "A", "B", "D", "E" }.OrderBy(n => random.Next()).ToArray());
			tick();
			// Lap and next checkpoint are set directly. The user car's own transform is placed,
			// while a computer car's parent is moved.
			foreach (RankOfVehical car in UnityEngine.Object.FindObjectsOfType<RankOfVehical>())
			{
				(car.currentLap, car.nextCheckPoint, _) = cars[car.userName];
				RaceScene.place(car.isUser ? car.transform : car.transform.parent, cars[car.userName].angle);
			}
			// A few frames let the rank table refresh after the cars were moved.
			tick(4);
			Assert.Equal(new[] { "1.A", "2.B", "3.You", "4.D", "5.E" }, rankRows(scene));
			// The user ranks third of five cars.
			Assert.Equal("3/5", scene.ui.playerPosText.text);
		}

		Engine.Reset();
		// With no computer cars only the user's row is filled, yet the position still reads out of
		// five.
		RaceScene alone = new RaceScene();
		tick(5);
		Assert.Equal(new[] { "1.You" }, rankRows(alone));
		Assert.Equal("1/5", alone.ui.playerPosText.text);
	}

	[Fact]
	public void lapsCheckpointsAndLapTimesEndTheRaceWithTheGameoverTable()
	{
		// Three laps are saved, bus index 1 is chosen, and one computer car is named Alex.
		playerPrefs.setLaps(3);
		playerPrefs.setSelectedBus(1);
		RaceScene scene = new RaceScene("Alex");
		RankOfVehical user = scene.userCar.GetComponent<RankOfVehical>();
		RankOfVehical computer = UnityEngine.Object.FindObjectsOfType<RankOfVehical>().First(car => !car.isUser);
		tick(8);
		Assert.Equal("1/2", scene.gameManager.currentLapTime.text);

		drive(scene.userCar, 90, 100);
		drive(scene.computerCars[0], 90, 100);
		Assert.Equal(1, user.nextCheckPoint);
		Assert.Equal(2, computer.nextCheckPoint);

		// Crossing angle 0 gives the user a new lap and a 3 s best lap.
		drive(scene.userCar, 0, 10);
		Assert.Equal(2, user.currentLap);
		Assert.Equal(-1, user.nextCheckPoint);
		Assert.Equal(3f, user.bestLapTime);
		Assert.Equal("2/2", scene.gameManager.currentLapTime.text);
		Assert.Matches("^01:(29|3[0-9]|4[0-4])$", scene.gameManager.playerBestTime.text);
		Assert.False(scene.ui.gameoverPopupUI.main.activeSelf);

		drive(scene.computerCars[0], 0, 10);
		Assert.Equal(3, computer.currentLap);
		Assert.Equal(3.5f, computer.elapsedTime);

		// Three frames later the user crosses again and the race ends. The second lap's 1.75 s is
		// the 4.75 s total less the first lap's 3 s.
		tick(3);
		drive(scene.userCar, 0);
		Assert.Equal(1.75f, user.bestLapTime);
		GameoverPopupUI table = scene.ui.gameoverPopupUI;
		Assert.True(table.main.activeSelf);
		// The computer car takes the first row and the user the second. Saved bus index 1 is shown
		// as "Bus 2".
		Assert.Equal(new[] { "Alex", "You" }, table.drivers.Take(2).Select(t => t.text));
		Assert.Equal(new[] { "Computer Bus 1", "Bus 2" }, table.vehicals.Take(2).Select(t => t.text));
		Assert.Equal(new[] { "3.5", "1.75" }, table.bestLapTime.Take(2).Select(t => t.text));
		// The computer car's total takes in its running lap.
		Assert.Equal(new[] { "4.75", "4.75" }, table.totalTime.Take(2).Select(t => t.text));
		// After the finish, eight more frames leave both the timer text and the user's elapsed
		// time unchanged.
		string time = scene.ui.timer.timerText.text;
		tick(8);
		Assert.Equal(time, scene.ui.timer.timerText.text);
		Assert.Equal(4.75f, user.elapsedTime);
	}

	[Fact]
	public void arrowFollowsThePointsPassedInOrderAndWayEventsFireOnFlips()
	{
		RaceScene scene = new RaceScene();
		// The heading offset is taken after 0.1 s: the car at 10 degrees (yaw 100), the arrow at point 0 (yaw 140).
		List<string> events = new List<string>();
		WWI_Vehical.WrongWay wrong = () => events.Add("wrong");
		WWI_Vehical.CorrectWay correct = () => events.Add("correct");
		Action<float[]> turnTo = yaws =>
		{
			WWI_Vehical.wrongWay += wrong;
			WWI_Vehical.correctWay += correct;
			foreach (float yaw in yaws)
			{
				scene.userCar.transform.rotation = Quaternion.Euler(0, yaw, 0);
				tick();
			}
			WWI_Vehical.wrongWay -= wrong;
			WWI_Vehical.correctWay -= correct;
		};
		tick(2);
		// Five frames with two changes of heading give just three events: an event fires when the
		// way flips, not on every frame.
		turnTo(new float[] { 185, 185, 270, 270, 185 });
		Assert.Equal(new[] { "correct", "wrong", "correct" }, events);

		Assert.Equal(0, scene.wwi.currentPoint);
		// Driving past point 1 moves the arrow to that point's outSide.
		drive(scene.userCar, 30, 40, 45, 50, 60);
		Assert.Equal(1, scene.wwi.currentPoint);
		Assert.Equal(scene.wwi.points[1].outSide.position, scene.wwi.arrow.transform.position);
		// The arrow at point 1 has yaw 230: yaw 60, less the start offset of 40, is 210 degrees off it; yaw 275 lines up.
		events.Clear();
		turnTo(new float[] { 60, 275 });
		Assert.Equal(new[] { "wrong", "correct" }, events);
		// Driving on further round the track does not move the arrow past point 1.
		drive(scene.userCar, 210, 220, 225, 230, 240);
		Assert.Equal(1, scene.wwi.currentPoint);
		// Driving back past point 1 drops to point 0 and puts the arrow at that point's inSide.
		drive(scene.userCar, 60, 50, 45, 40, 30);
		Assert.Equal(0, scene.wwi.currentPoint);
		Assert.Equal(scene.wwi.points[0].inSide.position, scene.wwi.arrow.transform.position);
	}

	[Fact]
	public void tiresTiltWhenTheRayMeetsTheGroundLayerAndTurnBackWhenItDoesNot()
	{
		RaceScene scene = new RaceScene();
		int enters = 0;
		// The static enter event fires once over the three frames on the ground.
		VehicalFunctionality.CarCollide_Enter entered = () => enters++;
		VehicalFunctionality.carCollide_Enter += entered;
		drive(scene.userCar, 10, 20, 30);
		VehicalFunctionality.carCollide_Enter -= entered;
		Assert.Equal(1, enters);
		// The tire is taken as the car's first child transform.
		Transform tire = scene.userCar.transform.Cast<Transform>().First();
		Assert.Equal(270, tire.localRotation.eulerAngles.z, 2);
		drive(scene.userCar, 190, 200);
		// A rotation q and its negative -q are the same turn, so an identity rotation is checked
		// through the absolute value of w.
		Assert.Equal(1, Math.Abs(tire.localRotation.w), 4);
	}

	[Fact]
	public void overSpeedWarnsOnFirstExceedThenEveryRecheckPeriod()
	{
		RaceScene scene = new RaceScene();
		List<float> warnings = new List<float>();
		VehicalSpeedMonitor.OverSpeedLimit warned = () => warnings.Add(Time.time);
		VehicalSpeedMonitor.onOverSpeedLimit += warned;
		float angle = 10;
		// 2 m a frame is 28.8 km/h, 5 m is 72 km/h, against the limit of 45.
		Action<float, int> driveAt = (metres, frames) => tick(frames, () => RaceScene.place(scene.userCar.transform, angle += metres / RaceScene.radius * 180 / (float)Math.PI));
		driveAt(2, 4);
		driveAt(5, 24);
		driveAt(2, 2);
		driveAt(5, 2);
		VehicalSpeedMonitor.onOverSpeedLimit -= warned;
		// A speed is read from the move made after the previous frame. So the first 5 m step, made
		// after 1.25 s, is first read as 72 km/h at 1.5 s. The 8 s warning comes after two frames
		// read back at 28.8 km/h.
		Assert.Equal(new[] { 1.5f, 6.25f, 8f }, warnings);
	}

	[Fact]
	public void hudCountdownTimerAndStartingPopup()
	{
		RaceScene scene = new RaceScene("Alex", "Sara");
		UIManager ui = scene.ui;
		Func<string> shown = () => string.Join(" ", ui.countdown.Where(c => c.activeSelf).Select(c => c.name));
		// Each call activates the next countdown object, and each object hides again some frames
		// after it was shown.
		ui.showCountdown();
		Assert.Equal("Countdown3", shown());
		tick(3);
		ui.showCountdown();
		Assert.Equal("Countdown3 Countdown2", shown());
		tick(1);
		Assert.Equal("Countdown2", shown());
		ui.showCountdown();
		ui.showCountdown();
		ui.showCountdown();
		Assert.Equal("Countdown3 Countdown2 Countdown1 CountdownGO", shown());
		tick(4);
		Assert.Equal("", shown());
		// 3 + 1 + 4 = 8 frames of 0.25 s make 2 s on the timer.
		Assert.Equal("00:02", ui.timer.timerText.text);
		// The fraction is dropped: 75 s is 1 minute 15 seconds.
		Assert.Equal("01:15", ui.timer.getFormatedTime(75.9f));

		ui.showStartingPopup(new[] { "You", "Alex", "Sara" }, new[] { "Bus 1", "Computer Bus 1", "Computer Bus 2" });
		Assert.True(ui.startingPopupUI.main.activeSelf);
		Assert.Equal(new[] { "Alex", "Computer Bus 1" }, new[] { ui.startingPopupUI.drivers[1].text, ui.startingPopupUI.vehicals[1].text });
		// The game manager keeps the driver names that were passed to the popup.
		Assert.Equal(new[] { "You", "Alex", "Sara" }, scene.gameManager.computer_Player_Names);
	}

	[Fact]
	public void waterScrollsItsWavesSwitchesDisplacementAndTakesTheLightDirection()
	{
		RaceScene scene = new RaceScene();
		Material material = scene.water.GetComponent<WaterBase>().sharedMaterial;
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		// Eight frames make time 2 s, so x is 1 * 2 / 20 * 0.5 = 0.05, and z is -0.05, which wraps
		// to 0.95.
		tick(8);
		// Offset = WaveSpeed (1, 2, -1, -2) * time / 20 * _WaveScale 0.5, each part wrapped into [0, 1).
		Vector4 offset = material.GetVector("_WaveOffset");
		Assert.Equal(new[] { 0.05f, 0.1f, 0.95f, 0.9f }, new[] { offset.x, offset.y, offset.z, offset.w }.Select(v => (float)Math.Round(v, 4)));
		Vector4 light = material.GetVector("_WorldLightDir");
		// The vectors are compared as one-decimal strings, so tiny float differences do not count.
		Assert.Equal(scene.sun.transform.forward.ToString(), new Vector3(light.x, light.y, light.z).ToString());
		// Disabling the displacement component is expected to switch the shader keyword from ON to
		// OFF.
		scene.water.GetComponent<GerstnerDisplace>().enabled = false;
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
		Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
	}

	[Fact]
	public void adPluginReportsItsVersion()
	{
		// The plugin's version type should report the number "5.4.1".
		MoPub.Version version = new MoPubSDKVersion();
		Assert.Equal("5.4.1", version.Number);
	}
}
