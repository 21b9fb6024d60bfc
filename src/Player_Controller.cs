using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Player_Controller : MonoBehaviour {

	public string playerName;
	public float playerHp;
	public float playerSp;
	public float playerArmor;
	public bool autoBattle;
	public bool isSkillUse;
	public bool isPerfectGame;
	public bool targetLock;
	public int MassiveKillCount;
	public int evadeSuccessCount;
	public UI_Controller UI;

	void Awake () {
		if(Common_CharacterDB.characterID >= 101){
			playerHp = ObscuredPrefs.GetFloat("Player2_UpgradeHp", Common_CharacterDB.player2_Hp);
			playerSp = ObscuredPrefs.GetFloat("Player2_UpgradeSp", Common_CharacterDB.player2_Sp);
			playerArmor = ObscuredPrefs.GetFloat("Player2_UpgradeArmorHp", Common_CharacterDB.player2_ArmorHp);
		}else{
			playerHp = ObscuredPrefs.GetFloat("Player1_UpgradeHp", Common_CharacterDB.player1_Hp);
			playerSp = ObscuredPrefs.GetFloat("Player1_UpgradeSp", Common_CharacterDB.player1_Sp);
			playerArmor = ObscuredPrefs.GetFloat("Player1_UpgradeArmorHp", Common_CharacterDB.player1_ArmorHp);
		}
	}

	public void GetOnLift () {
		UI.actionLiftButton.SetActive(false);
		UI.actionCaption.SetActive(false);
		GetComponent<Animator>().SetTrigger("GetOnLift");
	}

	public void ResqueHostage () {
		Common.rescueNumber++;
		UI.actionHostageButton.SetActive(false);
		UI.actionCaption.SetActive(false);
	}

	public void ArmorRegenerateSuccess () {
		UI.PlayerArmorUpdate(playerArmor, playerArmor);
	}

	public void Skill_Heal () {
		UI.PlayerHpUpdate(playerHp, playerHp);
	}

	public void PlayerWin () {
		GetComponent<Animator>().SetTrigger("Win");
	}

	public void TargetLockOn () {
		targetLock = true;
	}

	public void TargetLockOff () {
		targetLock = false;
	}
}
