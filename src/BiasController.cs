/*
 * Once, on Awake, shifts a GUI object so it keeps to a screen edge when the screen's aspect
 * differs from the 1136x640 design. The leftover pixels at each side are converted to world units
 * through the camera, then added or subtracted by justification. Fixed iPad and iPhone offsets are
 * added last.
 */
using UnityEngine;

public class BiasController : MonoBehaviour {
	public bool rightJustify;
	public bool leftJustify;
	public bool topJustify;
	public bool bottomJustify;
	public float hardCodediPadOffsetY;
	public Camera thisCamera;
	private Vector2 initialPosition;
	
	public bool showDebug;
	
	public bool moveXForIphone4;
	public float moveXForIphone4Amount;

	public bool moveXForIpad;
	public float moveXForIpadAmount;
	
	public bool moveYForIpad;
	public float moveYForIpadAmount;
	
	public float designScreenHeight = 640f;
	public float designScreenWidth = 1136f;
	
	public float zDeltaForGUI = 10f;
	
	void Awake()
	{
		initialPosition = new Vector2(transform.position.x, transform.position.y);
		ResizeGUI();
	}
	
	void ResizeGUI()
	{
		// Despite the names, scaleX is the height ratio and scaleY is the width ratio to the
		// design size.
		var scaleX = Screen.height/designScreenHeight;
		var scaleY = Screen.width/designScreenWidth;
		// deltaX is half the horizontal pixels left over when the design is fitted by height. For
		// a 960x640 screen, scaleX is 1 and deltaX is (960 - 1136) / 2 = -88, so right-justified
		// items move left and left-justified ones move right.
		var deltaX = (Screen.width-designScreenWidth*scaleX)*0.5f;
		var deltaY = (Screen.height-designScreenHeight*scaleY)*0.5f;
		
		// World size of one screen pixel at depth zDeltaForGUI, used to turn the pixel deltas into
		// world offsets.
		Vector3 worldUnitsPerPixel = thisCamera.ScreenToWorldPoint(new Vector3( 1, 1, zDeltaForGUI )) - thisCamera.ScreenToWorldPoint(new Vector3( 0, 0, zDeltaForGUI ));
		
		Vector3 newPosition = transform.position;

		if (rightJustify)
		{
			newPosition.x = initialPosition.x + deltaX*worldUnitsPerPixel.x;
		}
		else if (leftJustify)
		{
			newPosition.x = initialPosition.x - deltaX*worldUnitsPerPixel.x;
		}
		
		if (topJustify)
		{
			newPosition.y = initialPosition.y + deltaY*worldUnitsPerPixel.y;
		}
		else if (bottomJustify)
		{
			newPosition.y = initialPosition.y - deltaY*worldUnitsPerPixel.y;
		}
		
		// Device offsets are added after justification and stack with each other; an iPad can
		// receive both hardCodediPadOffsetY and moveYForIpadAmount.
		if (GlobalVars.iOS && GlobalVars.iPad)
		{
			newPosition.y = newPosition.y + hardCodediPadOffsetY;
		}
		
		if(moveXForIphone4 && GlobalVars.iPhone && !GlobalVars.iPhoneWidescreen)
		{
			newPosition.x = newPosition.x + moveXForIphone4Amount;
		}
		if(moveXForIpad && GlobalVars.iPad)
		{
			newPosition.x = newPosition.x + moveXForIpadAmount;
		}
		if(moveYForIpad && GlobalVars.iPad)
		{
			newPosition.y = newPosition.y + moveYForIpadAmount;
		}
		
		transform.position = newPosition;
		
		if (showDebug)
		{
			Debug.Log("Screen height/width: "+Screen.height+" "+Screen.width+" scale X/Y: "+scaleX+" "+scaleY+" "+"Bias x/y: "+transform.position.x+" "+transform.position.y);
		}
	}
}
