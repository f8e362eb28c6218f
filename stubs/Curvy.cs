// Stand-in for the spline package: a spline, and the aligner that puts the pause map's truck marker at
// a share of one. Nothing is drawn or moved.
using UnityEngine;

namespace FluffyUnderware.Curvy
{
	public class CurvySpline : MonoBehaviour
	{
	}

	public class AlignToSpline : MonoBehaviour
	{
		public CurvySpline Spline;
		public float Position;
	}
}
