/*
 * Runs the main menu. Start stores the menu's position, parks it off screen at x 20, allocates the
 * unlock arrays and, only when the page address passes the host checks, waits one second before
 * loading saved data. Loading brings the menu back and enables input through InitScreen. Input
 * uses the same press, cancel and release pattern as the results screens, limited to layer 10 on
 * press. Race and Time Trial set the play mode and open the name screen the first time, then the
 * car screen on later visits.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class MenuScreen : MonoBehaviour {

	private Vector3 selectButtonScale;
	private Transform selectButton;

	private Vector3 initPosition;

	private bool isUpdateInput;
	
	public GameObject[] soundUI;
	
	public ScreenFade screenFade;

	public bool showContent;

    public RandomThumb thumb;
	
	public static MenuScreen menuScreen;
	
	private bool isInit = true;
	
	void Start()
	{
		menuScreen = this;
		
		initPosition = transform.position;
		transform.position = new Vector3(20,0,0);
		
		// Five entries each, all false until LocalDataManager.Load fills them.
		GlobalClass.carUnlockedArray = new bool[5];
		GlobalClass.trackUnlockedArray = new bool[5];
		GlobalClass.infinitBGUnlockedArray = new bool[5];
		
		string url = Application.absoluteURL;
		// Plain substring test, so either host name anywhere in the address enables the content.
		if(url.Contains("www.flashgamelicense.com") || url.Contains("www.publisher.example"))
			showContent = true;
		
		if(IsValidHost(m_permittedLocalHosts))
		{
			showContent = true;
		}
		
		if(showContent)
			Invoke("WaitBeforeLoadingData",1.0f);
	}
	
	public string[] m_permittedLocalHosts = new string[] {
			"file://",
			"http://localhost/",
			"http://localhost:",
			"https://localhost/",
			"https://localhost:"}; 
	
	private bool IsValidHost (string[] hosts) 
	{		
		// The list of hosts is logged only in debug builds.
		if (Debug.isDebugBuild)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Checking against list of hosts: ");
			foreach (string h in hosts) 
			{
				sb.Append(h);
				sb.Append(",");
			}
			Debug.Log(sb.ToString());
		}
		
		foreach (string h in hosts) 
		{
			if (Application.absoluteURL.IndexOf(h) == 0) 
				return true;
		}
		
		return false;
	}
	
	private void WaitBeforeLoadingData()
	{
		screenFade.ShowFadeOutEffect();		
		LocalDataManager.localDataManager.Load();
		
		//unlock base cars        
        GlobalClass.carUnlockedArray[0] = true;
        // Set after Load, so the first car and track are unlocked whatever the saved data says.
        GlobalClass.trackUnlockedArray[0] = true;
		InitScreen(true);
	}
	
	void Update(){
		if(isUpdateInput){
			Update_Input();
		}
	}
	
	public void InitScreen(bool initAudio)
	{
		thumb.RandomizeThumb();
		
		isUpdateInput = true;
		// Brings the menu back from x 20, or from wherever an exit tween left it.
		transform.position = initPosition;
		
		// A volume of 1 shows soundUI[0]; any other value shows soundUI[1].
		if(GlobalClass.SoundVolume == 1){
			soundUI[0].SetActive(true);
			soundUI[1].SetActive(false);
		}
		else{
			soundUI[1].SetActive(true);
			soundUI[0].SetActive(false);
		}
		
		if(initAudio)
			AudioManager.audioManager.OnMenuLoad();
	}
	
	#region Update_Input
	/// <summary>
	/// Bitmask for layer 10 (1024). Only the press raycast uses it, so a release landing on a
	/// collider from another layer cancels the press.
	/// </summary>
	int layerMsk = 1<<10;
	void Update_Input(){			
		if(Input.GetMouseButton(0)){
			
			Ray ray;
			RaycastHit hit;
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			Transform pickTransform = null;
			if(Physics.Raycast (ray, out hit,1000,layerMsk)){
				pickTransform = hit.transform;
			}	

			if(Input.GetMouseButtonDown(0)){
				if(pickTransform){
					Debug.Log("update input in menu scren" + pickTransform.name);
					selectButton = pickTransform;
					selectButtonScale = selectButton.localScale;
					selectButton.localScale = selectButtonScale * 0.9f;
				}
			}
			else{
				if(selectButton && selectButton != pickTransform){
					selectButton.localScale = selectButtonScale;
					selectButton = null;
				}								
			}
		}
		else if(Input.GetMouseButtonUp(0)){
			
			Ray ray;
			RaycastHit hit;
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			Transform pickTransform = null;
			if(Physics.Raycast (ray, out hit)){
				pickTransform = hit.transform;
			}		
				
			if(selectButton){
				if(selectButton == pickTransform){
					pickTransform.localScale = selectButtonScale;		
					
					if(pickTransform.name == "Race"){
						GlobalClass.playMode = GlobalClass.GameMode.Race;
						// isInit routes the first Race or Time Trial press to the name screen and
						// every later press to the car screen.
						if(isInit){
							NameScreen.nameScreen.OnInit();
							isInit = false;
						}					
						else{
							CarScreen.carScreen.OnInit();
						}
						isUpdateInput = false;     
						
						Hashtable hashOpen = new Hashtable();
						hashOpen.Add("x", -20);						
						hashOpen.Add("time", 0.5f);
						hashOpen.Add("islocal", true);
						iTween.MoveTo(gameObject, hashOpen);
					}
					else if(pickTransform.name == "Time Trial"){
						GlobalClass.playMode = GlobalClass.GameMode.Time_Trial;
						if(isInit){
							NameScreen.nameScreen.OnInit();
							isInit = false;
						}					
						else{
							CarScreen.carScreen.OnInit();
						}
						isUpdateInput = false;						
						Hashtable hashOpen = new Hashtable();
						hashOpen.Add("x", -20);											
						hashOpen.Add("time", 0.5f);
						hashOpen.Add("islocal", true);
						iTween.MoveTo(gameObject, hashOpen);
					}
					else if(pickTransform.name == "Mute"){
						// Only switches when the volume is currently 1, but PlayMuteBG is called
						// either way.
						if(GlobalClass.SoundVolume == 1){
							GlobalClass.SoundVolume = 0;
							
							soundUI[1].SetActive(true);
							soundUI[0].SetActive(false);
						}
						AudioManager.audioManager.PlayMuteBG();
					}
					else if(pickTransform.name == "UnMute"){						
						if(GlobalClass.SoundVolume == 0){
							GlobalClass.SoundVolume = 1;
							
							soundUI[0].SetActive(true);
							soundUI[1].SetActive(false);
						}
						AudioManager.audioManager.PlayMuteBG();
					}
					else if(pickTransform.name == "Credits"){						
						// Input stays off until InitScreen runs again.
						isUpdateInput = false;
						CreditsScreen.creditsScreen.OnInit();
					}
					else if(pickTransform.name == "More Games" || pickTransform.name == "Sponsor Logo" ){
						Application.OpenURL(GlobalClass.SponsorLink);
					}
					else if(pickTransform.name == "Ixdetro Logo"){
						Application.OpenURL("http://www.publisher.example/");
					}
				}
				else{
					selectButton.localScale = selectButtonScale;
				}
				selectButton = null;				
			}			
		}
	}
	
	#endregion
}
