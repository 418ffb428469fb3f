using UnityEngine;

/// <summary>
/// Start is empty, so this component adds no behaviour at runtime.
/// </summary>
public class ChallengeCheckmarkController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
