using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The clr field is held for the button, and clicking does nothing.
/// </summary>
public class ChangeColor : MonoBehaviour {
    public Color clr;

	void OnClick () {
       
	}
}
