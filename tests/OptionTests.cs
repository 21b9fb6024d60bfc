/*
 * Checks how the option buttons save their settings to PlayerPrefs and apply them in the main menu
 * and in battle. The settings cover quality, resolution, sound, target lock, VR camera height,
 * language, and the options pop-up with its pause. Most tests open a scene through Play.Open,
 * which turns sound on. The first test opens through Game.Open instead, so its saved sound-off
 * setting survives.
 */
using UnityEngine;
using Xunit;

public class OptionTests : Play
{
	/// <summary>
	/// Reads the toggle state of the named button, so the tests can check that every toggle matches
	/// the loaded settings.
	/// </summary>
	static bool On(string name) => Find(name).GetComponent<UIToggle>().value;

	/// <summary>
	/// Sound is saved as off before the scene starts, so no line of the captured output may contain
	/// "sound", not even the menu select sound. Camera position 1 places the camera at y -0.14.
	/// </summary>
	[Fact]
	public void StartAppliesTheSavedOptionsAndTheirTogglesSilently()
	{
		foreach (var (key, value) in new[] { ("Option_Quality", 2), ("Option_Sound", 0), ("Option_TargetLock", 0), ("Option_CameraPosition", 1) })
			PlayerPrefs.SetInt(key, value);
		Game.Open("Scene_Battle");
		Assert.True(On("Button_QualityHigh") && On("Button_SoundOff") && On("Button_TargetLockOff") && On("Button_CameraHigh_VR"));
		Assert.False(On("Button_QualityNormal") || On("Button_SoundOn") || On("Button_TargetLockOn") || On("Button_CameraLow_VR"));
		Assert.True(Find("mainCamera").GetComponent<CC_LookupFilter>().enabled);
		Assert.False(Get<Player_Controller>().targetLock);
		Assert.Equal(-0.14f, Find("cameraPosition").transform.localPosition.y);
		Assert.DoesNotContain("sound", Output);
		Assert.Equal("", Run("MenuSelectSound"));
	}

	/// <summary>
	/// Screen.width is derived from the height at 16:9. High quality keeps the screen size. Normal
	/// halves 1080p (960x540) but keeps 720p (1280x720). Low gives a quarter of 1080p (480x270) or
	/// half of 720p (640x360). With VR on, no resolution line is printed at all. The RGB split is
	/// on only at saved level 2. The button names are used as they stand.
	/// </summary>
	[Theory]
	[InlineData("QulityHigh", 0, 1080, "resolution 1920x1080", 2, 2)]
	[InlineData("QulityNormal", 0, 1080, "resolution 960x540", 1, 1)]
	[InlineData("QulityNormal", 0, 720, "resolution 1280x720", 1, 1)]
	[InlineData("QulityHigh", 1, 1080, null, 2, 2)]
	[InlineData("QulityLow", 0, 1080, "resolution 480x270", 0, 0)]
	[InlineData("QulityLow", 0, 720, "resolution 640x360", 0, 0)]
	public void QualitySetsTheResolutionFromTheFirstScreenSize(string button, int vr, int height, string resolution, int level, int saved)
	{
		Screen.width = height * 16 / 9;
		Screen.height = height;
		Open("Scene_MainMenu");
		Common.Option_VR = vr;
		string said = Run(button);
		Assert.Equal(resolution, said.Split('\n').FirstOrDefault(l => l.StartsWith("resolution")));
		Assert.Equal(level, QualitySettings.GetQualityLevel());
		Assert.Equal(saved, PlayerPrefs.GetInt("Option_Quality"));
		Assert.Equal(saved == 2, Find("mainCamera").GetComponent<CC_RGBSplit>().enabled);
	}

