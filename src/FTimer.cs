using UnityEngine;
using UnityEngine.UI;

namespace FScripts
{
/// <summary>
/// Counts the seconds while running and shows them as mm:ss on timerText.
/// </summary>
public class FTimer : MonoBehaviour {

	public Text timerText;
	float currentTime=0;
	bool isRunning=false;

	void Update () {
		if(isRunning)
		{
			currentTime+=Time.deltaTime;
			timerText.text=getFormatedTime(currentTime);
		}
	}

	public void startTimer(float cTime)
	{
		currentTime=cTime;
		isRunning=true;
	}
	public void stopTimer()
	{
		isRunning=false;
	}
	public string getFormatedTime(float cTime)
	{
		int seconds=(int)cTime;
		return (seconds/60).ToString("00")+":"+(seconds%60).ToString("00");
	}
}
}
