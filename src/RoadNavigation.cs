using UnityEngine;

public class RoadNavigation : MonoBehaviour {

	/// <summary>
	/// Per route: which origin and destination light this road piece.
	/// </summary>
	public Nav[] Navigation = new Nav[0];


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	[System.Serializable]
	public class Nav{
		public string From;
		public NavTo[] To = new NavTo[0];
	}

	[System.Serializable]
	public class NavTo{
		public string To;
		/// <summary>
		/// False makes LoadMap rotate the arrows 180 degrees.
		/// </summary>
		public bool ReverseDirection;

	}


}