	/// <summary>
	/// Turning sound off still plays its own page sound, and the menu sound stays silent until
	/// SoundOn saves 1 again.
	/// </summary>
	[Fact]
	public void SoundOffMutesEverythingUntilSoundOn()
	{
		Open("Scene_MainMenu");
		Assert.Contains("sound UI_Page", Run("SoundOff"));
		Assert.Equal(0, PlayerPrefs.GetInt("Option_Sound"));
		Assert.Equal("", Run("MenuSelectSound"));
		Run("SoundOn");
		Assert.Equal(1, PlayerPrefs.GetInt("Option_Sound"));
		Assert.Equal("sound UI_Select", Run("MenuSelectSound").Trim());
	}

	[Fact]
	public void TargetLockInBattleReachesThePlayer()
	{
		Open("Scene_Battle");
		Run("TargetLockOff");
		Assert.False(Get<Player_Controller>().targetLock);
		Assert.Equal(0, PlayerPrefs.GetInt("Option_TargetLock"));
		Run("TargetLockOn");
		Assert.True(Get<Player_Controller>().targetLock);
		Assert.Equal(1, PlayerPrefs.GetInt("Option_TargetLock"));
	}

	/// <summary>
	/// High sets the camera's z to 0.26 and the UI's x scale to 0.04 and saves 1. Low puts z back
	/// to 0 and the UI's z at 0.21, and saves 0.
	/// </summary>
	[Fact]
	public void TheVRCameraHeightMovesTheCameraAndTheUI()
	{
		Open("Scene_MainMenu");
		Run("cameraPosition_High");
		Assert.Equal(0.26f, Find("cameraPosition").transform.localPosition.z);
		Assert.Equal(0.04f, Find("uiPosition").transform.localScale.x);
		Assert.Equal(1, PlayerPrefs.GetInt("Option_CameraPosition"));
		Run("cameraPosition_Low");
		Assert.Equal(0f, Find("cameraPosition").transform.localPosition.z);
		Assert.Equal(0.21f, Find("uiPosition").transform.localPosition.z);
		Assert.Equal(0, PlayerPrefs.GetInt("Option_CameraPosition"));
	}

	/// <summary>
	/// The stage frontier is saved after the scene opens, so a value of 7 in Common shows that the
	/// language change read the stats again. German is saved as 4 and Japanese as 2.
	/// </summary>
	[Fact]
	public void ChangingTheLanguageInTheMainMenuSavesItAndReloadsTheStats()
	{
		Open("Scene_MainMenu");
		PlayerPrefs.SetInt("ClearEpisode1FloorNumber", 7);
		Run("ChangeGerman");
		Assert.Equal("German", Localization.language);
		Assert.Equal(4, PlayerPrefs.GetInt("Option_Language"));
		Assert.Equal(7, Common.stageEpisode1FloorNumber);
		Run("ChangeJap");
		Assert.Equal(2, Common.Option_Language);
	}

	/// <summary>
	/// Saved codes 3, 4 and 0 map to the language names given.
	/// </summary>
	[Theory]
	[InlineData(3, "French")]
	[InlineData(4, "German")]
	[InlineData(0, "Korea")]
	public void LanguageSettingAppliesTheSavedLanguage(int saved, string language)
	{
		Open("Scene_MainMenu");
		PlayerPrefs.SetInt("Option_Language", saved);
		Run("LanguageSetting");
		Assert.Equal(language, Localization.language);
	}

