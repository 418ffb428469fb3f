/*
 * Checks the gamepad menu manager through the engine stub, using a small menu of buttons and a
 * scroll list joined by compass links. The helpers set an input for one frame and then clear it.
 * The asserts check which single button holds focus, where the list has scrolled and when a
 * handler has run.
 */
using System;
using System.Collections.Generic;
using InControl;
using UnityEngine;
using Xunit;

// A button's handler that counts its calls.
public class Presses : MonoBehaviour
{
	public int count;

	/// <summary>
	/// It is private, yet a button still reaches it, because Call looks up methods by name,
	/// non-public ones included.
	/// </summary>
	void Pressed()
	{
		count++;
	}
}

public class GamepadMenuTests : SceneTest
{
	UIGamepadManager manager;
	UIButton play;
	UIButton options;
	UIScrollList list;
	Presses presses;

	static UIGamepadCompass Compass(Component control)
	{
		return control.GetComponent<UIGamepadCompass>();
	}

	/// <summary>
	/// A null parent leaves the control at the root; every control made here gets its own compass.
	/// </summary>
	static T Control<T>(string name, Transform parent = null) where T : UIButton, new()
	{
		T control = Add<T>(name);
		control.transform.parent = parent;
		control.gameObject.AddComponent<UIGamepadCompass>();
		return control;
	}

	// Play, focused first, has options to its right and a list below it; past the list's far end is
	// options, past its near end on a horizontal list is play.
	void Menu(bool joystick = true, UIScrollList.ORIENTATION orientation = UIScrollList.ORIENTATION.Vertical, int items = 3)
	{
		// With no joystick name the manager starts out not using the gamepad, as the last test
		// checks.
		if (joystick)
		{
			Input.joystickNames = new[] { "Gamepad" };
		}
		GameObject ui = new GameObject("UI");
		ui.AddComponent<UIManager>();
		manager = ui.AddComponent<UIGamepadManager>();
		presses = Add<Presses>("Handler");
		play = Control<UIButton>("Play");
		play.scriptWithMethodToInvoke = presses;
		play.methodToInvoke = "Pressed";
		Compass(play).startHovered = true;
		options = Control<UIButton>("Options");
		list = Add<UIScrollList>("List");
		list.orientation = orientation;
		list.gameObject.AddComponent<UIGamepadCompass>();
		for (int i = 0; i < items; i++)
		{
			list.AddItem(Control<UIListButton>("Item" + i, list.transform));
		}
		Compass(play).nextRight = options.gameObject;
		Compass(play).nextDown = list.gameObject;
		Compass(list).nextDown = Compass(list).nextRight = options.gameObject;
		Compass(list).nextLeft = play.gameObject;
		Engine.Step(0.1f);
	}

	/// <summary>
	/// The neutral second frame makes the next call a new push rather than a continued hold.
	/// </summary>
	static void Dpad(float x, float y)
	{
		InputManager.ActiveDevice.DPadX = x;
		InputManager.ActiveDevice.DPadY = y;
		Engine.Step(0.1f);
		InputManager.ActiveDevice.DPadX = InputManager.ActiveDevice.DPadY = 0f;
		Engine.Step(0.1f);
	}

	static void Press(InputControl button)
	{
		button.WasPressed = true;
		Engine.Step(0.1f);
		button.WasPressed = false;
	}

	static void Release(InputControl button)
	{
		button.WasReleased = true;
		Engine.Step(0.1f);
		button.WasReleased = false;
	}

	/// <summary>
	/// Apart from the focused button, every live UIButton must be NORMAL, so a stray PRESSED state
	/// or a second FOCUS fails.
	/// </summary>
	static void AssertFocused(UIButton focused)
	{
		Assert.Equal(UIButton.CONTROL_STATE.FOCUS, focused.controlState);
		foreach (UnityEngine.Object control in UnityEngine.Object.FindObjectsOfType(typeof(UIButton)))
		{
			Assert.True(control == focused || ((UIButton)control).controlState == UIButton.CONTROL_STATE.NORMAL, control + " is not normal");
		}
	}

	UIListButton Item(int index)
	{
		return (UIListButton)list.GetItem(index);
	}

	[Fact]
	public void FocusMovesAlongLinksAndLearnsTheWayBack()
	{
		Menu();
		AssertFocused(play);
		Dpad(1f, 0f);
		AssertFocused(options);
		// Options had no left link; moving right wrote one back to Play.
		Assert.Same(play.gameObject, Compass(options).nextLeft);
		Dpad(-1f, 0f);
		AssertFocused(play);
	}

