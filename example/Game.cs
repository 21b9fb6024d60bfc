// Plays Unity's part for the game's scripts: builds each scene's objects, runs its frames and presses its buttons.
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Game
{
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	public static void Main(string[] args)
	{
		Open(args.Length > 0 ? args[0] : "Scene_Title");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	public static void Open(string scene)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.loadLevel = Build;
		Build(scene);
	}

	public static void Do(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		Engine.Try(() =>
		{
			switch (words[0])
			{
				case "wait":
					for (int i = (int)Math.Round(float.Parse(words[1]) * 60); i > 0 && !Engine.quit; i--) Engine.Frame(1f / 60);
					break;
				case "key":
					Input.held.Add(Enum.Parse<KeyCode>(words[1]));
					Engine.Frame(1f / 60);
					Input.held.Clear();
					break;
				case "toggle":
					var toggle = GameObject.Find(words[1]).GetComponent<UIToggle>();
					toggle.value = !toggle.value;
					break;
				case "set":
					Set(words[1], words[2]);
					break;
				case "show":
					Show(null, "  ");
					break;
				case "prefs":
					foreach (var p in PlayerPrefs.data) Console.WriteLine($"  {p.Key} = {p.Value}");
					break;
				default:
					Send(words[0], words[1..]);
					break;
			}
		});
	}

	static void Send(string message, string[] args)
	{
		var name = message.Split('.');
		foreach (var b in GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
		{
			var method = b.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == name[^1] && m.GetParameters().Length == args.Length);
			if (method == null || (name.Length > 1 && b.GetType().Name != name[0])) continue;
			var values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray();
			if (method.Invoke(b, values) is IEnumerator routine) b.StartCoroutine(routine);
			return;
		}
		Console.WriteLine($"nothing here answers {message}");
	}

	static void Set(string target, string value)
	{
		var name = target.Split('.');
		var type = typeof(Common).Assembly.GetType(name[0]);
		var field = type.GetField(name[1], Members);
		var owner = field.IsStatic ? null : Find(GameObject.scene, type);
		field.SetValue(owner, Convert.ChangeType(value, field.FieldType));
	}

	static void Show(Transform parent, string indent)
	{
		foreach (var o in GameObject.scene.Where(o => o.transform.parent == parent && o.activeSelf).ToList())
		{
			var label = o.GetComponent<UILabel>();
			var slider = o.GetComponent<UISlider>();
			var toggle = o.GetComponent<UIToggle>();
			Console.WriteLine(indent + o.name + (label != null ? ": " + label.text : "") + (slider != null ? " = " + slider.value : "")
				+ (toggle != null ? (toggle.value ? " [x]" : " [ ]") : ""));
			Show(o.transform, indent + "  ");
		}
	}

	static void Build(string scene)
	{
		Console.WriteLine("loaded " + scene);
		if (scene == "Scene_Title") Title();
		else if (scene == "Scene_MainMenu") MainMenu();
		else if (scene == "Scene_Battle") Battle();
		else return;
		Engine.Begin();
	}

	static void Title()
	{
		var loading = Make("Loading").AddComponent<Animator>();
		var title = Make("Title").AddComponent<UI_Title>();
		title.randomStartCamera = new[] { Make("StartCamera1"), Make("StartCamera2") };
		title.loadScreen = loading;
		Wire(title, true);
		Add<TweenAlpha>("studioLogo").enabled = false;
		Add<TweenScale>("studioLogoTex").enabled = false;
		Hide("loadOn", "loadOff", "deleteComfirm", "entitledAccessFail");
		Make("Option").AddComponent<Option>().title = true;
	}

	static void MainMenu()
	{
		Make("CameraOrbitPoint");
		Make("Loading").AddComponent<Animator>();
		var menu = Make("UI").AddComponent<UI_MainMenu>();
		menu.buttonOnCheck = true;
		Wire(menu, true);
		Add<CC_LookupFilter>("mainCamera");
		Add<CC_RGBSplit>("mainCamera");
		Hide("loadOn", "loadOff", "stagePopMenu", "challengePopMenu", "upgradePopMenu", "armorPopMenu", "shopPopMenu",
			"secretDocumentPopMenu", "fanartPopMenu", "missionPopMenu", "staffPopMenu", "characterChangePanel");
		Options().mainMenu = true;
		Make("GoToScene").AddComponent<GoToScene>().sceneName = "Scene_Battle";
	}

	static void Battle()
	{
		Add<Animator>("Loading");
		Make("PoolBoss");
		Add<Light>("Directional light");
		Make("MasterAudio");
		var ui = Make("UI").AddComponent<UI_Controller>();
		Options();
		Make("GoToScene").AddComponent<GoToScene>().sceneName = "Scene_MainMenu";
		Make("AutoBattle").AddComponent<UIToggle>().onChange = ui.AutoBattle;
		var player = Make("Player");
		player.tag = "Player";
		player.AddComponent<Animator>();
		player.AddComponent<Player_Controller>().playerName = "Player";
		Make("GameModeSelect").AddComponent<GameModeSelect>();
		var conversation = Make("Conversation").AddComponent<Conversation>();
		Hide(Under("Conversation", "conversationPanel"));
		Wire(ui, true);
		Add<Animation>("SkillCamera");
		foreach (var camera in new[] { "mainCamera", "SkillCamera" })
		{
			Add<CC_LookupFilter>(camera);
			Add<CC_RGBSplit>(camera);
		}
		Add<CC_RadialBlur>("mainCamera").enabled = false;
		foreach (var name in new[] { "operator_Ballon", "killComboText", "gameResult_GetCoin", "gameResult_GetSpecialCoin" }) Add<TweenAlpha>(name);
		foreach (var name in new[] { "killComboText", "ballonText", "gameResult_GetCoin", "gameResult_GetSpecialCoin" }) Add<TweenScale>(name);
		Add<TweenPosition>("operatorPanel");
		Add<TweenPosition>("armorRegeneratePanel");
		Under("anchorTopLeft", "playerName", "player1_Portrait", "player2_Portrait", "playerHpGauge", "playerHpInfo", "playerSpGauge", "playerSpInfo",
			"playerArmorGauge", "playerArmorInfo", "playerSpGetPoint", "stageNumber");
		Under("anchorTopRight", "getCoin", "getSpecialCoin", "getKey");
		Under("skillButtons", "Player1_Skill_GiantSpanner", "Player1_Skill_Mine", "Player2_Skill_CallRemoteBot", "Player2_Skill_RemoteBotBomb");
		Under("enemyHpUI", "enemyName", "enemyHpGauge", "enemyHpInfo", "enemyHpUIKill");
		Under("bossHpUI", "bossName", "bossHpGauge", "bossHpInfo", "bossHpUIKill");
		Under("caption", "captionBig", "captionSmall");
		Under("actionCaption", "actionCaptionText");
		Under("armorRegeneratePanel", "armorRegenerateText", "armorRegeneratePercent", "armorRegenrateButton");
		Under("killComboPanel", "killComboText");
		Under("ballonText", "talkLabel");
		Under("operatorPanel", "operator_Anim", "operator_Ballon");
		Under("operator_Ballon", "operator_Text");
		Under("gameResultUI", "gameResult_ClearUI", "gameResult_DefeatUI", "gameResult_GradeStar1", "gameResult_GradeStar2", "gameResult_GradeStar3",
			"gameResult_GradePrize", "gameResult_GradeKey", "gameResult_MassiveKill", "gameResult_ContinuousKill", "gameResult_EvadeSuccess",
			"gameResult_GetCoin", "gameResult_GetSpecialCoin", "gameResult_NextStageButton", "gameResult_NextStageBigButton",
			"gameResult_ReStartStageButton", "gameResult_EndingButton", "gameResult_MainMenuButton", "gameResult_MainMenuBigButton");
		Hide("bossAppear", "battleStart", "battleReady", "battleEnd", "battleTimeOut", "enemyWaveStrengthWarning", "evadeSuccess", "bossKill",
			"zoneClear", "massiveKill", "gameResultUI", "gameResult_NextStageBigButton", "gameResultMoodLight", "operatorPanel", "ballonText",
			"OverDriveStatIcon", "powerUpIcon", "speedUpIcon", "vinnetingDamage", "loadOn", "loadOff");
		Wire(player.GetComponent<Player_Controller>(), false);
		Wire(conversation, false);
	}

	static Option Options()
	{
		var option = Make("Option").AddComponent<Option>();
		Add<TweenAlpha>("OptionPanel");
		Add<TweenPosition>("OptionPanel");
		Add<TweenAlpha>("blackFade");
		foreach (var name in new[] { "Button_QualityHigh", "Button_QualityNormal", "Button_QualityLow", "Button_SoundOn", "Button_SoundOff",
			"Button_TargetLockOn", "Button_TargetLockOff", "Button_CameraLow_VR", "Button_CameraHigh_VR" })
			Add<UIToggle>(Under("OptionPanel", name));
		Hide("OptionPanel", "blackFade", "gamePause");
		Make("fakeButton");
		Make("cameraPosition");
		Make("uiPosition");
		Wire(option, false);
		return option;
	}

	static GameObject Make(string name) => GameObject.scene.Find(o => o.name == name) ?? new GameObject(name);

	static T Add<T>(string name) where T : Component => Make(name).AddComponent<T>();

	static string Under(string parent, params string[] names)
	{
		foreach (var name in names) Make(name).transform.parent = Make(parent).transform;
		return names[^1];
	}

	static void Hide(params string[] names)
	{
		foreach (var name in names) Make(name).SetActive(false);
	}

	static void Wire(MonoBehaviour script, bool create)
	{
		foreach (var field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
		{
			if (field.FieldType.Assembly == typeof(Common).Assembly)
				field.SetValue(script, Find(GameObject.scene, field.FieldType));
			else if (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType))
			{
				var named = create ? Make(field.Name) : GameObject.scene.Find(o => o.name == field.Name);
				if (named == null || field.FieldType == typeof(GameObject)) field.SetValue(script, named);
				else field.SetValue(script, Find(new[] { named }, field.FieldType) ?? named.AddComponent(field.FieldType));
			}
		}
	}

	static Component Find(IEnumerable<GameObject> objects, Type type) => objects.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(type.IsInstanceOfType);
}
