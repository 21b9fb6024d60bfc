/*
 * Checks scene changes made through GoToSceneMove, starting from the main menu and from a battle:
 * that each leads to exactly one load and that leaving a battle clears its flags.
 */
using UnityEngine;
using Xunit;

public class SceneTests : Play
{
	[Fact]
	public void GoToSceneMoveFromTheMainMenuReachesTheBattleOnce()
	{
		Open("Scene_MainMenu");
		// The double press must still load only once. The battle's objects, such as PoolBoss,
		// appear only after the load, which has not happened by 0.5 s.
		string said = Run("GoToSceneMove", "GoToSceneMove", "wait 0.5");
		Assert.Contains("Loading animator: LoadStart", said);
		Assert.Contains("sound UI_Select", said);
		Assert.Null(GameObject.Find("PoolBoss"));
		said = Run("wait 1");
		Assert.Equal(1, Count(said, "loaded Scene_Battle"));
		Assert.NotNull(GameObject.Find("PoolBoss"));
		Assert.DoesNotContain("exception", Output);
	}

	[Fact]
	public void GoToSceneMoveFromTheBattleResetsItsFlags()
	{
		Open("Scene_Battle");
		// The battle is paused first, so the move must also set timeScale back from 0 to 1.
		Run("wait 5", "OptionPopUp");
		Assert.Equal(0f, Time.timeScale);
		Common.startConversation = Common.startEndConversation = true;
		Run("GoToSceneMove");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Common.GameProgress || Common.GameProgressPlayer || Common.GamePause || Common.startConversation || Common.startEndConversation);
		Assert.Contains("loaded Scene_MainMenu", Run("wait 1.1"));
	}
}
