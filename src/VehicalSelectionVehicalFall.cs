/*
 * Records the object's starting local position. On disable it moves the object back there and
 * stops every listed particle system, and touching a floor-tagged object starts them all.
 */
using UnityEngine;

public class VehicalSelectionVehicalFall : MonoBehaviour {

	public ParticleSystem[] waterParticals;
	Vector3 startingPos;


	void Start () {
		// Captured in Start, so an OnDisable that runs before Start resets to the zero vector.
		startingPos = this.transform.localPosition;
	}
	void OnEnable()
	{
	

	}
	void OnDisable()
	{
	
	
		this.transform.localPosition  = startingPos;
		startParticals (false);
	}
	void OnCollisionEnter(Collision collision) {			
	
		if(collision.gameObject.tag == Constants.TAG_FLOOR){
		
		startParticals(true);
		
		}
	}
	void startParticals(bool status){
	
		for(int i=0;i <waterParticals.Length; i++){
		
		if(status){
		waterParticals[i].Play();
		}else
		{
		waterParticals[i].Stop();
		}
		}
	}

}
