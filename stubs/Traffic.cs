// Stand-in for the traffic package: the manager the level spawns and the spawner it is handed to.
// No traffic is simulated.
using UnityEngine;

public class TSMainManager : MonoBehaviour
{
}

public class TSTrafficSpawner : MonoBehaviour
{
	public TSMainManager manager;
}