	/// <summary>
	/// Forward is down on a vertical list and right on a horizontal one; with three items, Item(2)
	/// scrolls to 2 / (3 - 1) = 1.
	/// </summary>
	[Theory]
	[InlineData(UIScrollList.ORIENTATION.Vertical, 0f, -1f)]
	[InlineData(UIScrollList.ORIENTATION.Horizontal, 1f, 0f)]
	public void FocusStepsThroughAListAndLeavesItPastItsEnds(UIScrollList.ORIENTATION orientation, float forwardX, float forwardY)
	{
		Menu(orientation: orientation);
		Dpad(0f, -1f);
		AssertFocused(Item(0));
		Assert.Equal(0f, list.ScrollPosition);
		Dpad(forwardX, forwardY);
		Dpad(forwardX, forwardY);
		AssertFocused(Item(2));
		Assert.Equal(1f, list.ScrollPosition);
		Dpad(forwardX, forwardY);
		AssertFocused(options);
		Dpad(-forwardX, -forwardY);
		AssertFocused(Item(2));
		Dpad(-forwardX, -forwardY);
		Dpad(-forwardX, -forwardY);
		AssertFocused(Item(0));
		Dpad(-forwardX, -forwardY);
		AssertFocused(play);
	}

	[Fact]
	public void GrandparentCompassAnswersForAnUnlinkedControl()
	{
		Menu();
		UIGamepadCompass panel = Add<UIGamepadCompass>("Panel");
		panel.nextRight = play.gameObject;
		GameObject row = new GameObject("Row");
		row.transform.parent = panel.transform;
		UIButton back = Control<UIButton>("Back", row.transform);
		Compass(options).nextDown = back.gameObject;
		Engine.Step(0.1f);

		// The moves go right to Options, down to Back, then right. Neither Back's compass nor Row
		// has a right link, so Panel, Back's grandparent, leads to Play.
		Dpad(1f, 0f);
		Dpad(0f, -1f);
		AssertFocused(back);
		Dpad(1f, 0f);
		AssertFocused(play);
	}

	[Fact]
	public void MirroringSkipsListItemsAndCanBeTurnedOff()
	{
		Menu();
		UIListItem item = Control<UIListItem>("ListItem", list.transform);
		Compass(options).nextDown = item.gameObject;
		// With mirroring off, the move right leaves Options without a left link; with it on, the
		// move down still gives the list item no up link.
		manager.mirrorCompasses = false;
		Dpad(1f, 0f);
		AssertFocused(options);
		Assert.Null(Compass(options).nextLeft);
		manager.mirrorCompasses = true;
		Dpad(0f, -1f);
		AssertFocused(item);
		Assert.Null(Compass(item).nextUp);
	}

	[Fact]
	public void HeldStickRepeatsFasterDownToTheLimit()
	{
		Menu(items: 40);
		Dpad(0f, -1f);
		// Frames of 1/1024 s add up exactly in float. The first move comes at once, then the gaps
		// are 0.15, 0.14 and so on down to 0.03 s. Those thirteen gaps sum to 1.17 s, and four
		// more of 0.03 s reach 1.29 s, so 18 moves fit before 1.3 s.
		float frame = 1f / 1024f;
		float time = 0f;
		float lastPosition = list.ScrollPosition;
		List<float> moves = new List<float>();
		InputManager.ActiveDevice.LeftStickY = -0.7f;
		for (; time < 1.3f; time += frame)
		{
			Engine.Step(frame);
			if (list.ScrollPosition != lastPosition)
			{
				moves.Add(time);
				lastPosition = list.ScrollPosition;
			}
		}

		Assert.Equal(0f, moves[0]);
		for (int i = 1; i < moves.Count; i++)
		{
			Assert.Equal(Math.Max(0.16f - 0.01f * i, 0.03f), moves[i] - moves[i - 1], 2);
		}
		Assert.Equal(18, moves.Count);
	}

	/// <summary>
	/// A stick at -0.6 stays inside the deadzone; at -0.7 it moves focus down to Item(0), but not
	/// during play or while GlobalVars forbids stick input.
	/// </summary>
	[Theory]
	[InlineData(-0.6f, false, true, false)]
	[InlineData(-0.7f, false, true, true)]
	[InlineData(-0.7f, true, true, false)]
	[InlineData(-0.7f, false, false, false)]
	public void StickMovesOnlyPastTheDeadzoneAndInMenus(float stickY, bool alive, bool allowed, bool moves)
	{
		Menu();
		GlobalVars.isAlive = alive;
		GlobalVars.controllerXYInputAllowed = allowed;
		InputManager.ActiveDevice.RightStickY = stickY;
		Engine.Step(0.1f);
		AssertFocused(moves ? Item(0) : play);
	}

