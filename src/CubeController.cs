/*
 * Spins the object at a constant random rate, picked once per axis between minus and plus its
 * maximum in degrees per second and scaled by frame time.
 */
using UnityEngine;

public class CubeController : MonoBehaviour {
	
	Vector3 rotationSpeed;
	
	public float maxRotationSpeedX = 180f;
	public float maxRotationSpeedY = 180f;
	public float maxRotationSpeedZ = 180f;

	void Start () {
		rotationSpeed = new Vector3(Random.Range(-maxRotationSpeedX, maxRotationSpeedX),Random.Range(-maxRotationSpeedY, maxRotationSpeedY),Random.Range(-maxRotationSpeedZ, maxRotationSpeedZ));
	}
	
	void Update () {
		transform.Rotate(rotationSpeed*Time.deltaTime);
	}
}
