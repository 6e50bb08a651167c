/*
 * Copies unlock flags from PlayerPrefs into GlobalClass. Only a stored 1 counts as unlocked, so a
 * missing key (read as 0) stays locked.
 */
using UnityEngine;

public class LocalDataManager : MonoBehaviour {

	public static LocalDataManager localDataManager;

	void Awake(){
		localDataManager = this;
	}

	public void Load(){
		for(int i = 0; i < GlobalClass.carUnlockedArray.Length; i++){
			GlobalClass.carUnlockedArray[i] = PlayerPrefs.GetInt("car" + i) == 1;
			GlobalClass.trackUnlockedArray[i] = PlayerPrefs.GetInt("track" + i) == 1;
			GlobalClass.infinitBGUnlockedArray[i] = PlayerPrefs.GetInt("infinitBG" + i) == 1;
		}
	}
}
