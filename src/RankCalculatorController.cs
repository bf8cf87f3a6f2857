/*
 * Ranks vehicles by race progress and broadcasts their names in order. Start tags each child of
 * checkpointsParent with a RankCheckpointInfo index in child order and caches the children, and
 * assignVehicals supplies the vehicles and turns ranking on. Update orders vehicles by lap
 * (highest first), then within a lap by next checkpoint (highest first), then within a checkpoint
 * by distance to it (closest first). Every delayBetweenUpdate seconds it sends the names through
 * rankingEvent.
 */
using UnityEngine;
using System;

public class RankCalculatorController : MonoBehaviour {

	public delegate void RankingEvent(string[] rankNames);
	/// <summary>
	/// Subscribers get user names in rank order, with the leader at index 0.
	/// </summary>
	public static event RankingEvent rankingEvent;

	public float delayBetweenUpdate = 1f;
	[HideInInspector]
	public RankOfVehical[] vehicals;
	public GameObject checkpointsParent;
	[HideInInspector]
	public Transform[] indCheckpoint;
	bool canCalculate=false;
	float tmpDelay=1f;
	// Use this for initialization
	void Start () {
		int tmpCount=0;
		// Indices count from 0 in child order, so indCheckpoint[i], filled by the second loop,
		// carries index i.
		foreach(Transform tmpC in checkpointsParent.transform)
		{
			RankCheckpointInfo rCheckScript=tmpC.gameObject.AddComponent<RankCheckpointInfo>();
			rCheckScript._index=tmpCount;
			tmpCount++;
		}
		indCheckpoint=new Transform[tmpCount];
		tmpCount=0;
		foreach(Transform tmpC in checkpointsParent.transform)
		{
			indCheckpoint[tmpCount]=tmpC;
			tmpCount++;
		}
		tmpDelay=delayBetweenUpdate;
	}
	
	// Update is called once per frame
	void Update () {
		if(canCalculate)
		{
			RankOfVehical[] sortedRankedVehicals=rankOfVehicals(vehicals);
			string[] rankedNames=new string[sortedRankedVehicals.Length];
			for(int i=0;i<sortedRankedVehicals.Length;i++)
			{
				rankedNames[i]=sortedRankedVehicals[i].userName;
			}
			// The ranking is rebuilt every frame but is sent only when this countdown runs out.
			// With delayBetweenUpdate 1 at 60 frames per second, that is about every 60th frame.
			tmpDelay-=Time.deltaTime;
			if(tmpDelay<=0)
			{
					tmpDelay=delayBetweenUpdate;
					if(rankingEvent!=null)
					{
						rankingEvent(rankedNames);
					}
			}
		}
	}

	/// <summary>
	/// Slices the lap-sorted array into runs of equal lap, each with an exclusive end index, and
	/// re-sorts only inside each run. Example with laps 2,3,3,1: the lap sort gives 3,3,2,1, and
	/// run 0..1 is sorted by checkpoint and then distance. The run at index 2 holds one vehicle and
	/// is skipped, and the loop ends because index 3 is the last.
	/// </summary>
	RankOfVehical[] rankOfVehicals(RankOfVehical[] cVehicals)
	{
		// Each pass sorts what the pass before returned.
		RankOfVehical[] sortedVehical=sortInLapWiseOrder(cVehicals,true);
		int lapGroupEnd=-1;
		int lapGroupStart=-1;


		do{
			int[] lapGroup=getSameLapIndex(sortedVehical,lapGroupEnd);
			lapGroupStart=lapGroupEnd;
			lapGroupEnd=lapGroup[1];
			
			if(distanceBetweenValues(lapGroupEnd,lapGroupStart)==1)
			{
				// A run of one vehicle needs no inner order, and continue goes straight to the
				// while test.
				continue;
			}
			else
			{
				if(lapGroupStart<0)
				{
					lapGroupStart=0;
				}
				// The end index is exclusive in lapGroupEnd, so one is taken off to give the
				// last index of the group.
				sortedVehical=sortInCheckpointWiseOrder(sortedVehical,lapGroupStart,lapGroupEnd-1,true);
				// This starts at the lap run's start, which is never -1 here, so
				// getSameCheckpointIndex scans from that index.
				int checkpointGroupEnd=lapGroupStart;
				int checkpointGroupStart=-1;
				do{
					int[] checkpointGroup=getSameCheckpointIndex(sortedVehical,checkpointGroupEnd);
					checkpointGroupStart=checkpointGroupEnd;
					// A checkpoint group ends with its lap group.
					checkpointGroupEnd=Math.Min(checkpointGroup[1],lapGroupEnd);
					
					sortedVehical=sortInDistanceWiseOrder(sortedVehical,checkpointGroupStart,checkpointGroupEnd-1,false);
					
				}while(checkpointGroupEnd<lapGroupEnd);

			}
		}while((lapGroupEnd+1)<sortedVehical.Length);





		return sortedVehical;
	}
	
