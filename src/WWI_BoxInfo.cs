/*
 * Holds its WWI_Point's index, set by WWI_Controller, and stays -1 until set.
 */
using UnityEngine;

public class WWI_BoxInfo : MonoBehaviour {
	public int _index=-1;
}
