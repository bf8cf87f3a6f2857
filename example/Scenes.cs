// The race and garage scenes, built as the engine loads them: objects made under an inactive root, the fields set
// as the scene sets them, then the root switched on. The tests build the same scenes.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

public static class SceneParts
{
	/// <summary>
	/// The parent is set before any component is added, so scripts added later see the parent's
	/// active state: under an inactive root they get no Awake or OnEnable until the root is
	/// switched on. position is local, so under an unmoved root it is also the world position.
	/// </summary>
	public static GameObject make(string name, Transform parent, Vector3 position = default(Vector3))
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = position;
		return g;
	}
	public static Text text(string name, Transform parent) { return make(name, parent).AddComponent<Text>(); }
	/// <summary>
	/// The index is appended to the name: texts("OverNo", 5, hud) makes OverNo0 to OverNo4.
	/// </summary>
	public static Text[] texts(string name, int count, Transform parent)
	{
		return Enumerable.Range(0, count).Select(i => text(name + i, parent)).ToArray();
	}
	/// <summary>
	/// isTrigger decides whether contacts give trigger or collision messages; the tag is how
	/// scripts tell the boxes apart.
	/// </summary>
	public static Collider box(GameObject g, Vector3 size, bool isTrigger = false, string tag = "Untagged")
	{
		Collider c = g.AddComponent<Collider>();
		c.size = size;
		c.isTrigger = isTrigger;
		g.tag = tag;
		return c;
	}
}

/// <summary>
/// A round track of `radius` about the origin: the lap line at 0 degrees, checkpoints at 90, 180 and 270, wrong-way
/// points at 45, 135, 225 and 315, ground under the half from 0 to 180, water in the middle. driveVehicals holds three
/// buses, all off until GameManager shows the chosen one; each computer car carries its RankOfVehical on a child.
/// </summary>
public class RaceScene
{
	/// <summary>
	/// Program converts speeds to degrees with this radius; one lap is 2π × 40 ≈ 251.3 m.
	/// </summary>
	public const float radius = 40;
	/// <summary>
	/// The buses' raycast mask 1 &lt;&lt; 8 = 256 selects only this layer, so rays can hit only the
	/// ground box.
	/// </summary>
	public const int groundLayer = 8;
	public readonly GameObject root;
	public readonly GameManager gameManager;
	public readonly UIManager ui;
	public readonly WWI_Controller wwi;
	public readonly GameObject[] buses = new GameObject[3];
	public readonly GameObject[] computerCars;
	public readonly GameObject water, sun;

