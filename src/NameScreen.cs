/*
 * Runs the player name entry screen: an IMGUI text field for the name, plus scene buttons picked
 * by raycasting from the main camera. Start disables the screen and OnInit reactivates it, and
 * input handling and the text field run only while their flags are set. A pressed button shrinks
 * to 90 percent while the mouse stays on it and gets its scale back on release, and only a release
 * on the same object triggers its action. Next stores the name in GlobalClass, slides the screen
 * away and hands control to CarScreen.
 */
using UnityEngine;
using System.Collections;

public class NameScreen : MonoBehaviour
{

    private Vector3 selectButtonScale;
    private Transform selectButton;

    private bool isUpdateInput = true;

    public bool isCracked = false;

    public float x = 227f;
    public float y = 402f;
    public float w = 307f;
    public float h = 31f;

    public GUISkin thisSkin;

    private string playerName = "player";
    private bool isNameBarVisible = true;

    public static NameScreen nameScreen;
	
	#region INIT_GAME
	void Start(){
        nameScreen = this;
		
		// Runs JavaScript in the hosting web page that checks the page host and can send the
		// browser to another location.
		Application.ExternalEval(
			"if(document.location.host != 'http://www.flashgamelicense.com'  || document.location.host != 'https://www.flashgamelicense.com' ){ document.location = 'WHERE_TO_REDIRECT_YOUR_USER; }"
		);

        isUpdateInput = false;
        isNameBarVisible = false;
        gameObject.SetActive(false);
    }

    public void OnInit()
	{
        gameObject.SetActive(true);
        isUpdateInput = true;
        isNameBarVisible = true;
    }
	#endregion
	
	#region UPDATE_GAME
	
	void Update(){
        if (isUpdateInput)
        {
            Update_Input();
        }
    }
	
    void Update_Input()
    {
        if (Input.GetMouseButton(0))
        {

            Ray ray;
            RaycastHit hit;
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Transform pickTransform = null;
            if (Physics.Raycast(ray, out hit, 1000))
            {
                pickTransform = hit.transform;
            }

            // On the press frame the hit object and its original scale are remembered; on held
            // frames, moving off it restores the scale and drops it, so a later release there does
            // nothing.
            if (Input.GetMouseButtonDown(0))
            {
                if (pickTransform)
                {
                    Debug.Log("update input in name scren  " + pickTransform.name);
                    selectButton = pickTransform;
                    selectButtonScale = selectButton.localScale;
                    selectButton.localScale = selectButtonScale * 0.9f;
                }
            }
            else
            {
                if (selectButton && selectButton != pickTransform)
                {
                    selectButton.localScale = selectButtonScale;
                    selectButton = null;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {

            Ray ray;
            RaycastHit hit;
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Transform pickTransform = null;
            // This raycast has no distance limit, unlike the 1000-unit one used while the button
            // is held.
            if (Physics.Raycast(ray, out hit))
            {
                pickTransform = hit.transform;
            }

            if (selectButton)
            {
                if (selectButton == pickTransform)
                {
                    pickTransform.localScale = selectButtonScale;

                    if (pickTransform.name == "Next")
                    {
                        // When set, Next never leaves this screen.
                        if (isCracked)
                            return;
                        // An empty field keeps the player here; the default name is player.
                        if (playerName != string.Empty)
                        {
                            isNameBarVisible = false;
                            GlobalClass.PlayerName = playerName;
                            
                            Hashtable hashOpen = new Hashtable();
                            hashOpen.Add("x", -20);
                            hashOpen.Add("time", 0.5f);
                            hashOpen.Add("islocal", true);
                            iTween.MoveTo(gameObject, hashOpen);

                            isUpdateInput = false;
                            CarScreen.carScreen.OnInit();
                        }
                    }
                    else if (pickTransform.name == "More Games" || pickTransform.name == "Sponsor Logo")
                    {
                        Application.OpenURL(GlobalClass.SponsorLink);
                    }
                }
                else
                {
                    selectButton.localScale = selectButtonScale;
                }

                selectButton = null;
            }
        }
    }
	
	#endregion

    void OnGUI()
    {
        if (isNameBarVisible)
        {            
            GUI.skin = thisSkin;
            // TextField returns the edited text on each OnGUI pass, capped at 10 characters; its
            // position and size come from the public x, y, w and h fields.
            playerName = GUI.TextField(new Rect(x, y, w, h), playerName, 10);
        }
    }

}
