using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bus of the garage: its objects, its own buttons and its price.
/// </summary>
[System.Serializable]
public class vehicalSelectionInfo {
	public GameObject vehical;
	public GameObject vehicalModel;
	public GameObject buyBtn, selectBtn, selectedBtn;
	public GameObject locked;
	public Text buyText;
	public float unlockCash;
}
