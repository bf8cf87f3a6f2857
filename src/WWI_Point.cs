/*
 * Hides both trigger boxes' meshes at start and holds the waypoint data that WWI_Controller uses.
 */
using UnityEngine;

public class WWI_Point : MonoBehaviour {

	public MeshRenderer inBox;
	public MeshRenderer outBox;
	public Transform inSide;
	public Transform outSide;
	public int _index=-1;

	void Start () {
		inBox.enabled=false;
		outBox.enabled=false;
	}
}