	public RaceScene(params string[] computerNames)
	{
		root = new GameObject("Race");
		// Built inactive so no script Awakes before its fields are set; GameManager.Awake indexes
		// driveVehicals by the saved bus, so that array must be filled before the root is switched
		// on.
		root.SetActive(false);
		Transform r = root.transform;

		ui = SceneParts.make("HUD", r).AddComponent<UIManager>();
		Transform hud = ui.transform;
		ui.playerPosText = SceneParts.text("Position", hud);
		// Five ranking rows and five game-over rows for a three-car race; unused rows keep empty
		// texts, which Program skips.
		ui.rankDetail = new RankUI { rank = SceneParts.make("Ranking", hud), rankDetails = new RankDetail[5] };
		for (int i = 0; i < 5; i++)
			ui.rankDetail.rankDetails[i] = new RankDetail { mainObj = SceneParts.make("Row" + i, hud), no = SceneParts.text("No" + i, hud), name = SceneParts.text("Name" + i, hud) };
		ui.startingPopupUI = new StartingPopupUI { main = SceneParts.make("StartingPopup", hud), rankNos = SceneParts.texts("StartNo", 3, hud), drivers = SceneParts.texts("StartDriver", 3, hud), vehicals = SceneParts.texts("StartVehical", 3, hud) };
		ui.gameoverPopupUI = new GameoverPopupUI { main = SceneParts.make("GameoverPopup", hud), rankNos = SceneParts.texts("OverNo", 5, hud), drivers = SceneParts.texts("OverDriver", 5, hud), vehicals = SceneParts.texts("OverVehical", 5, hud), bestLapTime = SceneParts.texts("OverBest", 5, hud), totalTime = SceneParts.texts("OverTotal", 5, hud) };
		ui.timer = SceneParts.make("Timer", hud).AddComponent<FScripts.FTimer>();
		ui.timer.timerText = SceneParts.text("TimerText", hud);
		ui.topBar = SceneParts.make("TopBar", hud);
		ui.pausePanel = SceneParts.make("PausePanel", hud);
		ui.loadingScreen = SceneParts.make("LoadingScreen", hud);
		ui.countdown = new[] { "3", "2", "1", "GO" }.Select(n => SceneParts.make("Countdown" + n, hud)).ToArray();
		// The countdown, popups, pause panel, loading screen and ranking start hidden; the top bar
		// and timer stay on.
		foreach (GameObject g in ui.countdown.Concat(new[] { ui.startingPopupUI.main, ui.gameoverPopupUI.main, ui.pausePanel, ui.loadingScreen, ui.rankDetail.rank }))
			g.SetActive(false);

		gameManager = SceneParts.make("GameManager", r).AddComponent<GameManager>();
		gameManager.uIManagerScript = ui;
		gameManager.currentLapTime = SceneParts.text("LapText", hud);
		gameManager.playerBestTime = SceneParts.text("BestTimeText", hud);

		RankCalculatorController ranking = SceneParts.make("RankCalculator", r).AddComponent<RankCalculatorController>();
		ranking.checkpointsParent = SceneParts.make("Checkpoints", r);
		// The checkpoint triggers are children of checkpointsParent in the order 90, 180, 270; the
		// parent sits at the origin, so onTrack gives their world positions.
		foreach (float angle in new float[] { 90, 180, 270 })
			SceneParts.box(SceneParts.make("Checkpoint" + angle, ranking.checkpointsParent.transform, onTrack(angle)), new Vector3(6, 4, 6), true, Constants.TAG_CHECKPOINT);
		// The lap line is a trigger at 0 degrees, at (0, 0.5, 40), outside checkpointsParent.
		SceneParts.box(SceneParts.make("LapLine", r, onTrack(0)), new Vector3(6, 4, 6), true, Constants.TAG_LAP);

		wwi = SceneParts.make("WrongWay", r).AddComponent<WWI_Controller>();
		wwi.arrow = SceneParts.make("Arrow", r);
		wwi.arrow.AddComponent<ArrowAnim>();
		// Each point has its in box 5 degrees before its angle and its out box 5 degrees after, so
		// a car driving forward meets in before out.
		wwi.points = new[] { 45f, 135f, 225f, 315f }.Select(angle => wrongWayPoint(angle, r)).ToArray();

		// Centred at x = 40 and 80 wide, the ground spans x from 0 to 80 with its top at y = 0;
		// onTrack's x = 40·sin(angle) is at least 0 only from 0 to 180 degrees, so only that half
		// lies over it.
		GameObject ground = SceneParts.make("Ground", r, new Vector3(radius, -0.5f, 0));
		ground.layer = groundLayer;
		SceneParts.box(ground, new Vector3(2 * radius, 1, 3 * radius));

		sun = SceneParts.make("Sun", r);
		sun.transform.rotation = Quaternion.Euler(50, 330, 0);
		water = SceneParts.make("Water", r, new Vector3(0, -1, 0));
		// The renderer and WaterBase share this one material, so a value written through either is
		// read through the other.
		Material waterMaterial = new Material();
		waterMaterial.SetVector("WaveSpeed", new Vector4(1, 2, -1, -2));
		waterMaterial.SetFloat("_WaveScale", 0.5f);
		water.AddComponent<MeshRenderer>().sharedMaterial = waterMaterial;
		water.AddComponent<WaterBase>().sharedMaterial = waterMaterial;
		water.AddComponent<WaterBasic>();
		water.AddComponent<GerstnerDisplace>();
		water.AddComponent<SpecularLighting>().specularLight = sun.transform;

		gameManager.driveVehicals = new DriveVehical[buses.Length];
		for (int i = 0; i < buses.Length; i++)
		{
			buses[i] = SceneParts.make("Bus " + (i + 1), r);
			// Switched off before any script is added, so each bus's scripts stay asleep until
			// GameManager.Awake activates the saved one; the other buses never Awake.
			buses[i].SetActive(false);
			// Every bus starts at 10 degrees, the user's starting angle in Program.
			place(buses[i].transform, 10);
			SceneParts.box(buses[i], new Vector3(2, 1, 2));
			// Every bus is marked as the user's, but FindObjectsOfType skips inactive objects, so
			// GameManager finds only the one active bus.
			buses[i].AddComponent<RankOfVehical>().isUser = true;
			buses[i].AddComponent<WWI_Vehical>().wwiControllerScript = wwi;
			VehicalFunctionality functionality = buses[i].AddComponent<VehicalFunctionality>();
			functionality.raycastCollideLayer = 1 << groundLayer;
			// Every bus shares the wrong-way controller's single arrow.
			functionality.arrow = wwi.arrow.GetComponent<ArrowAnim>();
			buses[i].AddComponent<RCC_CarControllerV3>();
			buses[i].AddComponent<VehicalSpeedMonitor>();
			foreach (string side in new[] { "FrontLeft", "FrontRight", "RearLeft", "RearRight" })
				SceneParts.make("Tire" + side, buses[i].transform).AddComponent<TireUpDown>();
			gameManager.driveVehicals[i] = new DriveVehical { driver = buses[i] };
		}

		computerCars = new GameObject[computerNames.Length];
		for (int i = 0; i < computerNames.Length; i++)
		{
			computerCars[i] = SceneParts.make("Computer Car " + (i + 1), r);
			// Computer car i sits at 14 + 4i degrees: 14 and 18 for two names, as Program expects.
			place(computerCars[i].transform, 14 + 4 * i);
			// The box and RankOfVehical sit on this child, whose name GameManager puts in the
			// game-over vehicle column; Program moves the parent.
			GameObject driver = SceneParts.make("Computer Bus " + (i + 1), computerCars[i].transform);
			SceneParts.box(driver, new Vector3(2, 1, 2));
			driver.AddComponent<RankOfVehical>().userName = computerNames[i];
		}
		root.SetActive(true);
	}

