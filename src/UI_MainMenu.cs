using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_MainMenu : MonoBehaviour {

	public GameObject mainCamera;
	public GameObject cameraArea;
	public GameObject menuButton;
	public GameObject loadOn;
	public GameObject loadOff;
	public GameObject stagePopMenu;
	public GameObject challengePopMenu;
	public GameObject upgradePopMenu;
	public GameObject armorPopMenu;
	public GameObject shopPopMenu;
	public GameObject secretDocumentPopMenu;
	public GameObject fanartPopMenu;
	public GameObject missionPopMenu;
	public GameObject staffPopMenu;
	public GameObject characterChangePanel;
	public bool buttonOnCheck;
	public bool alreadyPopMenu;

	void Start () {
		Common.buttonTwice = false;
		Common.GameProgress = false;
		Common.GameProgressPlayer = false;
		LoadStat();
	}

	public void LoadStat () {
		Common.stageEpisode1FloorNumber = ObscuredPrefs.GetInt("ClearEpisode1FloorNumber");
		Common.stageEpisode2FloorNumber = ObscuredPrefs.GetInt("ClearEpisode2FloorNumber");
		Common.ChallengeLevelNumber = ObscuredPrefs.GetInt("ClearChallengeNumber");
	}

	public void OptionHigh () {
		mainCamera.GetComponent<CC_LookupFilter>().enabled = Common.Option_Quality == 2;
		mainCamera.GetComponent<CC_RGBSplit>().enabled = Common.Option_Quality == 2;
	}
}
