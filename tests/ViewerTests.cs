/*
 * Drives the viewer scene: the menu's play, sound, caption and slideshow buttons, the picture
 * arrows and Escape. It checks the stored settings, the ad banner flag, what OnGUI drew and the
 * size of the Picture object's texture, which tells the three pictures apart.
 */
using UnityEngine;
using Xunit;

// Pictures 1024x768, 800x600 and 640x960.
public class ViewerTests : Frames {
	public ViewerTests() : base(Scenes.Viewer) { }

	static void Play() { Click(330, 720); }
	static string Picture() {
		Texture t = Find("Picture").renderer.material.mainTexture;
		return t.width + "x" + t.height;
	}

	[Fact]
	public void PlayHidesTheMenuAndBannerAndEscapeBringsThemBackThenQuits() {
		Assert.True(Find("Menu").audio.isPlaying);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Play();
		Assert.Equal(0, Drawn("bg"));
		Assert.False(AdsManager.SharedObject().bannerShown);
		Escape();
		Assert.Equal(1, Drawn("bg"));
		Assert.True(AdsManager.SharedObject().bannerShown);
		Assert.False(Engine.quit);
		Escape();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheSoundButtonStopsAndStartsTheMusic() {
		Click(650, 720);
		Assert.False(Find("Menu").audio.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound", 0));
		Click(650, 720);
		Assert.True(Find("Menu").audio.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 0));
	}

	[Fact]
	public void ArrowsTurnThePicturesWithTheirCaptionsUntilCaptionsAreOff() {
		Play();
		Assert.Equal("1024x768", Picture());
		Assert.Equal(0, Drawn("prev_"));
		Texture first = Find("Picture").renderer.material.mainTexture;
		Click(1200, 400);
		// The texture left behind is destroyed, so it tests false.
		Assert.False(first);
		Click(1200, 400);
		Assert.Equal("640x960", Picture());
		Assert.Equal(0, Drawn("next_"));
		Texture last = Find("Picture").renderer.material.mainTexture;
		Click(60, 400);
		Assert.False(last);
		Assert.Equal("800x600", Picture());
		Assert.Equal(1, Drawn("capt_2"));
		Escape();
		// Taps the captions button on the menu, so the next play draws no caption.
		Click(980, 720);
		Play();
		Assert.Equal(0, Drawn("capt_2"));
	}

	[Fact]
	public void TheSlideshowTurnsThePictureAndWrapsToTheFirst() {
		Click(1170, 340);
		Assert.Equal(0, PlayerPrefs.GetInt("Slide", 1));
		Wait(1);
		// The slideshow turns the picture only while it plays: it is still at 0 in the menu and at
		// 10 degrees after a second of play.
		Assert.Equal(0, Find("Picture").transform.eulerAngles.y);
		Play();
		Wait(1);
		Assert.Equal(10, Find("Picture").transform.eulerAngles.y, 0);
		Texture first = Find("Picture").renderer.material.mainTexture;
		Wait(32);
		// After 33 s of play the second picture shows and the first is destroyed; 64 s later the
		// slideshow wraps back to the first.
		Assert.Equal("800x600", Picture());
		Assert.False(first);
		Wait(64);
		Assert.Equal("1024x768", Picture());
	}
}
