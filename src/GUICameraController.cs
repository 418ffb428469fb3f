using UnityEngine;

public class GUICameraController : MonoBehaviour {
	
	public Camera thisCamera;
	
	// Use this for initialization
	void Start () {
		if(GlobalVars.iOS){
			if(GlobalVars.iPad) {
				thisCamera.orthographicSize = 120;
			} else {
				thisCamera.orthographicSize = 100;
			}
		} else {
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
