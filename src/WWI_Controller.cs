/*
 * Tracks which waypoint the player should pass next and moves the arrow to it. Start numbers each
 * point and tags its boxes with that number, and WWI_Vehical calls the step methods as it crosses
 * boxes.
 */
using UnityEngine;

public class WWI_Controller : MonoBehaviour {

	public WWI_Point[] points;
	public GameObject arrow;
	public int currentPoint=-1;
	void Start () {
		for(int i=0;i<points.Length;i++)
		{
			points[i]._index=i;
			WWI_BoxInfo tmpInScript =  points[i].inBox.gameObject.AddComponent<WWI_BoxInfo>();
			tmpInScript._index=i;
			WWI_BoxInfo tmpOutScript =  points[i].outBox.gameObject.AddComponent<WWI_BoxInfo>();
			tmpOutScript._index=i;
		}
		// The arrow starts at the first point.
		restartWWI();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void restartWWI()
	{
		currentPoint=-1;
		pointToNextPoint(0);
	}
	public void pointToNextPoint(int cBoxIndex)
	{
			if(currentPoint+1<points.Length){
				// Advances only past the current point's box; a currentPoint of -1 always
				// advances, which is how restartWWI picks point 0.
				if(currentPoint==-1 || points[currentPoint]._index==cBoxIndex)
				{
				currentPoint += 1;
				arrow.GetComponent<ArrowAnim>().setLocation(points[currentPoint].outSide.transform);
				}
			}
		
	}
	public void pointToPreviousPoint()
	{
			if(currentPoint-1>=0){
					currentPoint -= 1;
					arrow.GetComponent<ArrowAnim>().setLocation(points[currentPoint].inSide.transform);
			}
		
	}
}
