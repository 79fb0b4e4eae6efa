/*
 * A first launch with no save: the splash shows at half a second and is gone by two and a half,
 * the saved music plays, and Start leads to the home screen. There the tutorial runs with its dig
 * pointer on day 1.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstStartPlaysTheTutorialAfterTheSplash()
	{
		player.Wait(0.5f);
		Assert.True(IngameUIManager.Instance.isSplashOn);
		player.Wait(2f);
		Assert.False(IngameUIManager.Instance.isSplashOn);
		Assert.True(AudioManager.Instance.ingameBgmObject.IsPlaying);	// the saved music setting applied
		MainScreenBg bg = Find<MainScreenBg>("MainScreenBg");
		Assert.Contains(bg.cachedSpriteRenderer.sprite, bg.bg);
		Assert.True(EngineHost.Find("StartButton").activeSelf);
		Assert.Equal("Settings", Text("settingsTitle"));

		player.Tap("StartButton");
		player.Wait(3f);
		Assert.Equal(GameManager.PlayType.Home, GameManager.Instance.currentPlayType);
		Assert.True(Tutorial.Instance.isPlay);
		Assert.True(Tutorial.Instance.digPointer.activeSelf);
		Assert.Equal("Day 1", IngameUIManager.Instance.dayText.textMesh.text);
		Assert.Empty(EngineHost.errors);
	}
}
