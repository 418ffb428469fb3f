// Stand-in for the UI library's controls: buttons with their focus, press and tap states, list items,
// scroll lists, panels, text and sprites. Nothing is drawn; the states and the tap's call are real.
using System.Collections.Generic;
using UnityEngine;

public abstract class AutoSpriteControlBase : MonoBehaviour, IUIObject
{
	public abstract void OnInput(POINTER_INFO ptr);
}

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL,
		FOCUS,
		PRESSED
	}

	public AudioSource soundOnClick;
	public bool repeat;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public CONTROL_STATE controlState { get; private set; }
	bool held;

	public void SetControlState(CONTROL_STATE state)
	{
		controlState = state;
	}

	public override void OnInput(POINTER_INFO ptr)
	{
		switch (ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS_OVER:
				SetControlState(CONTROL_STATE.FOCUS);
				break;
			case POINTER_INFO.INPUT_EVENT.PRESS_OUT:
				SetControlState(CONTROL_STATE.NORMAL);
				break;
			case POINTER_INFO.INPUT_EVENT.PRESS_DOWN:
				SetControlState(CONTROL_STATE.PRESSED);
				held = repeat;
				break;
			case POINTER_INFO.INPUT_EVENT.RELEASE:
				SetControlState(CONTROL_STATE.NORMAL);
				held = false;
				break;
			case POINTER_INFO.INPUT_EVENT.TAP:
				SetControlState(CONTROL_STATE.NORMAL);
				if (soundOnClick != null)
				{
					soundOnClick.PlayOneShot(soundOnClick.clip);
				}
				if (!repeat)
				{
					InvokeMethod();
				}
				break;
		}
	}

	// A repeat button calls its method every frame while it is held down.
	void Update()
	{
		if (held)
		{
			InvokeMethod();
		}
	}

	void InvokeMethod()
	{
		if (scriptWithMethodToInvoke != null)
		{
			scriptWithMethodToInvoke.Call(methodToInvoke);
		}
	}
}

public class UIListButton : UIButton, IUIListObject
{
	public int Index { get; set; }
}

public class UIListItem : UIListButton
{
}

public class UIListItemContainer : MonoBehaviour
{
	public string Text;
	public object Data;
}

public class SimpleSprite : MonoBehaviour
{
}

public class SpriteText : MonoBehaviour
{
	public string Text;
}

public class UIManager : MonoBehaviour
{
	public bool blockInput;
}

public class UIPanelManager : MonoBehaviour
{
	// The panel shown, or null.
	public string CurrentPanel { get; private set; }

	public void BringIn(string panelName)
	{
		CurrentPanel = panelName;
	}

	public void Dismiss()
	{
		CurrentPanel = null;
	}
}

public class UIScrollList : MonoBehaviour
{
	public enum ORIENTATION
	{
		Horizontal,
		Vertical
	}

	public ORIENTATION orientation;
	readonly List<IUIListObject> items = new List<IUIListObject>();

	// 0 with the first item in view, 1 with the last.
	public float ScrollPosition { get; private set; }

	public void AddItem(IUIListObject item)
	{
		item.Index = items.Count;
		items.Add(item);
	}

	public IUIListObject GetItem(int index)
	{
		return index >= 0 && index < items.Count ? items[index] : null;
	}

	public void ScrollToItem(IUIListObject item, float scrollTime, EZAnimation.EASING_TYPE easing)
	{
		ScrollPosition = items.Count > 1 ? (float)item.Index / (items.Count - 1) : 0f;
	}
}
