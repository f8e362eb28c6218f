using UnityEngine;

public class NotEnoughCoins : MonoBehaviour {
    public string Button;
    public GameObject BuyCoinsMenu;

	/// <summary>
	/// "Cancel" does nothing; "Buy" loads the BuyCoins scene.
	/// </summary>
	void OnClick () {
        if (Button == "Cancel")
        {
        }
        else if (Button == "Buy")
        {
            Application.LoadLevel("BuyCoins");
        }
	}
}
