/*
 * Builds a menu scene in which every object is a component made in code. Each input word is turned
 * into gamepad, key, mouse, touch or named-button state, Engine.Step runs the scripts on that
 * state, and any button that newly gains focus is logged. All of that state is reset at the top of
 * each loop, so a word holds for one frame only.
 */
using System;
using UnityEngine;
using InControl;

// The host: builds the game's scene in code, as a scene file would, then runs one 0.1 s frame for each
// line of standard input, the line's words being that frame's input.
public static class Program
{
	static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	public static void Main()
	{
		// Clear also empties joystickNames, so the gamepad name has to be set after it.
		Engine.Clear();
		Input.joystickNames = new[] { "Gamepad" };
		// Reading persistentDataPath creates the folder if it is missing.
		Debug.Log("Persistent data folder: " + Application.persistentDataPath);

		// Its Awake copies these four fields into GlobalVars on the first Step, so all of them
		// must be assigned before the loop starts.
		GameObjectBehavior2 gameController = Add<GameObjectBehavior2>("GameController");
		gameController.menuPanelManager = gameController.gameObject.AddComponent<UIPanelManager>();
		gameController.menuPanelManager.BringIn("PanelMainMenu");
		gameController.achievementNotificationManager = Add<UIPanelManager>("AchievementNotificationManager");
		gameController.achievementNotificationText = Add<SpriteText>("AchievementNotificationText");
		gameController.buttonClickSound = gameController.gameObject.AddComponent<AudioSource>();

		Camera camera = Add<Camera>("MainCamera");
		camera.gameObject.AddComponent<CameraController>().thisCamera = camera;
		CameraGlowController glow = camera.gameObject.AddComponent<CameraGlowController>();
		glow.glowScript = camera.gameObject.AddComponent<Glow11.Glow11>();
		camera.gameObject.AddComponent<AutoScreenshotController>().virtuCamera = camera;

		Camera guiCamera = Add<Camera>("GUICamera");
		guiCamera.orthographic = true;
		guiCamera.gameObject.AddComponent<GUICameraController>().thisCamera = guiCamera;
		BiasController bias = Add<BiasController>("PauseButton");
		bias.thisCamera = guiCamera;
		bias.rightJustify = true;

		Add<ButtonOffsetController>("RateButton");
		Add<CubeController>("Cube");
		Add<AndroidImmersiveModeController>("ImmersiveMode");
		Add<AchievementNotificationController>("AchievementNotifications").achievementSound = Add<AudioSource>("AchievementSound");
		MegaShapeFollow follow = Add<MegaShapeFollow>("Player");
		// The two points are 10 units apart on x; in Distance mode a distance of 4 puts the player
		// at (4, 0, 0) and 12 puts it at (10, 0, 0).
		follow.points = new[] { new Vector3(0f, 0f, 0f), new Vector3(10f, 0f, 0f) };
		follow.gameObject.AddComponent<MegaMovePlayer>();

		GameObject ui = new GameObject("UI");
		ui.AddComponent<UIManager>();
		ui.AddComponent<UIGamepadManager>();

		UIButton playButton = Add<UIButton>("PlayButton");
		UIGamepadCompass playCompass = playButton.gameObject.AddComponent<UIGamepadCompass>();
		playCompass.startHovered = true;
		UIScrollList friends = Add<UIScrollList>("FriendList");
		friends.orientation = UIScrollList.ORIENTATION.Vertical;
		friends.gameObject.AddComponent<UIGamepadCompass>();
		// Play starts focused, and this link is the D-pad's way down from it into the friend list.
		playCompass.nextDown = friends.gameObject;
		foreach (string friend in new[] { "Ann", "Bob", "Cid" })
		{
			UIListButton button = Add<UIListButton>(friend);
			button.transform.parent = friends.transform;
			button.gameObject.AddComponent<UIGamepadCompass>();
			ChallengeFriendButtonController chooser = button.gameObject.AddComponent<ChallengeFriendButtonController>();
			chooser.parentButton = button;
			chooser.parentContainer = button.gameObject.AddComponent<UIListItemContainer>();
			chooser.parentContainer.Text = friend;
			chooser.parentContainer.Data = "id-" + friend.ToLower();
			chooser.checkmark = Add<SimpleSprite>(friend + "Checkmark");
			chooser.checkmark.transform.parent = button.transform;
			// A tap calls FriendButtonPressed on the chooser by name, and a name with no matching
			// method makes no call.
			button.scriptWithMethodToInvoke = chooser;
			button.methodToInvoke = "FriendButtonPressed";
			// AddItem numbers the items in order, so Ann, Bob and Cid get Index 0, 1 and 2, which
			// ScrollToItem turns into scroll positions 0, 0.5 and 1.
			friends.AddItem(button);
		}

		InputDevice pad = InputManager.ActiveDevice;
		UIButton focused = null;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A direction lasts one frame, and a press of A or B becomes a release on the next
			// line's frame, which completes the tap.
			pad.DPadX = pad.DPadY = 0f;
			foreach (InputControl action in new[] { pad.Action1, pad.Action2 })
			{
				action.WasReleased = action.WasPressed;
				action.WasPressed = false;
			}
			Input.keysHeld.Clear();
			Input.mouseButtonsDown.Clear();
			Input.buttonsDown.Clear();
			Input.touchCount = 0;
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				switch (word)
				{
					case "up": pad.DPadY = 1f; break;
					case "down": pad.DPadY = -1f; break;
					case "left": pad.DPadX = -1f; break;
					case "right": pad.DPadX = 1f; break;
					case "a": pad.Action1.WasPressed = true; break;
					case "b": pad.Action2.WasPressed = true; break;
					case "w": Input.keysHeld.Add(KeyCode.W); break;
					case "s": Input.keysHeld.Add(KeyCode.S); break;
					case "click": Input.mouseButtonsDown.Add(0); break;
					case "touch": Input.touchCount = 1; break;
					// Any other word becomes a named button for GetButtonDown, such as a compass
					// hotkey.
					default: Input.buttonsDown.Add(word); break;
				}
			}
			Engine.Step(0.1f);
			foreach (UIButton button in UnityEngine.Object.FindObjectsOfType(typeof(UIButton)))
			{
				// focused keeps the last button logged, so a button that stays focused is logged
				// only once.
				if (button.controlState == UIButton.CONTROL_STATE.FOCUS && button != focused)
				{
					focused = button;
					Debug.Log("Focus: " + button.gameObject);
				}
			}
		}
	}
}
