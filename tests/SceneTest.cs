using InControl;
using UnityEngine;

// Each test starts from an empty scene, the game's shared state at its defaults and no input.
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Clear();
		InputManager.ActiveDevice = new InputDevice();
		GlobalVars.isAlive = false;
		GlobalVars.score = 0;
		GlobalVars.gameMode = GameObjectBehavior2.GAME_MODES.MODE_EASY;
		GlobalVars.sfxEnabled = 1;
		GlobalVars.thisGamesScreenshotIsSaved = false;
		GlobalVars.controllerXYInputAllowed = true;
		GlobalVars.iOS = GlobalVars.iPad = GlobalVars.iPhone = GlobalVars.iPhoneWidescreen = false;
		GlobalVars.challengeFriendsList.Clear();
	}

	protected static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	protected static void Run(float seconds, float frame = 0.25f)
	{
		for (int i = (int)System.Math.Round(seconds / frame); i > 0; i--)
		{
			Engine.Step(frame);
		}
	}
}
