using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bus of the race that the player may have chosen; driver holds its RankOfVehical.
/// </summary>
[System.Serializable]
public class DriveVehical {
	public GameObject driver;
}

/// <summary>
/// Starts and ends the race: shows the chosen bus, hands the race's cars to the ranking and times them,
/// and fills the game-over table when the user's car reaches the laps set in playerPrefs.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;
	public Text currentLapTime;
	public Text playerBestTime;
	public DriveVehical[] driveVehicals;
	public UIManager uIManagerScript;
	public List<string> computer_Player_Names=new List<string>();
	RankOfVehical userVehical;
	RankOfVehical[] raceVehicals;
	string[] lastRanking;

	void Awake () {
		instance=this;
		driveVehicals[playerPrefs.getSelectedVehical()].driver.SetActive(true);
	}
	void OnEnable()
	{
		RankCalculatorController.rankingEvent+=keepRanking;
		RankOfVehical.userLapIncrease+=checkRaceEnd;
	}
	void OnDisable()
	{
		RankCalculatorController.rankingEvent-=keepRanking;
		RankOfVehical.userLapIncrease-=checkRaceEnd;
	}

	void Start () {
		// UIManager finds the user's row by this name.
		userVehical=driveVehicals[playerPrefs.getSelectedVehical()].driver.GetComponent<RankOfVehical>();
		userVehical.userName=playerPrefs.getUserName();
		raceVehicals=FindObjectsOfType<RankOfVehical>();
		FindObjectOfType<RankCalculatorController>().assignVehicals(raceVehicals);
		foreach(RankOfVehical vehical in raceVehicals)
		{
			vehical.startTimer();
		}
		uIManagerScript.startTimer();
	}

	void keepRanking(string[] rankNames)
	{
		lastRanking=rankNames;
	}

	void checkRaceEnd()
	{
		if(userVehical.currentLap!=playerPrefs.getLaps())
		{
			return;
		}
		foreach(RankOfVehical vehical in raceVehicals)
		{
			vehical.stopTimer();
			if(vehical.isUser==false)
			{
				vehical.calculateComputerVehicalTime();
			}
		}
		uIManagerScript.stopTimer();
		// The table follows the last ranking sent.
		GameoverInfo[] gameoverInfos=new GameoverInfo[lastRanking.Length];
		for(int i=0;i<lastRanking.Length;i++)
		{
			RankOfVehical vehical=System.Array.Find(raceVehicals,v=>v.userName==lastRanking[i]);
			gameoverInfos[i]=new GameoverInfo{driverName=vehical.userName,vehicalName=vehical.gameObject.name,bestLapTime=vehical.bestLapTime,totalElapsedTime=vehical.elapsedTime};
		}
		uIManagerScript.showGameover(gameoverInfos);
	}
}
