using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 12: the Settings page, and the steppers' rules.
[Collection("engine")]
public class SettingsTests
{
	static Sprite Shown(GameObject row, string button)
	{
		return row.transform.Find(button).GetComponent<Image>().sprite;
	}

	// A display option is kept over a restart; a paid feature that is not owned stays off although chosen,
	// with its row locked; the language switch shows the page's texts in the new language, also after a restart.
	[Fact]
	public void OptionsSurviveARestartGatedFeaturesStayOffAndLanguageSwitches()
	{
		string output = Shell.Returning("wait 3", "call InitalizeSettings SetShowPlayerNames false", "call InitalizeSettings setLiberoUse true",
			"call InitalizeSettings setLanguageSettingsPopup Serbian", "screen");
		Assert.Contains("Settings/libero/Unlock/Text: Otključaj", output);
		Assert.Contains("Settings/languageType/DropDown/Value: SRPSKI", output);
		Assert.False(Settings.liberoUse());

		output = TestHost.Continue("Intro", "wait 3", "screen");
		InitalizeSettings page = Shell.Active<InitalizeSettings>();
		Assert.Same(page.selectedButton, Shown(page.showPlayerNames, "NoButton"));
		Assert.Same(page.deselectedButton, Shown(page.showPlayerNames, "YesButton"));
		Assert.False(Settings.getShowPlayerNames());
		Assert.False(Settings.liberoUse());
		Assert.False(page.useLibero.transform.Find("YesButton").GetComponent<Button>().interactable);
		Assert.Contains("Settings/libero/Unlock/Text: Otključaj", output);
	}

	// The steppers: points per set go along 3, 10, 15, 21, 25 and stop at both ends; sets go 1 to 5. The label
	// and the stored value agree, and the chosen values are there after a restart.
	[Fact]
	public void SteppersFollowTheirLaddersAndKeepTheValue()
	{
		Shell.Returning("wait 3");
		InitalizeSettings page = Shell.Active<InitalizeSettings>();
		int start = Settings.getPointsInSet();
		int[] ladder = { 3, 10, 15, 21, 25 };
		Assert.Contains(start, ladder);
		for (int i = 0; i < 5; i++)
			TestHost.More("call InitalizeSettings setPointsInSet -1");
		Assert.Equal(3, Settings.getPointsInSet());
		foreach (int expected in new[] { 10, 15, 21, 25, 25 })
		{
			TestHost.More("call InitalizeSettings setPointsInSet 1");
			Assert.Equal(expected, Settings.getPointsInSet());
			Assert.Equal(expected.ToString(), page.pointsInSet.transform.Find("NumberSelectWide/Middle/Text").GetComponent<Text>().text);
		}
		TestHost.More("call InitalizeSettings setPointsInSet -1");
		for (int i = 0; i < 6; i++)
			TestHost.More("call InitalizeSettings setNumberofSets 1");
		Assert.Equal(5, Settings.getNumberOFSets());
		TestHost.More("call InitalizeSettings setNumberofSets -1");

		string output = TestHost.Continue("Intro", "wait 3", "screen");
		Assert.Equal(21, Settings.getPointsInSet());
		Assert.Equal(4, Settings.getNumberOFSets());
		Assert.Contains("Settings/pointsInSet/NumberSelectWide/Middle/Text: 21", output);
		Assert.Contains("Settings/numberOfSets/NumberSelectWide/Middle/Text: 4", output);
	}
}
