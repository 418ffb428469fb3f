/*
 * Registers the current activity with ImmersiveMode once, on start.
 */
using UnityEngine;

public class AndroidImmersiveModeController : MonoBehaviour {
	void Start () {
		ImmersiveMode.AddCurrentActivity ();
	}
}
