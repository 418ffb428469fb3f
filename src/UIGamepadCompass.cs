/*
 * Gives a UI element gamepad neighbours. GetNext resolves a direction in order: first the next or
 * previous item of a scroll list on the same object; otherwise the neighbour set for that
 * direction; otherwise the result from the compass on the parent or grandparent. A neighbour found
 * directly is told to point back at the sender, which makes links two-way. Start finds the scroll
 * list and parent compass, so GetNext relies on it having run.
 */
using UnityEngine;

public class UIGamepadCompass : MonoBehaviour {

	public GameObject nextUp;
	public GameObject nextLeft;
	public GameObject nextRight;
	public GameObject nextDown;
	public bool startHovered;
	public string hotkey;
	private UIScrollList _scrollList;
	private UIGamepadCompass _parentCompass;
	private bool isListItem;

	public UIScrollList scrollList
	{
		get { return this._scrollList; }
		set { this._scrollList = value; }
	}
	
	public UIGamepadCompass parentCompass
	{
		get { return this._parentCompass; }
		set { this._parentCompass = value; }
	}
	
	/// <summary>
	/// Sets the opposite link to the sender, so moving down onto this element makes UP lead back.
	/// This is skipped for list items and when the manager's mirrorCompasses switch is off.
	/// </summary>
	public virtual void MirrorSender(GameObject sendingObject, UIGamepadManager.GAMEPAD_DIRECTION sendingDirection)
	{
		if (!isListItem && UIGamepadManager.instance.mirrorCompasses)
		{
			switch (sendingDirection)
			{
				case UIGamepadManager.GAMEPAD_DIRECTION.DOWN:
					this.nextUp = sendingObject;
					break;
				case UIGamepadManager.GAMEPAD_DIRECTION.UP:
					this.nextDown = sendingObject;
					break;
				case UIGamepadManager.GAMEPAD_DIRECTION.LEFT:
					this.nextRight = sendingObject;
					break;
				case UIGamepadManager.GAMEPAD_DIRECTION.RIGHT:
					this.nextLeft = sendingObject;
					break;
			}
		}
	}
	
	GameObject GetNextListItem(int dir)
	{
		if (scrollList != null)
		{
			UIGamepadManager.UIGamepadInfo info = UIGamepadManager.instance.GetUIGamepadInfo(gameObject);
			// Steps from the index of the list button last hovered on this object. dir is +1 or
			// -1, and a missing item gives null.
			IUIListObject targetItem = scrollList.GetItem(info.lastHoveredListButton.Index + dir);
			if (targetItem != null)
			{
				return targetItem.gameObject;
			}
		}
		return null;
	}
	
	
	public GameObject GetNext(UIGamepadManager.GAMEPAD_DIRECTION dir)
	{
		GameObject returnGob = null;
		
		if (scrollList != null)
		{
			// Horizontal lists step back on LEFT and forward on RIGHT; vertical lists step back on
			// UP and forward on DOWN.
			if (scrollList.orientation == UIScrollList.ORIENTATION.Horizontal)
			{
				if (dir == UIGamepadManager.GAMEPAD_DIRECTION.RIGHT)
				{
					returnGob = GetNextListItem(1);
				}
				else if (dir == UIGamepadManager.GAMEPAD_DIRECTION.LEFT)
				{
					returnGob = GetNextListItem(-1);
				}
			}
			if (scrollList.orientation == UIScrollList.ORIENTATION.Vertical)
			{
				if (dir == UIGamepadManager.GAMEPAD_DIRECTION.UP)
				{
					returnGob = GetNextListItem(-1);
				}
				else if (dir == UIGamepadManager.GAMEPAD_DIRECTION.DOWN)
				{
					returnGob = GetNextListItem(1);
				}
			}
		}
		
		// Remembers that the result came from the list, because list items are not mirrored back.
		bool isFromScrollableList = false;
		if (returnGob != null)
		{
			isFromScrollableList = true;
		}
		
		if (returnGob == null)
		{
			switch (dir)
			{
				case UIGamepadManager.GAMEPAD_DIRECTION.UP:
					returnGob = nextUp;
					break;
				case UIGamepadManager.GAMEPAD_DIRECTION.DOWN:
					returnGob = nextDown;
					break;
				case UIGamepadManager.GAMEPAD_DIRECTION.LEFT:
					returnGob = nextLeft;
					break;
				case UIGamepadManager.GAMEPAD_DIRECTION.RIGHT:
					returnGob = nextRight;
					break;
			}
		}
		
		// An unresolved direction passes to the parent. Any mirroring is then done by the parent,
		// with itself as the sender.
		if (returnGob == null && parentCompass != null)
		{
			return parentCompass.GetNext(dir);
		}
		
		if (returnGob != null && !isFromScrollableList)
		{
			// A directly set neighbour must carry a UIGamepadCompass for this call to work.
			returnGob.GetComponent<UIGamepadCompass>().MirrorSender(gameObject, dir);
		}
		
		return returnGob;
	}
	
	void Start()
	{
		scrollList = gameObject.GetComponent<UIScrollList>();

		isListItem = gameObject.GetComponent<UIListItem>() == null ? false : true;
		
		Transform parentTransform = gameObject.transform.parent;
		// Looks one level up, then two; the first compass found becomes the parent.
		if (parentTransform != null)
		{
			parentCompass = parentTransform.gameObject.GetComponent<UIGamepadCompass>();
			if (parentCompass == null)
			{
				Transform grandparentTransform = parentTransform.parent;
				if (grandparentTransform != null)
				{
					parentCompass = grandparentTransform.gameObject.GetComponent<UIGamepadCompass>();
				}
			}
		}

		// An empty hotkey registers nothing.
		if (hotkey.Length > 0)
		{
			UIGamepadManager.instance.RegisterHotkey(hotkey, gameObject.GetComponent<AutoSpriteControlBase>());
		}
		if (startHovered)
		{
			UIGamepadManager.instance.HoverFocusTo(gameObject);
		}
	}
}
