/*
 * Holds one TrafficData string for the map object it is attached to.
 */
using UnityEngine;

public class MapDetails : MonoBehaviour {

	public string TrafficData;

}
