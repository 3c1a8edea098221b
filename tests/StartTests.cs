using Xunit;

public class StartTests
{
	[Fact]
	public void IntroGoesThroughLoadToTheLobby()
	{
		string screen = Session.Start("wait 2\nscreen");
		Assert.Contains("scene: menu", screen);
		Assert.Contains("\"$ 300\"", screen);
		foreach(string button in new[] { "btnPlay", "btnSettings", "carrotL", "carrotR" })
			Assert.Contains(button, screen);
	}
}
