public static class Common_CharacterDB {

	public static int characterID;
	public static int characterIDBackUp;

	public static float player1_Hp = 1000;
	public static float player1_Sp = 100;
	public static float player1_ArmorHp = 500;
	public static float player1_Power = 50;
	public static int player1_HpGrade = 1;
	public static int player1_SpGrade = 1;
	public static int player1_ArmorHpGrade = 1;
	public static int player1_PowerGrade = 1;

	public static float player2_Hp = 800;
	public static float player2_Sp = 120;
	public static float player2_ArmorHp = 600;
	public static float player2_Power = 40;
	public static int player2_HpGrade = 1;
	public static int player2_SpGrade = 1;
	public static int player2_ArmorHpGrade = 1;
	public static int player2_PowerGrade = 1;

	public static float player1_SkillGiantSpannerPower = 200;
	public static float player1_SkillMinePower = 150;
	public static float player2_SkillCallRemoteBotStat = 100;
	public static float player2SkillShieldKeepTime = 5;
	public static int player1_SkillGiantSpannerPowerGrade = 1;
	public static int player1_SkillMinePowerGrade = 1;
	public static int player2_SkillCallRemoteBotStatGrade = 1;
	public static int player2_SkillShieldGrade = 1;

	public static int playerEvadeSuccessGetSpPoint = 10;
}
