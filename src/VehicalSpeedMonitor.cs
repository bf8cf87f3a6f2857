/*
 * Watches the speed of the RCC_CarControllerV3 on the same object and raises onOverSpeedLimit when
 * it first exceeds speedLimit. It raises the event again every recheckSpeedAfter seconds while the
 * speed stays above. With the defaults, crossing 45 fires at once and fires again after 5 seconds
 * if the vehicle is still over.
 */
using UnityEngine;

public class VehicalSpeedMonitor : MonoBehaviour {

	public delegate void OverSpeedLimit();
	public static event OverSpeedLimit onOverSpeedLimit;
	public delegate void CollideWithOtherItem();
	public static event CollideWithOtherItem onCollideWithOtherItem;

	RCC_CarControllerV3 vehical;
	public float recheckSpeedAfter=5;
	float tmpRecheckSpeedAfter=5;
	public float speedLimit=45;
	bool firstSpeedExceed=true;
	// Use this for initialization
	void Start () {
		vehical=gameObject.GetComponent<RCC_CarControllerV3>();
		tmpRecheckSpeedAfter=recheckSpeedAfter;
	}
	
	// Update is called once per frame
	void Update () {
		if(vehical.speed>speedLimit)
		{
			if(firstSpeedExceed==true && onOverSpeedLimit!=null)
			{
				firstSpeedExceed=false;
				onOverSpeedLimit();
			}
			tmpRecheckSpeedAfter-=Time.deltaTime;
			if(tmpRecheckSpeedAfter<=0)
			{
				tmpRecheckSpeedAfter=recheckSpeedAfter;
				if(onOverSpeedLimit!=null)
				{
					onOverSpeedLimit();
				}
			}
		}
		else{
			// Dropping to the limit or below rearms the immediate event and restarts the interval.
			tmpRecheckSpeedAfter=recheckSpeedAfter;
			firstSpeedExceed=true;
		}
	}
}