	[Fact]
	public void StickWithNoCompassInTheSceneFocusesNothing()
	{
		Input.joystickNames = new[] { "Gamepad" };
		Add<UIGamepadManager>("UI");
		Engine.Step(0.1f);
		InputManager.ActiveDevice.LeftStickY = -0.7f;
		Engine.Step(0.1f);
	}

	[Fact]
	public void ActionButtonTapsTheFocusedButtonAfterItsPress()
	{
		Menu();
		play.soundOnClick = Add<AudioSource>("Click");
		UIManager ui = manager.GetComponent<UIManager>();
		GlobalVars.isAlive = true;
		Press(InputManager.ActiveDevice.Action1);
		Release(InputManager.ActiveDevice.Action1);
		Assert.Equal(UIButton.CONTROL_STATE.FOCUS, play.controlState);
		GlobalVars.isAlive = false;

		// Outside play, the press frame already plays the click, shows PRESSED and sets
		// blockInput; the handler runs one frame after the release, when blockInput is cleared.
		Press(InputManager.ActiveDevice.Action1);
		Assert.True(play.soundOnClick.isPlaying);
		Assert.Equal(UIButton.CONTROL_STATE.PRESSED, play.controlState);
		Assert.True(ui.blockInput);
		Release(InputManager.ActiveDevice.Action1);
		Assert.Equal(0, presses.count);
		Engine.Step(0.1f);
		Assert.Equal(1, presses.count);
		Assert.False(ui.blockInput);
	}

	[Fact]
	public void RepeatButtonIsHeldUntilTheActionButtonIsReleased()
	{
		Menu();
		play.repeat = true;
		Press(InputManager.ActiveDevice.Action1);
		Assert.Equal(UIButton.CONTROL_STATE.PRESSED, play.controlState);
		// Held from the press frame on, Play calls its handler once per frame: once in the press
		// frame and once here, giving 2, and never after the release.
		Engine.Step(0.1f);
		Assert.Equal(2, presses.count);
		Release(InputManager.ActiveDevice.Action1);
		Engine.Step(0.1f);
		Assert.Equal(2, presses.count);
		Assert.Equal(UIButton.CONTROL_STATE.FOCUS, play.controlState);
	}

	[Fact]
	public void BackButtonDismissesTheMenuPanelOutsidePlay()
	{
		// Game is made before Menu, so its Awake runs in Menu's Step; B dismisses the panel only
		// outside play.
		GameObjectBehavior2 game = Add<GameObjectBehavior2>("Game");
		game.menuPanelManager = game.gameObject.AddComponent<UIPanelManager>();
		game.menuPanelManager.BringIn("PanelMain");
		Menu();
		GlobalVars.isAlive = true;
		Press(InputManager.ActiveDevice.Action2);
		Assert.Equal("PanelMain", game.menuPanelManager.CurrentPanel);
		GlobalVars.isAlive = false;
		Press(InputManager.ActiveDevice.Action2);
		Assert.Null(game.menuPanelManager.CurrentPanel);
	}

	[Fact]
	public void HotkeyTapsItsControl()
	{
		Menu();
		UIButton jump = Control<UIButton>("Jump");
		Compass(jump).hotkey = "Jump";
		jump.scriptWithMethodToInvoke = presses;
		jump.methodToInvoke = "Pressed";
		Engine.Step(0.1f);
		Input.buttonsDown.Add("Jump");
		// The hotkey is down for one frame; the two later frames show that it yields exactly one
		// call.
		Engine.Step(0.1f);
		Input.buttonsDown.Clear();
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		Assert.Equal(1, presses.count);
	}

	[Fact]
	public void GamepadIsUsedUntilMouseOrTouchAndBackOnTheDpad()
	{
		Menu(joystick: false);
		Assert.False(manager.GetIfUsingGamepad());
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, play.controlState);
		Dpad(0f, -1f);
		Assert.True(manager.GetIfUsingGamepad());
		AssertFocused(Item(0));
		// A mouse click leaves gamepad mode, yet the next D-pad push continues from Item(0) to
		// Item(1). Touch leaves gamepad mode too, and once a pad is named, CheckForJoysticks
		// restores it at once without a Step.
		Input.mouseButtonsDown.Add(0);
		Engine.Step(0.1f);
		Assert.False(manager.GetIfUsingGamepad());
		Input.mouseButtonsDown.Clear();
		Dpad(0f, -1f);
		AssertFocused(Item(1));
		Input.touchCount = 1;
		Engine.Step(0.1f);
		Assert.False(manager.GetIfUsingGamepad());
		Input.joystickNames = new[] { "Gamepad" };
		manager.CheckForJoysticks();
		Assert.True(manager.GetIfUsingGamepad());
	}
}
