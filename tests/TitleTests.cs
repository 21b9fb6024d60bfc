/*
 * Tests of the title scene. Each test opens Scene_Title and then passes Run a list of steps:
 * handler names, "key" presses and "wait" seconds. It then checks the returned text, the saved
 * prefs, static fields and which objects are active. ButtonClickOn comes before the button steps
 * because, as the GameStart test shows, buttons stay silent until it has run.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
	[Fact]
	public void OpeningTheTitleWritesTheFirstSaveAndShowsTheEpisodes()
	{
		Open("Scene_Title");
		// A first play writes its default save through ObscuredPrefs, so the test reads it back
		// the same way.
		Assert.Equal(1, ObscuredPrefs.GetInt("CharacterID"));
		Assert.Equal(101, ObscuredPrefs.GetInt("ClearEpisode2FloorNumber"));
		Assert.Equal(1000f, ObscuredPrefs.GetFloat("Player1_UpgradeHp"));
		Assert.Equal(1, Common_CharacterDB.characterID);
		Assert.Equal("Episode 1 / Episode 2", Find("storyLabel").GetComponent<UILabel>().text);
		// Exactly one of the two start cameras may be active.
		Assert.Single(new[] { "StartCamera1", "StartCamera2" }, n => Find(n).activeSelf);
		Assert.Contains("game service connected", Output);
	}
}

public class TitleButtonTests : Play
{
	[Fact]
	public void AKeptSaveIsLoadedAndGameStartGoesToTheMainMenu()
	{
		PlayerPrefs.SetInt("FirstPlay", 1);
		PlayerPrefs.SetInt("Coin", 50);
		// CharacterID is set through plain PlayerPrefs and is expected to end up in
		// characterIDBackUp.
		PlayerPrefs.SetInt("CharacterID", 101);
		PlayerPrefs.SetInt("massiveKillSuccessNumbers", 2);
		Open("Scene_Title");
		Assert.Equal(50, Common.ownCoin);
		Assert.Equal(2, Common.massiveKillSuccessNumbers);
		Assert.Equal(101, Common_CharacterDB.characterIDBackUp);
		// A kept save must not be overwritten by the first-save defaults.
		Assert.False(PlayerPrefs.data.ContainsKey("Player1_UpgradeHp"));
		Assert.Contains("loaded Scene_MainMenu", Run("ButtonClickOn", "GameStart", "wait 1"));
	}

	[Theory]
	[InlineData("ko", "Korea", 0)]
	[InlineData("ja", "Japanese", 2)]
	[InlineData("fr", "French", 3)]
	[InlineData("de", "German", 4)]
	[InlineData("es", "English", 1)]
	public void AFirstPlayTakesTheSystemLanguage(string culture, string language, int saved)
	{
		var before = System.Globalization.CultureInfo.CurrentUICulture;
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo(culture);
		Open("Scene_Title");
		// The culture is restored straight after Open, so later tests run under the usual culture.
		System.Globalization.CultureInfo.CurrentUICulture = before;
		Assert.Equal(language, Localization.language);
		Assert.Equal(saved, PlayerPrefs.GetInt("Option_Language"));
	}

	[Fact]
	public void GameStartWaitsForButtonClickOnThenLoadsThePrologueOnce()
	{
		Open("Scene_Title");
		// Without ButtonClickOn first, GameStart plays no sound.
		Assert.DoesNotContain("sound", Run("GameStart", "wait 1.1"));
		// The second GameStart is ignored, and nothing has loaded by 0.9 seconds.
		string said = Run("ButtonClickOn", "GameStart", "GameStart", "wait 0.9");
		Assert.Equal(-1, Common.gameMode);
		Assert.Contains("sound UI_GoodThing", said);
		Assert.Contains("Loading animator: LoadStart", said);
		Assert.DoesNotContain("loaded", said);
		// The prologue loads between 0.9 and 1.1 seconds, and only once.
		Assert.Equal(1, Count(Run("wait 0.2"), "loaded Scene_Prologue"));
	}

	[Fact]
	public void GamePrologueLoadsThePrologue()
	{
		Open("Scene_Title");
		Assert.Contains("loaded Scene_Prologue", Run("ButtonClickOn", "GamePrologue", "wait 1"));
	}

	[Fact]
	public void DeletingTheSaveAsksFirstThenWritesTheFirstSaveAgain()
	{
		Open("Scene_Title");
		Run("ButtonClickOn", "CoinCharge", "Button_DeleteSaveData");
		Assert.True(Find("deleteComfirm").activeSelf && !Find("startMenu").activeSelf);
		Run("ResetCancel");
		// Cancelling keeps the 9999999 coins written by CoinCharge.
		Assert.Equal(9999999, PlayerPrefs.GetInt("Coin"));
		Assert.True(Find("startMenu").activeSelf && !Find("deleteComfirm").activeSelf);
		Assert.Contains("sound Skill_Shield", Run("Button_DeleteSaveData", "ResetCoin"));
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("ClearEpisode1FloorNumber"));
		Assert.True(Find("startMenu").activeSelf && !Find("deleteComfirm").activeSelf);
	}

	[Fact]
	public void TheSpaceKeyFourTimesASecondApartChargesCoinsAndOpensEveryStageInADebugBuildAlone()
	{
		Open("Scene_Title");
		string[] fourTimes = { "ButtonClickOn", "key Space", "wait 1", "key Space", "wait 1", "key Space", "wait 1", "key Space", "wait 1" };
		Assert.DoesNotContain("sound", Run(fourTimes));
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
		Debug.isDebugBuild = true;
		// With no wait between the first two presses, they do not count as separate steps.
		Run("key Space", "key Space", "wait 1", "key Space", "wait 1", "key Space", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
		// This press makes the last four presses each a second apart, so the coins are charged
		// now.
		Run("key Space");
		Assert.Equal(9999999, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(new[] { 31, 131, 1081 }, new[] { "ClearEpisode1FloorNumber", "ClearEpisode2FloorNumber", "ClearChallengeNumber" }.Select(k => PlayerPrefs.GetInt(k)));
	}

	[Fact]
	public void GameQuitShowsTheLoadingScreenThenQuits()
	{
		Open("Scene_Title");
		Assert.Contains("Loading animator: LoadStart", Run("Button_GameQuit", "wait 0.9"));
		Assert.False(Engine.quit);
		// The quit comes between 0.9 and 1.1 seconds, after the loading animation has started.
		Assert.Contains("quit", Run("wait 0.2"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheOtherButtonsAndAnimationEventsDoWhatTheySay()
	{
		Open("Scene_Title");
		string said = Run("MoreGames", "PlayMusic", "ButtonClickOn", "UI_Title.MenuSelectSound", "LoadOnUp");
		Assert.Contains("open URL http", said);
		Assert.Contains("playlist Main", said);
		Assert.Contains("sound UI_Select", said);
		Assert.True(Find("loadOn").activeSelf);
		// By the end of this sequence loadOn is inactive and both studio logo tweens are enabled.
		Run("LoadOnClose", "LoadOnUp", "DisappearResetCenter");
		Assert.False(Find("loadOn").activeSelf);
		Assert.True(Find("studioLogo").GetComponent<TweenAlpha>().enabled && Find("studioLogoTex").GetComponent<TweenScale>().enabled);
	}

	[Fact]
	public void ChangeLanguageGoesRoundTheFiveAndTheTitleFollows()
	{
		Open("Scene_Title");
		var story = Find("storyLabel").GetComponent<UILabel>();
		// Starting from English, the language cycles Japanese, French, German, Korea, and then
		// back to English.
		foreach (var (language, text) in new[] { ("Japanese", "エピソード1"), ("French", "Épisode 1"), ("German", "Episode 1"), ("Korea", "에피소드 1"), ("English", "Episode 1") })
		{
			Run("ChangeLanguage");
			Assert.Equal(language, Localization.language);
			Assert.StartsWith(text + " / ", story.text);
		}
		// Five changes return to English, which is saved as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Option_Language"));
	}
}
