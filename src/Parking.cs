/*
 * Runs level completion for the driving game. When the car touches the goal layer that matches the
 * current MadLevel argument, it adds a time-based bonus to score, saves the total to PlayerPrefs,
 * shows the success canvas on Popwindows and pauses time. Collisions with objects tagged as
 * obstacles or traffic cut five seconds from the Timer's countdown. The IMGUI windows drawn in
 * OnGUI and DoMyWindow appear only while showMenu or winMenu is true. Their buttons restore time
 * and start WaitForAnimation, which after two seconds moves on or returns to level selection
 * depending on completed.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using MadLevelManager;

/// <summary>
///  This script is provided for all the main functionality of the game is to complete a level 
/// </summary>
public class Parking : MonoBehaviour
{
    /// <summary>
    /// this writes the coundown for a level and takedamage when car hits traffic or hardals
    /// </summary>
    public Timer time;
    /// <summary>
    /// Its level field is raised by one on each completion here, which makes SetCarLocation enable
    /// the next target and cone set.
    /// </summary>
    public SetCarLocation location;
    /// <summary>
    /// wheel participates in the accident
    /// </summary>
    public WheelCollider[] Wheel;
    /// <summary>
    /// When true, OnGUI draws the zero-star window (ID 0) with restart and back buttons and holds
    /// Time.timeScale at 0; the buttons in DoMyWindow set it back to false.
    /// </summary>
    public bool showMenu;
    /// <summary>
    /// Same as showMenu but for the three-star window (ID 1) with next and back buttons.
    /// </summary>
    public bool winMenu;
    bool levelDecsion;
    /// <summary>
    /// Read by WaitForAnimation to choose between moving on and returning to level selection; only
    /// the next button in the win window sets it, before starting the coroutine.
    /// </summary>
    bool completed = false;
    /// <summary>
    /// here you drag and drop menuSkin with your personalisation on
    /// </summary>
    public GUISkin MenuSkin;
    /// <summary>
    /// Its success canvas is enabled and its score text rewritten on each completion below.
    /// </summary>
    public Popwindows pop;
    /// <summary>
    /// Running total for this object, grown by 5000 or 500 per completed goal, while PlayerPrefs
    /// "Score" holds the saved total across scenes.
    /// </summary>
    public int score;
    // Use this for initialization
    // finding all the scrips
    void Start()
    {
        // Each reference is found by type at start rather than assigned, so whichever active
        // instance FindObjectOfType returns is the one whose timer, level and canvases this script
        // changes.
        time = FindObjectOfType(typeof(Timer)) as Timer;
        location = FindObjectOfType(typeof(SetCarLocation)) as SetCarLocation;
        pop = FindObjectOfType(typeof(Popwindows))as Popwindows;
        showMenu = false;
    }

    void Update()
    {
        
    }
    // use to centre pup screen
    public Rect centerRectangle(Rect someRect)
    {
        // Rect is a struct, so someRect is a copy and the caller's rectangle is untouched; for a
        // 1920x1080 screen and a 960x540 rect, x = (1920-960)/2 = 480 and y = (1080-540)/2 = 270.
        someRect.x = (Screen.width - someRect.width) / 2;
        someRect.y = (Screen.height - someRect.height) / 2;
        return someRect;
    }

    void OnGUI()
    {
        
    	// OnGUI can run several times per frame, so the window and the pause are re-applied on
    	// every pass while the flag stays set.
    	if( showMenu) 
        {
            //setting size for message box
            Rect myrect = new Rect(10, 10, Screen.width/2, Screen.height/2);                  
			Rect smartRect = centerRectangle(myrect); // here you can get the Rect after it's been centred                    
			// The window ID passed here decides which branch of DoMyWindow draws the content: 0
			// gives the no-star window.
			GUI.Window(0, smartRect, DoMyWindow, "successiure!!!");           
            // to pause a the game 
			Time.timeScale = 0f;
        }
     if (winMenu)
     {
        //setting size for message box
        Rect myrect = new Rect(10, 10, Screen.width / 2, Screen.height / 2);
        Rect smartRect = centerRectangle(myrect); // here you can get the Rect after it's been centred                    
        // ID 1 selects the three-star branch of DoMyWindow.
        GUI.Window(1, smartRect, DoMyWindow, "Success!!!");
        // to pause a the game 
        Time.timeScale = 0f;
     }
    }
    /// <summary>
    /// putting tow screen three stars one that apears when you win and one when you lose and to have this pop out window apear you have to set the showmenu=true
    /// </summary>
    /// <param name="windowID"></param>
    void DoMyWindow(int windowID)
{
    // The two IDs are distinct, so at most one branch runs per call, and a window with any other
    // ID gets no content.
    if (windowID == 0)
    {
        GUILayout.BeginHorizontal();
        if (windowID == 0)
        {
            GUILayout.Box(Resources.Load("NoStar") as Texture);
            GUILayout.Box(Resources.Load("NoStar") as Texture);
            GUILayout.Box(Resources.Load("NoStar") as Texture);
        }
        GUILayout.EndHorizontal();
        // GUILayout.Button returns true on the GUI pass that registers the click, so each block
        // below runs once per click.
        if (GUILayout.Button(Resources.Load("restart") as Texture))
        {
            // The loading scene is requested before the coroutine starts; completed is still false
            // on this path unless the win window set it, so WaitForAnimation goes to level
            // selection.
            Application.LoadLevel("LoadingScene");
			StartCoroutine(WaitForAnimation());
            // WaitForSeconds counts scaled time, so the two-second wait in WaitForAnimation would
            // never end while timeScale stayed at the 0 that OnGUI set.
            Time.timeScale = 1f;
            // have to restore showMenu to FALSE other you'll always have a pop
            showMenu = false;

        }
        if (GUILayout.Button(Resources.Load("back") as Texture))
        {
            // Clearing the flag stops OnGUI from redrawing the window and pausing time again on
            // the next pass.
            showMenu = false;
            Application.LoadLevel("MainMenu");
            Time.timeScale = 1f;
        }

    }
    if (windowID == 1)
        {
            GUILayout.BeginHorizontal();
        if (windowID == 1)
        {
            GUILayout.Box(Resources.Load("Star2") as Texture);
            GUILayout.Box(Resources.Load("Star2") as Texture);
            GUILayout.Box(Resources.Load("Star2") as Texture);
        }
        GUILayout.EndHorizontal();

        if (GUILayout.Button(Resources.Load("next") as Texture))
        {  
			Application.LoadLevel("LoadingScene");
            // Setting completed before starting the coroutine is what sends WaitForAnimation down
            // the continue or next-level path instead of level selection.
            completed = true; 
			StartCoroutine(WaitForAnimation());
            Time.timeScale = 1f;
            winMenu = false;
        }
       
        // Unlike next, back goes straight to the MainMenu scene without the coroutine, so
        // completed is left as it was.
        if (GUILayout.Button(Resources.Load("back") as Texture))
        {
           
            winMenu = false;
            Application.LoadLevel("MainMenu");
            Time.timeScale = 1f;

        }
    }
}
    void OnCollisionEnter(Collision collision)
    {
        ///<summary>
        ///in this function it detect all the collision in the level and it effectuate the time, score and use to unlock next level 
        /// </summary>
        int scoreBefore = score;

        // Each completion branch pairs one layer with one MadLevel argument, layer 12 with "C1" up
        // to layer 29 with "C18", so only the branch for the level being played can fire, and only
        // when the car hits that level's goal layer. myTimer starts at 60 and counts down, so the
        // test against 30 pays 5000 when at least half the time is left and 500 otherwise: with
        // 41.2 seconds left the score grows by 5000, with 12.0 seconds left by 500.
        if (collision.gameObject.layer == 12 && MadLevel.arguments== "C1")
        {
            location.level = 2;
            pop.success.enabled=true;
            Debug.Log("level 1 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
                // In this branch the stored value is replaced by this object's running total
                // rather than added to, so a saved 7000 followed by a 5000 finish becomes 5000.
                PlayerPrefs.SetInt("Score", score);
            }
            else
            {
                score = score + 500;
                PlayerPrefs.SetInt("Score", score);
            }
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            // Pausing freezes Timer's countdown, since its decrement uses Time.deltaTime, which is
            // 0 while timeScale is 0.
            Time.timeScale = 0f;
            // Putting the timer back at 60 keeps it above zero, so Timer's fail branch, which
            // needs 0 or less, does not show the fail canvas while the success canvas is up.
            time.myTimer = 60f;
        }
        
        if (collision.gameObject.layer == 13 && MadLevel.arguments == "C2")
        {
            pop.success.enabled = true;
            Debug.Log("level 2 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            // Only what this hit earned is added, so score earned earlier on this object is not
            // counted again.
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            time.myTimer = 60f;
            // Raising level to 3 makes SetCarLocation.Update enable the third target and cone
            // pair; Update only enables pairs, so the second pair stays active too.
            location.level = 3;
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 14&& MadLevel.arguments == "C3")
        {
            pop.success.enabled = true;
            Debug.Log("level 3 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }  
            time.myTimer = 60f;
            location.level = 4;
            // Worked example: with 500 already in score, a 5000 finish makes score 5500, and a
            // saved 5500 becomes 5500 + 5500 - 500 = 10500.
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 15 && MadLevel.arguments == "C4")
        {
            pop.success.enabled = true;
            Debug.Log("level 4 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 5;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 16 && MadLevel.arguments == "C5")
        {
            pop.success.enabled=true;
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 6;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 17 && MadLevel.arguments == "C6")
        {
            pop.success.enabled = true;
            Debug.Log("level 6 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 7;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 18 && MadLevel.arguments == "C7")
        {
            pop.success.enabled = true;
            Debug.Log("level 7 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 8;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 19 && MadLevel.arguments == "C8")
        {
            pop.success.enabled = true;
            Debug.Log("level 8 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 9;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 20 && MadLevel.arguments == "C9")
        {
            pop.success.enabled = true;
            Debug.Log("level 9 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 10;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 21 && MadLevel.arguments == "C10")
        {
            pop.success.enabled = true;
            Debug.Log("level 10 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 11;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f;
        }
        if (collision.gameObject.layer == 22 && MadLevel.arguments == "C11")
        {
            pop.success.enabled = true;
            Debug.Log("level 11 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 12;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
       
        if (collision.gameObject.layer == 23 && MadLevel.arguments == "C12")
        {
            pop.success.enabled = true;
            Debug.Log("level 12 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 13;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 24 && MadLevel.arguments == "C13")
        {
            pop.success.enabled = true;
            Debug.Log("level 13 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 14;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 25 && MadLevel.arguments == "C14")
        {
            pop.success.enabled = true;
            Debug.Log("level 14 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 15;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 26 && MadLevel.arguments == "C15")
        {
            pop.success.enabled = true;
            Debug.Log("level 15 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 16;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 27 && MadLevel.arguments == "C16")
        {
            pop.success.enabled = true;
            Debug.Log("level 16 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;

            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 17;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        if (collision.gameObject.layer == 28 && MadLevel.arguments == "C17")
        {
            pop.success.enabled = true;
            Debug.Log("level 17 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;
            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            location.level = 18;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        // The last pair, layer 29 with "C18", leaves location.level unchanged, so no further
        // target is enabled after the final goal.
        if (collision.gameObject.layer == 29 && MadLevel.arguments =="C18"  )
        {
            pop.success.enabled = true;
            Debug.Log("level 18 Completed");
            if (time.myTimer >= 30)
            {
                score = score + 5000;

            }
            else
            {
                score = score + 500;
            }
            time.myTimer = 60f;
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score - scoreBefore);
            pop.score.text = PlayerPrefs.GetInt("Score").ToString();
            Time.timeScale = 0f; 
        }
        // Obstacle and traffic hits are checked on every collision, separately from the level
        // branches, and each costs five seconds. A hit with 3 seconds left drops myTimer to -2,
        // which Timer's next Update treats as time out, showing the fail canvas.
        if (collision.gameObject.tag == "hardals")
        {
            time.myTimer -= 5f;
        }
        if (collision.gameObject.tag == "TrafficCar")
        {
            time.myTimer -= 5f;
        }
    }
    /** this is the magic behind the time out for the animation as you need to have displayed for a while before toggling the level  ***/
    private IEnumerator WaitForAnimation () {
        // This wait uses scaled time; the callers set timeScale back to 1 right after starting the
        // coroutine, so the two seconds pass normally.
        yield return new WaitForSeconds(2);
       // do something when animation has ended
		if (completed) {
			// MadLevel.Continue is tried first when the level has an extension that can carry on.
			// Otherwise the next Level-type entry in the same group loads, and after the last one
			// the level-select path is used.
			if (MadLevel.hasExtension && MadLevel.CanContinue()) {
				MadLevel.Continue();
			} else if (MadLevel.HasNextInGroup(MadLevel.Type.Level)) {
				MadLevel.LoadNextInGroup(MadLevel.Type.Level);
			} else {
				// last level in group... just get back to level selection
				LoadLevelSelectScreen();
			}
		} else {
			// nothing completed, just load level selection
			LoadLevelSelectScreen();
		}
	}

	public void LoadLevelSelectScreen() {
		// get back to first level in group
		if (MadLevel.activeConfiguration.FindLevelByName("MainLevel") != null) {
			// "MainLevel" is looked up by name in the active configuration and loaded if it is
			// present.
			MadLevel.LoadLevelByName("MainLevel");
		} else {
			// load first level of other type in group if MainLevel cannot be found
			string groupName = MadLevel.currentGroupName;
			// Fallback: among levels in the current group with type Other, the one with the lowest
			// order is loaded; FirstOrDefault gives null when the group has none, and then only an
			// error is logged and nothing loads.
			var group        = MadLevel.activeConfiguration.FindGroupByName(groupName);
			var levels       = MadLevel.activeConfiguration.levels
				.Where(level => level.groupId == group.id && level.type == MadLevel.Type.Other)
				.OrderBy(level => level.order);
			var firstLevel   = levels.FirstOrDefault();
			
			if (firstLevel != null) {
				MadLevel.LoadLevelByName(firstLevel.name);
			} else {
				Debug.LogError("Cannot found level to get back to :-(");
			}
		}
	}
}
