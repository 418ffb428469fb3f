/*
 * Half a second after start, enables the glow effect only when the saved graphics setting equals
 * high, and disables it otherwise.
 */
using UnityEngine;

public class CameraGlowController : MonoBehaviour {
	public Glow11.Glow11 glowScript;
// Use this for initialization
	void Start () {
		Invoke("SetupGlow", 0.5f);
	}
	
	public void SetupGlow()
	{
		if (P31Prefs.getInt("gfxSetting") == (int)GfxQuality.high)
		{
			glowScript.enabled = true;
		}
		else
		{
			glowScript.enabled = false;
		}
	}
	
	bool IsThisDeviceSlow(){
		return false;
	}
	
}
