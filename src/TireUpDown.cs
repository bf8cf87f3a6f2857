/*
 * Tweens this object's rotation to -90 degrees on z when any VehicalFunctionality's downward ray
 * starts hitting its layer mask, and back to zero when the ray stops hitting. The tweens use
 * tireUpSpeed and tireDownSpeed.
 */
using UnityEngine;

public class TireUpDown : MonoBehaviour {

	public float tireUpSpeed=0.1f;
	public float tireDownSpeed=0.1f;
	Vector3 rotationAngle=Vector3.zero;
	Vector3 openAngle, closeAngle;


	void Start () {
		rotationAngle = transform.rotation.eulerAngles;
		openAngle = new Vector3(0,0,-90);
		closeAngle = Vector3.zero;
	}

	/// <summary>
	/// The events are static, so every enabled instance reacts to every VehicalFunctionality.
	/// </summary>
	void OnEnable()
	{
		VehicalFunctionality.carCollide_Enter+=tireFloat;
		VehicalFunctionality.carCollide_Exit+=tireNormal;
	}
	void OnDisable()
	{
		VehicalFunctionality.carCollide_Enter-=tireFloat;
		VehicalFunctionality.carCollide_Exit-=tireNormal;
	}
	void tireFloat()
	{
		TweenRotation.Begin(gameObject,tireUpSpeed,Quaternion.Euler(openAngle));

	}
	void tireNormal()
	{
		TweenRotation.Begin(gameObject,tireDownSpeed,Quaternion.Euler(closeAngle));

	}
}
