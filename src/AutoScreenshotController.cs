/*
 * Every intervalTime seconds, after a 3-second delay, renders virtuCamera into a square 512-pixel
 * texture and keeps it as PNG bytes. When the player is dead and the screenshot flag is unset, the
 * last kept PNG is written once to the persistent data folder.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class AutoScreenshotController : MonoBehaviour {
	public Camera virtuCamera;
	public float intervalTime = 1.0F;
	byte[] bytes;

	Texture2D screenshot;

	byte[] imgBytes;
	uint imgLength;

	void Start () {
		
		Debug.Log("AutoScreenshotController starting up");
		
		InvokeRepeating("MakeSquarePngFromRenderTexture", 3f, intervalTime);
	}
	void DoCaptureNow() {
		StartCoroutine(takeCapture());
	}
	
	IEnumerator takeCapture() {
		
		Debug.Log("takeCapture");
		
		if (GlobalVars.thisGamesScreenshotIsSaved == false && GlobalVars.isAlive == false)
		{
			Debug.Log("writing screenshot to disk");
			
		  	GlobalVars.thisGamesScreenshotIsSaved = true;
		}
		else if (GlobalVars.isAlive == true)
		{ 
		    yield return new WaitForEndOfFrame();
		    screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		    screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		    screenshot.Apply();
    		
    		imgBytes = screenshot.EncodeToPNG ();
    		imgLength = (uint) imgBytes.Length;
		}
	}
	
	
	
	public void MakeSquarePngFromRenderTexture() {
		
		// This writes the bytes from the previous tick, because this tick's render happens below.
		// Nothing is written before the first render, and the flag stops repeated writes while it
		// stays set.
		if (GlobalVars.thisGamesScreenshotIsSaved == false && GlobalVars.isAlive == false && bytes != null)
		{
			GlobalVars.thisGamesScreenshotIsSaved = true;
			File.WriteAllBytes(OurTempSquareImageLocation(), bytes);
		}
		
		int renderTextureWidth = 512;
		
		virtuCamera.aspect = 1.0F; // Square Width/Height
		
		// Renders into an offscreen 512 by 512 target with a 24-bit depth buffer instead of the
		// screen.
		RenderTexture renderTexture = new RenderTexture(renderTextureWidth, renderTextureWidth, 24);
		virtuCamera.targetTexture = renderTexture;
		virtuCamera.Render();
		
		// ReadPixels copies from RenderTexture.active, so the target is made active before the
		// read and released right after.
		RenderTexture.active = renderTexture;
		Texture2D virtualPhoto = new Texture2D(renderTextureWidth, renderTextureWidth, TextureFormat.RGB24, false);
	 	virtualPhoto.ReadPixels(new Rect(0, 0, renderTextureWidth, renderTextureWidth), 0, 0);
	 	RenderTexture.active = null;
		
		virtuCamera.targetTexture = null;
		Destroy(renderTexture);
		
		bytes = virtualPhoto.EncodeToPNG();
		// Only the encoded bytes are kept; the texture and render target are destroyed each tick
		// so one is not left behind per interval.
		Destroy(virtualPhoto);
	}

	string OurTempSquareImageLocation() {
		return Application.persistentDataPath + "/UnpossibleScreenshot.png";
	}

}
