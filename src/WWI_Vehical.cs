/*
 * Raises correctWay or wrongWay as this vehicle's heading turns toward or away from the arrow, and
 * steps the arrow as the vehicle crosses waypoint boxes. After 0.1 seconds, the starting yaw gap
 * to the arrow becomes mainDiff. Each frame, the yaw less that gap is compared with the arrow's
 * yaw. Boxes crossed in then out advance the arrow, and boxes crossed out then in move it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WWI_Vehical : MonoBehaviour {

	public WWI_Controller wwiControllerScript;

	bool isInTriggered=false;
	bool isOutTriggered=false;
	float mainDiff=0;
	public delegate void WrongWay();
	public static event WrongWay wrongWay;
	public delegate void CorrectWay();
	public static event CorrectWay correctWay;
	bool isCorrectWayTriggerd=false;
	void Start () {
		StartCoroutine(calculateMainDiff());
	}
	IEnumerator calculateMainDiff()
	{
		yield return new WaitForSeconds(0.1f);
		mainDiff=this.gameObject.transform.localRotation.eulerAngles.y-wwiControllerScript.arrow.transform.localRotation.eulerAngles.y;
		if(mainDiff<0)
		{
			mainDiff=-mainDiff;
		}
	}
	void Update () {
		// Example: a yaw of 100, mainDiff of 10 and arrow yaw of 92 give |90 - 92| = 2, which is
		// inside the correct-way band.
		float tmpDiff=getPosDifference(getPosDifference(this.gameObject.transform.localRotation.eulerAngles.y,mainDiff),wwiControllerScript.arrow.transform.localRotation.eulerAngles.y);
		// Angles are compared as raw 0-360 Euler values, so the test holds for small differences
		// and for those just under 360.
		if((tmpDiff>0 && tmpDiff<15) || (tmpDiff>345 && tmpDiff<360))
		{
			// The flag only flips when a listener exists, and it starts false, so wrongWay can
			// fire only after a correctWay.
			if(correctWay!=null && isCorrectWayTriggerd == false)
			{
				isCorrectWayTriggerd=true;
				correctWay();
			}
		}
		else{
			if(wrongWay!=null && isCorrectWayTriggerd==true){
				isCorrectWayTriggerd=false;
				wrongWay();
			}
		}
	}

	float getPosDifference(float val1, float val2)
	{
		float val=val1-val2;
		if(val<0)
		{
			val=-val;
		}
		return val;

	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag==Constants.TAG_WWI_IN)
		{
			if(isOutTriggered==false)
			{
				isInTriggered=true;
			}
			
		}
		if(other.gameObject.tag==Constants.TAG_WWI_OUT)
		{
			if(isInTriggered==false)
			{
				isOutTriggered=true;
			}
			
		}
	}


	/// <summary>
	/// Forward: entering the in box sets its flag, and leaving the out box completes the pair,
	/// passing the out box's index. Backward: entering the out box sets its flag, and leaving the
	/// in box completes the pair and steps back.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag==Constants.TAG_WWI_OUT)
		{
			isOutTriggered=true;
			if(isInTriggered==true && isOutTriggered==true)
			{
				isInTriggered=false;
				isOutTriggered=false;
				wwiControllerScript.pointToNextPoint(other.gameObject.GetComponent<WWI_BoxInfo>()._index);
			}
		}
		if(other.gameObject.tag==Constants.TAG_WWI_IN)
		{
			isInTriggered=true;
			if(isInTriggered==true && isOutTriggered==true)
			{
				isInTriggered=false;
				isOutTriggered=false;
				wwiControllerScript.pointToPreviousPoint();
			}
		}
	}
}
