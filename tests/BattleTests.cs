/*
 * Drives whole battles in Scene_Battle and checks the HUD, the result screen, the saved prefs and
 * the Common flags they leave behind. Battle sets the game mode and character before the scene
 * opens. Run then passes commands to Game.Do: "wait" advances time, and other commands name
 * handlers to call. Shown and Text look up scene objects by name, so the tests rely on those names
 * and on the wait timings given here.
 */
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
	/// <summary>
	/// Looked up again on each use because every test and every scene load builds a new scene.
	/// </summary>
	static UI_Controller UI => Get<UI_Controller>();

	/// <summary>
	/// The statics must be set before Open, because the scene reads them as it starts; character
	/// defaults to 1.
	/// </summary>
	static void Battle(int gameMode, int character = 1)
	{
		Common.gameMode = gameMode;
		Common_CharacterDB.characterID = character;
		Open("Scene_Battle");
	}

	/// <summary>
	/// The HP maximum comes from the saved Player2_UpgradeHp of 900, so the gauge reads "900/900"
	/// and is full. Character 101 shows only the player-2 HUD. skillLockNumber is set after the
	/// scene opens, yet the lock line still appears later. Nothing has started at 3.9 s, and the
	/// battle is under way by 5.7 s. The operator's first line is one of four, and the lock line
	/// follows 2.5 s later.
	/// </summary>
	[Fact]
	public void TheBattleStartsWithTheCharactersHudAndTheOperatorsLines()
	{
		PlayerPrefs.SetFloat("Player2_UpgradeHp", 900f);
		Battle(101, 101);
		Get<GameModeSelect>().skillLockNumber = 1;
		Assert.True(Shown("player2_Portrait") && Shown("Player2_Skill_CallRemoteBot"));
		Assert.False(Shown("player1_Portrait") || Shown("Player1_Skill_Mine"));
		Assert.Equal(new[] { "900/900", "120/120", "600/600" }, new[] { Text("playerHpInfo"), Text("playerSpInfo"), Text("playerArmorInfo") });
		Assert.Equal(1f, Find("playerHpGauge").GetComponent<UISlider>().value);
		Assert.Contains("SkillCamera animation: StartCamera_Animation", Output);
		Assert.Contains("playlist Combat", Output);
		Run("wait 3.9");
		Assert.False(Common.GameProgress || Shown("battleStart"));
		Run("wait 1.8");
		Assert.True(Common.GameProgress && Common.GameProgressPlayer && Shown("battleStart") && Shown("operator_Text"));
		Assert.Contains(Text("operator_Text"), new[] { "The operation begins.", "Defeat every enemy.", "Good luck out there.", "Keep an eye on your surroundings." });
		Run("wait 2.5");
		Assert.Equal("Your skills are locked in this zone.", Text("operator_Text"));
	}

	/// <summary>
	/// Each mode expects its stage label and the clear bonus named at the end of the coin text: for
	/// example, mode 5 gives "Episode 1.5" and 225, mode 1005 gives "Challenge.5" and 400, and mode
	/// 1234566 gives a bonus of 0.
	/// </summary>
	[Theory]
	[InlineData(0, "테스트존", 100)]
	[InlineData(5, "Episode 1.5", 225)]
	[InlineData(105, "Episode 2.5", 300)]
	[InlineData(1005, "Challenge.5", 400)]
	[InlineData(1234566, "GDC SPECIAL STAGE", 0)]
	public void TheGameModeNamesTheStageAndSetsItsClearBonus(int gameMode, string stage, int bonus)
	{
		Battle(gameMode);
		Assert.Equal(stage, Text("stageNumber"));
		Run("GameWin", "wait 6");
		Assert.EndsWith($"(+Clear bonus {bonus})", Text("gameResult_GetCoin"));
	}

	/// <summary>
	/// HP is clamped at both ends: 1200 of 1000 shows 1000/1000, and -5 shows 0/1000. The low-HP
	/// threshold sits between 300 and 301 of 1000. At 300 the caption and the damage vignette show;
	/// at 301 the normal vignette comes back. Zero HP leads to the defeat screen within 4.5 s, with
	/// the restart button and no stars.
	/// </summary>
	[Fact]
	public void LowHpWarnsAndZeroHpEndsTheGame()
	{
		Battle(1);
		Run("wait 5", "PlayerHpUpdate 1200 1000");
		Assert.Equal("1000/1000", Text("playerHpInfo"));
		Run("PlayerHpUpdate 300 1000");
		Assert.True(Shown("caption") && Shown("vinnetingDamage") && !Shown("vinnetingBG"));
		Assert.Equal("HP low", Text("captionBig"));
		Run("PlayerHpUpdate 301 1000");
		Assert.True(Shown("vinnetingBG") && !Shown("vinnetingDamage"));
		Run("PlayerHpUpdate -5 1000", "wait 4.5");
		Assert.Equal("0/1000", Text("playerHpInfo"));
		Assert.True(Shown("gameResult_DefeatUI") && Shown("gameResult_ReStartStageButton") && !Shown("gameResult_GradeStar1"));
	}

	/// <summary>
	/// SP 150 of 100 reads "100/100", and armor -5 of 500 reads "0/500".
	/// </summary>
	[Fact]
	public void SpAndArmorGaugesAreClamped()
	{
		Battle(1);
		Run("PlayerSpUpdate 150 100", "PlayerArmorUpdate -5 500");
		Assert.Equal("100/100", Text("playerSpInfo"));
		Assert.Equal("0/500", Text("playerArmorInfo"));
	}

	/// <summary>
	/// The enemy bar shows the kill flash at 0 HP and hides 1 s later. The boss kill object is
	/// checked with activeSelf, not Shown, so its parent's state does not matter.
	/// </summary>
	[Fact]
	public void EnemyAndBossBarsFlashTheKillAtZero()
	{
		Battle(1);
		Run("EnemyHpUIUpdate Grunt 50 100");
		Assert.True(Shown("enemyHpUI") && !Shown("enemyHpUIKill"));
		Assert.Equal("50/100", Text("enemyHpInfo"));
		Run("EnemyHpUIUpdate Grunt 0 100");
		Assert.True(Shown("enemyHpUIKill"));
		Run("wait 1");
		Assert.False(Shown("enemyHpUI"));
		Run("BossHpUIUpdate Boss 0 1000");
		Assert.True(Find("bossHpUIKill").activeSelf);
		Assert.Equal("0/1000", Text("bossHpInfo"));
	}

	/// <summary>
	/// Each announcement hides the one before it. A caption asked for during the boss announcement
	/// stays hidden. A boss death sets timeScale to 0.3 until it is closed. An armor break sets 0.4
	/// and holds it past 1.9 s, and timeScale is back to 1 by 2.1 s.
	/// </summary>
	[Fact]
	public void AnnouncementsReplaceEachOtherAndHoldBackCaptions()
	{
		Battle(1);
		Run("wait 5", "BossAppear", "CaptionView Big Small");
		Assert.True(Shown("bossAppear") && !Shown("caption"));
		Run("MassiveKill");
		Assert.True(Shown("massiveKill") && !Shown("bossAppear"));
		Run("ZoneClear");
		Assert.True(Shown("zoneClear") && !Shown("massiveKill"));
		Run("EnemyBossDie");
		Assert.True(Shown("bossKill") && !Shown("zoneClear"));
		Assert.Equal(0.3f, Time.timeScale);
		Run("EnemyBossDieClose", "CaptionView Big Small");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("caption"));
		Run("ArmorBreak");
		Assert.Equal("Armor broken", Text("captionBig"));
		Assert.Equal(0.4f, Time.timeScale);
		Run("wait 1.9");
		Assert.Equal(0.4f, Time.timeScale);
		Run("wait 0.2", "PlayerEvadeSuccessUIUpdate", "OverDriveIcon", "BattleReadyClose", "BattleStartClose");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("evadeSuccess") && Shown("OverDriveStatIcon") && !Shown("battleReady") && !Shown("battleStart"));
	}

	/// <summary>
	/// While a skill is in use, a plain balloon does not show. A warning shows, and a special
	/// balloon sent during the warning does not replace it; once 1.8 s have passed, the special
	/// balloon does show.
	/// </summary>
	[Fact]
	public void BalloonTextWaitsForSkillsAndWarnings()
	{
		Battle(1);
		Get<Player_Controller>().isSkillUse = true;
		Run("BallonTextShow first 1");
		Assert.False(Shown("ballonText"));
		Run("BallonTextShowWarning warning 1", "BallonTextShowSpecial special 1");
		Assert.Equal("warning", Text("talkLabel"));
		Run("wait 1.8", "BallonTextShowSpecial special 1");
		Assert.Equal("special", Text("talkLabel"));
	}

	/// <summary>
	/// Modes 18 and 23 bracket the silent range, so both of its edges are tested.
	/// </summary>
	[Theory]
	[InlineData(18, true)]
	[InlineData(19, false)]
	[InlineData(23, true)]
	public void TheOperatorIsSilentInModes19To22(int gameMode, bool speaks)
	{
		Battle(gameMode);
		Run("wait 5.5");
		Assert.Equal(speaks, Shown("operatorPanel"));
	}

	[Fact]
	public void KillComboShowsFromFiveAndHidesAtZero()
	{
		Battle(1);
		// Four kills are one short of the threshold at which the panel appears.
		Run("KillComboUpdate 4");
		Assert.False(Shown("killComboPanel"));
		Run("KillComboUpdate 5");
		Assert.Equal("5 Combo kills", Text("killComboText"));
		Assert.True(Shown("killComboPanel"));
		Run("KillComboUpdate 0");
		Assert.False(Shown("killComboPanel"));
	}

	/// <summary>
	/// A regen value of 40.5 shows as "40%". Reaching 100 fills the armor back to its 500 maximum
	/// and hides the panel within 1 s.
	/// </summary>
	[Fact]
	public void ArmorRepairAtHundredRestoresTheArmor()
	{
		Battle(1);
		Run("PlayerArmorUpdate 100 500", "ArmorRegenerateUpdate 40.5");
		Assert.Equal("40%", Text("armorRegeneratePercent"));
		Assert.Equal("Repairing suit", Text("armorRegenerateText"));
		Run("ArmorRegenerateUpdate 100");
		Assert.Equal("Suit repaired", Text("armorRegenerateText"));
		Assert.Equal("500/500", Text("playerArmorInfo"));
		Run("wait 1");
		Assert.False(Shown("armorRegeneratePanel"));
	}

	/// <summary>
	/// Each handler's effect is checked where it lands. The coin and key labels copy Common, a
	/// rescue counts once, and a heal fills HP. AutoBattle reaches both the player and Common. The
	/// skill camera swaps the cameras, turns on the radial blur and sets timeScale to 0.3, and all
	/// three are undone within 2 s. RescueNumber is saved once the player returns to the main menu.
	/// </summary>
	[Fact]
	public void TheActionsReachThePlayerAndTheHud()
	{
		Battle(1);
		Common.currentGetCoin = 30;
		Common.ownKey = 2;
		Run("GetCoinUpdate");
		Assert.Equal(new[] { "30", "2" }, new[] { Text("getCoin"), Text("getKey") });
		Assert.Contains("Player animator: GetOnLift", Run("GetOnLift"));
		Run("ResqueHostage", "PlayerHpUpdate 100 1000", "SkillHealButton", "toggle AutoBattle");
		Assert.Equal(1, Common.rescueNumber);
		Assert.Equal("1000/1000", Text("playerHpInfo"));
		Assert.True(Get<Player_Controller>().autoBattle && Common.autoBattle);
		Assert.Contains("SkillCamera animation: Skill1", Run("SkillCameraStart Skill1 1", "RadialBlurOn", "SlowTime"));
		Assert.True(Shown("SkillCamera") && !Shown("mainCamera") && Find("mainCamera").GetComponent<CC_RadialBlur>().enabled);
		Assert.Equal(0.3f, Time.timeScale);
		Run("wait 2");
		Assert.True(Shown("mainCamera") && !Shown("SkillCamera") && !Find("mainCamera").GetComponent<CC_RadialBlur>().enabled);
		Assert.Equal(1f, Time.timeScale);
		Run("GameWin", "wait 6", "GotoMainMenu", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("RescueNumber"));
	}

	/// <summary>
	/// One star is the minimum. Three massive kills together with ten evades give two. A perfect
	/// game, or a clear time of 100 instead of 200, gives three. Only three stars earn 7 special
	/// coins, and the grade is saved under Stage1Grade for mode 1.
	/// </summary>
	[Theory]
	[InlineData(0, 0, false, 200, 1)]
	[InlineData(3, 10, false, 200, 2)]
	[InlineData(0, 0, true, 200, 3)]
	[InlineData(0, 0, false, 100, 3)]
	public void TheStarsCountTheGoalsOrAPerfectOrQuickClear(int massiveKills, int evades, bool perfect, float time, int stars)
	{
		Battle(1);
		var player = Get<Player_Controller>();
		player.MassiveKillCount = massiveKills;
		player.evadeSuccessCount = evades;
		player.isPerfectGame = perfect;
		UI.gameClearTime = time;
		Run("GameWin", "wait 6");
		Assert.Equal(stars, new[] { 1, 2, 3 }.Count(n => Shown("gameResult_GradeStar" + n)));
		Assert.Equal(stars, PlayerPrefs.GetInt("Stage1Grade"));
		Assert.Equal(stars == 3 ? 7 : 0, Common.currentGetSpecialCoin);
	}

	/// <summary>
	/// Only a win at the frontier raises it. Winning mode 5 at frontier 5 saves 6, while mode 3
	/// below frontier 5 writes nothing, so the key reads 0. Character 101 uses the Episode 2 key,
	/// and modes from 1001 use the Challenge key.
	/// </summary>
	[Theory]
	[InlineData(1, 5, 5, "ClearEpisode1FloorNumber", 6)]
	[InlineData(1, 3, 5, "ClearEpisode1FloorNumber", 0)]
	[InlineData(101, 105, 105, "ClearEpisode2FloorNumber", 106)]
	[InlineData(1, 1005, 1005, "ClearChallengeNumber", 1006)]
	public void AWinOpensTheNextStageOnlyAtTheFrontier(int character, int gameMode, int frontier, string key, int saved)
	{
		Common.stageEpisode1FloorNumber = Common.stageEpisode2FloorNumber = Common.ChallengeLevelNumber = frontier;
		Battle(gameMode, character);
		Run("GameWin", "wait 6");
		Assert.Equal(saved, PlayerPrefs.GetInt(key));
	}

	/// <summary>
	/// Winning mode 1003 twice with character 1 still counts 1, and character 2's count stays 0.
	/// </summary>
	[Fact]
	public void AChallengesFirstClearIsCountedOncePerCharacter()
	{
		Battle(1003);
		Run("GameWin", "wait 6");
		Battle(1003);
		Run("GameWin", "wait 6");
		Assert.Equal(1, PlayerPrefs.GetInt("ChallengeCharacter1ClearLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("ChallengeCharacter2ClearLevel"));
	}

	/// <summary>
	/// With an earlier grade of 2, the win gives 1 key and a score of 100. With an earlier grade of
	/// 3, the prize panel shows but gives neither.
	/// </summary>
	[Theory]
	[InlineData(2, 1, 100)]
	[InlineData(3, 0, 0)]
	public void TheKeyPrizeComesOnlyWithoutThreeStarsBefore(int gradeBefore, int keys, int score)
	{
		PlayerPrefs.SetInt("Stage1Grade", gradeBefore);
		Battle(1);
		Run("GameWin", "wait 6");
		Assert.True(Shown("gameResult_GradePrize"));
		Assert.Equal(keys == 1, Shown("gameResult_GradeKey"));
		Assert.Equal(keys, PlayerPrefs.GetInt("Key"));
		Assert.Equal(score, Common.playerScore);
	}

	/// <summary>
	/// Exactly one of the five result buttons may show, and which one depends on the mode and
	/// character.
	/// </summary>
	[Theory]
	[InlineData(1, 29, "gameResult_NextStageButton")]
	[InlineData(1, 30, "gameResult_MainMenuBigButton")]
	[InlineData(101, 130, "gameResult_EndingButton")]
	[InlineData(1, 1080, "gameResult_MainMenuBigButton")]
	[InlineData(1, 1234567, "gameResult_NextStageBigButton")]
	public void TheResultOffersTheButtonThatTheStageAsks(int character, int gameMode, string button)
	{
		Battle(gameMode, character);
		Run("GameWin", "wait 6");
		var buttons = new[] { "gameResult_NextStageButton", "gameResult_MainMenuBigButton", "gameResult_EndingButton", "gameResult_NextStageBigButton", "gameResult_ReStartStageButton" };
		Assert.Equal(new[] { button }, buttons.Where(Shown));
	}

	/// <summary>
	/// A GotoNextStage before any win saves nothing, so Coin stays at 10. After the win, pressing
	/// twice loads the battle once, with the mode moved on from 4 to 5. The saved coins are the
	/// earlier 10 plus the 5 gained plus 200 more.
	/// </summary>
	[Fact]
	public void LeavingForTheNextStageSavesTheBattleAndLoadsOnce()
	{
		PlayerPrefs.SetInt("Coin", 10);
		Battle(4);
		Common.currentGetCoin = 5;
		Common.killEnemyNumbers = 12;
		Run("GotoNextStage");
		Assert.Equal(10, PlayerPrefs.GetInt("Coin"));
		string said = Run("GameWin", "wait 6", "GotoNextStage", "GotoNextStage", "wait 1");
		Assert.Equal(1, Count(said, "loaded Scene_Battle"));
		Assert.Equal(5, Common.gameMode);
		Assert.Equal(10 + 5 + 200, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(12, PlayerPrefs.GetInt("killEnemyNumbers"));
		Assert.Equal(100, PlayerPrefs.GetInt("Score"));
	}

	/// <summary>
	/// After a defeat, both buttons load their scene and keep mode 7. They also write Coin, as 0,
	/// which is why the key is tested as well as the value.
	/// </summary>
	[Theory]
	[InlineData("GotoRestartStage", "Scene_Battle")]
	[InlineData("EndingButton", "Scene_Ending")]
	public void TheOtherResultButtonsSaveAndLoadTheirScene(string button, string scene)
	{
		Battle(7);
		Run("GameOver", "wait 6");
		Assert.Contains("loaded " + scene, Run(button, "wait 1"));
		Assert.Equal(7, Common.gameMode);
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
		Assert.True(PlayerPrefs.data.ContainsKey("Coin"));
	}

	/// <summary>
	/// Unlike the result buttons, this path resets the mode to 0 and never writes Coin.
	/// </summary>
	[Fact]
	public void PauseAndMainMenuLeavesWithoutSaving()
	{
		Battle(4);
		Common.currentGetCoin = 5;
		Assert.Contains("loaded Scene_MainMenu", Run("PauseAndMainMenu", "wait 1"));
		Assert.Equal(0, Common.gameMode);
		Assert.False(PlayerPrefs.data.ContainsKey("Coin"));
	}

	/// <summary>
	/// A start conversation keeps every progress flag off and keeps the start banner hidden. Within
	/// 1.3 s of EndConversation the battle begins and the panel closes.
	/// </summary>
	[Fact]
	public void AStartConversationHoldsTheBattleUntilItEnds()
	{
		Common.startConversation = true;
		Battle(1);
		Run("wait 6");
		Assert.True(Shown("conversationPanel"));
		Assert.False(Common.GameProgress || Common.GameProgressPlayer || Shown("battleStart"));
		Run("EndConversation", "wait 1.3");
		Assert.True(Common.GameProgress && Common.GameProgressPlayer && Shown("battleStart") && !Shown("conversationPanel"));
	}

	/// <summary>
	/// The result screen and its key prize wait for EndConversation: Key stays 0 until then and
	/// becomes 1 afterwards.
	/// </summary>
	[Fact]
	public void AnEndConversationComesBeforeTheResultsAndItsPrize()
	{
		Common.startEndConversation = true;
		Battle(1);
		Run("GameWin", "wait 6");
		Assert.True(Shown("conversationPanel") && !Shown("gameResultUI"));
		Assert.Equal(0, PlayerPrefs.GetInt("Key"));
		Run("EndConversation");
		Assert.True(Shown("gameResultUI") && Shown("gameResult_GradePrize"));
		Assert.Equal(1, PlayerPrefs.GetInt("Key"));
	}
}