	/// <summary>
	/// Returns a new array in which only slots sIndex..eIndex are reordered, while the other slots
	/// keep cVehicals' order. It also overwrites each ranged vehicle's distance field, measured
	/// from its next checkpoint to its own local position for the user, or to its parent's local
	/// position otherwise.
	/// </summary>
	RankOfVehical[] sortInDistanceWiseOrder(RankOfVehical[] cVehicals, int sIndex, int eIndex, bool inDescending)
	{

		RankOfVehical[] sortedVehical=new RankOfVehical[cVehicals.Length];
		RankOfVehical[] rangedVehicals=new RankOfVehical[(eIndex-sIndex)+1];
		int tCount=0;
		for(int i=sIndex;i<=eIndex;i++)
		{
			rangedVehicals[tCount]=cVehicals[i];
			tCount++;
		}
		for(int i=0;i<rangedVehicals.Length;i++)
		{
			if(rangedVehicals[i].isUser==true)
			{
				rangedVehicals[i].distance=Vector3.Distance(findCheckpointAt(rangedVehicals[i].nextCheckPoint).localPosition,rangedVehicals[i].transform.localPosition);
			}
			else{
				rangedVehicals[i].distance=Vector3.Distance(findCheckpointAt(rangedVehicals[i].nextCheckPoint).localPosition,rangedVehicals[i].transform.parent.localPosition);
			}
		}

		Array.Sort(rangedVehicals, (RankOfVehical x, RankOfVehical y) => x.distance.CompareTo(y.distance));

		for(int i=0;i<sIndex;i++)
		{
			sortedVehical[i]=cVehicals[i];
		}
		if(inDescending==true){
			int counter=rangedVehicals.Length-1;
			for(int i=sIndex;i<=eIndex;i++)
			{
				
				sortedVehical[i]=rangedVehicals[counter];
				counter--;
			}
		}
		else{
			int counter=0;
			for(int i=sIndex;i<=eIndex;i++)
			{
				
				sortedVehical[i]=rangedVehicals[counter];
				counter++;
			}
		}

		for(int i=eIndex+1;i<cVehicals.Length;i++)
		{
			sortedVehical[i]=cVehicals[i];
		}

		return sortedVehical;
	}

	/// <summary>
	/// Searches by the stored index; a value with no match, such as the -1 set at the lap line,
	/// falls back to the first checkpoint.
	/// </summary>
	Transform findCheckpointAt(int cIndex)
	{
		for(int i=0;i<indCheckpoint.Length;i++)
		{
			if(indCheckpoint[i].gameObject.GetComponent<RankCheckpointInfo>()._index==cIndex)
			{
				return indCheckpoint[i];
			}
		}
		return indCheckpoint[0];
	}

	/// <summary>
	/// Returns {the run's nextCheckPoint, the run's exclusive end} for the run that begins at
	/// cIndex, where -1 means index 0. An empty array gives {-1, 0}.
	/// </summary>
	int[] getSameCheckpointIndex(RankOfVehical[] cVehicals, int cIndex)
	{
		int[] rvalues=new int[2];
		int groupValue=-1;
		int counter=0;
		if(cIndex==-1)
		{
			if(cVehicals.Length>0)
			{
				groupValue=cVehicals[0].nextCheckPoint;
				counter=0;
				for(;counter<cVehicals.Length;counter++)
				{
					if(cVehicals[counter].nextCheckPoint!=groupValue)
					{
						break;
					}
				}
			}				
		}
		else
		{
			if(cVehicals.Length>0)
			{
				groupValue=cVehicals[cIndex].nextCheckPoint;
				counter=cIndex;
				for(;counter<cVehicals.Length;counter++)
				{
					if(cVehicals[counter].nextCheckPoint!=groupValue)
					{
						break;
					}
				}
			}
		}
		rvalues[0]=groupValue;
		rvalues[1]=counter;
		return rvalues;
	}

