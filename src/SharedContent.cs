using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu screens and the coins text that the garage screens share.
/// </summary>
public class SharedContent : MonoBehaviour {

	public GameObject mainMenu;
	public GameObject levelselection;
	public Text coinsText;

	public void updateCoins()
	{
		coinsText.text=playerPrefs.getTotalCash().ToString();
	}
}
