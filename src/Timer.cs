using UnityEngine;
/// <summary>
/// this class computes the timer and triggers accidences when the timer has reached the complete time
/// </summary>
public class Timer : MonoBehaviour {
	public GUIText Gameover;
 
	/// <summary>
	///player's time is initialized to one minute
	/// </summary>
	public float myTimer = 60f;
	public Parking park;
	float newTimer = 1f;
	public Popwindows pop;
	public GUISkin MenuSkin;
	public Gui gui;
	public UnityEngine.UI.Scrollbar bar;

	void Start () {
		bar.value = myTimer;
		pop  = FindObjectOfType(typeof(Popwindows)) as Popwindows;
		park  = FindObjectOfType(typeof(Parking)) as Parking;
		gui = FindObjectOfType(typeof(Gui))as Gui;
	}
	void Update () {

		if (myTimer > 0f)
        {
            myTimer -= Time.deltaTime;
            // The bar size is the fraction of the 60 seconds left, for example 45 seconds gives
            // 0.75.
            bar.size= myTimer/60f;
		} 
        else if (myTimer <= 0f)
        {
			// This runs every frame while the timer is at or below zero, so the fail panel and the
			// pause are applied again each frame.
			pop.fail.enabled = true;
			pop.score.text = "Score" + park.score;
			Time.timeScale = 0f;
		}

	}
	void OnGUI()
	{
		GUI.skin = MenuSkin;
	}
   }
