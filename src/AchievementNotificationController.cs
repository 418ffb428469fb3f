/*
 * Queues achievement messages and shows them one at a time. After a 10-second delay, a check runs
 * every second and, when the ready flag is set, takes the oldest message, writes it to the shared
 * label and brings in the panel with a sound. Two seconds later the panel is dismissed, and the
 * flag reopens 0.25 seconds after that. The object survives scene loads, so pending messages carry
 * over.
 */
using UnityEngine;
using System.Collections;

public class AchievementNotificationController : MonoBehaviour {
	
	bool readyToDisplayNotification;
	
	public static UIPanelManager achievementNotificationManager;
	public static SpriteText achievementNotificationText;
	
	ArrayList achievementsPending;
	
	public AudioSource achievementSound;
	
	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
	
	void Start () {
		achievementsPending = new ArrayList();
		InvokeRepeating("CheckForAchievements",10,1);
		
		readyToDisplayNotification = true;
	}
	
	void TestAchievements()
	{
		achievementsPending.Add("YO1!");
		achievementsPending.Add("YO2!");
		achievementsPending.Add("YO3!");
	}
	public void AddAchievementNotification(string newNotification)
	{
		achievementsPending.Add(newNotification);
	}
	void CheckForAchievements()
	{
		if (achievementsPending.Count > 0 && readyToDisplayNotification == true)
		{	
			DisplayTopNotification();
		}
	}
	void DisplayTopNotification()
	{
		// Cleared first so the once-a-second check cannot start a second notification while this
		// one is showing.
		readyToDisplayNotification = false;
		//show notification
		
		if (GlobalVars.achievementNotificationText != null)
		{
			GlobalVars.achievementNotificationText.Text = achievementsPending[0].ToString();
		}
		else
		{
			Debug.Log("achievementNotificationText is null in AchievementNotificationController");
		}
		// The message is dropped even when there is no label to show it on.
		achievementsPending.RemoveAt(0);
		
		if (GlobalVars.achievementNotificationManager != null)
		{
			GlobalVars.achievementNotificationManager.BringIn("PanelAchievementNotificiation");
			PlaySoundSource(achievementSound);
			Invoke("DismissTopNotification", 2f);
		}
		else
		{
			// Without a panel there is nothing to dismiss, so readiness is restored at once.
			readyToDisplayNotification = true;
		}
	}
	
	void DismissTopNotification()
	{
		if (GlobalVars.achievementNotificationManager != null)
		{
			GlobalVars.achievementNotificationManager.Dismiss();
			Invoke("SetReadyToDisplayNotification", 0.25f);
		}
	}
	
	void SetReadyToDisplayNotification()
	{
		readyToDisplayNotification = true;
	}

	void PlaySoundSource(AudioSource soundSource) {
		if (GlobalVars.sfxEnabled == 1)
			soundSource.Play();
	}
}
