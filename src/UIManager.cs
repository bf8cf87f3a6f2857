/*
 * Drives the race screen UI: the ranking list, the start and game-over popups, the timer, pause,
 * loading, top bar and countdown. The serializable classes group the inspector-set references for
 * each panel. The ranking list updates itself from rankingEvent while enabled, and the other
 * panels change only through the public methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class RankDetail{
	public GameObject mainObj;
	public Text no;
	public Text name;
}
[System.Serializable]
public class RankUI{
	public GameObject rank;
	public RankDetail[] rankDetails;
}
[System.Serializable]
public class StartingPopupUI{
	public GameObject main;
	public Text[] rankNos;
	public Text[] drivers;
	public Text[] vehicals;
}
[System.Serializable]
public class GameoverPopupUI{
	public GameObject main;
	public Text[] rankNos;
	public Text[] drivers;
	public Text[] vehicals;
	public Text[] bestLapTime;
	public Text[] totalTime;
}

public class UIManager : MonoBehaviour {
	public Text playerPosText;
	public RankUI rankDetail;
	public StartingPopupUI startingPopupUI;
	public GameoverPopupUI gameoverPopupUI;
	public FScripts.FTimer timer;
	public GameObject topBar;
	public GameObject pausePanel;
	public GameObject loadingScreen;
	public GameObject[] countdown;
	int countdownIndex;
	void OnEnable()
	{
		RankCalculatorController.rankingEvent+=refreshRanking;
	}
	void OnDisable()
	{
		RankCalculatorController.rankingEvent-=refreshRanking;
	}


	public void showRanking()
	{
		rankDetail.rank.SetActive(true);
	}

	/// <summary>
	/// Row i shows place i+1, so rankDetails needs a row for each name. The name that equals the
	/// stored user name also sets playerPosText; for example, third place reads 3/5 whatever the
	/// name count.
	/// </summary>
	void refreshRanking(string[] rankName)
	{
		for(int i=0;i<rankName.Length;i++)
		{
			rankDetail.rankDetails[i].name.text=rankName[i];
			rankDetail.rankDetails[i].no.text=(i+1).ToString();
			if(rankName[i]==playerPrefs.getUserName())
			{
				playerPosText.text =(i+1)+"/5";
			}
		}
	}

	/// <summary>
	/// Loops over startingPopupUI.drivers, so drivers, vehicals and the popup's other arrays must
	/// be at least that long. Each call appends every name to computer_Player_Names and then logs
	/// the list.
	/// </summary>
	public void showStartingPopup(string[] drivers, string[] vehicals)
	{
		for(int i=0; i<startingPopupUI.drivers.Length;i++)
		{
			startingPopupUI.rankNos[i].text=(i+1).ToString();
			startingPopupUI.drivers[i].text=drivers[i];
			GameManager.instance.computer_Player_Names.Add(drivers[i]);
			startingPopupUI.vehicals[i].text=vehicals[i];
		}
		for(int i=0; i<GameManager.instance.computer_Player_Names.Count;i++)
		{
			Debug.Log(GameManager.instance.computer_Player_Names[i]);
		}
		startingPopupUI.main.SetActive(true);
	}
	public void closeStartingPopup()
	{
		startingPopupUI.main.SetActive(false);
	}
	public void closeTimer()
	{
		timer.gameObject.SetActive(false);
	}

	public void showTimer()
	{
		timer.gameObject.SetActive(true);
	}

	public void startTimer()
	{
		timer.startTimer(0);
	}
	public void stopTimer()
	{
		timer.stopTimer();
	}

	public void showPausePanel()
	{
		pausePanel.SetActive(true);
	}
	public void closePausePanel()
	{
		pausePanel.SetActive(false);
	}

	public void showLoadingScreen()
	{
		loadingScreen.SetActive(true);
	}

	public void closeLoadingScreen()
	{
		loadingScreen.SetActive (false);
	}

	public void showTopbar()
	{
		topBar.SetActive(true);
	}

	public void closeTopbar()
	{
		topBar.SetActive(false);
	}

	/// <summary>
	/// Row i is labelled place i+1, so the infos must arrive in finishing order.
	/// </summary>
	public void showGameover(GameoverInfo[] gameoverInfos)
	{
		for(int i=0; i<gameoverInfos.Length;i++)
		{
			gameoverPopupUI.rankNos[i].text=(i+1).ToString();
			gameoverPopupUI.drivers[i].text=gameoverInfos[i].driverName;
			gameoverPopupUI.vehicals[i].text=gameoverInfos[i].vehicalName;
			gameoverPopupUI.bestLapTime[i].text=gameoverInfos[i].bestLapTime.ToString();
			gameoverPopupUI.totalTime[i].text=gameoverInfos[i].totalElapsedTime.ToString();
		}
		gameoverPopupUI.main.SetActive(true);
	}

	public void closeGameover()
	{
		gameoverPopupUI.main.SetActive(false);
	}
	/// <summary>
	/// Shows the next countdown object, hides it one second later, and wraps after the last one:
	/// three objects give 0, 1, 2, 0. The index is passed into the coroutine, so advancing
	/// countdownIndex does not change which object it hides.
	/// </summary>
	public void showCountdown()
	{
		countdown[countdownIndex].SetActive(true);
		StartCoroutine(showCountdown_wait(countdownIndex));
		if(countdownIndex+1>=countdown.Length)
		{
			countdownIndex=0;
		}
		else{
			countdownIndex++;
		}
	}

	IEnumerator showCountdown_wait(int cIndex)
	{
		yield return new WaitForSeconds(1);
		countdown[cIndex].SetActive(false);
	}
}
