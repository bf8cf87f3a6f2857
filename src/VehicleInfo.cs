using UnityEngine;

/// <summary>
/// Holds the ArrowPoint for this vehicle.
/// </summary>
public class VehicleInfo : MonoBehaviour {
	public ArrowPoint arrow;
	// Use this for initialization
	void Start () {
		
	}
}
