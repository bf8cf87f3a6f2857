/*
 * Tests for the garage screen and the saved progress store, each starting from SceneTest's fresh
 * run with 0.25 s frames. The first test walks one path through the bus browser: it browses to an
 * unowned bus, earns cash from a video, buys the bus, then selects it. The others check that the
 * shown bus splashes and is reset when hidden, that the free cash gift is given once and is still
 * remembered after the engine is reset, and the defaults and limits of the saved settings.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : SceneTest
{
	[Fact]
	public void busSelectionBrowsesBuysAndSelectsOwnedBuses()
	{
		GarageScene scene = new GarageScene();
		VehicalSelectionController garage = scene.garage;
		// Joins the names of whichever of the three main buttons are active, so the expected
		// result is a single name such as "SelectedButton" when exactly one is shown.
		Func<string> onScreen = () => string.Join(" ", new[] { garage.SelectBtn, garage.SelectedBtn, garage.buyBtn }.Where(b => b.activeSelf).Select(b => b.name));
		// One word per bus, checked in the order Selected, Select, Buy, with "-" when none of the
		// three is active; this shows each bus's own button state at once.
		Func<string> perBus = () => string.Join(" ", garage.vehicals.Select(b => b.selectedBtn.activeSelf ? "Selected" : b.selectBtn.activeSelf ? "Select" : b.buyBtn.activeSelf ? "Buy" : "-"));
		tick();
		Assert.Equal("SelectedButton", onScreen());
		// At the start there are three buses: bus 0 is selected and buses 1 and 2 are not owned.
		Assert.Equal("Selected Buy Buy", perBus());
		Assert.Equal("Buy 500", garage.vehicals[1].buyText.text);

		garage.nextBtnClick();
		Assert.Equal("BuyButton", onScreen());
		Assert.True(garage.vehicals[1].vehical.activeSelf && garage.backBtn.activeSelf);
		Assert.False(garage.vehicals[0].vehical.activeSelf);
		// With 0 cash, selecting the unowned bus opens the watch-video panel showing its 500
		// price, not the unlock panel.
		garage.selectVehical();
		Assert.True(garage.watchVideoPanel.activeSelf);
		Assert.False(garage.unlockPanel.activeSelf);
		Assert.Equal("500", garage.watchVideoCashText.text);
		// Watching the video takes cash from 0 to 50, updates the shared coins text and closes the
		// panel.
		garage.wathcVideo();
		Assert.Equal(50, playerPrefs.getTotalCash());
		Assert.Equal("50", scene.sharedContent.coinsText.text);
		Assert.False(garage.watchVideoPanel.activeSelf);
		// Level selection stays closed while the bus on show is not owned.
		garage.openLevelSelection();
		Assert.False(scene.sharedContent.levelselection.activeSelf);

		// 50 + 450 makes exactly the 500 price, so this time selecting opens the unlock panel and
		// buying leaves 0.
		playerPrefs.incTotalCash(450);
		garage.selectVehical();
		Assert.Equal("500  $", garage.unlockPCashText.text);
		garage.buyYesClick();
		Assert.Equal(0, playerPrefs.getTotalCash());
		Assert.Equal(1, playerPrefs.getUnlockedBus(1));
		// Buying only unlocks the bus: bus 1 now shows Select while bus 0 keeps Selected.
		Assert.Equal("Select Selected Buy", perBus());
		Assert.False(garage.unlockPanel.activeSelf);
		Assert.Equal("purchase", scene.sound.audioSource.clip.name);

		// Bus 2 is the last one, so the next button is hidden on it.
		garage.nextBtnClick();
		Assert.Equal("BuyButton", onScreen());
		Assert.False(garage.nextBtn.activeSelf);
		// Going back to the owned bus 1 and selecting it saves it as the selected bus and plays
		// the click sound.
		garage.backBtnClick();
		Assert.Equal("SelectButton", onScreen());
		garage.selectVehical();
		Assert.Equal("SelectedButton", onScreen());
		Assert.Equal(1, playerPrefs.getSelectedBus());
		Assert.Equal("click", scene.sound.audioSource.clip.name);
		// With an owned bus on show, level selection opens and the garage is hidden.
		garage.openLevelSelection();
		Assert.True(scene.sharedContent.levelselection.activeSelf);
		Assert.False(garage.gameObject.activeSelf);
	}

	[Fact]
	public void shownBusSplashesOnTheFloorAndIsPutBackWhenHidden()
	{
		GarageScene scene = new GarageScene();
		GameObject bus = scene.garage.vehicals[0].vehical;
		ParticleSystem splash = bus.GetComponent<VehicalSelectionVehicalFall>().waterParticals[0];
		// The drop runs after the first frame, so the splash should only start playing on the
		// frame that follows.
		tick(1, () => scene.dropBuses(0.25f));
		Assert.False(splash.isPlaying);
		tick();
		Assert.True(splash.isPlaying);
		// Moving to the next bus stops the hidden bus's splash and puts it back at local (0, 3,
		// 0).
		scene.garage.nextBtnClick();
		Assert.False(splash.isPlaying);
		Assert.Equal(new Vector3(0, 3, 0), bus.transform.localPosition);
	}

	[Fact]
	public void freeCashIsGivenOnceAndItsButtonStaysOffOnLaterStarts()
	{
		GarageScene scene = new GarageScene();
		WatchVideo gift = scene.watchVideo;
		tick();
		// The second call gives nothing more: cash stays at 500 and the button is left
		// non-interactable.
		gift.FreeCash();
		gift.FreeCash();
		Assert.Equal(500, playerPrefs.getTotalCash());
		Assert.Equal("500 Cash", gift.rewardedText.text);
		Assert.Equal("500", gift.playerCashText.text);
		Assert.False(gift.freeCashBTN.interactable);
		// Eleven more frames (2.75 s) after the gift the awarded dialogue is shown, and one frame
		// later it is hidden.
		tick(11);
		Assert.True(gift.awardedDialogue.activeSelf);
		tick();
		Assert.False(gift.awardedDialogue.activeSelf);

		// Opening the more-videos confirmation is expected to close the rewarded dialogue.
		gift.Open_Dialogue(gift.rewardedDialogue);
		gift.Open_Confirmation_Dialogue_More_Videos(2);
		Assert.True(gift.moreVideoPopUP.activeSelf);
		Assert.False(gift.rewardedDialogue.activeSelf);
		gift.Disable_GameObject(gift.moreVideoPopUP);
		Assert.False(gift.moreVideoPopUP.activeSelf);

		// Only the engine is reset here, not the saved settings, so the new scene must read back
		// the 500 cash and the already-given gift.
		Engine.Reset();
		scene = new GarageScene();
		tick();
		Assert.False(scene.watchVideo.freeCashBTN.interactable);
		Assert.Equal("500", scene.watchVideo.playerCashText.text);
	}

	[Fact]
	public void savedProgressRules()
	{
		// The defaults of an empty store: user name "You", 2 laps, and level 1 unlocked.
		Assert.Equal("You", playerPrefs.getUserName());
		Assert.Equal(2, playerPrefs.getLaps());
		Assert.Equal(1, playerPrefs.getMaxUnlockedLvl());
		// The count is incremented rather than overwritten: 1 + 2 = 3.
		playerPrefs.incMaxUnlockedLvl(2);
		Assert.Equal(3, playerPrefs.getMaxUnlockedLvl());

		playerPrefs.setTotalCash(100);
		// Deducting more than the balance fails and leaves the cash unchanged, while deducting
		// exactly the balance succeeds and leaves 0.
		Assert.False(playerPrefs.deductTotalCash(101));
		Assert.Equal(100, playerPrefs.getTotalCash());
		Assert.True(playerPrefs.deductTotalCash(100));
		Assert.Equal(0, playerPrefs.getTotalCash());

		playerPrefs.setUnlockedBus(2, 1);
		// Buses that were never set read 0 (locked), and only bus 2 reads 1.
		Assert.Equal(new[] { 0, 0, 1 }, new[] { 0, 1, 2 }.Select(playerPrefs.getUnlockedBus));
		// The two setter and getter names are expected to store and read the same value.
		playerPrefs.setSelectedVehical(2);
		Assert.Equal(2, playerPrefs.getSelectedBus());

		Assert.Equal(0, playerPrefs.getRateUs());
		playerPrefs.setRateUs();
		Assert.Equal(1, playerPrefs.getRateUs());
		// The Chartboost check starts at 1, and each update flips it between 1 and 0.
		Assert.Equal(1, playerPrefs.getChartboostChk());
		playerPrefs.updateChartboostChk();
		Assert.Equal(0, playerPrefs.getChartboostChk());
		playerPrefs.updateChartboostChk();
		Assert.Equal(1, playerPrefs.getChartboostChk());
	}
}
