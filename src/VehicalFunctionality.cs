/*
 * Casts a ray of length rayDistance straight down from this object each frame against
 * raycastCollideLayer. It raises the static carCollide_Enter when the ray starts hitting and
 * carCollide_Exit when it stops.
 */
using UnityEngine;

public class VehicalFunctionality : MonoBehaviour {
	public LayerMask raycastCollideLayer;
	public ArrowAnim arrow;

	bool isEnterTriggered=false;
	bool isExitTriggered=false;
	float rayDistance=1;

	void Start () {
		
	}
	

	void Update () {
		if(Physics.Raycast(transform.position,transform.TransformDirection(Vector3.down), out RaycastHit hit,rayDistance,raycastCollideLayer))
		{
			Debug.DrawRay(transform.position,transform.TransformDirection(Vector3.down)*hit.distance,Color.yellow);
			// The paired flags make each event fire once per change rather than every frame. Since
			// both start false, the first frame raises one of the two.
			if(isEnterTriggered==false)
			{
				isEnterTriggered=true;
				isExitTriggered=false;
				if(carCollide_Enter!=null)
				{
					carCollide_Enter();
				}
			}
		}
		else{
			Debug.DrawRay(transform.position,transform.TransformDirection(Vector3.down)*rayDistance,Color.white);
			if(isExitTriggered==false)
			{
				isExitTriggered=true;
				isEnterTriggered=false;
				if(carCollide_Exit!=null)
				{
					carCollide_Exit();
				}
			}
		}
	}

	public delegate void CarCollide_Enter();
	public static event CarCollide_Enter carCollide_Enter;

	public delegate void CarCollide_Exit();
	public static event CarCollide_Exit carCollide_Exit;

}
