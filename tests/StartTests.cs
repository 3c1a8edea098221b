/*
 * Checks start-up through typed commands: the intro scene, then Load, then the lobby menu with its
 * cash label and buttons.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void IntroPlaysTheMovieThenGoesThroughLoadToTheLobby()
	{
		// Session.Logged captures standard error, where the movie request is logged.
		string log = Session.Logged(() => {
			Assert.Contains("scene: intro", Session.Start("screen"));
			Assert.Contains("scene: Load", Session.Do("wait 0.04\nscreen"));
		});
		Assert.Contains("[phone] play movie 3x2.mp4", log);
		string screen = Session.Do("wait 2\nscreen");
		Assert.Contains("scene: menu", screen);
		Assert.Contains("\"$ 300\"", screen);
		foreach(string button in new[] { "btnPlay", "btnSettings", "carrotL", "carrotR" })
			Assert.Contains(button, screen);
	}
}
