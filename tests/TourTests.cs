/*
 * Drives the tour scene as a user would: taps on the settings screen, turns the main camera toward
 * hotspots and waits by whole frames, then checks the stored settings, the active camera, the
 * panorama's texture name, the clips playing and what OnGUI drew. Screen points are pixels from
 * the top-left of a 1280x800 screen unless a test changes it. Split view, the default, counts each
 * drawn element twice; single view once.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The sample tour: the hall's hotspots at yaw 315 (audio, info) and 45 (move to the garden); the garden's at pitch
// 315, yaw 180 (info, move back).
public class TourTests : Frames {
	public TourTests() : base(() => Scenes.Tour(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "tour.json")))) { }

	static void Start() { Click(640, 700); }
	static void Look(float pitch, float yaw) {
		Camera.main.transform.localEulerAngles = new Vector3(pitch, yaw, 0);
		Engine.Frame();
	}
	/// <summary>
	/// The cameras sit at the origin, so the icon's position is the view direction; a positive
	/// pitch looks down, hence the minus. An icon at (-0.707, 0, 0.707) gives pitch 0 and yaw
	/// atan2(-0.707, 0.707) = -45, the same as 315.
	/// </summary>
	static void LookAt(string icon) {
		Vector3 p = Find(icon).transform.position;
		Look(-(float)(Math.Asin(p.y / Math.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z)) * 180 / Math.PI), (float)(Math.Atan2(p.x, p.z) * 180 / Math.PI));
	}
	static bool Playing(string name, string clip) => Find(name).audio.isPlaying && Find(name).audio.clip.name == clip;
	static string Panorama() => Find("Viewer").renderer.material.mainTexture.name;

	[Fact]
	public void SettingsStoreTheOtherValueAndStartOpensTheSplitView() {
		// Three taps set all three stored values to 1; a fourth at (370, 330) draws dual_on and
		// puts DualView back to 0, the split view on Cam2.
		Click(370, 330);
		Click(860, 330);
		Click(450, 500);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("DualView", 0), PlayerPrefs.GetInt("Gyro", 0), PlayerPrefs.GetInt("Audio", 0) });
		Assert.Equal(3, Drawn("dual_off") + Drawn("gyro_off") + Drawn("audio_off"));
		Click(370, 330);
		Assert.Equal(1, Drawn("dual_on"));
		Start();
		Assert.True(Find("Cam2").activeSelf && !Find("Cam1").activeSelf);
		Assert.Equal(0, Drawn("start"));
	}

	[Fact]
	public void EscapeLeavesTheTourForTheSettingsAndThenQuits() {
		PlayerPrefs.SetInt("Gyro", 1);
		Start();
		// The first Escape returns to the settings, drawn with gyro_off since Gyro is 1; only the
		// second Escape quits.
		Escape();
		Assert.False(Find("Cam2").activeSelf);
		Assert.Equal(1, Drawn("gyro_off"));
		Assert.False(Engine.quit);
		Escape();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheFirstPanoramaAndItsCommentaryStartUnlessAudioIsOff() {
		Start();
		Wait(0.3f);
		Assert.Equal("hall", Panorama());
		Assert.True(Playing("Main", "hall_commentary"));
		PlayerPrefs.SetInt("Audio", 1);
		Escape();
		Start();
		Wait(0.3f);
		Assert.Equal("hall", Panorama());
		Assert.False(Find("Main").audio.isPlaying);
	}

	[Fact]
	public void LookingNearAHotspotShowsItsIconsThereAndTheCrosshair() {
		Start();
		Look(0, 315);
		Assert.True(Find("audio").activeSelf && Find("info").activeSelf);
		Assert.False(Find("move").activeSelf);
		Vector3 info = Find("info").transform.position;
		Assert.Equal(-0.707, info.x, 2);
		Assert.Equal(0.707, info.z, 2);
		Assert.Equal(2, Drawn("cross_air"));
		Look(-1, 340);
		Assert.True(Find("info").activeSelf);
		Look(0, 180);
		Assert.False(Find("audio").activeSelf || Find("info").activeSelf);
		Assert.Equal(0, Drawn("cross_air"));
	}

	[Fact]
	public void GazeShowsTheInfoAndMovesBetweenPanoramas() {
		Start();
		Wait(0.3f);
		Look(0, 315);
		Wait(2.1f);
		Assert.Equal(2, Drawn("The founder's portrait, painted in 1890."));
		Look(0, 180);
		// The info text outlasts the gaze: it is still drawn 2.9 s after looking away and gone 0.2
		// s later.
		Wait(2.9f);
		Assert.Equal(2, Drawn("The founder's portrait, painted in 1890."));
		Wait(0.2f);
		Assert.Equal(0, Drawn("The founder's portrait, painted in 1890."));
		Look(0, 45);
		LookAt("move");
		Wait(2.5f);
		Assert.Equal("garden", Panorama());
		Assert.False(Find("Main").audio.isPlaying);
		Look(315, 180);
		LookAt("move");
		Wait(2.6f);
		Assert.Equal("hall", Panorama());
		Assert.True(Playing("Main", "hall_commentary"));
	}

	[Fact]
	public void TappingAnIconFiresItAtOnce() {
		PlayerPrefs.SetInt("DualView", 1);
		PlayerPrefs.SetInt("Gyro", 1);
		Start();
		Look(0, 315);
		// With DualView and Gyro on, a tap at the screen centre fires the icon in view without any
		// gaze wait.
		Click(640, 400);
		Assert.Equal(1, Drawn("The founder's portrait, painted in 1890."));
	}

	[Fact]
	public void NarrationPausesTheCommentaryUntilTwoSecondsAfterItEnds() {
		Start();
		Wait(0.3f);
		Look(0, 315);
		LookAt("audio");
		Wait(2.3f);
		Assert.True(Playing("Cam2", "hall_painting"));
		Assert.False(Find("Main").audio.isPlaying);
		Assert.Equal("resume_tex", Find("audio").GetComponent<SpriteRenderer>().sprite.name);
		// After 3 s of looking away the narration has ended and its icon is back to play_tex, yet
		// the commentary stays silent until about 2 s more have passed.
		Look(0, 270);
		Wait(3);
		Assert.Equal("play_tex", Find("audio").GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(Find("Main").audio.isPlaying);
		Wait(2.1f);
		Assert.True(Playing("Main", "hall_commentary"));
		LookAt("audio");
		Wait(4.4f);
		Assert.False(Find("Cam2").audio.isPlaying);
		Assert.Equal("play_tex", Find("audio").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void ATapInSplitGazeViewShowsTheExitForFourSeconds() {
		Start();
		Click(640, 400);
		Assert.Equal(1, Drawn("exit_style"));
		Wait(4.1f);
		Assert.Equal(0, Drawn("exit_style"));
		Click(640, 400);
		Click(1206, 74);
		Assert.Equal(1, Drawn("start"));
		Assert.False(Find("Cam2").activeSelf);
	}

	[Fact]
	public void ADragTurnsTheSingleViewAgainstItAndItGlidesOn() {
		PlayerPrefs.SetInt("DualView", 1);
		Start();
		Transform cam = Find("Cam1").transform;
		Assert.True(cam.gameObject.activeSelf);
		Engine.Down(640, 400);
		// Each frame the pointer moves 1 px right and 4 px up, ending 25 px right of and 100 px
		// above where it went down; the yaw turns negative, against the drag.
		for (int i = 1; i <= 25; i++) {
			Engine.Move(640 + i, 400 - 4 * i);
			Engine.Frame();
		}
		Assert.True(Mathf.DeltaAngle(0, cam.eulerAngles.y) < 0);
		Assert.Equal(60, cam.eulerAngles.x, 3);
		Engine.Up();
		Engine.Frame();
		float[] yaw = new float[3];
		for (int i = 0; i < 3; i++) {
			yaw[i] = cam.eulerAngles.y;
			Engine.Frame();
		}
		// After release, each frame still turns the yaw negative but by less each time, so the
		// turn glides and slows.
		float first = Mathf.DeltaAngle(yaw[0], yaw[1]), second = Mathf.DeltaAngle(yaw[1], yaw[2]);
		Assert.True(first < second && second < 0);
	}

	[Fact]
	public void TheSettingsScaleToTheScreen() {
		Screen.width = 1920;
		Screen.height = 1200;
		Click(370, 330);
		Assert.Equal(0, PlayerPrefs.GetInt("DualView", 0));
		// The layout scales by 1920/1280 = 1.5, so the button that was at (370, 330) is now at
		// (555, 495).
		Click(555, 495);
		Assert.Equal(1, PlayerPrefs.GetInt("DualView", 0));
	}
}