	/// <summary>
	/// The first active bus; Linq First throws if none is active, so this works only after
	/// GameManager.Awake has switched one on.
	/// </summary>
	public GameObject userCar { get { return buses.First(b => b.activeSelf); } }

	/// <summary>
	/// Degrees to a point at height 0.5: x from sine and z from cosine, so 0 gives (0, 0.5, 40) and
	/// 90 gives (40, 0.5, 0); seen from above, angles grow clockwise.
	/// </summary>
	public static Vector3 onTrack(float angle)
	{
		double a = angle * Math.PI / 180;
		return new Vector3((float)(radius * Math.Sin(a)), 0.5f, (float)(radius * Math.Cos(a)));
	}

	/// <summary>Puts a car at `angle` degrees round the track, facing along it (or back when reversed).</summary>
	public static void place(Transform car, float angle, bool reversed = false)
	{
		car.position = onTrack(angle);
		// A yaw of angle + 90 faces along increasing angle: at 0 degrees the car is at z = 40, and
		// yaw 90 faces +x, where sine grows; reversed adds 270 and faces -x there.
		car.rotation = Quaternion.Euler(0, angle + (reversed ? 270 : 90), 0);
	}

	static WWI_Point wrongWayPoint(float angle, Transform parent)
	{
		// The point is made at the origin with no rotation, so the local positions of its boxes
		// and the world poses place gives its sides all match the track angles.
		WWI_Point point = SceneParts.make("Point" + angle, parent).AddComponent<WWI_Point>();
		point.inBox = SceneParts.make("InBox", point.transform, onTrack(angle - 5)).AddComponent<MeshRenderer>();
		point.outBox = SceneParts.make("OutBox", point.transform, onTrack(angle + 5)).AddComponent<MeshRenderer>();
		SceneParts.box(point.inBox.gameObject, new Vector3(6, 4, 6), true, Constants.TAG_WWI_IN);
		SceneParts.box(point.outBox.gameObject, new Vector3(6, 4, 6), true, Constants.TAG_WWI_OUT);
		point.inSide = SceneParts.make("InSide", point.transform).transform;
		point.outSide = SceneParts.make("OutSide", point.transform).transform;
		place(point.inSide, angle - 5);
		place(point.outSide, angle + 5);
		return point;
	}
}

/// <summary>
/// The garage: three buses (bus 1 free, then 500 and 1500), each shown one at a time and dropped onto the water floor,
/// the shared menus and coins text, the sound manager and the free-cash dialogues.
/// </summary>
public class GarageScene
{
	public readonly GameObject root, floor;
	public readonly VehicalSelectionController garage;
	public readonly SharedContent sharedContent;
	public readonly WatchVideo watchVideo;
	public readonly GTSoundManager sound;

