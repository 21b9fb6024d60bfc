/*
 * Drives the battle-scene HUD for one run. It sets up portraits, skill buttons, gauges and stage
 * rewards from the shared Common state, plays the opening camera and operator messages, and shows
 * the end-of-battle result screen. Gameplay code calls the public update methods for HP, SP,
 * armor, enemy and boss gauges, combos, captions and balloons. Most timed UI runs through Invoke
 * and CancelInvoke with method names as strings, so renaming a private method stops its timer from
 * firing. GameWin, GameOver and TimeOut schedule GameEndResult, which scores the run, saves
 * progress through ObscuredPrefs and arms the buttons that load the next scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class UI_Controller : MonoBehaviour
{
	public GameObject joystick;

	public GameObject buttons;

	public UILabel playerName;

	public GameObject player1_Portrait;

	public GameObject player2_Portrait;

	public UISlider playerHpGauge;

	public UILabel playerHpInfo;

	public GameObject enemyHpUI;

	public UILabel enemyName;

	public UISlider enemyHpGauge;

	public UILabel enemyHpInfo;

	public GameObject bossAppear;

	public GameObject bossHpUI;

	public UILabel bossName;

	public UISlider bossHpGauge;

	public UILabel bossHpInfo;

	public GameObject bossHpUIKill;

	public GameObject enemyHpUIKill;

	public GameObject evadeSuccess;

	public UILabel playerSpGetPoint;

	public UISlider playerSpGauge;

	public UILabel playerSpInfo;

	public UISlider playerArmorGauge;

	public UILabel playerArmorInfo;

	public GameObject battleStart;

	public GameObject battleReady;

	public GameObject mainCamera;

	public GameObject miniMapCamera;

	public GameObject battleEnd;

	public GameObject battleTimeOut;

	public GameObject enemyWaveStrengthWarning;

	public UIPanel UIRoot;

	public GameModeSelect GM;

	public GameObject caption;

	public UILabel captionBig;

	public UILabel captionSmall;

	public GameObject actionCaption;

	public UILabel actionCaptionText;

	public GameObject actionLiftButton;

	public GameObject actionHostageButton;

	public GameObject actionUseKey;

	public GameObject armorRegeneratePanel;

	public UILabel armorRegenerateText;

	public UILabel armorRegeneratePercent;

	public GameObject armorRegenrateButton;

	public GameObject killComboPanel;

	public UILabel killComboText;

	public UILabel getCoin;

	public UILabel getSpecialCoin;

	public UILabel getKey;

	public GameObject ballonText;

	public UILabel talkLabel;

	private GameObject skillCamera;

	public Player_Controller player;

	private Animator loadScreen;

	private Animation skillCameraAnim;

	private Animation EventCameraAnim;

	public GameObject OverDriveStatIcon;

	public GameObject powerUpIcon;

	public GameObject speedUpIcon;

	public GameObject operatorPanel;

	public Animator operator_Anim;

	public GameObject operator_Ballon;

	public UILabel operator_Text;

	public GameObject bossKill;

	public GameObject zoneClear;

	public GameObject massiveKill;

	public GameObject gameResultMoodLight;

	public UILabel stageNumber;

	public GameObject gameResultUI;

	public GameObject gameResult_ClearUI;

	public GameObject gameResult_DefeatUI;

	public GameObject gameResult_GradePrize;

	public GameObject gameResult_GradeKey;

	public GameObject gameResult_GradeStar1;

	public GameObject gameResult_GradeStar2;

	public GameObject gameResult_GradeStar3;

	public UILabel gameResult_MassiveKill;

	public UILabel gameResult_ContinuousKill;

	public UILabel gameResult_EvadeSuccess;

	public UILabel gameResult_GetCoin;

	public UILabel gameResult_GetSpecialCoin;

	public GameObject anchorTop;

	public GameObject anchorTopLeft;

	public GameObject anchorBottomRight;

	public GameObject anchorTopRight;

	public GameObject skillButtons;

	public GameObject gameResult_NextStageButton;

	public GameObject gameResult_NextStageBigButton;

	public GameObject gameResult_ReStartStageButton;

	public GameObject gameResult_EndingButton;

	public GameObject gameResult_MainMenuButton;

	public GameObject gameResult_MainMenuBigButton;

	public GameObject Player1_Skill_GiantSpanner;

	public GameObject Player1_Skill_Mine;

	public GameObject Player2_Skill_CallRemoteBot;

	public GameObject Player2_Skill_RemoteBotBomb;

	/// <summary>
	/// Clear reward worked out once in Start from the game mode; it is added to the run's coins
	/// only by CalculatingGetReward after a win.
	/// </summary>
	private int clearBonusCoin;

	private int clearBonusSpecialCoin;

	public Conversation conversation;

	public GameObject loadOn;

	public GameObject loadOff;

	/// <summary>
	/// Seconds of scaled game time counted while both progress flags are set; a win at 100 or less
	/// earns three stars.
	/// </summary>
	public float gameClearTime;

	private CC_ContrastVignette hpLowVinneting;

	public GameObject vinnetingBG;

	public GameObject vinnetingDamage;

	/// <summary>
	/// Set while a boss, massive-kill, zone-clear or boss-kill banner is up; CaptionView shows
	/// nothing while it is true.
	/// </summary>
	public bool importantMessageShow;

	private TweenPosition armorRegeneratePosition;

	/// <summary>
	/// True while a warning balloon is showing; BallonTextWork ignores every new balloon until
	/// BallonTextClose clears it.
	/// </summary>
	private bool ballonTextWarningCheck;

	/// <summary>
	/// hpWarning and hpOk record which side of the 30% HP line was handled last, so each switch
	/// runs once per crossing.
	/// </summary>
	private bool hpWarning;

	private bool hpOk;

	private bool startHpLowEffect;

	private bool vinnetingMaxCheck;

	public bool winZoominCheck;

	/// <summary>
	/// Holds "GameWin" or "GameOver"; it is set before GameEndResult runs, and GameEndResult
	/// compares it by string.
	/// </summary>
	private string gameWinorOver;

	private int resultScore;

	/// <summary>
	/// Becomes true when the star animation ends; the result buttons do nothing until then.
	/// </summary>
	private bool resultPanelAniCompleate;

	/// <summary>
	/// Best grade stored for this mode before this run's grade was saved; GetPrize reads it.
	/// </summary>
	private int clearGradeCheck;

	private int starCheck;

	/// <summary>
	/// Stops GotoNextStage from adding 1 to gameMode more than once.
	/// </summary>
	private bool checkTwice;

	private void Start()
	{
		// Common.buttonTwice is set by NextScene and NextScene2 to block repeat navigation;
		// clearing it here lets the buttons work again in a newly loaded battle.
		this.checkTwice = false;
		this.gameClearTime = 0f;
		this.player1_Portrait.SetActive(false);
		this.player2_Portrait.SetActive(false);
		this.actionCaption.SetActive(false);
		this.actionUseKey.SetActive(false);
		this.actionLiftButton.SetActive(false);
		this.actionHostageButton.SetActive(false);
		Common.buttonTwice = false;
		Common.GamePause = false;
		// Character IDs 1–100 use the first portrait and skill set, and 101–200 use the second. An
		// ID outside both ranges leaves both portraits hidden and the skill buttons as the scene
		// has them.
		if (Common_CharacterDB.characterID >= 1 && Common_CharacterDB.characterID <= 100)
		{
			this.player1_Portrait.SetActive(true);
		}
		if (Common_CharacterDB.characterID >= 101 && Common_CharacterDB.characterID <= 200)
		{
			this.player2_Portrait.SetActive(true);
		}
		if (Common_CharacterDB.characterID >= 1 && Common_CharacterDB.characterID <= 100)
		{
			this.Player1_Skill_GiantSpanner.SetActive(true);
			this.Player1_Skill_Mine.SetActive(true);
			this.Player2_Skill_CallRemoteBot.SetActive(false);
			this.Player2_Skill_RemoteBotBomb.SetActive(false);
		}
		if (Common_CharacterDB.characterID >= 101 && Common_CharacterDB.characterID <= 200)
		{
			this.Player2_Skill_CallRemoteBot.SetActive(true);
			this.Player2_Skill_RemoteBotBomb.SetActive(true);
			this.Player1_Skill_GiantSpanner.SetActive(false);
			this.Player1_Skill_Mine.SetActive(false);
		}
		// Turning the joystick off and on again re-runs its disable and enable handling, so it
		// starts from a fresh state.
		this.joystick.SetActive(false);
		this.joystick.SetActive(true);
		// The rescue and key counts come from stored prefs. The run's coin counters start at zero
		// and are added to the stored totals only in saveGameCoin.
		Common.rescueNumber = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("RescueNumber");
		Common.ownKey = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Key");
		Common.currentGetCoin = 0;
		Common.currentGetSpecialCoin = 0;
		this.killComboPanel.SetActive(false);
		this.getCoin.text = "0";
		this.getSpecialCoin.text = "0";
		this.getKey.text = Common.ownKey.ToString();
		// Clear bonuses grow with the stage number inside each mode range. Example: gameMode 105
		// gives storyStage 5, so the bonus is clearCoinBonus + 200 coins and clearSpecailCoinBonus
		// + 20 special coins. Mode 0 adds nothing to the base bonuses, since gameMode * 50 is 0.
		// Modes outside every range keep both bonuses at 0 and leave the label unchanged, except
		// that modes of 1234566 and above get a fixed label.
		if (Common.gameMode == 0)
		{
			this.clearBonusCoin = Common.clearCoinBonus + Common.gameMode * 50;
			this.clearBonusSpecialCoin = Common.clearSpecailCoinBonus + Common.gameMode * 2;
			this.stageNumber.text = "테스트존";
		}
		if (Common.gameMode >= 1 && Common.gameMode <= 100)
		{
			this.clearBonusCoin = Common.clearCoinBonus + Common.gameMode * 25;
			this.clearBonusSpecialCoin = Common.clearSpecailCoinBonus + Common.gameMode * 2;
			this.stageNumber.text = Localization.Get("MenuSubStory1") + "." + Common.gameMode;
		}
		if (Common.gameMode >= 101 && Common.gameMode <= 200)
		{
			int storyStage = Common.gameMode - 100;
			this.clearBonusCoin = Common.clearCoinBonus + storyStage * 40;
			this.clearBonusSpecialCoin = Common.clearSpecailCoinBonus + storyStage * 4;
			this.stageNumber.text = Localization.Get("MenuSubStory2") + "." + storyStage;
		}
		if (Common.gameMode >= 1001 && Common.gameMode <= 2000)
		{
			int challengeStage = Common.gameMode - 1000;
			this.clearBonusCoin = Common.clearCoinBonus + challengeStage * 60;
			this.clearBonusSpecialCoin = Common.clearSpecailCoinBonus + challengeStage * 8;
			this.stageNumber.text = Localization.Get("MenuChallenge") + "." + challengeStage;
		}
		if (Common.gameMode >= 1234566)
		{
			this.stageNumber.text = "GDC SPECIAL STAGE";
		}
		// The object tagged Player must exist when Start runs, because its fields fill the name
		// and gauges below.
		this.player = GameObject.FindWithTag("Player").GetComponent<Player_Controller>();
		// When a SkillCamera exists and VR is off, the scene opens through the skill camera, and
		// StartCameraAnimation later hands control back to the main camera. Later methods use
		// skillCamera and skillCameraAnim directly, so they rely on this object being found.
		if (GameObject.Find("SkillCamera") != null)
		{
			this.skillCamera = GameObject.Find("SkillCamera");
			this.skillCameraAnim = this.skillCamera.GetComponent<Animation>();
			if (Common.Option_VR == 0)
			{
				this.skillCamera.SetActive(true);
				this.mainCamera.SetActive(false);
			}
			else
			{
				this.skillCamera.SetActive(false);
				this.mainCamera.SetActive(true);
			}
		}
		Debug.Log(this.player.name);
		this.playerName.text = this.player.playerName;
		// Each gauge starts full, with the player's current value shown as both current and
		// maximum.
		this.playerHpGauge.value = this.player.playerHp / this.player.playerHp;
		this.playerHpInfo.text = this.player.playerHp + "/" + this.player.playerHp;
		this.playerSpGauge.value = this.player.playerSp / this.player.playerSp;
		this.playerSpInfo.text = this.player.playerSp + "/" + this.player.playerSp;
		this.playerArmorGauge.value = this.player.playerArmor / this.player.playerArmor;
		this.playerArmorInfo.text = this.player.playerArmor + "/" + this.player.playerArmor;
		this.enemyHpUI.SetActive(false);
		this.bossHpUI.SetActive(false);
		this.enemyHpUIKill.SetActive(false);
		this.bossHpUIKill.SetActive(false);
		this.playerSpGetPoint.text = "+" + Common_CharacterDB.playerEvadeSuccessGetSpPoint;
		this.caption.SetActive(false);
		// Without an opening conversation, play begins 4 seconds in. With one, only the camera
		// intro runs, and ConversationEndGameStart must be called when the conversation ends so
		// that the progress flags get set.
		if (!Common.startConversation)
		{
			base.Invoke("GameProgressBegin", 4f);
			base.StartCoroutine("StartCameraAnimation");
		}
		else
		{
			base.StartCoroutine("StartCameraAnimationConversation");
		}
		// Outside VR the loading overlay is dismissed with an animator trigger; in VR it is
		// dismissed by swapping two objects. NextScene reverses the same pair.
		if (Common.Option_VR == 0)
		{
			if (GameObject.Find("Loading") != null)
			{
				this.loadScreen = GameObject.Find("Loading").GetComponent<Animator>();
				base.StartCoroutine("LoadScreenDisappear");
			}
		}
		else
		{
			this.loadOff.SetActive(false);
			this.loadOn.SetActive(true);
		}
		if (GameObject.Find("MasterAudio") != null)
		{
			DarkTonic.MasterAudio.MasterAudio.StartPlaylist("Combat");
		}
	}

	/// <summary>
	/// Invoked 4 seconds after Start. Setting GameProgress lets operator messages and captions
	/// appear, and lets clear time count once GameProgressPlayer is also true. That is why
	/// StartBallon starts only here.
	/// </summary>
	private void GameProgressBegin()
	{
		Common.GameProgress = true;
		this.battleStart.SetActive(true);
		base.StartCoroutine("StartBallon");
	}

	/// <summary>
	/// With 3D sound on, the click plays at the player's position; otherwise it plays as a 2D
	/// sound. The lift, hostage and navigation handlers repeat the same choice.
	/// </summary>
	public void MenuSelectSound()
	{
		if (Common.Option_3DSound == 1)
		{
			DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_Select", this.player.transform);
		}
		else
		{
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Select");
		}
	}

	/// <summary>
	/// Quality setting 2 turns both color effects on for both cameras, and any other value turns
	/// them off, so the two cameras end up in the same state.
	/// </summary>
	public void OptionHigh()
	{
		if (Common.Option_Quality == 2)
		{
			this.mainCamera.GetComponent<CC_LookupFilter>().enabled = true;
			this.mainCamera.GetComponent<CC_RGBSplit>().enabled = true;
			this.skillCamera.GetComponent<CC_LookupFilter>().enabled = true;
			this.skillCamera.GetComponent<CC_RGBSplit>().enabled = true;
		}
		else
		{
			this.mainCamera.GetComponent<CC_LookupFilter>().enabled = false;
			this.mainCamera.GetComponent<CC_RGBSplit>().enabled = false;
			this.skillCamera.GetComponent<CC_LookupFilter>().enabled = false;
			this.skillCamera.GetComponent<CC_RGBSplit>().enabled = false;
		}
	}

	public void ConversationEndGameStart()
	{
		base.StartCoroutine("ConversationStart");
	}

	/// <summary>
	/// GameProgressPlayer is set at once, the start banner appears after 0.5 s, and GameProgress is
	/// set 0.7 s later. StartBallon waits 1.3 s, so its first operator message arrives after
	/// GameProgress is already true.
	/// </summary>
	private IEnumerator ConversationStart()
	{
		Common.GameProgressPlayer = true;

		yield return new WaitForSeconds(0.5f);

		this.battleStart.SetActive(true);
		base.StartCoroutine("StartBallon");

		yield return new WaitForSeconds(0.7f);

		Common.GameProgress = true;
	}

	/// <summary>
	/// Picks one of two intro camera clips at random; the int overload of Range excludes 2. The
	/// ready banner shows after 0.3 s, and 3 s later control returns to the main camera and the
	/// player may act. In VR no clip plays, but the timing is the same.
	/// </summary>
	private IEnumerator StartCameraAnimation()
	{
		if (Common.Option_VR == 0)
		{
			int playAnimationID = UnityEngine.Random.Range(0, 2);
			if (playAnimationID == 0)
			{
				this.skillCameraAnim.Play("StartCamera_Animation1");
			}
			else if (playAnimationID == 1)
			{
				this.skillCameraAnim.Play("StartCamera_Animation2");
			}
		}

		yield return new WaitForSeconds(0.3f);

		this.battleReady.SetActive(true);

		yield return new WaitForSeconds(3f);

		this.mainCamera.SetActive(true);
		this.skillCamera.SetActive(false);

		Common.GameProgressPlayer = true;
	}

	/// <summary>
	/// Same camera timing as StartCameraAnimation, but with no ready banner and without setting
	/// GameProgressPlayer; ConversationStart sets that flag instead.
	/// </summary>
	private IEnumerator StartCameraAnimationConversation()
	{
		if (Common.Option_VR == 0)
		{
			int playAnimationID = UnityEngine.Random.Range(0, 2);
			if (playAnimationID == 0)
			{
				this.skillCameraAnim.Play("StartCamera_Animation1");
			}
			else if (playAnimationID == 1)
			{
				this.skillCameraAnim.Play("StartCamera_Animation2");
			}
		}

		yield return new WaitForSeconds(0.3f);

		yield return new WaitForSeconds(3f);

		this.mainCamera.SetActive(true);
		this.skillCamera.SetActive(false);
	}

	/// <summary>
	/// The first message is fixed when a StageLightSet object exists. Otherwise a roll of 0–99
	/// picks one of four messages in bands of 25, so a roll of 62 gives text 04. Each hazard found
	/// afterwards adds a hint 2.5 s after the previous one. Every new message cancels the pending
	/// close, so each hint replaces the last before its 3.5 s run ends.
	/// </summary>
	private IEnumerator StartBallon()
	{
		yield return new WaitForSeconds(1.3f);

		int randomText = UnityEngine.Random.Range(0, 100);
		if (GameObject.Find("StageLightSet") != null)
		{
			this.OperatorBallonShow(Localization.Get("OperatorStartText01"), 3.5f);
		}
		else if (randomText < 25)
		{
			this.OperatorBallonShow(Localization.Get("OperatorStartText02"), 3.5f);
		}
		else if (randomText < 50)
		{
			this.OperatorBallonShow(Localization.Get("OperatorStartText03"), 3.5f);
		}
		else if (randomText < 75)
		{
			this.OperatorBallonShow(Localization.Get("OperatorStartText04"), 3.5f);
		}
		else if (randomText < 100)
		{
			this.OperatorBallonShow(Localization.Get("OperatorStartText05"), 3.5f);
		}
		if (this.GM.skillLockNumber > 0)
		{
			yield return new WaitForSeconds(2.5f);
			this.OperatorBallonShow(Localization.Get("OperatorStartText06"), 3.5f);
		}
		if (GameObject.FindWithTag("SteelBall") != null)
		{
			yield return new WaitForSeconds(2.5f);
			this.OperatorBallonShow(Localization.Get("OperatorStartText07"), 3.5f);
		}

		if (GameObject.FindWithTag("Mez") != null)
		{
			yield return new WaitForSeconds(2.5f);
			this.OperatorBallonShow(Localization.Get("OperatorStartText08"), 3.5f);
		}

		if (GameObject.FindWithTag("ElectronicBar") != null)
		{
			yield return new WaitForSeconds(2.5f);
			this.OperatorBallonShow(Localization.Get("OperatorStartText09"), 3.5f);
		}

		if (GameObject.FindWithTag("FireZone") != null)
		{
			yield return new WaitForSeconds(2.5f);
			this.OperatorBallonShow(Localization.Get("OperatorStartText10"), 3.5f);
		}
	}

	/// <summary>
	/// The other banners are closed first because each close clears importantMessageShow, so the
	/// flag must be set after them. Closing any one banner later clears the flag, even if another
	/// banner is still showing.
	/// </summary>
	public void BossAppear()
	{
		this.EnemyBossDieClose();
		this.CaptionClose();
		this.ZoneClearClose();
		this.MassiveKillClose();
		this.importantMessageShow = true;
		this.bossAppear.SetActive(true);
	}

	public void BossAppearClose()
	{
		this.importantMessageShow = false;
		this.bossAppear.SetActive(false);
	}

	public void MassiveKill()
	{
		this.EnemyBossDieClose();
		this.CaptionClose();
		this.ZoneClearClose();
		this.BossAppearClose();
		this.importantMessageShow = true;
		this.massiveKill.SetActive(true);
	}

	public void MassiveKillClose()
	{
		this.importantMessageShow = false;
		this.massiveKill.SetActive(false);
	}

	public void ZoneClear()
	{
		this.EnemyBossDieClose();
		this.CaptionClose();
		this.MassiveKillClose();
		this.BossAppearClose();
		this.importantMessageShow = true;
		this.zoneClear.SetActive(true);
	}


	public void ZoneClearClose()
	{
		this.importantMessageShow = false;
		this.zoneClear.SetActive(false);
	}

	/// <summary>
	/// Reads UIToggle.current, which NGUI sets while a toggle's change callbacks run, so this must
	/// be called from such a callback.
	/// </summary>
	public void AutoBattle()
	{
		this.player.autoBattle = UIToggle.current.value;
		Common.autoBattle = UIToggle.current.value;
	}

	/// <summary>
	/// Messages appear only after GameProgress is set, and never in modes 19 through 22. Cancelling
	/// the pending close gives the new text its full closeTime. The balloon is hidden, then
	/// reappears 0.3 s later through OperatorTextOn while the panel tween slides in.
	/// </summary>
	public void OperatorBallonShow(string talk, float closeTime)
	{
		if (Common.GameProgress)
		{
			if (Common.gameMode <= 18 || Common.gameMode >= 23)
			{
				base.CancelInvoke("OpertorBallonDisappear");
				this.operator_Text.fontStyle = FontStyle.Normal;
				this.operatorPanel.GetComponent<TweenPosition>().PlayForward();
				this.operator_Ballon.GetComponent<TweenAlpha>().PlayForward();
				this.operator_Ballon.SetActive(false);
				this.operatorPanel.SetActive(true);
				this.operator_Text.text = talk;
				base.Invoke("OperatorTextOn", 0.3f);
				base.Invoke("OpertorBallonDisappear", closeTime);
			}
		}
	}

	private void OperatorTextOn()
	{
		this.operator_Ballon.SetActive(true);
	}

	/// <summary>
	/// Plays the show tweens backwards. After 0.3 s, OpertorBallonClose hides the panel and rewinds
	/// both tweens, so the next PlayForward starts from the beginning.
	/// </summary>
	private void OpertorBallonDisappear()
	{
		this.operatorPanel.GetComponent<TweenPosition>().PlayReverse();
		this.operator_Ballon.GetComponent<TweenAlpha>().PlayReverse();
		base.Invoke("OpertorBallonClose", 0.3f);
	}

	private void OpertorBallonClose()
	{
		this.operatorPanel.SetActive(false);
		this.operatorPanel.GetComponent<TweenPosition>().ResetToBeginning();
		this.operator_Ballon.GetComponent<TweenAlpha>().ResetToBeginning();
	}

	private IEnumerator LoadScreenDisappear()
	{
		// Sends the loading animator its LoadEnd trigger.
		this.loadScreen.SetTrigger("LoadEnd");

		yield return new WaitForSeconds(0.4f);
	}

	public void BattleReadyClose()
	{
		this.battleReady.SetActive(false);
	}

	public void BattleStartClose()
	{
		this.battleStart.SetActive(false);
	}

	/// <summary>
	/// Clamps the value into 0..max before display. Example: 120 of 100 shows "100/100" with a full
	/// gauge, and -5 shows "0/100". The numbers use float formatting, so fractions appear as they
	/// are.
	/// </summary>
	public void PlayerSpUpdate(float playerSp, float playerMaxSp)
	{
		if (playerSp > playerMaxSp)
		{
			playerSp = playerMaxSp;
		}
		else if (playerSp <= 0f)
		{
			playerSp = 0f;
		}
		this.playerSpGauge.value = playerSp / playerMaxSp;
		this.playerSpInfo.text = playerSp + "/" + playerMaxSp;
	}

	/// <summary>
	/// Same clamping as PlayerSpUpdate. Here a value equal to the maximum also takes the first
	/// branch, which gives the same result.
	/// </summary>
	public void PlayerArmorUpdate(float playerArmor, float playerMaxArmor)
	{
		if (playerArmor >= playerMaxArmor)
		{
			playerArmor = playerMaxArmor;
		}
		else if (playerArmor <= 0f)
		{
			playerArmor = 0f;
		}
		this.playerArmorGauge.value = playerArmor / playerMaxArmor;
		this.playerArmorInfo.text = playerArmor + "/" + playerMaxArmor;
	}

	/// <summary>
	/// Does nothing until GameProgress is set, or while a banner holds importantMessageShow. The
	/// caption is toggled off and on so its show animation restarts. Any earlier pending close is
	/// cancelled, so the new text stays the full 2 s. Both texts pass through string.Format, so
	/// braces in them are read as format items.
	/// </summary>
	public void CaptionView(string bigFont, string smallFont)
	{
		if (Common.GameProgress && !this.importantMessageShow)
		{
			base.CancelInvoke("CaptionClose");
			this.caption.SetActive(false);
			this.captionBig.text = string.Format(bigFont);
			this.captionSmall.text = string.Format(smallFont);
			this.caption.SetActive(true);
			base.Invoke("CaptionClose", 2f);
		}
	}

	public void CaptionClose()
	{
		this.caption.SetActive(false);
	}

	public void GetOnLift()
	{
		if (Common.Option_3DSound == 1)
		{
			DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_Select", this.player.transform);
		}
		else
		{
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Select");
		}
		this.player.GetOnLift();
	}

	public void ResqueHostage()
	{
		if (Common.Option_3DSound == 1)
		{
			DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_Select", this.player.transform);
		}
		else
		{
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Select");
		}
		this.player.ResqueHostage();
	}

	/// <summary>
	/// Must run through StartCoroutine. WaitForSeconds counts scaled time, so at timeScale 0.4 the
	/// 0.8 s wait lasts 2 s of real time before speed is restored. The red gradient set on the big
	/// caption stays for later captions, since nothing here resets it.
	/// </summary>
	public IEnumerator ArmorBreak()
	{
		this.captionBig.gradientTop = Color.red;
		this.captionBig.gradientBottom = new Color(0.4f, 0f, 0f, 1f);
		this.CaptionView(Localization.Get("WarningCaption01_1"), Localization.Get("WarningCaption01_2"));
		Time.timeScale = 0.4f;

		yield return new WaitForSeconds(0.8f);
		Time.timeScale = 1f;
	}

	public void OverDriveIcon()
	{
		this.OverDriveStatIcon.SetActive(true);
	}

	/// <summary>
	/// At 100 or more, the repair finishes and ArmorRegenerate runs on every such call. Below 100
	/// the percentage is truncated (57.9 shows "57%") and the button stays hidden.
	/// </summary>
	public void ArmorRegenerateUpdate(float percent)
	{
		if (percent >= 100f)
		{
			this.armorRegenerateText.text = Localization.Get("RepairSuitCompleate");
			this.armorRegeneratePercent.text = "100%";
			this.ArmorRegenerate();
		}
		else
		{
			this.armorRegenerateText.text = Localization.Get("RepairSuitProgress");
			this.armorRegeneratePercent.text = (int)percent + "%";
			this.armorRegenrateButton.SetActive(false);
		}
	}

	/// <summary>
	/// Reports success to the player, slides the panel out by reversing its tween, and hides the
	/// panel one second later.
	/// </summary>
	public void ArmorRegenerate()
	{
		this.player.ArmorRegenerateSuccess();
		this.armorRegeneratePosition = this.armorRegeneratePanel.GetComponent<TweenPosition>();
		this.armorRegeneratePosition.PlayReverse();
		base.Invoke("ArmorRegeneratePanleHide", 1f);
	}

	/// <summary>
	/// After hiding, the tween is rewound and played forward, so the panel slides in again the next
	/// time it is activated.
	/// </summary>
	private void ArmorRegeneratePanleHide()
	{
		this.armorRegeneratePanel.SetActive(false);
		this.armorRegenrateButton.SetActive(false);
		this.armorRegeneratePosition.ResetToBeginning();
		this.armorRegeneratePosition.PlayForward();
	}

	/// <summary>
	/// Every call cancels the pending hide. A value of 0 hides the panel. A value of 5 or more
	/// shows it (7 gives "7 " plus the localized word), restarts its fade and scale tweens and sets
	/// a new 2 s hide. Values 1–4 change nothing else, so a visible panel stays until a later call
	/// with 0 or 5+.
	/// </summary>
	public void KillComboUpdate(int num)
	{
		base.CancelInvoke("KillComboPanelOff");
		if (num == 0)
		{
			this.killComboPanel.SetActive(false);
		}
		if (num >= 5)
		{
			this.killComboPanel.SetActive(true);
			this.killComboText.GetComponent<TweenAlpha>().ResetToBeginning();
			this.killComboText.GetComponent<TweenScale>().ResetToBeginning();
			this.killComboText.text = num + " " + Localization.Get("ComboKill");
			this.killComboText.GetComponent<TweenAlpha>().PlayForward();
			this.killComboText.GetComponent<TweenScale>().PlayForward();
			base.Invoke("KillComboPanelOff", 2f);
		}
	}

	private void KillComboPanelOff()
	{
		this.killComboPanel.SetActive(false);
	}

	/// <summary>
	/// Toggling off and on replays the evade effect, even if the previous one is still showing.
	/// </summary>
	public void PlayerEvadeSuccessUIUpdate()
	{
		this.evadeSuccess.SetActive(false);
		this.evadeSuccess.SetActive(true);
	}

	/// <summary>
	/// Clear time adds scaled deltaTime, so slow motion makes it lag real time: at timeScale 0.3,
	/// one real second adds 0.3 s.
	/// </summary>
	private void Update()
	{
		if (Common.GameProgress && Common.GameProgressPlayer)
		{
			this.gameClearTime += Time.deltaTime;
		}
		if (this.startHpLowEffect)
		{
			this.HpLowVinnetingAni();
		}
	}

	/// <summary>
	/// Only displays the three shared counters; other code changes them.
	/// </summary>
	public void GetCoinUpdate()
	{
		this.getKey.text = Common.ownKey.ToString();
		this.getCoin.text = Common.currentGetCoin.ToString();
		this.getSpecialCoin.text = Common.currentGetSpecialCoin.ToString();
	}

	/// <summary>
	/// Skipped while the player is using a skill; BallonTextShowSpecial bypasses this check.
	/// </summary>
	public void BallonTextShow(string talk, float wait)
	{
		if (!this.player.isSkillUse)
		{
			this.BallonTextWork(talk, wait);
		}
	}

	public void BallonTextShowSpecial(string talk, float wait)
	{
		this.BallonTextWork(talk, wait);
	}

	/// <summary>
	/// While a warning balloon is up, every new balloon is ignored. Otherwise any pending reverse
	/// and close are cancelled, the text is replaced and the scale tween replays. The balloon
	/// shrinks after wait seconds and hides 0.7 s after that.
	/// </summary>
	private void BallonTextWork(string talk, float wait)
	{
		if (!this.ballonTextWarningCheck)
		{
			base.CancelInvoke("BallonTextReverse");
			base.CancelInvoke("BallonTextClose");
			this.ballonText.SetActive(false);
			this.talkLabel.text = talk;
			this.ballonText.GetComponent<TweenScale>().PlayForward();
			this.ballonText.SetActive(true);
			base.Invoke("BallonTextReverse", wait);
		}
	}

	/// <summary>
	/// The flag is set after the call, so the warning itself is shown and then blocks later
	/// balloons until it closes.
	/// </summary>
	public void BallonTextShowWarning(string talk, float wait)
	{
		this.BallonTextWork(talk, wait);
		this.ballonTextWarningCheck = true;
	}

	public void BallonTextReverse()
	{
		this.ballonText.GetComponent<TweenScale>().PlayReverse();
		base.Invoke("BallonTextClose", 0.7f);
	}

	public void BallonTextClose()
	{
		this.ballonTextWarningCheck = false;
		this.ballonText.SetActive(false);
	}

	/// <summary>
	/// Must run through StartCoroutine; the blur lasts 0.5 s of scaled time.
	/// </summary>
	public IEnumerator RadialBlurOn()
	{
		this.mainCamera.GetComponent<CC_RadialBlur>().enabled = true;

		yield return new WaitForSeconds(0.5f);

		this.mainCamera.GetComponent<CC_RadialBlur>().enabled = false;
	}

	/// <summary>
	/// Clamps to the maximum, and at zero or below triggers GameOver on each such call. Above zero,
	/// the 30% line drives the low-health state. With max 200, a value of 60 or less shows the
	/// warning caption and damage vignette, and anything above 60 restores the normal vignette.
	/// hpWarning and hpOk both start false, so the first healthy update also sets the normal
	/// vignette.
	/// </summary>
	public void PlayerHpUpdate(float playerHp, float playerMaxHp)
	{
		if (playerHp > playerMaxHp)
		{
			playerHp = playerMaxHp;
		}
		if (playerHp <= 0f)
		{
			playerHp = 0f;
			this.GameOver();
			this.playerHpGauge.value = playerHp / playerMaxHp;
			this.playerHpInfo.text = playerHp + "/" + playerMaxHp;
		}
		else
		{
			this.playerHpGauge.value = playerHp / playerMaxHp;
			this.playerHpInfo.text = playerHp + "/" + playerMaxHp;
			if (playerHp <= playerMaxHp * 0.3 && !this.hpWarning)
			{
				this.captionBig.gradientTop = Color.red;
				this.captionBig.gradientBottom = new Color(0.4f, 0f, 0f, 1f);
				this.CaptionView(Localization.Get("WarningCaption02_1"), Localization.Get("WarningCaption02_2"));
				this.startHpLowEffect = true;
				this.vinnetingBG.SetActive(false);
				this.vinnetingDamage.SetActive(true);
				this.hpWarning = true;
				this.hpOk = false;
			}
			if (playerHp > playerMaxHp * 0.3 && !this.hpOk)
			{
				this.hpWarning = false;
				this.hpOk = true;
				this.vinnetingBG.SetActive(true);
				this.vinnetingDamage.SetActive(false);
				this.startHpLowEffect = false;
			}
		}
	}

	/// <summary>
	/// Does nothing without a vignette component. vinnetingMaxCheck turns true once darkness
	/// reaches 60 and back to false at 0 or below. This method only tracks that flag and never
	/// changes darkness.
	/// </summary>
	private void HpLowVinnetingAni()
	{
		if (this.hpLowVinneting == null)
		{
			return;
		}
		if (this.hpLowVinneting.darkness < 60.0 && !this.vinnetingMaxCheck)
		{
		}
		else
		{
			this.vinnetingMaxCheck = true;
		}
		if (this.vinnetingMaxCheck && this.hpLowVinneting.darkness <= 0.0)
		{
			this.vinnetingMaxCheck = false;
		}
	}

	/// <summary>
	/// The panel is switched off, refilled and switched on so its animation restarts. It hides 1 s
	/// after the latest update, and earlier hides are cancelled. HP is truncated to int for the
	/// text, so 45.7 of 120 shows "45/120". At zero or below the text shows 0 and the kill mark
	/// appears for 0.7 s.
	/// </summary>
	public void EnemyHpUIUpdate(string currentEnemyName, float currentEnemyHp, float maxEnemyHp)
	{
		base.CancelInvoke("EnemyHpUICheckPanelOFF");
		this.enemyHpUI.SetActive(false);
		if (currentEnemyHp > 0.0)
		{
			this.enemyName.text = currentEnemyName;
			this.enemyHpGauge.value = currentEnemyHp / maxEnemyHp;
			this.enemyHpInfo.text = (int)currentEnemyHp + "/" + (int)maxEnemyHp;
			this.EnemyKillPanelOff();
		}
		else
		{
			this.enemyName.text = currentEnemyName;
			this.enemyHpGauge.value = currentEnemyHp / maxEnemyHp;
			this.enemyHpInfo.text = "0/" + (int)maxEnemyHp;
			this.EnemyKillPanelOn();
		}
		this.enemyHpUI.SetActive(true);
		base.Invoke("EnemyHpUICheckPanelOFF", 1f);
	}

	/// <summary>
	/// Unlike the enemy panel, this does not switch bossHpUI on. It only fills the panel and hides
	/// it 1 s after the boss reaches zero, showing the kill mark for 0.7 s.
	/// </summary>
	public void BossHpUIUpdate(string currentEnemyName, float currentEnemyHp, float maxEnemyHp)
	{
		if (currentEnemyHp > 0.0)
		{
			this.bossName.text = currentEnemyName;
			this.bossHpGauge.value = currentEnemyHp / maxEnemyHp;
			this.bossHpInfo.text = (int)currentEnemyHp + "/" + (int)maxEnemyHp;
			this.BossKillPanelOff();
		}
		else
		{
			this.bossName.text = currentEnemyName;
			this.bossHpGauge.value = currentEnemyHp / maxEnemyHp;
			this.bossHpInfo.text = "0/" + (int)maxEnemyHp;
			this.BossKillPanelOn();
			base.Invoke("BossHpUICheckPanelOFF", 1f);
		}
	}

	/// <summary>
	/// At timeScale 0.3, the 0.3 s scaled wait lasts 1 s of real time.
	/// </summary>
	public IEnumerator SlowTime()
	{
		Time.timeScale = 0.3f;

		yield return new WaitForSeconds(0.3f);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Slow motion at 0.3 stays on until EnemyBossDieClose restores normal speed. BossAppear,
	/// MassiveKill and ZoneClear also call EnemyBossDieClose.
	/// </summary>
	public void EnemyBossDie()
	{
		this.CaptionClose();
		this.ZoneClearClose();
		this.MassiveKillClose();
		this.BossAppearClose();
		Time.timeScale = 0.3f;
		this.bossKill.SetActive(true);
		this.importantMessageShow = true;
	}

	public void EnemyBossDieClose()
	{
		Time.timeScale = 1f;
		this.bossKill.SetActive(false);
		this.importantMessageShow = false;
	}

	/// <summary>
	/// Toggling restarts the kill mark. It hides 0.7 s later, or sooner if an update for a live
	/// enemy arrives.
	/// </summary>
	private void EnemyKillPanelOn()
	{
		this.enemyHpUIKill.SetActive(false);
		this.enemyHpUIKill.SetActive(true);
		base.Invoke("EnemyKillPanelOff", 0.7f);
	}

	private void BossKillPanelOn()
	{
		this.bossHpUIKill.SetActive(false);
		this.bossHpUIKill.SetActive(true);
		base.Invoke("BossKillPanelOff", 0.7f);
	}

	private void EnemyKillPanelOff()
	{
		this.enemyHpUIKill.SetActive(false);
	}

	private void BossKillPanelOff()
	{
		this.bossHpUIKill.SetActive(false);
	}

	/// <summary>
	/// Does nothing in VR. The return to the main camera is scheduled in scaled time, and it also
	/// resets timeScale to 1, ending any slow motion the skill started.
	/// </summary>
	public void SkillCameraStart(string animationName, float time)
	{
		if (Common.Option_VR == 0)
		{
			this.mainCamera.SetActive(false);
			this.skillCamera.SetActive(true);
			this.skillCameraAnim.Play(animationName);
			base.Invoke("SkillCameraBack", time);
		}
	}

	private void SkillCameraBack()
	{
		Time.timeScale = 1f;
		this.skillCamera.SetActive(false);
		this.mainCamera.SetActive(true);
	}

	private void EnemyHpUICheckPanelOFF()
	{
		this.enemyHpUI.SetActive(false);
	}

	private void BossHpUICheckPanelOFF()
	{
		this.bossHpUI.SetActive(false);
	}

	public void SkillHealButton()
	{
		this.player.Skill_Heal();
	}

	public void GetStarSound()
	{
		if (Common.Option_3DSound == 1)
		{
			DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_StarGet", this.player.transform);
		}
		else
		{
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_StarGet");
		}
	}

	/// <summary>
	/// Slows time to 0.25, so the 0.3 s delay before GameEndUI lasts 1.2 s of real time. GameEndUI
	/// then restores normal speed and removes the blur. GameEndResult runs after
	/// Common.resultWaitTime of scaled time, part of which passes at the slow speed.
	/// </summary>
	public void GameWin()
	{
		this.winZoominCheck = true;
		Time.timeScale = 0.25f;
		this.GetStarSound();
		base.Invoke("GameEndUI", 0.3f);
		this.gameWinorOver = "GameWin";
		this.mainCamera.GetComponent<CC_RadialBlur>().enabled = true;
		base.Invoke("GameEndResult", Common.resultWaitTime);
	}

	/// <summary>
	/// A defeat and a time-out both record "GameOver", so the result screen treats them alike; only
	/// the banner differs.
	/// </summary>
	public void GameOver()
	{
		base.Invoke("GameEndUI", 0.3f);
		this.gameWinorOver = "GameOver";
		base.Invoke("GameEndResult", Common.resultWaitTime);
	}

	public void TimeOut()
	{
		base.Invoke("GameTimeOutUI", 0.3f);
		this.gameWinorOver = "GameOver";
		base.Invoke("GameEndResult", Common.resultWaitTime);
	}

	public void GameTimeOutUI()
	{
		this.winZoominCheck = false;
		Time.timeScale = 1f;
		this.battleTimeOut.SetActive(true);
	}

	public void GameEndUI()
	{
		this.winZoominCheck = false;
		Time.timeScale = 1f;
		this.battleEnd.SetActive(true);
		this.mainCamera.GetComponent<CC_RadialBlur>().enabled = false;
	}

	private void GameEndResult()
	{
		// The scene must contain an object named "Directional light". Outside VR it is moved to a
		// win pose or a loss pose before the HUD is hidden and the result screen is filled.
		Light directionalLight = GameObject.Find("Directional light").GetComponent<Light>();
		if (Common.Option_VR == 0)
		{
			if (this.gameWinorOver == "GameWin")
			{
				directionalLight.transform.localPosition = new Vector3(0.53f, 2.05f, 0.88f);
				directionalLight.transform.localEulerAngles = new Vector3(35.23f, -28.94f, 6.1f);
			}
			else
			{
				directionalLight.transform.localPosition = new Vector3(0.53f, 2.05f, 0.88f);
				directionalLight.transform.localEulerAngles = new Vector3(15.29f, -110.79f, 17.02f);
			}
		}
		this.actionLiftButton.SetActive(false);
		this.actionCaption.SetActive(false);
		this.actionHostageButton.SetActive(false);
		this.battleEnd.SetActive(false);
		this.battleTimeOut.SetActive(false);
		this.bossHpUI.SetActive(false);
		if (Common.Option_VR == 0)
		{
			this.mainCamera.SetActive(false);
			this.skillCamera.SetActive(true);
		}
		this.anchorTop.SetActive(false);
		this.anchorTopLeft.SetActive(false);
		this.anchorBottomRight.SetActive(false);
		this.skillButtons.SetActive(false);
		this.anchorTopRight.SetActive(false);
		this.OverDriveStatIcon.SetActive(false);
		this.joystick.SetActive(false);
		this.armorRegeneratePanel.SetActive(false);
		this.gameResult_ClearUI.SetActive(false);
		this.gameResult_DefeatUI.SetActive(false);
		this.gameResult_NextStageButton.SetActive(false);
		this.gameResult_ReStartStageButton.SetActive(false);
		this.gameResult_EndingButton.SetActive(false);
		this.gameResult_MainMenuBigButton.SetActive(false);
		this.gameResult_GradeStar1.SetActive(false);
		this.gameResult_GradeStar2.SetActive(false);
		this.gameResult_GradeStar3.SetActive(false);
		this.gameResult_GradePrize.SetActive(false);
		this.gameResult_GradeKey.SetActive(false);
		// resultScore counts how many of the three goals were met, from 0 to 3. Example: massive
		// kills met, best combo missed and evades met gives 2.
		this.resultScore = 0;
		this.gameResult_MassiveKill.text = this.player.MassiveKillCount + "[e70000]  /" + Common.Result_SuccessMassiveKill + "[-]";
		if (this.player.MassiveKillCount >= Common.Result_SuccessMassiveKill)
		{
			this.resultScore++;
		}
		this.gameResult_ContinuousKill.text = Common.bestContunuousKill + "[e70000]  /" + Common.Result_SuccessCountinueKill + "[-]";
		if (Common.bestContunuousKill >= Common.Result_SuccessCountinueKill)
		{
			this.resultScore++;
		}
		this.gameResult_EvadeSuccess.text = this.player.evadeSuccessCount + "[e70000]  /" + Common.Result_SuccessEvade + "[-]";
		if (this.player.evadeSuccessCount >= Common.Result_SuccessEvade)
		{
			this.resultScore++;
		}
		this.gameResult_GetCoin.text = Common.currentGetCoin.ToString();
		this.gameResult_GetSpecialCoin.text = Common.currentGetSpecialCoin.ToString();
		// A win is worth at least one star. A perfect game or a clear time of 100 s or less gives
		// all three, whatever the goals.
		if (this.gameWinorOver == "GameWin")
		{
			if (this.resultScore == 0)
			{
				this.resultScore = 1;
			}
			if (this.player.isPerfectGame || this.gameClearTime <= 100.0)
			{
				this.resultScore = 3;
			}
			if (Common.gameMode == 1234566)
			{
				Common.playerScore = Common.playerScore + 500;
			}
			if (Common.gameMode == 1234567)
			{
				Common.playerScore = Common.playerScore + 1500;
			}
			if (Common.gameMode == 1234568)
			{
				Common.playerScore = Common.playerScore + 3000;
			}
			// Story progress advances only when the cleared stage is the next uncleared one and
			// lies within the episode. Example: with stageEpisode1FloorNumber 7 and
			// gameEpisode1Max 10, clearing mode 7 saves 8, while replaying mode 5 saves nothing.
			// Episode 2 stages are numbered from 101, so its limit is gameEpisode2Max + 100.
			int lastStageNumber = 0;
			if (Common.gameMode <= 1000)
			{
				if (Common_CharacterDB.characterID >= 1 && Common_CharacterDB.characterID <= 100)
				{
					lastStageNumber = Common.gameEpisode1Max;
					if (Common.gameMode == Common.stageEpisode1FloorNumber && Common.gameEpisode1Max >= Common.gameMode)
					{
						Common.stageEpisode1FloorNumber = Common.stageEpisode1FloorNumber + 1;
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ClearEpisode1FloorNumber", Common.stageEpisode1FloorNumber);
					}
				}
				if (Common_CharacterDB.characterID >= 101 && Common_CharacterDB.characterID <= 200)
				{
					lastStageNumber = Common.gameEpisode2Max;
					lastStageNumber += 100;
					if (Common.gameMode == Common.stageEpisode2FloorNumber && lastStageNumber >= Common.gameMode)
					{
						Common.stageEpisode2FloorNumber = Common.stageEpisode2FloorNumber + 1;
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ClearEpisode2FloorNumber", Common.stageEpisode2FloorNumber);
					}
				}
			}
			// Challenge modes from 1001 unlock the next challenge the same way. The first clear of
			// each challenge per character also adds to that character's clear level, and the
			// per-mode grade key marks it so repeats are not counted.
			if (Common.gameMode >= 1001)
			{
				lastStageNumber = Common.gameChallengeMax;
				lastStageNumber += 1000;
				if (Common.gameMode == Common.ChallengeLevelNumber && lastStageNumber >= Common.gameMode)
				{
					Common.ChallengeLevelNumber = Common.ChallengeLevelNumber + 1;
					CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ClearChallengeNumber", Common.ChallengeLevelNumber);
				}
				if (Common_CharacterDB.characterID >= 1 && Common_CharacterDB.characterID <= 100)
				{
					string gradeKey1 = string.Format("Character1{0}Grade", Common.gameMode);
					int clearGrade1 = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(gradeKey1);
					if (clearGrade1 == 0)
					{
						Common.ChallengeCharacter1ClearLevel = Common.ChallengeCharacter1ClearLevel + 1;
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ChallengeCharacter1ClearLevel", Common.ChallengeCharacter1ClearLevel);
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(gradeKey1, 1);
					}
				}
				if (Common_CharacterDB.characterID >= 101 && Common_CharacterDB.characterID <= 200)
				{
					string gradeKey2 = string.Format("Character2{0}Grade", Common.gameMode);
					int clearGrade2 = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(gradeKey2);
					if (clearGrade2 == 0)
					{
						Common.ChallengeCharacter2ClearLevel = Common.ChallengeCharacter2ClearLevel + 1;
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ChallengeCharacter2ClearLevel", Common.ChallengeCharacter2ClearLevel);
						CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(gradeKey2, 1);
					}
				}
			}
			// Clearing the last stage of a range shows a big main-menu button instead of Next. So
			// does any stage when lastStageNumber stayed 0, which happens when the character ID
			// fits neither range. Clearing mode gameEpisode2Max + 100 shows the ending button
			// instead. Modes 1234566 and 1234567 then replace all of these with the big next
			// button.
			if (lastStageNumber <= Common.gameMode)
			{
				if (Common.gameMode <= 1000)
				{
					this.gameResult_MainMenuButton.SetActive(false);
					this.gameResult_MainMenuBigButton.SetActive(true);
					int finalStageNumber = 0;
					finalStageNumber = Common.gameEpisode2Max + 100;
					if (Common.gameMode == finalStageNumber)
					{
						this.gameResult_MainMenuBigButton.SetActive(false);
						this.gameResult_MainMenuButton.SetActive(false);
						this.gameResult_EndingButton.SetActive(true);
					}
				}
				else
				{
					this.gameResult_MainMenuButton.SetActive(false);
					this.gameResult_MainMenuBigButton.SetActive(true);
				}
			}
			else
			{
				this.gameResult_NextStageButton.SetActive(true);
			}
			if (Common.gameMode == 1234566 || Common.gameMode == 1234567)
			{
				this.gameResult_NextStageButton.SetActive(false);
				this.gameResult_ReStartStageButton.SetActive(false);
				this.gameResult_EndingButton.SetActive(false);
				this.gameResult_MainMenuBigButton.SetActive(false);
				this.gameResult_NextStageBigButton.SetActive(true);
			}
			base.StartCoroutine(this.GameResultGradeStar(this.resultScore));
			this.player.PlayerWin();
			this.gameResult_ClearUI.SetActive(true);
			if (Common.Option_VR == 0)
			{
				if (Common_CharacterDB.characterID >= 1 && Common_CharacterDB.characterID <= 100)
				{
					this.skillCameraAnim.Play("GameWinCamera_Animation1");
				}
				else if (Common_CharacterDB.characterID >= 101 && Common_CharacterDB.characterID <= 200)
				{
					this.skillCameraAnim.Play("GameWinCamera_Animation2");
				}
			}
			// CalculatingGetReward, on the next line, overwrites this label with the bonus already
			// added.
			this.gameResult_GetCoin.text = Common.currentGetCoin + "  (+" + Localization.Get("ResultText07") + " " + this.clearBonusCoin + ")";
			this.CalculatingGetReward();
		}
		else if (this.gameWinorOver == "GameOver")
		{
			base.StartCoroutine(this.GameResultGradeStar(0));
			this.gameResult_ReStartStageButton.SetActive(true);
			this.gameResult_DefeatUI.SetActive(true);
			if (Common.Option_VR == 0)
			{
				if (Common_CharacterDB.characterID >= 1 && Common_CharacterDB.characterID <= 100)
				{
					this.skillCameraAnim.Play("GameOverCamera_Animation1");
				}
				else if (Common_CharacterDB.characterID >= 101 && Common_CharacterDB.characterID <= 200)
				{
					this.skillCameraAnim.Play("GameOverCamera_Animation2");
				}
			}
		}
		// After a win with an ending conversation, the result panel waits for the conversation,
		// which ends by calling EndConversationGameResultUI. Otherwise the panel shows now while
		// the stars animate.
		if (Common.startEndConversation && this.gameWinorOver == "GameWin")
		{
			Common.startEndConversationResult = true;
			this.conversation.BeginConversation();
		}
		else
		{
			this.gameResultUI.SetActive(true);
		}
	}

	/// <summary>
	/// Prize granting is deferred to here when an ending conversation ran, because
	/// GameResultGradeStar skips GetPrize in that case. starCheck holds the stars it was given.
	/// </summary>
	public void EndConversationGameResultUI()
	{
		this.gameResultUI.SetActive(true);
		if (this.starCheck > 2)
		{
			this.GetPrize();
		}
	}

	/// <summary>
	/// The clear bonus is always added on a win; the special bonus is added only at three stars.
	/// Example: 300 coins collected with a bonus of 150 shows 450, with +150 noted.
	/// </summary>
	private void CalculatingGetReward()
	{
		Common.currentGetCoin = Common.currentGetCoin + this.clearBonusCoin;
		this.gameResult_GetCoin.text = Common.currentGetCoin + "  (+" + Localization.Get("ResultText07") + " " + this.clearBonusCoin + ")";
		if (this.resultScore >= 3)
		{
			Common.currentGetSpecialCoin = Common.currentGetSpecialCoin + this.clearBonusSpecialCoin;
			this.gameResult_GetSpecialCoin.text = Common.currentGetSpecialCoin + "  (+" + Localization.Get("ResultText08") + " " + this.clearBonusSpecialCoin + ")";
		}
	}

	/// <summary>
	/// Rewinds and replays the scale tween on the coin label.
	/// </summary>
	private IEnumerator CoinTween()
	{
		this.gameResult_GetCoin.GetComponent<TweenScale>().ResetToBeginning();
		this.gameResult_GetCoin.GetComponent<TweenScale>().PlayForward();

		yield return new WaitForSeconds(0.1f);
	}

	private IEnumerator specialCoinTween()
	{
		this.gameResult_GetSpecialCoin.GetComponent<TweenScale>().ResetToBeginning();
		this.gameResult_GetSpecialCoin.GetComponent<TweenScale>().PlayForward();

		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Reads the best grade stored for this mode before saving, so clearGradeCheck still holds the
	/// previous best when GetPrize runs. A new grade is written only if it is higher. Stars then
	/// appear one by one, after 1 s and then 0.05 s steps of scaled time, and the final flag
	/// unlocks the navigation buttons. A defeat passes 0, which shows no stars and keeps the stored
	/// grade.
	/// </summary>
	private IEnumerator GameResultGradeStar(int star)
	{
		string StageID = string.Format("Stage{0}Grade", Common.gameMode);
		this.clearGradeCheck = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(StageID);
		this.starCheck = star;
		if (star > this.clearGradeCheck)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(StageID, star);
		}

		yield return new WaitForSeconds(1f);
		if (star > 0)
		{
			this.gameResult_GradeStar1.SetActive(true);
		}

		yield return new WaitForSeconds(0.05f);
		if (star > 1)
		{
			this.gameResult_GradeStar2.SetActive(true);
		}

		yield return new WaitForSeconds(0.05f);
		if (star > 2)
		{
			if (!Common.startEndConversation)
			{
				this.GetPrize();
			}
			this.gameResult_GradeStar3.SetActive(true);
		}

		yield return new WaitForSeconds(0.05f);
		this.resultPanelAniCompleate = true;
	}

	/// <summary>
	/// The prize panel always shows, but the key and score are given only when the stage had no
	/// stored three-star grade, so later three-star clears grant nothing. Score rises by 100 for
	/// modes 1–100, 200 for 101–200 and 500 otherwise.
	/// </summary>
	private void GetPrize()
	{
		this.gameResult_GradePrize.SetActive(true);
		if (this.clearGradeCheck != 3)
		{
			Common.ownKey = Common.ownKey + 1;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Key", Common.ownKey);
			this.gameResult_GradeKey.SetActive(true);
			if (Common.gameMode >= 1 && Common.gameMode <= 100)
			{
				Common.playerScore = Common.playerScore + 100;
			}
			else if (Common.gameMode >= 101 && Common.gameMode <= 200)
			{
				Common.playerScore = Common.playerScore + 200;
			}
			else
			{
				Common.playerScore = Common.playerScore + 500;
			}
		}
	}

	/// <summary>
	/// Adds this run's coins to stored totals read fresh from prefs, then writes them back along
	/// with keys and lifetime counters. Only NextScene calls it, so leaving through the pause menu
	/// keeps none of this run's coins.
	/// </summary>
	public void saveGameCoin()
	{
		Common.ownCoin = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Coin");
		Common.ownSpecialCoin = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SpecialCoin");
		Common.ownCoin = Common.ownCoin + Common.currentGetCoin;
		Common.ownSpecialCoin = Common.ownSpecialCoin + Common.currentGetSpecialCoin;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Coin", Common.ownCoin);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SpecialCoin", Common.ownSpecialCoin);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Key", Common.ownKey);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RescueNumber", Common.rescueNumber);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("killEnemyNumbers", Common.killEnemyNumbers);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("killBossEnemyNumbers", Common.killBossEnemyNumbers);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("evadeSuccessNumbers", Common.evadeSuccessNumbers);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("massiveKillSuccessNumbers", Common.massiveKillSuccessNumbers);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("itemStorageDesroyNumbers", Common.itemStorageDesroyNumbers);
	}


	/// <summary>
	/// Resets gameMode to 0 and leaves through NextScene2, which saves neither coins nor score.
	/// </summary>
	public void PauseAndMainMenu()
	{
		Common.gameMode = 0;
		Common.GamePause = false;
		base.StartCoroutine(this.NextScene2("Scene_MainMenu"));
	}

	public void GotoMainMenu()
	{
		if (this.resultPanelAniCompleate)
		{
			Common.gameMode = 0;
			base.StartCoroutine(this.NextScene("Scene_MainMenu"));
		}
	}

	/// <summary>
	/// checkTwice stops a second press from raising gameMode again; NextScene's buttonTwice guard
	/// blocks only the second scene load.
	/// </summary>
	public void GotoNextStage()
	{
		if (this.resultPanelAniCompleate && !this.checkTwice)
		{
			Common.gameMode = Common.gameMode + 1;
			base.StartCoroutine(this.NextScene("Scene_Battle"));
			this.checkTwice = true;
		}
	}

	public void GotoRestartStage()
	{
		if (this.resultPanelAniCompleate)
		{
			base.StartCoroutine(this.NextScene("Scene_Battle"));
		}
	}

	public void EndingButton()
	{
		if (this.resultPanelAniCompleate)
		{
			base.StartCoroutine(this.NextScene("Scene_Ending"));
		}
	}

	/// <summary>
	/// Works like NextScene but saves nothing. Common.buttonTwice lets only the first navigation in
	/// a scene do anything, and Start clears it. Outside VR the loading animation plays for 1 s at
	/// normal speed when a Loading object exists. The async load is then polled once per frame
	/// until done.
	/// </summary>
	private IEnumerator NextScene2(string sceneName)
	{
		if (!Common.buttonTwice)
		{
			if (Common.Option_3DSound == 1)
			{
				DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_Select", this.player.transform);
			}
			else
			{
				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Select");
			}
			Common.startConversation = false;
			Common.startEndConversation = false;
			Common.startEndConversationResult = false;
			Common.buttonTwice = true;
			System.GC.Collect();
			if (Common.Option_VR == 0)
			{
				if (GameObject.Find("Loading") != null)
				{
					this.loadScreen.SetTrigger("LoadStart");
					Time.timeScale = 1f;

					yield return new WaitForSeconds(1f);
				}
			}
			else
			{
				this.loadOff.SetActive(true);
				this.loadOn.SetActive(false);
				Time.timeScale = 1f;

				yield return new WaitForSeconds(1f);
			}
			AsyncOperation async = Application.LoadLevelAsync(sceneName);
			while (!async.isDone)
			{
				yield return true;
			}
		}
	}

	private IEnumerator NextScene(string sceneName)
	{
		// Saves coins, stored counters and score before loading. timeScale is reset to 1 before
		// each wait, so a slowed game cannot stretch the 1 s loading animation.
		if (!Common.buttonTwice)
		{
			this.saveGameCoin();
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Score", Common.playerScore);
			if (Common.Option_3DSound == 1)
			{
				DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_Select", this.player.transform);
			}
			else
			{
				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Select");
			}
			Common.startConversation = false;
			Common.startEndConversation = false;
			Common.startEndConversationResult = false;
			Common.buttonTwice = true;
			System.GC.Collect();
			if (Common.Option_VR == 0)
			{
				if (GameObject.Find("Loading") != null)
				{
					this.loadScreen.SetTrigger("LoadStart");
					Time.timeScale = 1f;

					yield return new WaitForSeconds(1f);
				}
			}
			else
			{
				this.loadOff.SetActive(true);
				this.loadOn.SetActive(false);
				Time.timeScale = 1f;

				yield return new WaitForSeconds(1f);
			}
			AsyncOperation async = Application.LoadLevelAsync(sceneName);
			while (!async.isDone)
			{
				yield return true;
			}
		}
	}

}
