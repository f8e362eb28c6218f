/*
 * Routes on-screen button presses and touch input to the tagged truck's MobileCarController and
 * Drivetrain, and mirrors that state in UI sprites, light materials and sounds. Start looks up the
 * truck and camera components and reads PlayerPrefs to pick one of three steering modes. Update
 * then steers each frame and creates or destroys a blinker sound object whenever the blinking flag
 * changes. Click handles one-shot buttons, while PressStart and PressEnd set and clear held-button
 * flags. Turn signals run as a coroutine that toggles signal objects every 0.4 seconds until
 * blinking is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class Controls : MonoBehaviour {

	//GEAR SPRITE
	public Sprite gearForward, gearReverse;

	//CC SPRITE
	public Sprite ccOn,ccOff;

	//AUTOMATIC GEAR BUTTON
	public GameObject gearAuto;

	//WHEEL
	public GameObject wheel;

	//CC BUTTON
	public GameObject ccontrol;

	//LEFT SIGNAL BUTTON
	private Image turnLeftLight;

	//RIGHT SIGNAL BUTTON
	private Image turnRightLight;

	//HORN SOUND
	public AudioClip horn;
	//SIGNAL SOUND
	public AudioClip blinker;

	//REVERSE LIGHT MATERIAL
	public Material ReverseLight;

	//STOP LIGHT MATERIAL
	public Material BrakeLight;

	private CarCamerasController camController;
	private AudioSource reverse;
	private Drivetrain dt;
	private MobileCarController cc;
	private CarCameras ccam;

	/// <summary>
	/// Mirrors cc._cc and the Cc button sprite; CCOnOff keeps all three in agreement.
	/// </summary>
	private bool isOnCC;
	private bool _gearReverse;

	/// <summary>
	/// Wheel rotation limit in degrees each way, so more than one full turn is allowed. SteerTouch
	/// maps ±500 to a steer value of ∓1.
	/// </summary>
	private float maximumAngle = 500f;
	private Vector2 deltaPivot = Vector2.zero;
	/// <summary>
	/// Degrees per second at which a released wheel returns toward zero.
	/// </summary>
	private float wheelFreeSpeed = 500;
	private bool wheelBeingHeld = false;
	/// <summary>
	/// Steering mode from PlayerPrefs "Steering": 0 is the touch wheel, 1 is accelerometer tilt, 2
	/// is left/right buttons.
	/// </summary>
	[HideInInspector]public int steering = 0;
	private bool steerLeft,steerRight;

	private bool isSignalLeft,isSignalRight;

	/// <summary>
	/// Hold the drivetrain's maxPowerRPM and maxTorqueRPM as read in Start.
	/// </summary>
	private float orjmaxPowerRPM,orjmaxTorqueRPM;

	private float wheelAngle = 0;
	private float wheelTempAngle = 0;
	/// <summary>
	/// Screen rect with y measured from the top, built by SetWheel; wheelCenter uses touch
	/// coordinates with y from the bottom.
	/// </summary>
	private Rect wheelPosition;
	private Vector2 wheelCenter;
	/// <summary>
	/// Finger currently holding the wheel; -1 before any touch.
	/// </summary>
	private int touchId = -1;

	public void Click(string button){
		//Gear Auto
		if (button == "gearAuto") {
			// Changing travel direction always cancels cruise control first.
			CCOnOff (false);
			_gearReverse = !_gearReverse;
			cc.reverseDirection = _gearReverse;
			if (!_gearReverse) {
				// With camera setting 0, the camera yaw is 0 going forward and turns 180 when
				// reversing.
				if(PlayerPrefs.GetInt ("Camera") == 0){ ccam.x = 0; }
				gearAuto.GetComponent<Image>().overrideSprite = gearForward;
				reverse.Stop ();
				GameObject.FindWithTag("Truck").transform.FindChild ("Lights/Reverse").gameObject.SetActive (false);
				ReverseLight.SetFloat ("_Intensity", 0f);
			}else {
				if(PlayerPrefs.GetInt ("Camera") == 0){ ccam.x = 180; }
				gearAuto.GetComponent<Image>().overrideSprite = gearReverse;
				reverse.Play ();
				GameObject.FindWithTag("Truck").transform.FindChild ("Lights/Reverse").gameObject.SetActive (true);
				ReverseLight.SetFloat ("_Intensity", 1f);
			}
		}
		//Gear Up
		if (button == "gearUp") {
			cc._gearUp = true;
		}
		//Gear Down
		if (button == "gearDown") {
			cc._gearDown = true;
		}
		//Cruise Control
		if (button == "cc") {
			isOnCC = !isOnCC;
			CCOnOff (isOnCC);
		}

		//Left Signal
		if (button == "signalLeft") {

			//Another Truck control
			if (!isSignalLeft) {
				// The list is rebuilt only when the signal is being switched on. It holds the
				// truck's own signal plus a jointed body's signal, unless that body is named
				// tow_ConnectionPoint.
				leftSignals.Clear ();
				leftSignals.Add(GameObject.FindWithTag ("Truck").transform.FindChild ("SignalLeft").gameObject);
				if (GameObject.FindGameObjectWithTag ("Truck").GetComponent<CharacterJoint>() != null && GameObject.FindGameObjectWithTag ("Truck").GetComponent<CharacterJoint>().connectedBody.name != "tow_ConnectionPoint") {
					leftSignals.Add (GameObject.FindGameObjectWithTag ("Truck").GetComponent<CharacterJoint>().connectedBody.transform.FindChild ("SignalLeft").gameObject);
				}
			}
			// Clearing blinking ends a running LightBlinking loop when it next wakes, and that
			// loop then switches its lights off; starting a new loop stops the old one at once.
			blinking = false;
			direction = "left";
			isSignalLeft = !isSignalLeft;
			isSignalRight = false;
			if (isSignalLeft) {
				// Killing the running loop skips its cleanup, so the opposite side is switched off
				// explicitly just below.
				StopAllCoroutines ();
				StartCoroutine (LightBlinking (0.4f));
			} 
			Signal ("right", false);
			turnRightLight.color = new Color (1f,1f,1f,0.39f);
		}
		//Right Signal
		if (button == "signalRight") {

			//Another Truck control
			if (!isSignalRight) {
				rightSignals.Clear ();
				rightSignals.Add (GameObject.FindWithTag ("Truck").transform.FindChild ("SignalRight").gameObject);
				if (GameObject.FindGameObjectWithTag ("Truck").GetComponent<CharacterJoint>() != null && GameObject.FindGameObjectWithTag ("Truck").GetComponent<CharacterJoint>().connectedBody.name != "tow_ConnectionPoint") {
					rightSignals.Add (GameObject.FindGameObjectWithTag ("Truck").GetComponent<CharacterJoint>().connectedBody.transform.FindChild ("SignalRight").gameObject);
				}
			}
			blinking = false;
			direction = "right";
			isSignalRight = !isSignalRight;
			isSignalLeft = false;
			if (isSignalRight) {
				StopAllCoroutines ();
				StartCoroutine (LightBlinking (0.4f));
			}
			Signal ("left", false);
			turnLeftLight.color = new Color (1f,1f,1f,0.39f);
		}
		//Horn
		if (button == "horn") {
			// Plays a one-shot at the truck's position at volume 0.2.
			AudioSource.PlayClipAtPoint (horn, GameObject.FindWithTag ("Truck").transform.position, 0.2f);
		}
	}

	//True Bool
	public void PressStart(string button){
		//Gas
		if (button == "gas") {
			// Gas cancels cruise control and releases the brake, so the two pedals never both
			// hold.
			CCOnOff (false);
			cc._throttle = true;
			cc._break = false;
		}
		//Break
		if (button == "break") {
			CCOnOff (false);
			cc._break = true;
			cc._throttle = false;
			GameObject.FindWithTag ("Truck").transform.FindChild ("Lights/Brake").gameObject.SetActive (true);
			BrakeLight.SetFloat ("_Intensity", 1f);
		}
		//Steer Left
		if (button == "steerLeft") {
			steerLeft = true;
		}
		//Steer Right
		if (button == "steerRight") {
			steerRight = true;
		}
	}

	public void PressEnd(string button){
		//Gas
		if (button == "gas") {
			// PressStart already turned cruise control off, so the throttle stays latched only if
			// cruise control was switched on while gas was held.
			if (!isOnCC) {
				cc._throttle = false;
			}
		}
		//Break
		if (button == "break") {
			cc._break = false;
			GameObject.FindWithTag ("Truck").transform.FindChild ("Lights/Brake").gameObject.SetActive (false);
			BrakeLight.SetFloat ("_Intensity", 0f);
		}
		//Steer Left
		if (button == "steerLeft") {
			steerLeft = false;
		}
		//Steer Right
		if (button == "steerRight") {
			steerRight = false;
		}
	}

	/// <summary>
	/// Sets the flag, the controller's _cc and the button sprite together.
	/// </summary>
	private void CCOnOff(bool isOn){
		if (!isOn) {
			isOnCC = false;
			cc._cc = false;
			ccontrol.GetComponent<Image> ().overrideSprite = ccOff;
		}else {
			isOnCC = true;
			cc._cc = true;
			ccontrol.GetComponent<Image>().overrideSprite = ccOn;
		}
	}

	/// <summary>
	/// Must run before any Click or Press call, since cc, ccam, reverse and the signal button
	/// images are assigned only here.
	/// </summary>
	void Start () {
		dt = GameObject.FindWithTag("Truck").GetComponent<Drivetrain> ();
		reverse = GameObject.FindWithTag ("Truck").transform.FindChild ("ReverseSound").GetComponent<AudioSource> ();
		camController = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CarCamerasController> ();

		//Manual Gear
		if(PlayerPrefs.GetInt ("ManualGear") == 1){
			dt.automatic = false;
			// Manual mode shows the GearManuel panel in place of the single forward/reverse
			// button.
			GameObject.Find("UI/Controls").transform.FindChild ("GearManuel").gameObject.SetActive (true);
			GameObject.Find("UI/Controls").transform.FindChild ("GearAuto").gameObject.SetActive (false);
		}
		//RevLimiter
		if(PlayerPrefs.GetInt ("RevLimiter") == 1){
			dt.revLimiter = true;
		}

		orjmaxPowerRPM = dt.maxPowerRPM;
		orjmaxTorqueRPM = dt.maxTorqueRPM;

		steering = PlayerPrefs.GetInt ("Steering");

		cc = GameObject.FindWithTag ("Truck").GetComponent<MobileCarController> ();
		ccam = GameObject.FindWithTag ("MainCamera").GetComponent<CarCameras> ();
		if (steering == 0) {
			SetWheel ();
		}else if (steering == 1) {
			wheel.gameObject.SetActive (false);
		}else if (steering == 2) {
			wheel.gameObject.SetActive (false);
			GameObject.Find ("UI/Controls").transform.FindChild ("SteeringButton").gameObject.SetActive (true);
		}

		// Replaces any ccontrol set in the inspector.
		ccontrol = GameObject.Find ("UI/Header/Cc");
		turnLeftLight = GameObject.Find ("UI/Controls/SignalLeft").GetComponent<Image> ();
		turnRightLight = GameObject.Find ("UI/Controls/SignalRight").GetComponent<Image> ();
	}

	void Update () {

		//STEER
		if (steering == 0) {
			SteerTouch ();
		}else if (steering == 1) {
			// Tilt is scaled by 2.5 and clamped, so x = 0.2 gives 0.5, then eased in at a rate of
			// 5 per second.
			cc.SSteer = Mathf.Lerp ( cc.SSteer ,Mathf.Clamp (Input.acceleration.x * 2.5f,-1f,1f) , Time.deltaTime * 5f);
			// The camera rolls opposite the steer, up to 20 degrees, except when camController.i
			// is 2, where it stays level.
			if (camController.i == 2) {
				ccam.z = 0f;
			} else {
				ccam.z = -1f*(cc.SSteer*20f);
			}
		}else if (steering == 2) {
			// Eases toward full left, full right or centre at a rate of 2 per second; left wins if
			// both are held.
			if (steerLeft) {
				cc.SSteer = Mathf.Lerp (cc.SSteer , -1f , 2f*Time.deltaTime);
			}else if(steerRight) {
				cc.SSteer = Mathf.Lerp (cc.SSteer , 1f , 2f*Time.deltaTime);
			}else if(!steerRight && !steerLeft){
				cc.SSteer = Mathf.Lerp (cc.SSteer , 0f , 2f*Time.deltaTime);
			}
		}

		//Blinker Sound
		if (blinkSound != blinking) {
			if (blinking) {
				GameObject truck = GameObject.FindWithTag("Truck").gameObject;
				// Clones the ReverseSound object to reuse its AudioSource settings, then swaps in
				// the blinker clip. The name "Blinker" lets the else branch find it.
				GameObject newSound = Instantiate(truck.transform.FindChild ("ReverseSound").gameObject) as GameObject;
				newSound.name = "Blinker";
				newSound.transform.SetParent (truck.transform);
				newSound.transform.localPosition = new Vector3 (0f, 0f, 0f);
				newSound.GetComponent<AudioSource> ().clip = blinker;
				newSound.GetComponent<AudioSource> ().volume = 1f;
				newSound.GetComponent<AudioSource> ().priority = 1;
				newSound.GetComponent<AudioSource> ().pitch = 1f;
				newSound.GetComponent<AudioSource> ().Play ();
			}else {
				Destroy (GameObject.FindWithTag ("Truck").transform.FindChild ("Blinker").gameObject);
			}
			blinkSound = blinking;
		}


	}

	//LIGHT

	private bool blinkSound,blinking;

	private List<GameObject> leftSignals = new List<GameObject>();
	private List<GameObject> rightSignals = new List<GameObject>();

	private string direction = string.Empty;

	/// <summary>
	/// Starts with the lights on and flips them every blinkingTiming seconds, so 0.4 gives a
	/// 0.8-second cycle. It rereads direction on each pass.
	/// </summary>
	private IEnumerator LightBlinking(float blinkingTiming) {

		bool isOn = true;
		blinking = true;
		while (blinking) {
			Signal (direction, isOn);

			isOn = !isOn;
			yield return new WaitForSeconds (blinkingTiming);
		}
		// Reached only after blinking is cleared; it turns the lights off and dims both buttons.
		Signal (direction, false);
		turnLeftLight.color = new Color (1f,1f,1f,0.39f);
		turnRightLight.color = new Color (1f,1f,1f,0.39f);
	}

	/// <summary>
	/// Any direction other than "left" acts on the right side. On sets the button alpha to 0.39 and
	/// off sets it to 0.1.
	/// </summary>
	private void Signal(string direction, bool isOn) {

		if (isOn) {
			if (direction == "left") {
				turnLeftLight.color = new Color (1f, 1f, 1f, 0.39f);
				foreach (GameObject go in leftSignals) {
					go.SetActive (true);
				}
			} else {
				turnRightLight.color = new Color (1f, 1f, 1f, 0.39f);
				foreach (GameObject go in rightSignals) {
					go.SetActive (true);
				}
			}
		} else {
			if (direction == "left") {
				turnLeftLight.color = new Color (1f, 1f, 1f, 0.1f);
				foreach (GameObject go in leftSignals) {
					go.SetActive (false);
				}
			} else {
				turnRightLight.color = new Color (1f, 1f, 1f, 0.1f);
				foreach (GameObject go in rightSignals) {
					go.SetActive (false);
				}
			}
		}

	}

	//TOUCH
	void SteerTouch(){
		if(wheelBeingHeld){
			Vector2 currentPos = new Vector2();
			// If the held finger is absent this frame, currentPos stays at zero.
			foreach (Touch touch in Input.touches) {
				if(touch.fingerId == touchId){
					currentPos = touch.position;
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						wheelBeingHeld = false;
					}
				}
			}
			// Vector2.Angle is unsigned (0 to 180 from up), so the side of the centre gives the
			// sign. Dragging from top (0) to the right side (90) subtracts 90, turning the wheel
			// clockwise.
			float nextAngle = Vector2.Angle (Vector2.up, currentPos - wheelCenter);
			// Touches within 20 pixels of the centre move nothing, but wheelTempAngle still
			// follows them.
			if (Vector2.Distance(currentPos, wheelCenter) > 20f) {
				if ( currentPos.x > wheelCenter.x ) {
					wheelAngle -= nextAngle - wheelTempAngle;
				} else {
					wheelAngle += nextAngle - wheelTempAngle;
				}
			}

			if (wheelAngle > maximumAngle) {
				wheelAngle = maximumAngle;
			} else if (wheelAngle < -maximumAngle) {
				wheelAngle = -maximumAngle;
			}

			wheelTempAngle = nextAngle;
		} else {

			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					// Touch y is flipped to match wheelPosition's top-down rect.
					if(wheelPosition.Contains (new Vector2(touch.position.x, Screen.height - touch.position.y))){
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle (Vector2.up, touch.position - wheelCenter);
						touchId = touch.fingerId;
					}
				}
			}

			// A released wheel recentres at 500 degrees per second, about 8.3 per frame at 60 fps.
			if (!Mathf.Approximately (0f, wheelAngle)) {
				float deltaAngle = wheelFreeSpeed * Time.deltaTime;
				if (Mathf.Abs (deltaAngle) > Mathf.Abs (wheelAngle)) {
					wheelAngle = 0;
					// Snaps to zero and skips this frame's update; the next frame applies the zero
					// angle.
					return;
				} else if (wheelAngle > 0) {
					wheelAngle -= deltaAngle;
				} else {
					wheelAngle += deltaAngle;
				}
			}
		}

		wheel.transform.rotation = Quaternion.Euler (0f, 0f, wheelAngle);
		// Sign is inverted, so a counterclockwise wheel at +250 gives -0.5 steer.
		cc.SSteer = ( wheelAngle / maximumAngle )*-1;
	}

	/// <summary>
	/// Builds the touch area assuming the wheel sits 10 scaled units from the bottom-left corner,
	/// sized by its RectTransform times lossyScale. The centre is converted back to bottom-up
	/// coordinates.
	/// </summary>
	public void SetWheel(){
		float rWidth = wheel.GetComponent<RectTransform> ().rect.width;
		float rHeight = wheel.GetComponent<RectTransform> ().rect.height;
		rWidth *= wheel.transform.lossyScale.x;
		rHeight = rHeight * wheel.transform.lossyScale.y;
		wheelPosition = new Rect (10f * wheel.transform.lossyScale.x, Screen.height - 10f * wheel.transform.lossyScale.y - rHeight, rWidth, rHeight);
		wheelCenter = new Vector2 (wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
	}
}
