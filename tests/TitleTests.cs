using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
	[Fact]
	public void OpeningTheTitleWritesTheFirstSaveAndShowsTheEpisodes()
	{
		Open("Scene_Title");
		Assert.Equal(1, ObscuredPrefs.GetInt("CharacterID"));
		Assert.Equal(101, ObscuredPrefs.GetInt("ClearEpisode2FloorNumber"));
		Assert.Equal(1000f, ObscuredPrefs.GetFloat("Player1_UpgradeHp"));
		Assert.Equal(1, Common_CharacterDB.characterID);
		Assert.Equal("Episode 1 / Episode 2", Find("storyLabel").GetComponent<UILabel>().text);
		Assert.Single(new[] { "StartCamera1", "StartCamera2" }, n => Find(n).activeSelf);
		Assert.Contains("game service connected", Output);
	}
}
