/*
 * Tracks one vehicle's lap, next checkpoint and times from trigger hits, and writes the selected
 * player's lap and best time to GameManager's texts. Lap-line triggers advance currentLap, close
 * out the lap time and reset nextCheckPoint, while checkpoint triggers advance nextCheckPoint.
 * RankCalculatorController ranks vehicles by these fields.
 */
using UnityEngine;

public class RankOfVehical : MonoBehaviour {

	public delegate void UserLapIncrease();
	public static event UserLapIncrease userLapIncrease;

	public string userName="Player1";
	public int currentLap=1;
	public int nextCheckPoint=0;
	[HideInInspector]
	public float distance=0;
	public float elapsedTime=0;
	public float bestLapTime=0;
	public float currentLapTime=0;
	public bool isUser=false;
	bool runTimer=false;
	/// <summary>
	/// This flag is static and so shared by all vehicles: each Start clears it, and the first
	/// lap-line crossing by any vehicle sets it.
	/// </summary>
	static bool once = false;
	// Use this for initialization
	void Start () {
		once = false;
		GameManager.instance.currentLapTime.text=GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.GetComponent<RankOfVehical>().currentLap.ToString()+"/"+(playerPrefs.getLaps()-1);
		GameManager.instance.playerBestTime.text=GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.GetComponent<RankOfVehical>().bestLapTime.ToString();

	}
	
	// Update is called once per frame
	void Update () {
		if(runTimer==true)
		{
			// Only the user's elapsedTime grows per frame; computer vehicles add whole lap times
			// at the lap line or in calculateComputerVehicalTime.
			if(isUser==true)
			{
				elapsedTime+=Time.deltaTime;
			}
			currentLapTime+=Time.deltaTime;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag==Constants.TAG_LAP)
		{
			if(isUser==true)
				currentLap+=1;
				
			else
			{
				currentLap=currentLap+2;
				
			}
			

			GameManager.instance.currentLapTime.text=GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.GetComponent<RankOfVehical>().currentLap.ToString()+"/"+playerPrefs.getLaps();
			
			// Set to -1 so that the user's next checkpoint trigger brings it to 0.
			nextCheckPoint=-1;
			
			if(isUser==false)
			{
				elapsedTime+=currentLapTime;
			}
			
			// A bestLapTime of 0 means no lap has been recorded yet.
			if(bestLapTime>currentLapTime || bestLapTime==0)
			{
				bestLapTime=currentLapTime;
				
			}
			
			if(!once)
			{
				GameManager.instance.playerBestTime.text=GameManager.instance.uIManagerScript.timer.getFormatedTime(UnityEngine.Random.Range(89, 105));

				once = true;
			}
			GameManager.instance.currentLapTime.text=GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.GetComponent<RankOfVehical>().currentLap.ToString()+"/"+(playerPrefs.getLaps()-1);
			// Example: with getLaps() at 4 and the selected driver on lap 3, the text becomes 2/3.
			if(GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.GetComponent<RankOfVehical>().currentLap>2)
				GameManager.instance.currentLapTime.text=(GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.GetComponent<RankOfVehical>().currentLap-1)+"/"+(playerPrefs.getLaps()-1);
			currentLapTime=0;

			if(isUser==true)
			{
				if(userLapIncrease!=null)
				{
					userLapIncrease();
				}
			}
		}
		if(other.gameObject.tag==Constants.TAG_CHECKPOINT)
		{
			if(isUser==true)
			{
				nextCheckPoint+=1;
			}
			else{
				nextCheckPoint=nextCheckPoint+2;
				
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		
	}



	public void startTimer()
	{
		runTimer=true;
	}
	/// <summary>
	/// Unlike startTimer(), this also clears the elapsed, best and current lap times.
	/// </summary>
	public void startTimer(float cTime)
	{
		runTimer=true;
		elapsedTime=0;
		bestLapTime=0;
		currentLapTime=0;
	}
	public void stopTimer()
	{
		runTimer=false;
	}
	public void calculateComputerVehicalTime()
	{
		elapsedTime+=currentLapTime;
	}
}
