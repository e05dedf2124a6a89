/*
 * Runs scripted game sessions through GameRun.Play and checks the returned screen text for the
 * title scene and the move to the main menu.
 */
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
	[Fact]
	public void TitleShowsVersionAndNotice()
	{
		string screen = GameRun.Play("show");
		Assert.Contains("scene: Title", screen);
		Assert.Contains("label versionText: Alpha版[v" + ConstInstance.bundleVersion + "]", screen);
		Assert.Contains("label policyText: 感謝您下載本遊戲試玩", screen);
	}

	[Theory]
	[InlineData("tap")]
	[InlineData("key back")]
	public void TitleFadesToMainMenuWhichStartsAnalyticsOnce(string command)
	{
		string output = GameRun.Play(command, "tap", "wait 1", "show");
		Assert.Contains("scene: MainMenu", output);
		Assert.Contains("MainMenuButton", output);
		// Counting every match, not just finding one, fails the test if a session starts twice.
		Assert.Single(Regex.Matches(output, "onStartSession"));
	}
}
