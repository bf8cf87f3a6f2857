using UnityEngine;

/// <summary>
/// The wrong-way guide arrow.
/// </summary>
public class ArrowAnim : MonoBehaviour {

	public void setLocation(Transform cLocation)
	{
		transform.position=cLocation.position;
		transform.rotation=cLocation.rotation;
	}
}
