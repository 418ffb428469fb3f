using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's shared state, read by every script; the game controller hands its scene objects on here.
/// </summary>
public class GlobalVars {
	
	public static bool isAlive;
	public static int score;
	public static GameObjectBehavior2.GAME_MODES gameMode;
	
	// 1 = sound effects on.
	public static int sfxEnabled = 1;
	
	public static bool thisGamesScreenshotIsSaved;
	public static bool controllerXYInputAllowed = true;
	
	public static bool iOS;
	public static bool iPad;
	public static bool iPhone;
	public static bool iPhoneWidescreen;
	
	public static List<string> challengeFriendsList = new List<string>();
	
	public static UIPanelManager achievementNotificationManager;
	public static SpriteText achievementNotificationText;
	public static AudioSource buttonClickSound;
	public static GameObjectBehavior2 gameController;
}
