// Stand-in for the UI library's pointer input: the events a control is sent, and the interfaces of
// controls and list items.
using UnityEngine;

public class POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS_OVER,
		PRESS_OUT,
		PRESS_DOWN,
		RELEASE,
		TAP
	}

	public INPUT_EVENT evt;

	public void Reset(int id)
	{
		evt = INPUT_EVENT.NO_CHANGE;
	}
}

public interface IUIObject
{
	void OnInput(POINTER_INFO ptr);
}

public interface IUIListObject
{
	GameObject gameObject { get; }
	int Index { get; set; }
}

public class EZAnimation
{
	public enum EASING_TYPE
	{
		Linear
	}
}
