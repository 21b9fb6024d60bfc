/*
 * Runs the title screen: Awake enables one random start camera, seeds save data with defaults when
 * the stored FirstPlay value is 0, copies saved values into the static Common and
 * Common_CharacterDB fields, and hooks up the game service. Most button handlers do nothing until
 * ButtonClickOn sets buttonDontClick, then play a UI sound, 3D at this transform when
 * Option_3DSound is 1, and act. NextScene and GameQuit share the buttonTwice flag, so only the
 * first to run proceeds. With VR on, loadOn and loadOff stand in for the Loading animator. Debug
 * builds watch the Space key for a shortcut that calls CoinCharge.
 */
using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_Title : MonoBehaviour {
	public Animator loadScreen;
	public GameObject loadOn;
	public GameObject loadOff;
	public GameObject startMenu;
	public GameObject deleteComfirm;
	public UILabel storyLabel;
	public GameObject studioLogo;
	public GameObject studioLogoTex;
	public GameObject entitledAccessFail;
	/// <summary>
	/// Awake enables exactly one of these at random, so the array needs at least one element or the
	/// indexing there throws.
	/// </summary>
	public GameObject[] randomStartCamera;
	
	/// <summary>
	/// Checked by GameStart, CoinCharge, the reset handlers and MenuSelectSound; false until
	/// ButtonClickOn runs, and nothing here sets it back.
	/// </summary>
	bool buttonDontClick;
	/// <summary>
	/// Set by the first NextScene or GameQuit run and never cleared, so any later scene load or
	/// quit from this instance is skipped.
	/// </summary>
	bool buttonTwice;
	/// <summary>
	/// Cooldown for CheckGodMode: true for one second after each counted Space press.
	/// </summary>
	bool godMode;
    /// <summary>
    /// Counted Space presses; the shortcut fires only when this equals exactly 4, so presses after
    /// that do nothing more.
    /// </summary>
    int godModeNumber;

	void Awake(){

		for(int i = 0; i < randomStartCamera.Length; i++){
			randomStartCamera[i].SetActive(false);
		}
		// The integer Random.Range excludes its upper bound, so with 3 cameras the index is 0, 1
		// or 2.
		randomStartCamera[UnityEngine.Random.Range(0, randomStartCamera.Length)].SetActive(true);
		Application.targetFrameRate = 60;
		
		// resetData may set Localization.language, so it runs before ChangeEpisodeName reads
		// localized text.
		resetData();

		// Episode subTitle Change
		ChangeEpisodeName ();

		// With VR off the Loading object's Animator replaces the inspector value only if that
		// object exists; in VR the loadOn screen is shown at once instead.
		if(Common.Option_VR == 0){
			if(GameObject.Find("Loading") != null){
				loadScreen = GameObject.Find("Loading").GetComponent<Animator>();
			}
		}else{
			loadOff.SetActive(false);
			loadOn.SetActive(true);
		}

		// Handlers are subscribed first so a later connection reaches OnPlayerConnected; a service
		// already connected is handled by calling it directly.
		UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;


		
		if(UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			OnPlayerConnected();
		}

	}

	void Start() {
		
		// A connection is started only from the disconnected or undefined states; any other state
		// is left alone.
		if(UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.DISCONNECTED || UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.UNDEFINED ) {
			UM_GameServiceManager.Instance.Connect();
		} 
		
	}

	void OnPlayerConnected() {
		
	}
	
	void OnPlayerDisconnected() {
		
	}

	public void ChangeEpisodeName(){
		// Rebuilds the label from the current Localization language, joining the two entries with
		// " / ".
		storyLabel.text = Localization.Get("MenuSubStory1") + " / " + Localization.Get("MenuSubStory2");
	}

	void LoadOnUp(){
		loadOn.SetActive(true);
	}

	/// <summary>
	/// Needs loadScreen to be set, which Awake does only with VR off and a Loading object present,
	/// unless the inspector assigned it.
	/// </summary>
	IEnumerator LoadScreenDisappear(){
		Debug.Log("AA");
		loadScreen.SetTrigger("LoadEnd");
		yield return new WaitForSeconds(1);
	}

    public void MoreGames()
    {
        Application.OpenURL("http://games.example/popup/andwhatsnew.html");
    }

	void resetData(){

		Common.firstPlay = ObscuredPrefs.GetInt("FirstPlay");
		
		// Upgrade stats and grades are seeded from the Common_CharacterDB defaults, and counters
		// and currencies start at 0.
		if(Common.firstPlay == 0){
			ObscuredPrefs.SetFloat("Player1_UpgradeHp", Common_CharacterDB.player1_Hp);
			ObscuredPrefs.SetFloat("Player1_UpgradeSp", Common_CharacterDB.player1_Sp);
			ObscuredPrefs.SetFloat("Player1_UpgradeArmorHp", Common_CharacterDB.player1_ArmorHp);
			ObscuredPrefs.SetFloat("Player1_UpgradePower", Common_CharacterDB.player1_Power);

			ObscuredPrefs.SetInt("Player1_UpgradeHpGrade", Common_CharacterDB.player1_HpGrade);
			ObscuredPrefs.SetInt("Player1_UpgradeSpGrade", Common_CharacterDB.player1_SpGrade);
			ObscuredPrefs.SetInt("Player1_UpgradeArmorHpGrade", Common_CharacterDB.player1_ArmorHpGrade);
			ObscuredPrefs.SetInt("Player1_UpgradePowerGrade", Common_CharacterDB.player1_PowerGrade);

			ObscuredPrefs.SetFloat("Player2_UpgradeHp", Common_CharacterDB.player2_Hp);
			ObscuredPrefs.SetFloat("Player2_UpgradeSp", Common_CharacterDB.player2_Sp);
			ObscuredPrefs.SetFloat("Player2_UpgradeArmorHp", Common_CharacterDB.player2_ArmorHp);
			ObscuredPrefs.SetFloat("Player2_UpgradePower", Common_CharacterDB.player2_Power);
			
			ObscuredPrefs.SetInt("Player2_UpgradeHpGrade", Common_CharacterDB.player2_HpGrade);
			ObscuredPrefs.SetInt("Player2_UpgradeSpGrade", Common_CharacterDB.player2_SpGrade);
			ObscuredPrefs.SetInt("Player2_UpgradeArmorHpGrade", Common_CharacterDB.player2_ArmorHpGrade);
			ObscuredPrefs.SetInt("Player2_UpgradePowerGrade", Common_CharacterDB.player2_PowerGrade);


			ObscuredPrefs.SetFloat("Skill_GiantSpanner", Common_CharacterDB.player1_SkillGiantSpannerPower);
			ObscuredPrefs.SetFloat("Skill_Mine", Common_CharacterDB.player1_SkillMinePower);
			ObscuredPrefs.SetFloat("Skill_CallRemoteBot", Common_CharacterDB.player2_SkillCallRemoteBotStat);
			ObscuredPrefs.SetFloat("Skill_Shield", Common_CharacterDB.player2SkillShieldKeepTime);

			ObscuredPrefs.SetInt("Skill_GiantSpannerGrade", Common_CharacterDB.player1_SkillGiantSpannerPowerGrade);
			ObscuredPrefs.SetInt("Skill_MineGrade", Common_CharacterDB.player1_SkillMinePowerGrade);
			ObscuredPrefs.SetInt("Skill_CallRemoteBotGrade", Common_CharacterDB.player2_SkillCallRemoteBotStatGrade);
			ObscuredPrefs.SetInt("Skill_ShieldGrade", Common_CharacterDB.player2_SkillShieldGrade);

			ObscuredPrefs.SetInt("Key", 0);
			ObscuredPrefs.SetInt("Coin", 0);
			ObscuredPrefs.SetInt("SpecialCoin", 0);
			ObscuredPrefs.SetInt("RescueNumber", 0);			

			ObscuredPrefs.SetInt("CharacterID", 1);

			// Each progress counter starts at its own base, 1, 101 and 1001; CoinCharge writes
			// these same three keys.
			ObscuredPrefs.SetInt("ClearEpisode1FloorNumber" , 1);
			ObscuredPrefs.SetInt("ClearEpisode2FloorNumber" , 101);
			ObscuredPrefs.SetInt("ClearChallengeNumber", 1001);
		
			ObscuredPrefs.SetInt("ChallengeCharacter1ClearLevel" , 0);
			ObscuredPrefs.SetInt("ChallengeCharacter2ClearLevel" , 0);

			// VR or controller type 1 defaults quality to 2, anything else to 1.
			if(Common.Option_VR == 1 || Common.Option_ControllerType == 1){
				ObscuredPrefs.SetInt("Option_Quality", 2);
			}else{
				ObscuredPrefs.SetInt("Option_Quality", 1);
			}

			ObscuredPrefs.SetInt("Option_TargetLock",1);
			ObscuredPrefs.SetInt("Option_CameraPosition", 0);

			
			// Maps the system language to a Localization name and stored index: Korean 0, English
			// 1, Japanese 2, French 3, German 4; every other language falls back to English.
			if(Application.systemLanguage == SystemLanguage.Korean){
				Localization.language = "Korea";
				ObscuredPrefs.SetInt("Option_Language",0);
			} else if(Application.systemLanguage == SystemLanguage.Japanese) {
				Localization.language = "Japanese";
				ObscuredPrefs.SetInt("Option_Language",2);
			} else if(Application.systemLanguage == SystemLanguage.French) {
				Localization.language = "French";
				ObscuredPrefs.SetInt("Option_Language",3);
			} else if(Application.systemLanguage == SystemLanguage.German) {
				Localization.language = "German";
				ObscuredPrefs.SetInt("Option_Language",4);
			} else {
				Localization.language = "English";
				ObscuredPrefs.SetInt("Option_Language",1);
			}

			ObscuredPrefs.SetInt("Option_Sound", 1);
			ObscuredPrefs.SetInt("ChID001Get", 1);
			ObscuredPrefs.SetInt("ChID101Get", 1);

			ObscuredPrefs.SetInt("UnLockFanart",0);
			ObscuredPrefs.SetInt("UnLockSecret",0);
			ObscuredPrefs.SetInt("ResqueNumber",0);

			ObscuredPrefs.SetInt("killEnemyNumbers",0);
			ObscuredPrefs.SetInt("killBossEnemyNumbers",0);
			ObscuredPrefs.SetInt("evadeSuccessNumbers",0);
			ObscuredPrefs.SetInt("massiveKillSuccessNumbers",0);
			ObscuredPrefs.SetInt("itemStorageDesroyNumbers",0);
			ObscuredPrefs.SetInt("upgradeSuccessNumbers",0);

			ObscuredPrefs.SetInt("costumeBuyNumbers",0);
			ObscuredPrefs.SetInt("itemBuyNumbers",0);
			ObscuredPrefs.SetInt("staffView",0);
			ObscuredPrefs.SetInt("Score",0);

			// These two keys use plain PlayerPrefs and are read back the same way further down.
			PlayerPrefs.SetInt("extraData", 0);
			PlayerPrefs.SetInt("extraCostume", 0);
			
			ObscuredPrefs.SetInt("GDC_BestScore", 0);
		}
		
		// Both fields start from the same stored CharacterID.
		Common_CharacterDB.characterID = ObscuredPrefs.GetInt("CharacterID");
		Common_CharacterDB.characterIDBackUp = ObscuredPrefs.GetInt("CharacterID");

		Common.ownKey = ObscuredPrefs.GetInt("Key");
		Common.ownCoin = ObscuredPrefs.GetInt("Coin");
		Common.ownSpecialCoin = ObscuredPrefs.GetInt("SpecialCoin");
		Common.rescueNumber = ObscuredPrefs.GetInt("RescueNumber");

		Common.UnLockFanart = ObscuredPrefs.GetInt("UnLockFanart");
		Common.UnLockSecret = ObscuredPrefs.GetInt("UnLockSecret");

		Common.killEnemyNumbers = ObscuredPrefs.GetInt("killEnemyNumbers");
		Common.killBossEnemyNumbers = ObscuredPrefs.GetInt("killBossEnemyNumbers");
		Common.evadeSuccessNumbers = ObscuredPrefs.GetInt("evadeSuccessNumbers");
		Common.massiveKillSuccessNumbers = ObscuredPrefs.GetInt("massiveKillSuccessNumbers");
		Common.itemStorageDesroyNumbers = ObscuredPrefs.GetInt("itemStorageDesroyNumbers");
		Common.upgradeSuccessNumbers = ObscuredPrefs.GetInt("upgradeSuccessNumbers");
		Common.costumeBuyNumbers = ObscuredPrefs.GetInt("costumeBuyNumbers");
		Common.itemBuyNumbers = ObscuredPrefs.GetInt("itemBuyNumbers");
		Common.staffView = ObscuredPrefs.GetInt("staffView");

		Common.ChallengeCharacter1ClearLevel = ObscuredPrefs.GetInt("ChallengeCharacter1ClearLevel");
		Common.ChallengeCharacter2ClearLevel = ObscuredPrefs.GetInt("ChallengeCharacter2ClearLevel");
		
		Common.Option_Quality = ObscuredPrefs.GetInt("Option_Quality");
		Common.Option_Sound = ObscuredPrefs.GetInt("Option_Sound");
		Common.Option_TargetLock = ObscuredPrefs.GetInt("Option_TargetLock");
		Common.Option_CameraPosition = ObscuredPrefs.GetInt("Option_CameraPosition");
		Common.playerScore = ObscuredPrefs.GetInt("Score");

		Common.Option_Language = ObscuredPrefs.GetInt("Option_Language");

		Common.extraData = PlayerPrefs.GetInt("extraData");
		Common.extraCostume = PlayerPrefs.GetInt("extraCostume");

		// Any positive extraData forces Korean after loading, overriding both the stored choice
		// and the system-language default; Common.Option_Language keeps the value already read
		// above until the next load.
		if(Common.extraData > 0){
			Localization.language = "Korea";
			ObscuredPrefs.SetInt("Option_Language",0);
		}
	}

	/// <summary>
	/// Enables the guarded handlers.
	/// </summary>
	public void ButtonClickOn(){
		buttonDontClick = true;
	}

	public void PlayMusic(){
		DarkTonic.MasterAudio.MasterAudio.StartPlaylist("Main");
	}

	/// <summary>
	/// Writes fixed coin and progress values into the save store only; the Common fields loaded by
	/// resetData keep their old values until it runs again.
	/// </summary>
	public void CoinCharge(){
		
		if(buttonDontClick == true){
			if(Common.Option_3DSound == 1){
				DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_Select", this.transform);
			}else{
				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Select");
			}
			
			ObscuredPrefs.SetInt("Coin",9999999);
			ObscuredPrefs.SetInt("ClearEpisode1FloorNumber" , 31);
			ObscuredPrefs.SetInt("ClearEpisode2FloorNumber" , 131);
			ObscuredPrefs.SetInt("ClearChallengeNumber", 1081);
		}
		
	}

	public void LoadOnClose(){
		loadOn.SetActive(false);
	}

	
	/// <summary>
	/// Shows a one-second transition, loads the scene asynchronously and yields each frame until
	/// done; with VR off and no Loading object, loading starts at once.
	/// </summary>
	IEnumerator NextScene (string sceneName){
		if(buttonTwice == false){
			buttonTwice = true;
			
			if(Common.Option_VR == 0){
				if(GameObject.Find("Loading") != null){
					loadScreen.SetTrigger("LoadStart");
					yield return new WaitForSeconds(1);
				}
			}else{
				loadOn.SetActive(false);
				loadOff.SetActive(true);
				yield return new WaitForSeconds(1);
			}
			
			
			AsyncOperation async = Application.LoadLevelAsync(sceneName);
			while (!async.isDone) {
				yield return true;
			}
		}
	}

	/// <summary>
	/// A stored FirstPlay of 0 goes to the prologue with gameMode -1, anything else to the main
	/// menu; the sound plays on every press, even when buttonTwice makes NextScene skip.
	/// </summary>
	public void GameStart(){
		
		if(buttonDontClick == true){
			if(Common.firstPlay == 0){
				Common.gameMode = -1;

				StartCoroutine(NextScene("Scene_Prologue"));
				if(Common.Option_3DSound == 1){
					DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_GoodThing", this.transform);
				}else{
					DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_GoodThing");
				}
			}else{
				StartCoroutine(NextScene("Scene_MainMenu"));
				if(Common.Option_3DSound == 1){
					DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_GoodThing", this.transform);
				}else{
					DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_GoodThing");
				}
			}
		}

	}

	public void GamePrologue(){
		if(buttonDontClick == true){
			Common.gameMode = -1;
			StartCoroutine(NextScene("Scene_Prologue"));
			if(Common.Option_3DSound == 1){
				DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_Select", this.transform);
			}else{
				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Select");
			}
		}
	}

	/// <summary>
	/// Only swaps startMenu for the confirmation panel; the deletion itself happens in ResetCoin.
	/// </summary>
	public void Button_DeleteSaveData(){
		if(buttonDontClick == true){
			if(Common.Option_3DSound == 1){
				DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_Select", this.transform);
			}else{
				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Select");
			}
			
			startMenu.SetActive(false);
			deleteComfirm.SetActive(true);
		}

	}

	/// <summary>
	/// Clears the ObscuredPrefs store and calls resetData, which reseeds defaults when FirstPlay
	/// now reads 0 and reloads the static fields, before returning to the start menu.
	/// </summary>
	public void ResetCoin(){
		if(buttonDontClick == true){
			ObscuredPrefs.DeleteAll();
			resetData();

			if(Common.Option_3DSound == 1){
				DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("Skill_Shield", this.transform);
			}else{
				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Skill_Shield");
			}

			deleteComfirm.SetActive(false);
			startMenu.SetActive(true);
		}
	}

	public void ResetCancel(){
		if(buttonDontClick == true){
			if(Common.Option_3DSound == 1){
				DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_Cancel", this.transform);
			}else{
				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Cancel");
			}
			
			deleteComfirm.SetActive(false);
			startMenu.SetActive(true);
		}
	}

	/// <summary>
	/// Hides loadOn and enables the tween components on the two logo objects, which starts their
	/// fade and scale tweens.
	/// </summary>
	void DisappearResetCenter(){
		loadOn.SetActive(false);
		studioLogo.GetComponent<TweenAlpha>().enabled = true;
		studioLogoTex.GetComponent<TweenScale>().enabled = true;
	}

	void Update(){
		CheckGodMode();
	}

	/// <summary>
	/// Not gated by buttonDontClick; the coroutine is started by name, so StopCoroutine("GameQuit")
	/// can stop it.
	/// </summary>
	public void Button_GameQuit(){
		if(Common.Option_3DSound == 1){
			DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_Select", this.transform);
		}else{
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Select");
		}
		StartCoroutine("GameQuit");
	}
	
	/// <summary>
	/// Uses the same transition and buttonTwice guard as NextScene, then quits; Application.Quit
	/// has no effect in the editor.
	/// </summary>
	IEnumerator GameQuit(){
		if(buttonTwice == false){
			buttonTwice = true;
			
			if(Common.Option_VR == 0){
				if(GameObject.Find("Loading") != null){
					loadScreen.SetTrigger("LoadStart");
					yield return new WaitForSeconds(1);
				}
			}else{
				loadOn.SetActive(false);
				loadOff.SetActive(true);
				yield return new WaitForSeconds(1);
			}
			
			
			Application.Quit();
			
		}
	}

	/// <summary>
	/// Sound-only handler, gated like the other buttons.
	/// </summary>
	public void MenuSelectSound(){
		
		if(buttonDontClick == true){
			if(Common.Option_3DSound == 1){
				DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_Select", this.transform);
			}else{
				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_Select");
			}
		}
		
	}

	/// <summary>
	/// Called every frame from Update. Holding Space counts once, then godMode blocks counting
	/// until GodModeOff runs a second later, so holding Space reaches 4 about three seconds after
	/// the first count. At 4 it calls CoinCharge, which still needs buttonDontClick, while the
	/// UI_GoodThing sound plays either way.
	/// </summary>
	void CheckGodMode(){
		if(Debug.isDebugBuild && Input.GetKey(KeyCode.Space) && !godMode){
			godModeNumber ++;

			if(godModeNumber == 4){
				CoinCharge();

				if(Common.Option_3DSound == 1){
					DarkTonic.MasterAudio.MasterAudio.PlaySound3DAndForget("UI_GoodThing", this.transform);
				}else{
					DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("UI_GoodThing");
				}
			}
			godMode = true;
			Invoke("GodModeOff", 1.0f);
		}
	}

	/// <summary>
	/// Invoked by its name as a string from CheckGodMode, so renaming it breaks the cooldown reset.
	/// </summary>
	void GodModeOff(){
		godMode = false;
	}

}
