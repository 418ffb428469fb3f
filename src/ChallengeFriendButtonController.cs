/*
 * Toggles a friend row for a challenge. The checkmark is hidden by shifting it 100 units left of
 * its original spot, and each press flips it. Selecting adds the row's Data string to the shared
 * challenge friends list, and deselecting removes it.
 */
using UnityEngine;

public class ChallengeFriendButtonController : MonoBehaviour {

	public UIListItemContainer parentContainer;
	public UIButton parentButton;
	private AudioSource buttonClickSound;

	public SimpleSprite checkmark;
	private Vector3 checkmarkOriginalPosition;
	private float offsetWhenDeselectedX = -100f;

	// Use this for initialization
	void Start () {
		checkmarkOriginalPosition = checkmark.transform.localPosition;
		// Starts deselected; this left shift is what FriendButtonPressed reads as the off state.
		checkmark.transform.localPosition = new Vector3(checkmarkOriginalPosition.x + offsetWhenDeselectedX, checkmarkOriginalPosition.y, checkmarkOriginalPosition.z);
		
		if (GlobalVars.buttonClickSound != null)
		{
			parentButton.soundOnClick = GlobalVars.buttonClickSound;
		}
		
	}
	
	void FriendButtonPressed()
	{
		// Called on every press, whether the row is being selected or deselected.
		GlobalVars.gameController.AddFriendToChallengeRecipients(parentContainer.Text);
		
		if (checkmark.transform.localPosition.x < checkmarkOriginalPosition.x)
		{
			checkmark.transform.localPosition = checkmarkOriginalPosition;
			GlobalVars.challengeFriendsList.Add(parentContainer.Data.ToString());
		}
		else
		{
			checkmark.transform.localPosition = new Vector3(checkmarkOriginalPosition.x + offsetWhenDeselectedX, checkmarkOriginalPosition.y, checkmarkOriginalPosition.z);
			// Removes every entry equal to this row's Data string, so all copies go.
			GlobalVars.challengeFriendsList.RemoveAll(DoesItMatchThisFriend);
		}
		
		foreach (string tempFriend in GlobalVars.challengeFriendsList)
		{
			Debug.Log(tempFriend);
		}
	}
	
	public void SetCheckmarkOff()
	{
		checkmark.transform.localPosition = new Vector3(checkmarkOriginalPosition.x + offsetWhenDeselectedX, checkmarkOriginalPosition.y, checkmarkOriginalPosition.z);
	}
	
	private bool DoesItMatchThisFriend(string testFriend)
	{
		if (testFriend.Equals(parentContainer.Data.ToString()))
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
