/*
 * Drives both scenes through the builders in example/Program.cs and checks the results in
 * PlayerPrefs, in the on or off state of objects found by name, and in the ad and analytics lines
 * written to the console. The constructor resets the shared static prefs, the time scale and the
 * gameplaymanager flags, re-registers the builders, and redirects the console into this test's
 * log. Every test must call Open before it uses V or G. Timed behaviour is checked by running
 * frames with Engine.Run to just before and just after the expected moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CoverShooter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the scripts' flags are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each of the scripts' tasks through the scenes that the example builds, then the rules they rest on.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects every console line of one test, because the constructor points Console.Out here.
	/// </summary>
	readonly StringWriter log = new();

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		// These static flags keep their values from one test to the next, so each test starts with
		// them cleared.
		gameplaymanager.landingFlag = gameplaymanager.missionCompleteFlag = gameplaymanager.missionFailedFlag = false;
		Scenes.Register();
		Console.SetOut(log);
	}

	/// <summary>
	/// The prefs are written before the load, so the scripts see them when they wake during the
	/// single frame that builds the scene and runs Start and the first Update.
	/// </summary>
	static void Open(int scene, params (string key, int value)[] prefs)
	{
		foreach (var (key, value) in prefs)
			PlayerPrefs.SetInt(key, value);
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Throws if no object has that name, and it only finds objects of the open scene, because each
	/// load clears the object list.
	/// </summary>
	static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
	/// <summary>
	/// Reads activeSelf, not activeInHierarchy, so a child reports on even while its parent is off.
	/// </summary>
	static bool On(string name) => Find(name).activeSelf;
	/// <summary>
	/// These casts throw when the other scene is open.
	/// </summary>
	static VehicalSelection V => (VehicalSelection)Scenes.Script;
	static gameplaymanager G => (gameplaymanager)Scenes.Script;
	/// <summary>
	/// Lines are split on '\n' and trimmed, so the '\r' of a Windows line ending still matches.
	/// </summary>
	int Count(string line) => log.ToString().Split('\n').Count(l => l.TrimEnd() == line);

	void Logged(params string[] lines)
	{
		foreach (var line in lines)
			Assert.True(Count(line) > 0, line);
	}

	[Fact]
	public void OpeningTheScreenFadesTheOverlayShowsCoinsSkinLocksAndFirstSkins()
	{
		Open(0, ("PlayerCoins", 500), ("V0L2", 1));
		Logged("ad: Hidebanner");
		Assert.Equal(0f, Find("BlackScreen").GetComponent<Image>().color.a);
		Assert.True(On("BlackScreen"));
		// 0.3 s is 18 frames. By then the overlay is off, but the top banner has not been called
		// yet; it comes within the next 0.8 s.
		Engine.Run(0.3f);
		Assert.False(On("BlackScreen"));
		Assert.Equal(0, Count("ad: AdmobBannerTopCenter"));
		Engine.Run(0.8f);
		Assert.Equal(1, Count("ad: AdmobBannerTopCenter"));
		Assert.Equal("500", V.userCoin.text);
		Assert.False(On("skinLock1"));
		Assert.True(On("skinLock2"));
		// Each vehicle's material starts on its first skin, which is texture i * 3.
		for (var i = 0; i < 7; i++)
			Assert.Same(V.WeaponTexture[i * 3], V.weaponMats[i].mainTexture);
	}

	[Fact]
	public void BrowsingShowsEachVehicleWithItsLocksPriceAndThumbnails()
	{
		// With V2L and V2L3 set, vehicle 2 is expected to show neither Lock, UnlockBtn, buyImage
		// nor skinLock2.
		Open(0, ("V2L", 1), ("V2L3", 1));
		V.ClickSecondImage();
		V.OnClickRight();
		// Moving to the next vehicle puts vehicle 0's material back on texture 0, although its
		// second skin was being previewed.
		Assert.Same(V.WeaponTexture[0], V.weaponMats[0].mainTexture);
		Assert.False(V.Busues[0].activeSelf);
		Assert.True(V.Busues[1].activeSelf);
		Assert.True(On("Lock") && On("UnlockBtn") && On("buyImage"));
		Assert.Equal("5000", V.priceTxt.text);
		// Vehicle 1's thumbnails are sprites 3 to 5, and its price is 5000 * 1.
		Assert.Equal(new[] { "Sprite3", "Sprite4", "Sprite5" }, V.WeaponPlaces.Select(p => p.sprite.name));
		V.OnClickRight();
		Assert.False(On("Lock") || On("UnlockBtn") || On("buyImage") || On("skinLock2"));
		V.OnClickLeft();
		V.OnClickLeft();
		Assert.True(V.Busues[0].activeSelf);
		Assert.False(On("Lock") || On("UnlockBtn"));
		Assert.True(On("skinLock2"));
		Assert.Equal("0", V.priceTxt.text);
	}

	[Fact]
	public void BrowsingStopsAtTheFirstAndTheLastVehicle()
	{
		Open(0);
		V.OnClickLeft();
		Assert.True(V.Busues[0].activeSelf);
		// Six clicks reach vehicle 6, and the seventh leaves it there, with its thumbnails
		// starting at sprite 18 = 6 * 3.
		for (var i = 0; i < 7; i++)
			V.OnClickRight();
		Assert.True(V.Busues[6].activeSelf);
		Assert.Equal(1, V.Busues.Count(b => b.activeSelf));
		Assert.Equal("Sprite18", V.WeaponPlaces[0].sprite.name);
	}

	[Fact]
	public void StatBarsMoveTowardTheShownVehiclesStats()
	{
		Open(0);
		// The bars start near full at 0.99. After 120 frames they lie in a narrow band around
		// vehicle 0's stats, for example 0.29 to 0.316 for Speed, which is 0.3.
		Assert.Equal(0.99f, V.Speed.fillAmount, 3);
		Engine.Run(2);
		foreach (var (bar, stats) in new[] { (V.Speed, V.SpeedArr), (V.Acceleration, V.ACCArr), (V.Hand, V.HandArr), (V.Power, V.PowerArr) })
			Assert.InRange(bar.fillAmount, stats[0] - 0.01f, stats[0] + 0.016f);
	}

	[Fact]
	public void PreviewingASkinShowsItsTextureAndALockedSkinItsPriceAndOwnLock()
	{
		Open(0, ("V0L2", 1));
		// Previewing shows the skin's texture even while that skin is locked; the third skin of
		// vehicle 0 is priced 20000.
		V.ClickThirdImage();
		Assert.Same(V.WeaponTexture[2], V.weaponMats[0].mainTexture);
		Assert.Equal("20000", V.priceTxt.text);
		Assert.True(On("SkinBuyBtn") && On("skinLock2") && On("Lock"));
		Assert.False(On("skinLock1"));
		V.ClickSecondImage();
		Assert.Same(V.WeaponTexture[1], V.weaponMats[0].mainTexture);
		Assert.False(On("SkinBuyBtn") || On("skinLock1"));
		V.ClickFirstImage();
		Assert.Same(V.WeaponTexture[0], V.weaponMats[0].mainTexture);
	}

	[Fact]
	public void BuyingAVehicleTakesItsPriceAndUnlocksIt()
	{
		Open(0, ("PlayerCoins", 6000));
		V.OnClickRight();
		V.OnclickBuy();
		// 6000 coins less vehicle 1's price of 5000 leaves 1000, and V1L records the unlock.
		Assert.Equal(1000, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal("1000", V.userCoin.text);
		Assert.Equal(1, PlayerPrefs.GetInt("V1L"));
		Assert.False(On("Lock") || On("UnlockBtn"));
		Logged("analytics: Weapon_Tried_To_Buy Item_Id=1", "analytics: Weapon_Bought Item_Id=1");
	}

	[Fact]
	public void APurchaseShortOfCoinsSavesNothingAndShowsThePopup()
	{
		// 4999 is one coin short of 5000, so nothing is saved, Guns is hidden, and the insufficent
		// popup shows; a skin purchase with the same coins fails the same way.
		Open(0, ("PlayerCoins", 4999));
		V.OnClickRight();
		V.OnclickBuy();
		Assert.Equal(4999, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("V1L"));
		Assert.False(On("Guns"));
		Assert.True(On("insufficent"));
		Assert.Equal(0, Count("analytics: Weapon_Bought Item_Id=1"));
		Find("insufficent").SetActive(false);
		V.ClickSecondImage();
		V.BuySkin2();
		Assert.Equal(0, PlayerPrefs.GetInt("V1L2"));
		Assert.True(On("insufficent"));
	}

	[Fact]
	public void BuyingSkinsUnlocksEachWithItsOwnLock()
	{
		// The V0L2 and V0L3 keys are set by BuySkin2 depending on which thumbnail was last
		// clicked.
		Open(0, ("PlayerCoins", 20000));
		V.ClickSecondImage();
		Assert.Equal("12000", V.priceTxt.text);
		V.BuySkin2();
		Assert.Equal(1, PlayerPrefs.GetInt("V0L2"));
		Assert.False(On("skinLock1"));
		V.ClickThirdImage();
		V.BuySkin2();
		Assert.Equal(1, PlayerPrefs.GetInt("V0L3"));
		Assert.False(On("skinLock1") || On("skinLock2") || On("SkinBuyBtn"));
	}

	[Fact]
	public void ChoosingSavesTheVehicleAndOpensTheNextPanel()
	{
		Open(0);
		V.OnClickRight();
		V.OnClickNext();
		Logged("analytics: Weapon_Selected Item_Id=1", "ad: showSelectionAdd");
		Assert.Equal(1, PlayerPrefs.GetInt("VS"));
		Assert.Equal(1, PlayerPrefs.GetInt("GunId"));
		Assert.True(On("AnimatedLoadingScene"));
		Assert.False(On("Current") || V.Busues[1].activeSelf);
		// The big banner comes within 0.5 s, but the Next panel only appears between 0.5 s and 3.3
		// s after the choice.
		Engine.Run(0.5f);
		Logged("ad: AdmobBannerBigBanner");
		Assert.False(On("Next"));
		Engine.Run(2.8f);
		Assert.True(On("Next"));
	}

	[Fact]
	public void BackOpensTheBackPanelThenDropsTheOverlay()
	{
		Open(0);
		V.OnClickBack();
		Logged("ad: showMainMenuAdd");
		Assert.True(On("AnimatedLoadingScene"));
		// After 3.3 s the Back panel and the overlay are on, and the overlay is gone 0.3 s later.
		Engine.Run(3.3f);
		Assert.True(On("Back") && On("BlackScreen"));
		Engine.Run(0.3f);
		Assert.False(On("BlackScreen"));
	}

	[Fact]
	public void ShowVehicalShowsTheVehicleAgainAfterThePanelHidIt()
	{
		Open(0);
		V.OnClickNext();
		Assert.False(V.Busues[0].activeSelf);
		V.showVehical();
		Assert.True(V.Busues[0].activeSelf);
	}

	[Fact]
	public void MissionZeroOpensWithTheParachuteAndItsTutorial()
	{
		// With MS unset it reads 0, which is the parachute mission: the player is off and the
		// tutorial hands appear in turn.
		Open(1);
		Assert.True(On("lvl1") && On("CircleParticles") && On("Joystickhand"));
		Assert.False(On("shootingUI") || On("Player"));
		Assert.Equal("Successfully Land Near Enemy Base", G.objectiveTxt.text);
		Logged("ad: AdmobBannerTopCenter");
		// Joystickhand is off by 2.1 s, ParaChutehand is on by 5.1 s and off again by 8.1 s.
		Engine.Run(2.1f);
		Assert.False(On("Joystickhand") || On("ParaChutehand"));
		Engine.Run(3);
		Assert.True(On("ParaChutehand"));
		Engine.Run(3);
		Assert.False(On("ParaChutehand"));
	}

	[Fact]
	public void LaterMissionsPlaceThePlayerOnTheirLevel()
	{
		// MS 6 selects lvl3, Mission7 and the start position at x = 70; reopening with MS 5 gives
		// lvl2 with the scope button.
		Open(1, ("MS", 6));
		Assert.True(On("lvl3") && On("Player") && On("mainCamera") && On("Mission7"));
		Assert.False(On("lvl2") || On("parachuteUI") || On("Scopebtn"));
		Assert.Equal(G.Playerpositions[6].transform.position, Scenes.Player.transform.position);
		Engine.Run(5.1f);
		Assert.False(On("objective"));
		Open(1, ("MS", 5));
		Assert.True(On("lvl2") && On("Scopebtn"));
		Assert.False(On("lvl3"));
	}

	[Fact]
	public void LandingStartsTheFirstMissionOnFoot()
	{
		Open(1);
		// The flag takes effect in the next frame's Update, which puts the player at start
		// position 0, x = 10.
		Scenes.Command("land");
		Engine.Frame();
		Assert.False(On("lvl1") || On("CircleParticles") || On("parachuteUI"));
		Assert.True(On("Mission1") && On("shootingUI") && On("Player") && On("mainCamera"));
		Assert.Equal(G.Playerpositions[0].transform.position, Scenes.Player.transform.position);
	}

	[Fact]
	public void CompletingAMissionPaysRaisesProgressAndShowsThePanel()
	{
		// Finishing with MS 2 logs Mission_3, raises the coins from 100 to 350, and sets Mission
		// to 3. The panel opens and time stops about 3 s later.
		Open(1, ("MS", 2), ("PlayerCoins", 100));
		Scenes.Command("complete");
		Engine.Frame();
		Logged("analytics: Mission_3_Completed Count=1");
		Assert.Equal(350, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(3, PlayerPrefs.GetInt("Mission"));
		Assert.True(Crosshair.GameComplete);
		Engine.Run(3.1f);
		Logged("analytics: Mission_Complete Count=1", "ad: showSuccessAdd");
		Assert.Equal(0, Time.timeScale);
		Assert.True(On("completePanal"));
	}

	[Fact]
	public void ProgressOnlyRisesAndIsWrittenBackOnlyBelowTheNextMission()
	{
		// A stored Mission of 5 is kept, and the MS of 9 written after opening is left unchanged
		// by OnClickNext.
		Open(1, ("MS", 2), ("Mission", 5));
		Scenes.Command("complete");
		Engine.Frame();
		Assert.Equal(5, PlayerPrefs.GetInt("Mission"));
		PlayerPrefs.SetInt("MS", 9);
		G.OnClickNext();
		Assert.Equal(9, PlayerPrefs.GetInt("MS"));
	}

	[Fact]
	public void FailingAMissionShowsTheFailPanelFiveSecondsLater()
	{
		Open(1, ("MS", 1));
		gameplaymanager.missionFailedFlag = true;
		Engine.Frame();
		Assert.True(Crosshair.GameComplete);
		// The fail panel is still off at 4.9 s and on by 5.1 s.
		Engine.Run(4.9f);
		Assert.False(On("failPanal"));
		Engine.Run(0.2f);
		Logged("analytics: Mission_2_Failed Count=1", "analytics: Mission_Failed Count=1", "ad: showFailAdd");
		Assert.Equal(0, Time.timeScale);
		Assert.True(On("failPanal"));
	}

	[Fact]
	public void CompletionWinsOverFailureInTheSameFrame()
	{
		Open(1, ("MS", 1));
		// With both flags set in one frame only the completion path runs, and no fail panel
		// appears even after the time scale is restored or after a restart.
		gameplaymanager.missionFailedFlag = gameplaymanager.missionCompleteFlag = true;
		Engine.Run(3.1f);
		Assert.True(On("completePanal"));
		Time.timeScale = 1;
		Engine.Run(3);
		Assert.False(On("failPanal"));
		Assert.Equal(0, Count("analytics: Mission_Failed Count=1"));
		G.OnclickRestart();
		Engine.Run(7);
		Assert.False(On("failPanal"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresItWithTheBanner()
	{
		Open(1, ("MS", 1));
		G.OnClickPause();
		Logged("analytics: Game_Paused Count=1", "ad: showPauseAdd");
		Assert.Equal(0, Time.timeScale);
		Assert.True(On("pausePanal"));
		G.OnClickResume();
		Assert.Equal(1, Time.timeScale);
		Assert.False(On("pausePanal"));
		// The count of 2 includes the banner called when the scene opened.
		Engine.Run(0.6f);
		Assert.Equal(2, Count("ad: AdmobBannerTopCenter"));
	}

	// From the pause panel: the time scale is restored before the timed load.
	[Fact]
	public void RestartFromThePausePanelReloadsTheGameplayScene()
	{
		Open(1, ("MS", 1));
		// A different gameplaymanager instance after the load shows that the scene was rebuilt.
		var before = G;
		G.OnClickPause();
		G.OnclickRestart();
		Logged("analytics: Game_Restart Count=1", "ad: showMidScene1Add");
		Assert.Equal(1, Time.timeScale);
		Assert.True(On("loadingPanal"));
		Engine.Run(1.6f);
		Assert.NotSame(before, G);
	}

	[Fact]
	public void MainMenuLoadsSceneZeroWhileTheLoadingTextCountsTo100()
	{
		Open(1, ("MS", 1));
		// Taken before the click, because the scene swap replaces the whole object list.
		var text = G.LoadingTXT;
		G.OnClickMainMenu();
		Logged("analytics: Gameplay_To_MainMenu Count=1", "ad: showMainMenuAdd");
		Assert.True(On("loadingPanal"));
		var shown = new List<string>();
		// The ten-frame bound keeps the loop finite, and it stops once the menu script is open.
		// The values shown match load progress of 0, 0.3, 0.6 and 0.9 taken as a percentage of
		// 0.9.
		for (var frames = 0; frames < 10 && Scenes.Script is gameplaymanager; frames++)
		{
			shown.Add(text.text);
			Engine.Frame();
		}
		Assert.Equal(new[] { "0", "33", "67", "100" }, shown);
		Assert.IsType<VehicalSelection>(Scenes.Script);
	}

	[Fact]
	public void NextMissionWritesProgressBackAndLoadsTheMenu()
	{
		Open(1, ("MS", 2), ("Mission", 1));
		// With Mission at 1, OnClickNext writes MS back to 2 over the 9 set here, and sets Next to
		// 1.
		PlayerPrefs.SetInt("MS", 9);
		G.OnClickNext();
		Logged("ad: showMidScene2Add");
		Assert.Equal(2, PlayerPrefs.GetInt("MS"));
		Assert.Equal(1, PlayerPrefs.GetInt("Next"));
		Engine.Run(1.6f);
		Assert.IsType<VehicalSelection>(Scenes.Script);
	}

	[Fact]
	public void DeathBelowOneHealthFailsTheMissionOnce()
	{
		Open(1, ("MS", 1));
		// A health of exactly 1 keeps the player alive, while 0.5 ends the game; the failure flag
		// itself stays false.
		Scenes.Command("health 1");
		Engine.Run(0.1f);
		Assert.False(Crosshair.GameComplete);
		Scenes.Command("health 0.5");
		Engine.Run(0.1f);
		Assert.True(Crosshair.GameComplete);
		Assert.False(gameplaymanager.missionFailedFlag);
	}

	[Fact]
	public void TouchingACubeHidesItsParentAndNothingElseDoes()
	{
		Open(1, ("MS", 1));
		// The player has a Collider but touching it hides nothing; touching the Cube hides its
		// Crate parent.
		Scenes.Command("touch Player");
		Assert.True(On("Crate") && On("Player"));
		Scenes.Command("touch Cube");
		Assert.False(On("Crate"));
	}

	// The saved gun, and "MS" 5 forcing gun 6
	[Fact]
	public void TheInventoryHoldsTheSavedGunAndHidesIt()
	{
		Open(1, ("MS", 1), ("GunId", 2));
		// Saved gun 2 fills all three weapon entries and is hidden, while Gun0 stays on.
		var weapons = Scenes.Player.GetComponent<CharacterInventory>().Weapons;
		Assert.Equal(3, weapons.Length);
		Assert.All(weapons, w => Assert.Same(Find("Gun2"), w.RightItem));
		Assert.False(On("Gun2"));
		Assert.True(On("Gun0"));
		Open(1, ("MS", 5));
		weapons = Scenes.Player.GetComponent<CharacterInventory>().Weapons;
		Assert.Equal(7, weapons.Length);
		Assert.Same(Find("Gun6"), weapons[6].RightItem);
		Assert.False(On("Gun6"));
	}

	[Fact]
	public void NoAdIsCalledWhileASD119IsSet()
	{
		// ASD119 set to 1 is expected to suppress every "ad:" line in both scenes.
		Open(0, ("ASD119", 1));
		V.OnClickNext();
		Engine.Run(1.1f);
		Open(1);
		G.OnClickPause();
		G.OnClickResume();
		Engine.Run(0.6f);
		Scenes.Command("complete");
		Engine.Run(3.1f);
		Assert.DoesNotContain("ad:", log.ToString());
	}
}
