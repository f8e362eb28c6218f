/*
 * Spins its object about its local x axis at speed degrees per second.
 */
using UnityEngine;

public class Spin : MonoBehaviour {

	public float speed = 900.0f;
	
	void Update()
	{
		transform.Rotate(Vector3.right, speed * Time.deltaTime);
	}
}
