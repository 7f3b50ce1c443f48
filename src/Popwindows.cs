using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using MadLevelManager;
/// <summary>
/// this script is provided for the popout windows in the game and you can see what functionality they perform with the responsible name
/// </summary>
public class Popwindows : MonoBehaviour {
    /// <summary>
/// //Here you will find the windows popping up in the game as sucess, fail or pause
/// </summary>
	public Canvas success;
	/// <summary>
	/// This flag is only set by next, and it decides whether WaitForAnimation moves forward or goes
	/// back to level select.
	/// </summary>
	bool completed;
	public Canvas fail;
	public Canvas pause;
	/// <summary>
	/// score written down here
	/// </summary>
	public Text score;
	// Use this for initialization
	void Start () {
        /// <summary>
/// unity initialisation with advertisement and the location of the windows when you pause, win or fail
/// </summary>
		Advertisement.Initialize("YOUR_GAME_ID",false);
		// The pause is cleared on scene start, because timeScale carries over from the scene that
		// was paused.
		Time.timeScale = 1f;
		// Each panel has to be assigned in the Inspector, and each one starts hidden.
		success=success.GetComponent<Canvas>();
		success.enabled=false;
		fail=fail.GetComponent<Canvas>();
		pause=pause.GetComponent<Canvas>();
		pause.enabled=false;
		fail.enabled=false;
	
	}
	/// <summary>
/// After you win you choose to keep playing
/// </summary>
	public void next(){
		completed = true; 
		// Despite the name this runs at once with no wait and loads the next level right away.
		WaitForAnimation();
		Time.timeScale = 1f;
	}
	/// <summary>
/// this is used when you ask to go back, load's a new scene in our case main menu
/// </summary>
	public void back()
    {
        success.enabled = false;
        Application.LoadLevel("MainMenu");
        Time.timeScale = 1f;
	}
	/// <summary>
/// in case you don't win or you feel like replaying
/// </summary>
	public void restart(){
        // This reloads the current scene by index, which runs every Start again and so resets the
        // timer and the car's position.
        Application.LoadLevel(Application.loadedLevel);

        Time.timeScale = 1f;
    }
	public void noRate(){
		/// <summary>
///this function loads when you press on the thumbs down which opens the load page for your app on google play for his corresponding id
/// </summary>
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.city.taxi.master");
	}
	/// <summary>
/// this carries out the resume in the game for the game once you have paused it
/// </summary>
	public void resume(){
		Time.timeScale = 1f;
		// Unpausing comes first, so the game is already running when the pause panel is hidden.
		pause.enabled = false;
	}
	/// <summary>
/// this is the waiting time for the animation where it stops and load other functinalities as for example the levels
/// </summary>
	public void WaitForAnimation () {

        /// <summary>
		/// here is the levels loaded once you have completed a level you go forward in the next level and if no completed you go back
		/// </summary>
		if (completed) {
			// check if level has extension, if so try to continue
			if (MadLevel.hasExtension && MadLevel.CanContinue()) {
				MadLevel.Continue();
			// look for next level in group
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
			MadLevel.LoadLevelByName("MainLevel");
		} else {
			// load first level of other type in group if MainLevel cannot be found
			string groupName = MadLevel.currentGroupName;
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
