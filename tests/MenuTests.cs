/*
 * Plays scene 0's menus with timed commands. It covers the first-run loading screen fading in and
 * out before the intro, a closing menu holding back the next one, the logo's single fade cycle,
 * the pulsing tap text, and Play loading the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static float TitleY()
	{
		return ((RectTransform)Program.Find("Title").transform).anchoredPosition.y;
	}

	[Fact]
	public void StartUpFadesLoadingInThenOpensIntroAndALaterLoadOpensStart()
	{
		// With the first-run flag on, Loading fades in (about half at 0.5 s, full by 2.9 s) and
		// out again, and Intro is open by 4.5 s.
		Game.Start(0, true);
		Game.Do("wait 0.5");
		Assert.InRange(Game.Get<Image>("LoadingImage").color.a, 0.3f, 0.7f);
		Game.Do("wait 2.4");
		Assert.Equal(1f, Game.Get<Image>("LoadingImage").color.a);
		Assert.Null(Program.Find("Intro"));
		Game.Do("wait 0.6");
		Assert.InRange(Game.Get<Image>("LoadingImage").color.a, 0.3f, 0.7f);
		Game.Do("wait 1");
		Assert.Null(Program.Find("Loading"));
		Assert.NotNull(Program.Find("Intro"));
		// A second load of scene 0 in the same run opens Start and skips Loading.
		Game.Do("load 0", "wait 0.1");
		Assert.NotNull(Program.Find("Start"));
		Assert.Null(Program.Find("Loading"));
	}

	[Fact]
	public void AMenuClosesWithItsAnimationBeforeTheNextOpensAndARequestMeanwhileIsDropped()
	{
		Game.Start(0);
		Game.Do("wait 0.5");
		Assert.InRange(TitleY(), 400f, 1000f);
		Game.Do("wait 0.6");
		Assert.Equal(300f, TitleY());
		// Loading is asked for 0.5 s into Start's closing animation, while the title is still
		// moving away, and is dropped, so Intro is what opens.
		Game.Do("send Menus LoadMenu Intro", "wait 0.5", "send Menus LoadMenu Loading");
		Assert.InRange(TitleY(), -400f, 200f);
		Game.Do("wait 0.6");
		Assert.Null(Program.Find("Start"));
		Game.Do("wait 1.5");
		Assert.NotNull(Program.Find("Intro"));
		Assert.Null(Program.Find("Loading"));
		Assert.Equal(1f, Game.Get<Image>("IntroImage").color.a);
	}

	[Fact]
	public void TheLogoFadesInHoldsAndFadesOutOnceWhateverIsPressedMeanwhile()
	{
		Game.Start(0);
		Game.Do("wait 1.1", "send Menus LoadMenu Intro", "wait 2.2", "send Logo Show", "wait 0.6");
		Text text = Game.Get<Text>("LogoText");
		Image logo = Game.Get<Image>("LogoImage");
		Assert.Equal(1f, text.color.a);
		Assert.Equal(1f, logo.color.a);
		// The second Show, made while the logo is fully shown, does not restart it: 1.75 s after
		// the first Show it is half faded, and by 2.15 s it is gone.
		Game.Do("send Logo Show", "wait 1.15");
		Assert.InRange(text.color.a, 0.35f, 0.65f);
		Assert.Equal(text.color.a, logo.color.a);
		Game.Do("wait 0.4");
		Assert.Equal(0f, text.color.a);
	}

	[Fact]
	public void TapTextPulsesAfterTwoSeconds()
	{
		Game.Start(0);
		Game.Do("wait 0.1");
		Text tap = Game.Get<Text>("TapText");
		// Fully shown at 1.9 s, the text falls to about half by 2.5 s and near 0 by 3.0 s, then
		// rises back to about half by 3.5 s.
		Game.Do("wait 1.8");
		Assert.Equal(1f, tap.color.a);
		Game.Do("wait 0.6");
		Assert.InRange(tap.color.a, 0.35f, 0.65f);
		Game.Do("wait 0.5");
		Assert.InRange(tap.color.a, 0f, 0.05f);
		Game.Do("wait 0.5");
		Assert.InRange(tap.color.a, 0.35f, 0.65f);
	}

	[Fact]
	public void PlayLoadsTheGameScene()
	{
		Game.Start(0);
		Game.Do("wait 0.1", "send Play StartGame", "wait 0.1");
		Assert.Null(Program.Find("Start"));
		Assert.NotNull(Program.Find("Player"));
	}
}
