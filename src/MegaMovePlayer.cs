/*
 * Moves an object along a MegaShapeFollow path. W and S change the distance by speed per second,
 * and the value is pushed each frame to the follower, which is set to distance mode.
 */
using UnityEngine;

public class MegaMovePlayer : MonoBehaviour {
	public float speed = 1.0f;
	public float distance;
	public MegaShapeFollow follow;

	void Start() {
		if ( !follow ) {
			follow = GetComponent<MegaShapeFollow>();
		}
		if ( follow ) {
			follow.mode = MegaFollowMode.Distance;
	}
	}

	void Update() {
		if (Input.GetKey(KeyCode.W))
			distance += speed * Time.deltaTime;
		if (Input.GetKey(KeyCode.S))
			distance -= speed * Time.deltaTime;

		if ( follow ) 
			follow.distance = distance;
	}
} 
