/*
 * Static wrappers over Unity PlayerPrefs persist the player name, mode, laps, highest unlocked
 * level, cash, selected and unlocked buses, and two small flags. Each getter returns its own
 * default when the key is unset, and the increment helpers read, add and write back.
 */
using UnityEngine;

public class playerPrefs{


	#region Base
	/// <summary>
	/// The vehicle and bus selections share one stored key, so either pair of methods reads and
	/// writes the same value.
	/// </summary>
	public static void setSelectedVehical(int cVehical){
		setSelectedBus (cVehical);
	}
	public static int getSelectedVehical(){
		return getSelectedBus ();
	}
	#endregion


	#region General
	
	public static void setUserName(string cName){	
		PlayerPrefs.SetString(Constants.kUSER_NAME , cName );
	}
	public static string getUserName(){	
		// Returns "You" when no name has been saved.
		return PlayerPrefs.GetString ( Constants.kUSER_NAME ,"You");
	}
	#endregion

	#region Game
	public static void setSelectedMode(int cMode){
		PlayerPrefs.SetInt (Constants.kGAME_MODE, cMode);
	}
	public static int getSelectedMode(){
		return PlayerPrefs.GetInt (Constants.kGAME_MODE,0);
	}
	
	public static void setLaps(int cLaps){
		PlayerPrefs.SetInt (Constants.kCURRENT_LAP, cLaps);
	}
	public static int getLaps(){
		return PlayerPrefs.GetInt (Constants.kCURRENT_LAP,2);
	}
	
	public static int   getMaxUnlockedLvl() {
		// Defaults to 1 before anything is stored.
		return PlayerPrefs.GetInt (Constants.KMAXUNLOCKEDLVL, 1);
	}
	
	public static void setMaxUnlockedLvl(int lvl){
		PlayerPrefs.SetInt (Constants.KMAXUNLOCKEDLVL, lvl);
	}
	
	public static void incMaxUnlockedLvl(int lvl){
		// Adds to the stored value: with 3 stored and lvl 2, it saves 5. If nothing is stored, it
		// starts from the default of 1.
		PlayerPrefs.SetInt (Constants.KMAXUNLOCKEDLVL, getMaxUnlockedLvl() + lvl);
	}
	
	
	public static int getTotalCash(){
		return PlayerPrefs.GetInt (Constants.kTOTAL_CASH,0);
	}
	
	public static void setTotalCash(int cCash){
		PlayerPrefs.SetInt (Constants.kTOTAL_CASH, cCash);
	}
	
	public static void incTotalCash(int cCash){
		setTotalCash(  (getTotalCash() + cCash));
	}
	
	public static bool canDeductTotalCash(int cCash){
		// A deduction that leaves exactly zero passes: with 50 cash, 50 passes and 51 fails.
		if((getTotalCash() - cCash) <0 ){
		
		return false;
		}
		return true;
	
	}
	
	/// <summary>
	/// Writes nothing and returns false when the balance would go negative.
	/// </summary>
	public static bool deductTotalCash(int cCash){
	
		if(canDeductTotalCash(cCash)){
		setTotalCash( (getTotalCash() - cCash));
		return true;
		}
		return false;
	}
	

	#endregion

	#region Bus
	
	public static int getSelectedBus(){
		return PlayerPrefs.GetInt (Constants.KSELECTEDBUS,0);
	}
	public static void setSelectedBus(int busIndex){
		
			PlayerPrefs.SetInt (Constants.KSELECTEDBUS , busIndex);
		
	}
	public static int getUnlockedBus(int bIndex){
		// Appends the index to the base key, so each bus index gets its own stored slot.
		return PlayerPrefs.GetInt (Constants.KUNLOCKEDBUS + bIndex,0);
	}
	public static void setUnlockedBus(int bIndex , int cBus){
		PlayerPrefs.SetInt (Constants.KUNLOCKEDBUS + bIndex , cBus);
	}
	public static void incUnlockedBus(int bIndex , int cBus){
		setUnlockedBus(bIndex, (getUnlockedBus(bIndex) + cBus));
	}
	
	#endregion

	#region  RateUs
	public static int getRateUs(){
				return PlayerPrefs.GetInt (Constants.RATEUSSESSIONCOUNT, 0);
	}
	
	public static void setRateUs(){
		PlayerPrefs.SetInt (Constants.RATEUSSESSIONCOUNT,1 );
	}
	#endregion



	
	//Interstitial AD Shows Either every Alternate time or every iteration
	public static  void updateChartboostChk(){
				// Toggles the stored flag between 0 and 1. Because the getter defaults to 1, the
				// first call stores 0.
				if (getChartboostChk() == 1)
						PlayerPrefs.SetInt (Constants.CHARTBOOSTCOUNT, 0);
				else
						PlayerPrefs.SetInt (Constants.CHARTBOOSTCOUNT, 1);
	}
	public static int getChartboostChk(){
				return PlayerPrefs.GetInt (Constants.CHARTBOOSTCOUNT, 1);
	}
	
	
	
}
