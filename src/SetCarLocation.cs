/*
 * Places the player's car at the start point for the level named by the MadLevel argument and
 * shows that level's target and cones. Start maps "Cn" to level n and Location[n-1], then hides
 * all 18 target and cone objects. Update then enables the pair at index level-1 on every frame.
 * Parking raises level after each completed goal, which makes Update enable the following pair as
 * well, since nothing here turns a pair off again.
 */
using UnityEngine;
using MadLevelManager;
/// <summary>
/// This class sets the location of the player's car when a level is loaded. It also activates the appropriate target object.
/// </summary>
public class SetCarLocation : MonoBehaviour {
	public Transform PlayerCar;
	/// <summary>
	/// Indexed by level minus one: "C1" uses Location[0] and "C18" uses Location[17], so it needs
	/// 18 entries.
	/// </summary>
	public Transform[] Location;
	/// <summary>
	/// Parallel to conesObject; the loop in Start touches indices 0 to 17, so both arrays need at
	/// least 18 elements.
	/// </summary>
	public GameObject[] targetObject;
	public GameObject[] conesObject;
	/// <summary>
	/// Keeps its Inspector value when the argument matches none of "C1" to "C18"; a value outside 1
	/// to 18 enables no pair in Update.
	/// </summary>
	public int level;

	void Start () {

		// Example: argument "C7" matches only the seventh test, giving level 7 and the position of
		// Location[6]. The car keeps its scene position if nothing matches.
		if (MadLevel.arguments == "C1") {
			level = 1;
			PlayerCar.transform.position = Location [0].transform.position;
		}
		if (MadLevel.arguments == "C2") {
			level = 2;
			PlayerCar.transform.position = Location [1].transform.position;
		}
		if (MadLevel.arguments == "C3") {
			level = 3;
			PlayerCar.transform.position = Location [2].transform.position;
		}
		if (MadLevel.arguments == "C4") {
			level = 4;
			PlayerCar.transform.position = Location [3].transform.position;
		}
		if (MadLevel.arguments == "C5") {
			level = 5;
			PlayerCar.transform.position = Location [4].transform.position;
		}
		if (MadLevel.arguments == "C6") {
			level = 6;
			PlayerCar.transform.position = Location [5].transform.position;
		}
		if (MadLevel.arguments == "C7") {
			level = 7;
			PlayerCar.transform.position = Location [6].transform.position;
		}
		if (MadLevel.arguments == "C8") {
			level = 8;
			PlayerCar.transform.position = Location [7].transform.position;
		}
		if (MadLevel.arguments == "C9") {
			level = 9;
			PlayerCar.transform.position = Location [8].transform.position;
		}
		if (MadLevel.arguments == "C10") {
			level = 10;
			PlayerCar.transform.position = Location [9].transform.position;
		}
		if (MadLevel.arguments == "C11") {
			level = 11;
			PlayerCar.transform.position = Location [10].transform.position;
		}
		if (MadLevel.arguments == "C12") {
			level = 12;
			PlayerCar.transform.position = Location [11].transform.position;
		}
		if (MadLevel.arguments == "C13") {
			level = 13;
			PlayerCar.transform.position = Location [12].transform.position;
		}
		if (MadLevel.arguments == "C14") {
			level = 14;
			PlayerCar.transform.position = Location [13].transform.position;
		}
		if (MadLevel.arguments == "C15") {
			level = 15;
			PlayerCar.transform.position = Location [14].transform.position;
		}
		if (MadLevel.arguments == "C16") {
			level = 16;
			PlayerCar.transform.position = Location [15].transform.position;
		}
		if (MadLevel.arguments == "C17") {
			level = 17;
			PlayerCar.transform.position = Location [16].transform.position;
		}
		if (MadLevel.arguments == "C18") {
			level = 18;
			PlayerCar.transform.position = Location [17].transform.position;
		}

		// Hiding runs after placement and before the first Update, which then re-enables only the
		// current level's pair.
		for(int x = 0; x<18;x++)
		{
			targetObject[x].SetActive (false);
			conesObject[x].SetActive (false);	
		}
		
	}
	
	void Update () {


				// SetActive(true) is repeated every frame while level holds. Already-active
				// objects are unaffected, and pairs for earlier levels are never hidden here.
				if (level == 1) {
					targetObject[0].SetActive(true);
					conesObject[0].SetActive(true);
				}
				if (level == 2) {
					targetObject [1].SetActive (true);
					conesObject[1].SetActive(true);
				}
				if (level == 3) {
					targetObject [2].SetActive (true);
					conesObject[2].SetActive(true);
				}
				if (level == 4) {
					targetObject [3].SetActive (true);
					conesObject[3].SetActive(true);
					}
				if (level == 5) {
					targetObject [4].SetActive (true);
					conesObject[4].SetActive(true);
				}
				if (level == 6) {
					targetObject [5].SetActive (true);
					conesObject[5].SetActive(true);
				}
				if (level == 7) {
					targetObject[6].SetActive(true);
					conesObject[6].SetActive(true);
				}
				if (level == 8) {
					targetObject[7].SetActive(true);
					conesObject[7].SetActive(true);
				}
				if (level == 9) {
					targetObject[8].SetActive(true);
					conesObject[8].SetActive(true);
				}
				if (level == 10) {
					targetObject[9].SetActive(true);
					conesObject[9].SetActive(true);
				}
				if (level == 11) {
					targetObject[10].SetActive(true);
					conesObject[10].SetActive(true);
				}
				if (level == 12) {
					targetObject[11].SetActive(true);
					conesObject[11].SetActive(true);
				}
				if (level == 13) {
					targetObject[12].SetActive(true);
					conesObject[12].SetActive(true);
				}
				if (level == 14) {
					targetObject[13].SetActive(true);
					conesObject[13].SetActive(true);
				}
				if (level == 15) {
					targetObject[14].SetActive(true);
					conesObject[14].SetActive(true);
				}
				if (level == 16) {
					targetObject[15].SetActive(true);
					conesObject[15].SetActive(true);
				}
				if (level == 17) {
					targetObject[16].SetActive(true);
					conesObject[16].SetActive(true);
				}
				if (level == 18) {
					targetObject[17].SetActive(true);
					conesObject[17].SetActive(true);
				}


	}
}
