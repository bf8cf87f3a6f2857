/*
 * Runs a vehicle selection screen that shows one bus at a time, with back and next buttons
 * stepping an index through the vehicals array. Unlock state, the saved bus and the cash total are
 * read and written through playerPrefs. selectedVehical mirrors the saved selection, while
 * vehicalIndex tracks the bus on view. OnEnable rebuilds every per-bus button and shows the saved
 * bus, and OnDisable hides all buses, so each visit starts with one visible model. Buying goes
 * through an unlock panel, or a watch-video panel when cash is short, and purchaseVehical unlocks
 * the bus, charges for it and marks it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class VehicalSelectionController : MonoBehaviour
{
    public SharedContent sharedContent;

    public vehicalSelectionInfo[] vehicals;
    public GameObject cameraSphere;
    public GameObject backBtn, nextBtn;
    public GameObject SelectBtn, SelectedBtn, buyBtn;

    public ParticleSystem ribbonsParticals;

    public Transform rightPos, centerPos, leftPos;

    [Header("UI")]
    public GameObject unlockPanel;
    public GameObject watchVideoPanel;
    public Text unlockPCashText;
    public Text watchVideoCashText;

    /// <summary>
    /// vehicalIndex is the bus on screen and selectedVehical is the last unlocked bus saved as
    /// chosen; they differ, for example, while a locked bus is on view.
    /// </summary>
    int vehicalIndex, selectedVehical;

    public float vehicalMovingSpeed = 0.5f;

    /// <summary>
    /// Credited by wathcVideo after a cast to int, so a fractional part is dropped (50.7 gives 50).
    /// </summary>
    public float watchVideoReward = 50;

    void Start()
    {
    }

    void OnEnable()
    {
       
        sharedContent.updateCoins();
        // Starts on the saved bus, so back and next are set from its position: index 0 hides back,
        // and the last index hides next.
        selectedVehical = playerPrefs.getSelectedBus();
        vehicalIndex = selectedVehical;

        backBtn.SetActive(vehicalIndex > 0);
        nextBtn.SetActive(vehicalIndex < vehicals.Length - 1);


        // Bus 0 is marked unlocked on every enable, so the first bus can be selected from the
        // first visit on.
        playerPrefs.setUnlockedBus(0, 1);



        for(int i = 0; i < vehicals.Length; i++)
        {
            // Fills the {##} placeholder with the price; after the first enable the placeholder is
            // gone, so later enables leave the text as it is.
            vehicals[i].buyText.text =  vehicals[i].buyText.text.Replace("{##}", vehicals[i].unlockCash.ToString());

            // Clears all three per-bus buttons first so that exactly one is switched on below:
            // Selected for the saved bus, Select for other unlocked buses, Buy for locked ones.
            vehicals[i].buyBtn.SetActive(false);
            vehicals[i].selectBtn.SetActive(false);
            vehicals[i].selectedBtn.SetActive(false);

            if (playerPrefs.getUnlockedBus(i) == 1)
            {
                if (i == selectedVehical)
                {
                    vehicals[i].selectedBtn.SetActive(true);
                }
                else
                {
                    vehicals[i].selectBtn.SetActive(true);
                }
            }
            else
            {
                vehicals[i].buyBtn.SetActive(true);
            }
        }

        // Shows the saved bus, as vehicalIndex is set to it above; OnDisable hides every bus, so only
        // this one is visible.
        vehicals[vehicalIndex].vehical.SetActive(true);
        vehicals[vehicalIndex].vehicalModel.SetActive(true);

        // The bus on view is the saved one, so Selected is shown; checkAndEnableBuyBtn then
        // replaces it with Buy if that bus is locked.
        setSelectionBtns(true);
        checkAndEnableBuyBtn();

        // Resets the sphere's rotation before the tween is enabled, so each visit starts from zero
        // rotation.
        cameraSphere.transform.localRotation = Quaternion.Euler(Vector3.zero);
        cameraSphere.GetComponent<TweenRotation>().enabled = true;

       ribbonsParticals.Play();
    }


    void OnDisable()
    {
        cameraSphere.transform.localRotation = Quaternion.Euler(Vector3.zero);
        cameraSphere.GetComponent<TweenRotation>().enabled = false;

        // Hiding every bus here is what lets OnEnable and the arrow buttons keep one bus visible
        // by switching only the current index.
        for (int i = 0; i < vehicals.Length; i++)
        {
            vehicals[i].vehical.SetActive(false);
            vehicals[i].vehicalModel.SetActive(false);
        }

        ribbonsParticals.Stop();
    }

    /// <summary>
    /// Updates the per-bus buttons only: cIndex gets Selected, and every other bus gets Select or
    /// Buy by its unlock state. It saves nothing and leaves selectedVehical unchanged.
    /// </summary>
    public void selectThisBus(int cIndex)
    {
        for (int i = 0; i < vehicals.Length; i++)
        {
            if (i != cIndex)
            {
                vehicals[i].buyBtn.SetActive(false);
                vehicals[i].selectBtn.SetActive(false);
                vehicals[i].selectedBtn.SetActive(false);

                if (playerPrefs.getUnlockedBus(i) == 1)
                {
                    vehicals[i].selectBtn.SetActive(true);
                }
                else
                {
                    vehicals[i].buyBtn.SetActive(true);
                }
            }
        }
     

        vehicals[cIndex].buyBtn.SetActive(false);
        vehicals[cIndex].selectBtn.SetActive(false);
        vehicals[cIndex].selectedBtn.SetActive(true);
    }

    public void openMainMenu()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);

        sharedContent.mainMenu.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void openLevelSelection()
    {
        // While a locked bus is on view the move to level selection is blocked, and the click does
        // nothing.
        if (playerPrefs.getUnlockedBus(vehicalIndex) == 1)
        {
            sharedContent.levelselection.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    public void nextBtnClick()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);

        // Moving forward always leaves a bus behind, so back can be shown before the bounds check.
        backBtn.SetActive(true);

        if(vehicalIndex < vehicals.Length - 1)
        {
            vehicals[vehicalIndex].vehical.SetActive(false);
            vehicals[vehicalIndex].vehicalModel.SetActive(false);

            vehicalIndex++;

            vehicals[vehicalIndex].vehical.SetActive(true);
            vehicals[vehicalIndex].vehicalModel.SetActive(true);


            checkAndEnableSelectionBtn();
            checkAndEnableBuyBtn();

            // Example with 4 buses: stepping from index 2 to 3 reaches Length - 1, so next is
            // hidden.
            if (vehicalIndex >= vehicals.Length - 1)
            {
                nextBtn.SetActive(false);
            }


            // Browsing onto an unlocked bus saves it as the selected bus; a locked one leaves the
            // previous selection in place.
            setSelectedVehicalPlayerPrefs();
        }
    }

    public void backBtnClick()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        nextBtn.SetActive(true);
        if (vehicalIndex >= 1)
        {
            vehicals[vehicalIndex].vehical.SetActive(false);
            vehicals[vehicalIndex].vehicalModel.SetActive(false);

            vehicalIndex--;

            vehicals[vehicalIndex].vehical.SetActive(true);
            vehicals[vehicalIndex].vehicalModel.SetActive(true);


            checkAndEnableSelectionBtn();
            checkAndEnableBuyBtn();

            // Reaching index 0 hides back, mirroring the last-index check in nextBtnClick.
            if (vehicalIndex <= 0)
            {
                backBtn.SetActive(false);
            }


            setSelectedVehicalPlayerPrefs();
        }
    }

    /// <summary>
    /// Shows exactly one of the shared Select and Selected buttons.
    /// </summary>
    void setSelectionBtns(bool isSelected)
    {
        SelectBtn.SetActive(!isSelected);
        SelectedBtn.SetActive(isSelected);
    }

    void checkAndEnableSelectionBtn()
    {
        if(vehicalIndex == selectedVehical)
        {
            setSelectionBtns(true);
        }
        else
        {
            setSelectionBtns(false);
        }
    }

    void checkAndEnableBuyBtn()
    {
        // A locked bus shows only Buy.
        if (playerPrefs.getUnlockedBus(vehicalIndex) != 1)
        {
            buyBtn.SetActive(true);
            SelectBtn.SetActive(false);
            SelectedBtn.SetActive(false);
        }
        else
        {
            // An unlocked bus keeps whatever Select or Selected state was set before this call.
            buyBtn.SetActive(false);
        }
    }

    void setSelectedVehicalPlayerPrefs()
    {
        if (playerPrefs.getUnlockedBus(vehicalIndex) == 1)
        {
            selectedVehical = vehicalIndex;
            playerPrefs.setSelectedBus(selectedVehical);
        }
    }

    public void selectVehical()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);

        if (playerPrefs.getUnlockedBus(vehicalIndex) == 1)
        {
            selectedVehical = vehicalIndex;
            playerPrefs.setSelectedBus(selectedVehical);

            setSelectionBtns(true);
        }
        else
        {
            // Example: with unlockCash 300 and total cash 250, the watch-video panel opens showing
            // 300; with 300 or more, the unlock panel opens with the price and a dollar sign.
            if(playerPrefs.getTotalCash() < vehicals[vehicalIndex].unlockCash)
            {
                watchVideoPanel.SetActive(true);
                watchVideoCashText.text = vehicals[vehicalIndex].unlockCash.ToString();
            }
            else
            {

                unlockPanel.SetActive(true);
                unlockPCashText.text = vehicals[vehicalIndex].unlockCash.ToString() + "  $";
            }
        }
    }

    public void buyBtnClick(int bIndex)
    {
        // Points vehicalIndex at the clicked bus so buyYesClick and purchaseVehical act on it,
        // even if another bus is on view.
        vehicalIndex = bIndex;

        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        unlockPanel.SetActive(true);
        unlockPCashText.text = vehicals[bIndex].unlockCash.ToString() + "  $";
    }

    public void buyBtnClick()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        unlockPanel.SetActive(true);
        unlockPCashText.text = vehicals[vehicalIndex].unlockCash.ToString() + "  $";
    }


    public void buyYesClick()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);

        // When cash is short, this only refreshes the watch-video price text and logs; the unlock
        // panel stays open and nothing is charged.
        if (playerPrefs.getTotalCash() < vehicals[vehicalIndex].unlockCash)
        {
            watchVideoCashText.text = vehicals[vehicalIndex].unlockCash.ToString();
            print("Not enough money");
        }
        else
        {
            purchaseVehical();
        }
    }

    /// <summary>
    /// Does not compare cash with the price itself; in this class only buyYesClick calls it, after
    /// making that check.
    /// </summary>
    public void purchaseVehical()
    {
       

        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.PurchaseSFX);
        print(vehicalIndex);
        
        playerPrefs.setUnlockedBus(vehicalIndex, 1);
        vehicals[vehicalIndex].locked.SetActive(false);
        unlockPanel.SetActive(false);
        // The cast drops any fractional part of the price before it is deducted.
        playerPrefs.deductTotalCash((int)vehicals[vehicalIndex].unlockCash);
        sharedContent.updateCoins();
        // Marks the bought bus as Selected in the per-bus buttons; the saved selection is not
        // changed here.
        selectThisBus(vehicalIndex);
    }

    public void closeUnlockPanel()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        unlockPanel.SetActive(false);
    }

    public void closeWatchVideoPanel()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        watchVideoPanel.SetActive(false);
    }

    public void wathcVideo()
    {
        // Credits the reward and refreshes the coin display before the panel closes.
        playerPrefs.incTotalCash((int)watchVideoReward);
        sharedContent.updateCoins();
        closeWatchVideoPanel();
    }
}
