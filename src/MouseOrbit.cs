/*
 * Orbits this object around target at a fixed distance. Yaw x and pitch y build up from a touch
 * drag on Android, or from a mouse drag while the left button is held elsewhere. Pitch is clamped
 * to the min and max limits. Each move places the object at rotation times (0,0,-distance) plus
 * the target position, facing along that rotation. Start takes its first angles from the current
 * rotation.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
public class MouseOrbit : MonoBehaviour {
	
	public Transform target;
	private float x;
	private float y ;
	public float distance = 5.0f;
	private float orjDistance = 5.0f;
	public float xSpeed = 120.0f;
	public float ySpeed = 120.0f;
	
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	
	
	
	
	void Start () {
		orjDistance = distance;
		
		Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
		
        
		// Make the rigid body not change rotation
   		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
			
		// A default Touch has zero delta, so this only snaps onto the orbit without turning. It
		// needs target to be set.
		Orbit(new Touch());
	}
	
	void Update () {
		
		if(Application.platform == RuntimePlatform.Android)
			GetTouch();
		else
		if(Input.GetMouseButton(0))
		OrbitMouse();
		
		
	}
	

	
	
void GetTouch()
	{
		if(target && Input.touchCount == 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				Orbit(Input.GetTouch(0));
			}


		}
		// With two fingers, the first finger drives the orbit when it moves. The second is used
		// only when the first is still.
		if(Input.touchCount == 2)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				Orbit(Input.GetTouch(0));
			
			}
			
			else if(Input.GetTouch(1).phase == TouchPhase.Moved)
			{
				Orbit(Input.GetTouch(1));
				
				
			}
		}


	}

	
	void Orbit(Touch touch)
	{
		
			// For example, a 10-pixel drag with xSpeed 120 adds 10 × 120 × 0.02 = 24 degrees of
			// yaw.
			x += touch.deltaPosition.x * xSpeed * 0.02f;
			y -= touch.deltaPosition.y * ySpeed * 0.02f;
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
			
			
			transform.rotation = rotation;
			transform.position = position;
		
		//CAMERA MOVEMENT
      }
	
	void OrbitMouse(){
		

			// The mouse axes give movement per frame, scaled by 0.9 for yaw and 0.54 for pitch.
			x += Input.GetAxis("Mouse X") * xSpeed * 0.9f;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.54f;			
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
			
			
			transform.rotation = rotation;
			transform.position = position;

        //CAMERA MOVEMENT
     }
	
	/// <summary>
	/// Wraps the angle once by 360 and then clamps it. For example, -370 becomes -10 and stays -10
	/// within the -20 to 80 defaults, while 400 becomes 40.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
