/*
 * Starts a new save, runs one second, and checks that only the main menu canvas exists and the
 * fullscreen fader's colour has reached clear.
 */
using UnityEngine;
using Xunit;

public class FrontendTests
{
	[Fact]
	public void NewSaveStartsOnTheMainMenuOnceTheFaderClears()
	{
		Play.Start();
		EngineHost.Run(1f);

		Assert.NotNull(Play.Find<MainMenuCanvas>());
		Assert.Null(Play.Find<LevelSelectCanvas>());
		Assert.Null(Play.Find<BattleReportCanvas>());
		Assert.Null(Play.Find<EngineeringBayCanvas>());
		Assert.Equal(Color.clear, (Color)EngineHost.GetField(Play.Find<GlobalFullscreenFader>(), "m_ScreenColor"));
	}
}
