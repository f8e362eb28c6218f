/*
 * Camera distance, height and pitch that ConnectTrailer copies to CarCameras when this trailer
 * attaches.
 */
using UnityEngine;

public class TrailerInfo : MonoBehaviour {
	public int CamDistance = 30;
	public int CamHeight = 8;
	public float CamPitchAngle = -5.5f;

}
