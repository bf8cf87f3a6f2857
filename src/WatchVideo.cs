/*
 * Drives a free-cash screen: Start shows the cash total, and FreeCash grants 500 once, guarded by
 * the OneTime key in Unity's PlayerPrefs. The other methods open and close dialogues, and the
 * more-videos confirmation stores the chosen index in currentVideoIndex.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WatchVideo : MonoBehaviour
{
    public GameObject rewardedDialogue;
    public GameObject awardedDialogue;
    public GameObject moreVideoPopUP;
    public GameObject oneVideoPopUp;
    public Text rewardedText, playerCashText;
    public Button freeCashBTN;

    public int currentVideoIndex;




    // Use this for initialization
    void Start()
    {
        playerCashText.text = playerPrefs.getTotalCash().ToString();

        // A stored OneTime of 1 means the grant was already taken, so the button starts disabled.
        if (PlayerPrefs.GetInt("OneTime")==1)
        {
            freeCashBTN.interactable = false;
        }
    }

    public void Open_More_Rewarded_Dialogue()
    {
        rewardedDialogue.SetActive(true);
    }

    public void FreeCash()
    {
        
        if (PlayerPrefs.GetInt("OneTime")==0)
        {
            playerPrefs.incTotalCash(500);
            rewardedText.text = "500" + " Cash";
            playerCashText.text = playerPrefs.getTotalCash().ToString();

            rewardedDialogue.SetActive(false);
            awardedDialogue.SetActive(true);
            // Invoke finds the method by its name string, so renaming Disbale_Awarded_Dialogue
            // stops the dialogue from closing after 3 seconds.
            Invoke("Disbale_Awarded_Dialogue", 3f);

            PlayerPrefs.SetInt("OneTime",1);
        }
        // This runs after the flag is set above, so the button is disabled in the same click that
        // grants the cash.
        if (PlayerPrefs.GetInt("OneTime")==1)
        {
            freeCashBTN.interactable = false;
        }

    }



    public void Show_One_Rewarded_Video()
    {

    }




    public void Open_Dialogue(GameObject gb)
    {
        gb.SetActive(true);
    }


    public void Open_Confirmation_Dialogue_More_Videos(int num)
    {
        moreVideoPopUP.SetActive(true);
        rewardedDialogue.SetActive(false);
        // Stored for Show_More_Rewarded_Video, which reads it back.
        currentVideoIndex = num;
    }





    public void Show_More_Rewarded_Video()
    {

        var index = currentVideoIndex;




    }


    void Disbale_Awarded_Dialogue()
    {
        awardedDialogue.SetActive(false);
    }

    public void Disable_GameObject(GameObject gb)
    {
        gb.SetActive(false);
    }

}
