using Xunit;

public class StartTests
{
	[Fact]
	public void IntroGoesThroughLoadToTheLobby()
	{
		string screen = Session.Start("wait 2\nscreen");
		Assert.Contains("scene: menu", screen);
		Assert.Contains("\"$ 300\"", screen);
	}
}
