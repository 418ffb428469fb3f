using UnityEngine;
using System.Collections.Generic;

public class GameObjectBehavior2 : MonoBehaviour {
	
	public enum GAME_MODES {
		MODE_EASY,
		MODE_MEDIUM,
		MODE_HARD,
		MODE_DAILY_CHALLENGE,
		MODE_DAILY_CHALLENGE_MEDIUM,
		MODE_DAILY_CHALLENGE_HARD,
		MODE_IN_APP_CHALLENGE
	}
	
	public UIPanelManager menuPanelManager;
	public UIPanelManager achievementNotificationManager;
	public SpriteText achievementNotificationText;
	public AudioSource buttonClickSound;
	
	public List<string> challengeRecipients = new List<string>();
	
	void Awake()
	{
		// Nothing else sets these, so the scene's objects are handed on before any script starts.
		GlobalVars.gameController = this;
		GlobalVars.achievementNotificationManager = achievementNotificationManager;
		GlobalVars.achievementNotificationText = achievementNotificationText;
		GlobalVars.buttonClickSound = buttonClickSound;
	}
	
	public void AddFriendToChallengeRecipients(string friendName)
	{
		if (!challengeRecipients.Contains(friendName))
		{
			challengeRecipients.Add(friendName);
		}
	}
	
	/// <summary>
	/// B on a gamepad: the menu's shown panel is dismissed.
	/// </summary>
	public void ControllerBackButtonPressed()
	{
		menuPanelManager.Dismiss();
	}
}
