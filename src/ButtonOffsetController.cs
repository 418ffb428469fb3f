/*
 * When disableForAndroid is set, deactivates this object at start and moves it locally to (0,
 * moveY, 0).
 */
using UnityEngine;

public class ButtonOffsetController : MonoBehaviour {
	
	public bool disableForAndroid;
	
	public bool disableForAllButAndroid;
	public float moveY = -200f;
	
	void Start () {
		if (disableForAndroid)
		{
			gameObject.SetActive(false);
			transform.localPosition = new Vector3(0f, moveY, 0f);
		}
	}
}
