/*
 * Per-map data; of these fields LoadMap reads only IsCity, to decide whether to attach StaticMap.
 */
using UnityEngine;

public class MapInfo : MonoBehaviour {

	public bool IsCity;
	public float PosX;
	public float PosY;
	public string PathName;
	public float PathPercent;


}
