public static class Common {

	public static int Option_Quality;
	public static int Option_Sound;
	public static int Option_TargetLock;
	public static int Option_CameraPosition;
	public static int Option_Language;
	public static int Option_3DSound;
	public static int Option_VR;
	public static int Option_ControllerType;
	public static int screenSizeGet;
	public static int screenSizeWidth;
	public static int screenSizeHeight;

	public static bool GameProgress;
	public static bool GameProgressPlayer;
	public static bool GamePause;
	public static bool buttonTwice;
	public static bool startConversation;
	public static bool startEndConversation;
	public static bool startEndConversationResult;
	public static bool dontControlPad;
	public static bool autoBattle;

	public static int firstPlay;
	public static int ownCoin;
	public static int ownKey;
	public static int ownSpecialCoin;
	public static int rescueNumber;
	public static int playerScore;
	public static int UnLockFanart;
	public static int UnLockSecret;
	public static int killEnemyNumbers;
	public static int killBossEnemyNumbers;
	public static int evadeSuccessNumbers;
	public static int massiveKillSuccessNumbers;
	public static int itemStorageDesroyNumbers;
	public static int upgradeSuccessNumbers;
	public static int costumeBuyNumbers;
	public static int itemBuyNumbers;
	public static int staffView;
	public static int ChallengeCharacter1ClearLevel;
	public static int ChallengeCharacter2ClearLevel;
	public static int extraData;
	public static int extraCostume;
	public static int stageEpisode1FloorNumber;
	public static int stageEpisode2FloorNumber;
	public static int ChallengeLevelNumber;

	public static int gameMode;
	public static int currentGetCoin;
	public static int currentGetSpecialCoin;
	public static int bestContunuousKill;

	public static int gameEpisode1Max = 30;
	public static int gameEpisode2Max = 30;
	public static int gameChallengeMax = 80;
	public static int clearCoinBonus = 100;
	public static int clearSpecailCoinBonus = 5;
	public static int resultWaitTime = 3;
	public static int Result_SuccessMassiveKill = 3;
	public static int Result_SuccessCountinueKill = 30;
	public static int Result_SuccessEvade = 10;
}
