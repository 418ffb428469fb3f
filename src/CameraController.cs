/*
 * Eases the camera's field of view toward a target every 0.1 seconds, after a 1.5-second delay.
 * While the player is alive, the target narrows linearly with score from the mode's starting FOV
 * to its ending FOV. It reaches the end value at zoomEndScore (10) and stays there. Daily
 * challenges reuse the easy, medium and hard ranges; other modes and death use 60.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	
	public Camera thisCamera;
	
	private float fovVelocity = 0.0f;
	
	public float startingFOVEasy = 60f;
	public float endingFOVEasy = 60f;
	
	public float startingFOVMedium = 60f;
	public float endingFOVMedium = 56f;
	
	public float startingFOVHard = 60f;
	public float endingFOVHard = 50f;
	
	
	public float smoothTime = 0.1F;
	
	float targetFOV = 60;
	float currentFOV = 60;
	
	float zoomEndScore = 10f;
	
	void Start () {
		InvokeRepeating("FOVUpdate", 1.5f, 0.1f);
	}
	
	void FOVUpdate () {
		if (GlobalVars.isAlive == true)
		{
			switch (GlobalVars.gameMode)
			{
				case GameObjectBehavior2.GAME_MODES.MODE_IN_APP_CHALLENGE:
					targetFOV = 60;
					break;
				case GameObjectBehavior2.GAME_MODES.MODE_EASY:
					// Example for hard: score 5 gives 60 - 5 * (60 - 50) / 10 = 55, and score 12
					// gives 48, which is clamped to 50. Easy has equal ends by default, so it
					// stays at 60.
					targetFOV = startingFOVEasy - (GlobalVars.score* (startingFOVEasy-endingFOVEasy)/zoomEndScore);
					if (targetFOV < endingFOVEasy) targetFOV = endingFOVEasy;
					break;
				case GameObjectBehavior2.GAME_MODES.MODE_MEDIUM:
					targetFOV = startingFOVMedium - (GlobalVars.score* (startingFOVMedium-endingFOVMedium)/zoomEndScore);
					if (targetFOV < endingFOVMedium) targetFOV = endingFOVMedium;
					break;
				case GameObjectBehavior2.GAME_MODES.MODE_HARD:
					targetFOV = startingFOVHard - (GlobalVars.score* (startingFOVHard-endingFOVHard)/zoomEndScore);
					if (targetFOV < endingFOVHard) targetFOV = endingFOVHard;
					break;
					
				case GameObjectBehavior2.GAME_MODES.MODE_DAILY_CHALLENGE:
					targetFOV = startingFOVEasy - (GlobalVars.score* (startingFOVEasy-endingFOVEasy)/zoomEndScore);
					if (targetFOV < endingFOVEasy) targetFOV = endingFOVEasy;
					break;
				case GameObjectBehavior2.GAME_MODES.MODE_DAILY_CHALLENGE_MEDIUM:
					targetFOV = startingFOVMedium - (GlobalVars.score* (startingFOVMedium-endingFOVMedium)/zoomEndScore);
					if (targetFOV < endingFOVMedium) targetFOV = endingFOVMedium;
					break;
				case GameObjectBehavior2.GAME_MODES.MODE_DAILY_CHALLENGE_HARD:
					targetFOV = startingFOVHard - (GlobalVars.score* (startingFOVHard-endingFOVHard)/zoomEndScore);
					if (targetFOV < endingFOVHard) targetFOV = endingFOVHard;
					break;
					
				default:
					targetFOV = 60;
					break;
			}
		}
		else
		{
			targetFOV = 60;
		}
		// SmoothDamp starts from the camera's actual FOV and carries fovVelocity between calls, so
		// the change stays continuous across ticks.
		currentFOV = Mathf.SmoothDamp(thisCamera.fieldOfView, targetFOV, ref fovVelocity, smoothTime);
		thisCamera.fieldOfView = currentFOV;
	}
}
