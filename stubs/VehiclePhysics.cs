// Stand-in for the vehicle physics package the trucks are built with: its components hold the values
// the scripts set; the only behaviour kept is the mobile controller's gear requests reaching the
// drivetrain. Driving itself is not simulated.
using UnityEngine;

public class FuelTank : MonoBehaviour
{
	public float tankCapacity = 100;
	public float currentFuel = 100;
}

public class Drivetrain : MonoBehaviour
{
	public bool automatic = true;
	public bool revLimiter;
	public bool autoReverse;
	public int gear = 2;
	public float maxPowerRPM = 5800;
	public float maxTorqueRPM = 4200;
}

public class CarDynamics : MonoBehaviour
{
	public enum Controller { axis, mouse, mobile, external }

	public Skidmarks skidmarks;
	public Controller controller = Controller.mobile;
}

public class Wheel : MonoBehaviour
{
	public bool setFalse = true;
}

public class MobileCarController : MonoBehaviour
{
	public bool reverseDirection;
	public bool _gearUp, _gearDown, _throttle, _break, _cc;
	public float SSteer;

	// A requested gear change moves the drivetrain one gear and is then cleared.
	void Update()
	{
		Drivetrain drivetrain = GetComponent<Drivetrain>();
		if (_gearUp)
			drivetrain.gear++;
		if (_gearDown)
			drivetrain.gear--;
		_gearUp = _gearDown = false;
	}
}

public class AxisCarController : MonoBehaviour
{
}

public class Skidmarks : MonoBehaviour
{
}

public class SoundController : MonoBehaviour
{
}

public class Arcader : MonoBehaviour
{
}

public class AerodynamicResistance : MonoBehaviour
{
}

public class Axles : MonoBehaviour
{
}

public class CarCameras : MonoBehaviour
{
	public Transform target;
	public bool rotateZ;
	public float x, z;
	public float distance = 11, orjDistance = 11, height = 6, pitchAngle = -3.5f;
	public bool isTrailerAttached;
}

public class CarCamerasController : MonoBehaviour
{
	public int i;

	/// <summary>Makes view index the current one, following target.</summary>
	public void SetCamera(int index, Transform target, bool keep)
	{
		i = index;
		GetComponent<CarCameras>().target = target;
	}
}