	public GarageScene()
	{
		root = new GameObject("Garage");
		// Inactive while it is built, as in RaceScene, so the scripts Awake with their fields
		// already set.
		root.SetActive(false);
		Transform r = root.transform;

		sound = SceneParts.make("Sound", r).AddComponent<GTSoundManager>();
		sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
		// PlayMusic indexes clips by the SoundName value, so index 0 is BTNClickSFX and index 1
		// PurchaseSFX.
		sound.clips = new[] { new AudioClip { name = "click" }, new AudioClip { name = "purchase" } };

		sharedContent = SceneParts.make("SharedContent", r).AddComponent<SharedContent>();
		sharedContent.mainMenu = SceneParts.make("MainMenu", r);
		sharedContent.levelselection = SceneParts.make("LevelSelection", r);
		sharedContent.coinsText = SceneParts.text("Coins", r);

		watchVideo = SceneParts.make("WatchVideo", r).AddComponent<WatchVideo>();
		watchVideo.rewardedDialogue = SceneParts.make("RewardedDialogue", r);
		watchVideo.awardedDialogue = SceneParts.make("AwardedDialogue", r);
		watchVideo.moreVideoPopUP = SceneParts.make("MoreVideoPopUp", r);
		watchVideo.oneVideoPopUp = SceneParts.make("OneVideoPopUp", r);
		watchVideo.rewardedText = SceneParts.text("RewardedText", r);
		watchVideo.playerCashText = SceneParts.text("PlayerCash", r);
		watchVideo.freeCashBTN = SceneParts.make("FreeCashButton", r).AddComponent<Button>();

		// The floor's centre is at -0.5 and it is 1 high, so its top is y = 0.
		floor = SceneParts.make("WaterFloor", r, new Vector3(0, -0.5f, 0));
		// A solid box, not a trigger, so a bus landing on it gets OnCollisionEnter rather than
		// OnTriggerEnter.
		SceneParts.box(floor, new Vector3(20, 1, 20), false, Constants.TAG_FLOOR);

		garage = SceneParts.make("BusSelection", r).AddComponent<VehicalSelectionController>();
		garage.sharedContent = sharedContent;
		garage.cameraSphere = SceneParts.make("CameraSphere", r);
		garage.cameraSphere.AddComponent<TweenRotation>().to = new Vector3(0, 30, 0);
		garage.backBtn = SceneParts.make("BackButton", r);
		garage.nextBtn = SceneParts.make("NextButton", r);
		garage.SelectBtn = SceneParts.make("SelectButton", r);
		garage.SelectedBtn = SceneParts.make("SelectedButton", r);
		garage.buyBtn = SceneParts.make("BuyButton", r);
		garage.ribbonsParticals = SceneParts.make("Ribbons", r).AddComponent<ParticleSystem>();
		garage.unlockPanel = SceneParts.make("UnlockPanel", r);
		garage.watchVideoPanel = SceneParts.make("WatchVideoPanel", r);
		garage.unlockPCashText = SceneParts.text("UnlockCash", r);
		garage.watchVideoCashText = SceneParts.text("WatchVideoCash", r);
		// Prices in coins, by bus index; bus 1 is free.
		float[] prices = { 0, 500, 1500 };
		garage.vehicals = new vehicalSelectionInfo[prices.Length];
		for (int i = 0; i < prices.Length; i++)
		{
			// Each bus starts at y = 3, 2.5 above the floor at its lowest point, so dropBuses has
			// a fall to run.
			GameObject bus = SceneParts.make("Bus " + (i + 1), r, new Vector3(0, 3, 0));
			SceneParts.box(bus, new Vector3(2, 1, 2));
			bus.AddComponent<VehicalSelectionVehicalFall>().waterParticals = new[] { SceneParts.make("Splash", bus.transform).AddComponent<ParticleSystem>() };
			// Each entry has its own lock, buy, select and selected objects, apart from the
			// controller's shared buttons.
			garage.vehicals[i] = new vehicalSelectionInfo { vehical = bus, vehicalModel = SceneParts.make("Model " + (i + 1), r), unlockCash = prices[i], buyText = SceneParts.text("BuyText", r), locked = SceneParts.make("Lock", r), buyBtn = SceneParts.make("Buy", r), selectBtn = SceneParts.make("Select", r), selectedBtn = SceneParts.make("Selected", r) };
			garage.vehicals[i].buyText.text = "Buy {##}";
			// Buses and models start hidden until the selection controller shows one.
			bus.SetActive(false);
			garage.vehicals[i].vehicalModel.SetActive(false);
		}
		// Menus, dialogues and panels start hidden; the shared buttons and the coins text stay on.
		foreach (GameObject g in new[] { sharedContent.mainMenu, sharedContent.levelselection, watchVideo.awardedDialogue, watchVideo.moreVideoPopUP, watchVideo.oneVideoPopUp, watchVideo.rewardedDialogue, garage.unlockPanel, garage.watchVideoPanel })
			g.SetActive(false);
		root.SetActive(true);
	}

	/// <summary>The engine's gravity: a shown bus drops until it rests on the floor.</summary>
	public void dropBuses(float deltaTime)
	{
		// Buses fall 10 units per second, clamped to stop at y = 0.5, where the box bottom meets
		// the floor top: from y = 3 with 0.1 s frames they move 1, 1, then 0.5. The stub's overlap
		// test is inclusive, so a resting bus still counts as touching.
		foreach (vehicalSelectionInfo bus in garage.vehicals.Where(b => b.vehical.activeSelf && b.vehical.transform.position.y > 0.5f))
			bus.vehical.transform.position = bus.vehical.transform.position + new Vector3(0, -Math.Min(10 * deltaTime, bus.vehical.transform.position.y - 0.5f), 0);
	}
}
