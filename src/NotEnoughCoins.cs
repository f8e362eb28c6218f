using UnityEngine;

public class NotEnoughCoins : MonoBehaviour {
    public string Button;
    public GameObject BuyCoinsMenu;

	/// <summary>
	/// "Cancel" closes the popup; "Buy" loads the BuyCoins scene.
	/// </summary>
	void OnClick () {
        if (Button == "Cancel")
        {
            BuyCoinsMenu.SetActive(false);
        }
        else if (Button == "Buy")
        {
            Application.LoadLevel("BuyCoins");
        }
	}
}
