/*
 * Scene tests that drive game scripts frame by frame and assert on their state: achievement
 * pop-ups, immersive mode, death screenshots, GUI anchoring and device offsets, Android button
 * hiding, camera zoom and glow, friend selection for challenges, GUI camera sizing and player
 * movement. Each test builds its objects with Add, sets GlobalVars or prefs, then calls Run for
 * scene time. Run steps the engine round(seconds / frame) times, so Run(1.5f, 0.1f) is 15 steps of
 * 0.1 s. Shared state is reset by the base constructor before each test.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SceneScriptTests : SceneTest
{
	/// <summary>
	/// Wires a game object with a panel manager and optional text to a notification controller with
	/// a sound. It runs one 0.25 s frame before returning, so the controller has already taken its
	/// first step when the test queues notifications.
	/// </summary>
	AchievementNotificationController Notifications(bool withText, out UIPanelManager panels, out AudioSource sound)
	{
		GameObjectBehavior2 game = Add<GameObjectBehavior2>("Game");
		panels = game.achievementNotificationManager = Add<UIPanelManager>("Panels");
		if (withText)
		{
			game.achievementNotificationText = Add<SpriteText>("Text");
		}
		AchievementNotificationController notifications = Add<AchievementNotificationController>("Notifications");
		sound = notifications.achievementSound = Add<AudioSource>("Sound");
		Run(0.25f);
		return notifications;
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void AchievementsPopUpOneAtATime(int sfxEnabled, bool soundPlays)
	{
		// 1 lets the achievement sound play and 0 silences it, as the two InlineData rows show.
		GlobalVars.sfxEnabled = sfxEnabled;
		AchievementNotificationController notifications = Notifications(true, out UIPanelManager panels, out AudioSource sound);
		notifications.AddAchievementNotification("First");
		notifications.AddAchievementNotification("Second");

		// Timeline counting the helper's frame: 10 s with no panel, the first pop-up by 10.25 s,
		// shown through 12 s and hidden by 12.25 s. The second text appears between 13 and 13.25
		// s, so pop-ups never overlap.
		Run(9.75f);
		Assert.Null(panels.CurrentPanel);
		Run(0.25f);
		// The text object was assigned on the game object but is read back through GlobalVars, so
		// the game object is expected to publish it there.
		Assert.Equal("First", GlobalVars.achievementNotificationText.Text);
		Assert.Equal("PanelAchievementNotificiation", panels.CurrentPanel);
		Assert.Equal(soundPlays, sound.isPlaying);
		Run(1.75f);
		Assert.NotNull(panels.CurrentPanel);
		Run(0.25f);
		Assert.Null(panels.CurrentPanel);
		Run(0.75f);
		Assert.Equal("First", GlobalVars.achievementNotificationText.Text);
		Run(0.25f);
		Assert.Equal("Second", GlobalVars.achievementNotificationText.Text);
	}

	[Fact]
	public void AchievementWithoutTextIsStillDequeued()
	{
		// With no text object, the queued notification must still show by 10.25 s and be gone by
		// 13.25 s rather than stall the queue.
		AchievementNotificationController notifications = Notifications(false, out UIPanelManager panels, out AudioSource sound);
		notifications.AddAchievementNotification("Only");

		Run(10f);
		Assert.NotNull(panels.CurrentPanel);
		Run(3f);
		Assert.Null(panels.CurrentPanel);
	}

	[Fact]
	public void ImmersiveModeIsAppliedOnceAtStart()
	{
		// The counter is static and survives between tests, so it is zeroed to make the expected
		// count exactly 1 after four frames.
		ImmersiveMode.activitiesMadeImmersive = 0;
		Add<AndroidImmersiveModeController>("Immersive");
		Run(1f);
		Assert.Equal(1, ImmersiveMode.activitiesMadeImmersive);
	}

	[Fact]
	public void ScreenshotKeptWhileAliveIsWrittenOnceAfterDeath()
	{
		// A fresh temp directory keeps a file from an earlier run from passing the existence
		// checks.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		string file = Application.persistentDataPath + "/UnpossibleScreenshot.png";
		Camera camera = Add<Camera>("Camera");
		camera.gameObject.AddComponent<AutoScreenshotController>().virtuCamera = camera;
		GlobalVars.isAlive = true;

		// While the player is alive nothing is written, even after 4.5 s.
		Run(4.5f);
		Assert.False(File.Exists(file));
		GlobalVars.isAlive = false;
		Run(1f);
		byte[] png = File.ReadAllBytes(file);
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
		// These bytes are the width and height fields of the PNG header.
		Assert.Equal(new byte[] { 0, 0, 2, 0, 0, 0, 2, 0 }, png[16..24]);
		File.Delete(file);
		// After the file is deleted, two more seconds must not write it again, and no Texture
		// object may be left behind.
		Run(2f);
		Assert.False(File.Exists(file));
		Assert.Empty(Resources.FindObjectsOfTypeAll(typeof(Texture)));
	}

	[Theory]
	[InlineData(true, false, false, false, -44.17f, 0f)]
	[InlineData(false, true, false, false, 44.17f, 0f)]
	[InlineData(false, false, true, false, 0f, 24.88f)]
	[InlineData(false, false, false, true, 0f, -24.88f)]
	public void GuiIsAnchoredToTheScreensEdges(bool right, bool left, bool top, bool bottom, float dx, float dy)
	{
		Screen.width = 1024;
		Screen.height = 768;
		Camera camera = Add<Camera>("GUICamera");
		camera.orthographic = true;
		camera.orthographicSize = 100f;
		BiasController bias = Add<BiasController>("Button");
		bias.transform.position = new Vector3(10f, 20f, 0f);
		bias.thisCamera = camera;
		bias.rightJustify = right;
		bias.leftJustify = left;
		bias.topJustify = top;
		bias.bottomJustify = bottom;

		Run(0.25f);
		// Only x moves for left or right anchoring and only y for top or bottom, checked to one
		// decimal place.
		Assert.Equal(10f + dx, bias.transform.position.x, 1);
		Assert.Equal(20f + dy, bias.transform.position.y, 1);
	}

	[Theory]
	[InlineData(true, true, false, 3f, 12f)]
	[InlineData(false, false, true, 2f, 0f)]
	public void DeviceOffsetsAddToTheGuiPosition(bool iOS, bool iPad, bool iPhone, float dx, float dy)
	{
		GlobalVars.iOS = iOS;
		GlobalVars.iPad = iPad;
		GlobalVars.iPhone = iPhone;
		Camera camera = Add<Camera>("GUICamera");
		BiasController bias = Add<BiasController>("Button");
		bias.thisCamera = camera;
		bias.hardCodediPadOffsetY = 5f;
		bias.moveXForIpad = bias.moveYForIpad = bias.moveXForIphone4 = true;
		bias.moveXForIpadAmount = 3f;
		bias.moveYForIpadAmount = 7f;
		bias.moveXForIphone4Amount = 2f;

		Run(0.25f);
		// iPad case: x = moveXForIpadAmount 3, y = hardCodediPadOffsetY 5 + moveYForIpadAmount 7 =
		// 12. iPhone case: x = moveXForIphone4Amount 2 and y stays 0.
		Assert.Equal(dx, bias.transform.position.x, 3);
		Assert.Equal(dy, bias.transform.position.y, 3);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ButtonIsHiddenForAndroidOnlyWhenAsked(bool disableForAndroid)
	{
		ButtonOffsetController button = Add<ButtonOffsetController>("Button");
		button.transform.localPosition = new Vector3(4f, 5f, 6f);
		button.disableForAndroid = disableForAndroid;

		Run(0.25f);
		// With disableForAndroid set, the button is deactivated and parked at (0, -200, 0);
		// otherwise its active state and position stay unchanged.
		Assert.Equal(!disableForAndroid, button.gameObject.active);
		Assert.Equal(disableForAndroid ? new Vector3(0f, -200f, 0f) : new Vector3(4f, 5f, 6f), button.transform.localPosition);
	}

	[Theory]
	[InlineData(GameObjectBehavior2.GAME_MODES.MODE_HARD, 4, 56f)]
	[InlineData(GameObjectBehavior2.GAME_MODES.MODE_HARD, 12, 50f)]
	[InlineData(GameObjectBehavior2.GAME_MODES.MODE_EASY, 4, 60f)]
	public void CameraZoomsByScoreAndBackAfterDeath(GameObjectBehavior2.GAME_MODES mode, int score, float fieldOfView)
	{
		GlobalVars.gameMode = mode;
		GlobalVars.score = score;
		GlobalVars.isAlive = true;
		Camera camera = Add<Camera>("Camera");
		camera.gameObject.AddComponent<CameraController>().thisCamera = camera;

		// The field of view holds at 60 for 1.5 s of 0.1 s steps and starts toward its target
		// within the next step. It settles by 3.6 s and eases back to 60 within 2 s of death; hard
		// mode targets 56 at score 4 and 50 at score 12, and easy mode stays at 60.
		Run(1.5f, 0.1f);
		Assert.Equal(60f, camera.fieldOfView);
		Run(0.1f, 0.1f);
		Assert.InRange(camera.fieldOfView, fieldOfView, 60f);
		Run(2f, 0.1f);
		Assert.Equal(fieldOfView, camera.fieldOfView, 2);
		GlobalVars.isAlive = false;
		Run(2f, 0.1f);
		Assert.Equal(60f, camera.fieldOfView, 2);
	}

	[Theory]
	[InlineData(GfxQuality.high, true)]
	[InlineData(GfxQuality.low, false)]
	public void GlowIsOnlyAtHighQuality(GfxQuality setting, bool glows)
	{
		P31Prefs.setInt("gfxSetting", (int)setting);
		Camera camera = Add<Camera>("Camera");
		CameraGlowController controller = camera.gameObject.AddComponent<CameraGlowController>();
		controller.glowScript = camera.gameObject.AddComponent<Glow11.Glow11>();
		// Glow starts in the opposite state, so a change by 0.75 s proves the quality check ran;
		// it must not have changed by 0.5 s.
		controller.glowScript.enabled = !glows;

		Run(0.5f);
		Assert.Equal(!glows, controller.glowScript.enabled);
		Run(0.25f);
		Assert.Equal(glows, controller.glowScript.enabled);
	}

	[Fact]
	public void FriendIsChosenAndUnchosenForAChallenge()
	{
		GameObjectBehavior2 game = Add<GameObjectBehavior2>("Game");
		game.buttonClickSound = game.gameObject.AddComponent<AudioSource>();
		UIListButton button = Add<UIListButton>("Friend");
		ChallengeFriendButtonController friend = button.gameObject.AddComponent<ChallengeFriendButtonController>();
		friend.parentButton = button;
		friend.parentContainer = button.gameObject.AddComponent<UIListItemContainer>();
		friend.parentContainer.Text = "Ann";
		friend.parentContainer.Data = 42;
		friend.checkmark = Add<SimpleSprite>("Checkmark");
		friend.checkmark.transform.localPosition = new Vector3(5f, 1f, 0f);
		button.scriptWithMethodToInvoke = friend;
		button.methodToInvoke = "FriendButtonPressed";
		// A tap goes through OnInput, which calls FriendButtonPressed on the friend script through
		// methodToInvoke.
		POINTER_INFO tap = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };

		Run(0.25f);
		Assert.Same(game.buttonClickSound, button.soundOnClick);
		// The checkmark shows at x = 5 and hides at x = -95.
		Assert.Equal(-95f, friend.checkmark.transform.localPosition.x);
		button.OnInput(tap);
		Assert.Equal(5f, friend.checkmark.transform.localPosition.x);
		// Selecting adds Data as the string "42" to the challenge list and Text to the recipients.
		Assert.Equal(new[] { "42" }, GlobalVars.challengeFriendsList);
		Assert.Equal(new[] { "Ann" }, game.challengeRecipients);
		friend.SetCheckmarkOff();
		Assert.Equal(-95f, friend.checkmark.transform.localPosition.x);
		// The checkmark is put back in view before the second tap, which then unselects: Ann
		// leaves the challenge list, yet challengeRecipients still holds her.
		friend.checkmark.transform.localPosition = new Vector3(5f, 1f, 0f);
		button.OnInput(tap);
		Assert.Equal(-95f, friend.checkmark.transform.localPosition.x);
		Assert.Empty(GlobalVars.challengeFriendsList);
		Assert.Equal(new[] { "Ann" }, game.challengeRecipients);
	}

	[Theory]
	[InlineData(true, true, 120f)]
	[InlineData(true, false, 100f)]
	[InlineData(false, true, 7f)]
	public void GuiCameraSizeFitsTheDevice(bool iOS, bool iPad, float size)
	{
		GlobalVars.iOS = iOS;
		GlobalVars.iPad = iPad;
		Camera camera = Add<Camera>("GUICamera");
		camera.orthographicSize = 7f;
		camera.gameObject.AddComponent<GUICameraController>().thisCamera = camera;

		Run(0.25f);
		// iOS gets 120 on iPad and 100 otherwise; other platforms keep the camera's own 7.
		Assert.Equal(size, camera.orthographicSize);
	}

	[Fact]
	public void PlayerMovesAlongTheShapeWithWAndS()
	{
		MegaMovePlayer player = Add<MegaMovePlayer>("Player");
		player.speed = 2f;
		MegaShapeFollow follow = player.gameObject.AddComponent<MegaShapeFollow>();
		follow.points = new[] { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 10f) };

		Input.keysHeld.Add(KeyCode.W);
		// At speed 2, holding W for 1 s moves z from 0 to 2 along the shape. Holding S for 0.5 s
		// then moves it back to 1.
		Run(1f);
		Assert.Equal(MegaFollowMode.Distance, follow.mode);
		Assert.Equal(2f, player.transform.position.z, 3);
		Input.keysHeld.Clear();
		Input.keysHeld.Add(KeyCode.S);
		Run(0.5f);
		Assert.Equal(1f, player.transform.position.z, 3);
	}
}