	/// <summary>
	/// The pop-up is ignored before the battle is under way and works once 4 s have passed. Closing
	/// it restores timeScale at once. At 0.4 s the tween factor is back at 0 while the panel is
	/// still active, and by 0.6 s the panel and the fade are hidden.
	/// </summary>
	[Fact]
	public void TheOptionsPopUpPausesTheBattleOnceUnderWayAndResumesOnClose()
	{
		Open("Scene_Battle");
		Run("OptionPopUp");
		Assert.False(Find("OptionPanel").activeSelf);
		Run("wait 4", "OptionPopUp");
		Assert.True(Find("OptionPanel").activeSelf && Find("blackFade").activeSelf && Common.GamePause);
		Assert.Equal(0f, Time.timeScale);
		Run("Button_ClosePopUp", "wait 0.4");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Common.GamePause);
		Assert.Equal(0f, Find("OptionPanel").GetComponent<TweenPosition>().factor);
		Assert.True(Find("OptionPanel").activeSelf);
		Run("wait 0.2");
		Assert.False(Find("OptionPanel").activeSelf || Find("blackFade").activeSelf);
	}

	[Fact]
	public void TheOptionsPopUpInTheMainMenuHidesTheCameraArea()
	{
		Open("Scene_MainMenu");
		Run("OptionPopUp");
		Assert.True(Find("OptionPanel").activeSelf);
		Assert.False(Find("cameraArea").activeSelf);
		Run("Button_ClosePopUp");
		Assert.True(Find("cameraArea").activeSelf);
	}

	/// <summary>
	/// With VR on, the pop-up toggles only the pause screen and fakeButton, and the option panel
	/// never opens.
	/// </summary>
	[Fact]
	public void WithVROptionPopUpTogglesTheBattlePause()
	{
		Open("Scene_Battle");
		Common.Option_VR = 1;
		Run("wait 4", "OptionPopUp");
		Assert.True(Find("gamePause").activeSelf && !Find("fakeButton").activeSelf && Common.GamePause);
		Assert.Equal(0f, Time.timeScale);
		Run("OptionPopUp");
		Assert.True(!Find("gamePause").activeSelf && Find("fakeButton").activeSelf && !Common.GamePause);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("OptionPanel").activeSelf);
	}

	/// <summary>
	/// With the pad, the pop-up closes an open stage menu and hides menuButton. A second press
	/// brings menuButton back. Once buttonOnCheck is false, a further press leaves menuButton
	/// showing.
	/// </summary>
	[Fact]
	public void WithThePadOptionPopUpClosesTheMainMenusPopMenusAndSwapsThePause()
	{
		Open("Scene_MainMenu");
		Common.Option_ControllerType = 1;
		Find("stagePopMenu").SetActive(true);
		Get<UI_MainMenu>().alreadyPopMenu = true;
		Run("OptionPopUp");
		Assert.False(Find("stagePopMenu").activeSelf || Get<UI_MainMenu>().alreadyPopMenu || Find("menuButton").activeSelf);
		Assert.True(Find("gamePause").activeSelf && Common.GamePause && Common.dontControlPad);
		Run("OptionPopUp");
		Assert.True(Find("menuButton").activeSelf && !Find("gamePause").activeSelf && !Common.dontControlPad);
		Get<UI_MainMenu>().buttonOnCheck = false;
		Run("OptionPopUp");
		Assert.True(Find("menuButton").activeSelf);
	}

	/// <summary>
	/// The loading panel shows straight away, and the quit itself comes only after a 0.3 s wait.
	/// </summary>
	[Fact]
	public void ModeGameQuitShowsTheLoadingPanelThenQuits()
	{
		Open("Scene_Battle");
		Run("Mode_GameQuit");
		Assert.True(Find("loadOff").activeSelf && !Find("loadOn").activeSelf);
		Assert.False(Engine.quit);
		Assert.Contains("quit", Run("wait 0.3"));
	}

	/// <summary>
	/// Runs the real path from the title screen to a win at frontier 3, and expects the saved
	/// frontier to become 4.
	/// </summary>
	[Fact]
	public void TheMainMenusStageProgressOpensTheNextStageAfterABattle()
	{
		Open("Scene_Title");
		PlayerPrefs.SetInt("ClearEpisode1FloorNumber", 3);
		Common.firstPlay = 1;
		Run("ButtonClickOn", "GameStart", "wait 1", "set Common.gameMode 3", "GoToSceneMove", "wait 1", "GameWin", "wait 6");
		Assert.Equal(4, PlayerPrefs.GetInt("ClearEpisode1FloorNumber"));
	}
}
