// Stand-ins for outside code that can't be had here: the tween library's TweenRotation (a small working
// replacement), the car physics asset's RCC_CarControllerV3 (only its speed) and the ad SDK's MoPub.Version.
using System;
using UnityEngine;

/// <summary>Turns its object's local rotation from `from` to `to` (Euler angles) over `duration` seconds once enabled, then disables itself.</summary>
public class TweenRotation : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1f;
	float factor;

	void OnEnable() { factor = 0; }

	void Update()
	{
		factor = Math.Min(1, factor + Time.deltaTime / duration);
		transform.localRotation = Quaternion.Lerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
		if (factor >= 1) enabled = false;
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tween = go.GetComponent<TweenRotation>() ?? go.AddComponent<TweenRotation>();
		tween.from = go.transform.localRotation.eulerAngles;
		tween.to = rot.eulerAngles;
		tween.duration = duration;
		tween.factor = 0;
		tween.enabled = true;
		return tween;
	}
}

/// <summary>The car controller's speed in km/h, from the distance the car moved in the last frame.</summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
	public float speed;
	Vector3 lastPosition;

	void Start() { lastPosition = transform.position; }

	void Update()
	{
		speed = Vector3.Distance(transform.position, lastPosition) / Time.deltaTime * 3.6f;
		lastPosition = transform.position;
	}
}

namespace MoPub
{
	/// <summary>The ad SDK's version type, whose Number each plugin reports.</summary>
	public abstract class Version
	{
		public abstract string Number { get; }
	}
}