	RankOfVehical[] sortInCheckpointWiseOrder(RankOfVehical[] cVehicals, int sIndex, int eIndex, bool inDescending)
	{
		RankOfVehical[] rangedVehicals=new RankOfVehical[(eIndex-sIndex)+1];
		int tCount=0;
		for(int i=sIndex;i<=eIndex;i++)
		{
			rangedVehicals[tCount]=cVehicals[i];
			tCount++;
		}
		Array.Sort(rangedVehicals, (RankOfVehical x, RankOfVehical y) => x.nextCheckPoint.CompareTo(y.nextCheckPoint));


		RankOfVehical[] sortedVehical=new RankOfVehical[cVehicals.Length];
		for(int i=0;i<sIndex;i++)
		{
			sortedVehical[i]=cVehicals[i];
		}
		if(inDescending==true){
			int counter=rangedVehicals.Length-1;
			for(int i=sIndex;i<=eIndex;i++)
			{
				
				sortedVehical[i]=rangedVehicals[counter];
				counter--;
			}
		}
		else{
			int counter=0;
			for(int i=sIndex;i<=eIndex;i++)
			{
				
				sortedVehical[i]=rangedVehicals[counter];
				counter++;
			}
		}

		for(int i=eIndex+1;i<cVehicals.Length;i++)
		{
			sortedVehical[i]=cVehicals[i];
		}
		return sortedVehical;
	}	

	/// <summary>
	/// Gives a run's size from its start and exclusive end, counting a start of -1 as 0: (2, -1)
	/// gives 2.
	/// </summary>
	int distanceBetweenValues(int cIndex, int pIndex)
	{
		if(pIndex<0)
		{
			pIndex=0;
		}
		return cIndex-pIndex;
	}

	int[] getSameLapIndex(RankOfVehical[] cVehicals, int cIndex)
	{
		int[] rvalues=new int[2];
		int groupValue=-1;
		int counter=0;
		if(cIndex==-1)
		{
			if(cVehicals.Length>0)
			{
				groupValue=cVehicals[0].currentLap;
				counter=0;
				for(;counter<cVehicals.Length;counter++)
				{
					if(cVehicals[counter].currentLap!=groupValue)
					{
						break;
					}
				}
			}				
		}
		else
		{
			if(cVehicals.Length>0)
			{
				groupValue=cVehicals[cIndex].currentLap;
				counter=cIndex;
				for(;counter<cVehicals.Length;counter++)
				{
					if(cVehicals[counter].currentLap!=groupValue)
					{
						break;
					}
				}
			}
		}
		rvalues[0]=groupValue;
		rvalues[1]=counter;
		return rvalues;
	}


	/// <summary>
	/// Array.Sort reorders the passed array itself, so the array given to assignVehicals ends up
	/// ascending by lap; only the reversed copy is new. The sort is not stable, so vehicles on
	/// equal laps come out in no set order until the later passes sort them.
	/// </summary>
	RankOfVehical[] sortInLapWiseOrder(RankOfVehical[] cVehicals, bool inDescending)
	{
		Array.Sort(cVehicals, (RankOfVehical x, RankOfVehical y) => x.currentLap.CompareTo(y.currentLap));
		if(inDescending==true)
		{
			RankOfVehical[] tmpCvehical=new RankOfVehical[cVehicals.Length];
			for(int i=0;i<cVehicals.Length;i++)
			{
				tmpCvehical[i]=cVehicals[(cVehicals.Length-1)-i];
			}
			cVehicals=tmpCvehical;
		}
		return cVehicals;
	}



	/// <summary>
	/// Stores the caller's array by reference, and ranking starts on the next Update.
	/// </summary>
	public void assignVehicals(RankOfVehical[] cVehicals)
	{
		vehicals=cVehicals;
		canCalculate=true;
	}
}
