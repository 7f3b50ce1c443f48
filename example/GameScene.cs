/*
 * Builds the game scene in code each time a scene named Game is loaded. Install hooks
 * Engine.sceneLoaded, and Build creates every object through Make and keeps the main components in
 * static fields that Program and the tests read. The engine clears its object list on each load,
 * so these fields are replaced on every load and always point at the newest scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game scene from the components in src/, wired as the Inspector would,
/// each time that scene is loaded. The other scenes hold no scripts of this project.
/// </summary>
public static class GameScene
{
	public const string Name = "Game";
	public static Parking car;
	public static Timer timer;
	public static Popwindows pop;
	public static SetCarLocation location;
	public static zombies zombie;
	public static snipper sniper;
	public static target turret;

	public static void Install()
	{
		// Assigns rather than adds, so calling Install again replaces the handler instead of
		// building the scene twice.
		Engine.sceneLoaded = scene => { if (scene == Name) Build(); };
	}

	static GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged", int layer = 0)
	{
		var made = new GameObject(name) { tag = tag, layer = layer };
		made.transform.position = new Vector3(x, 0, z);
		// Every object gets a Collider, so the touch command can hand any object's Collider to the
		// sniper.
		made.AddComponent<Collider>();
		return made;
	}

	static void Build()
	{
		car = Make("Car").AddComponent<Parking>();
		timer = Make("Timer").AddComponent<Timer>();
		timer.bar = Make("Bar").AddComponent<Scrollbar>();
		pop = Make("Popwindows").AddComponent<Popwindows>();
		pop.success = Make("success").AddComponent<Canvas>();
		pop.fail = Make("fail").AddComponent<Canvas>();
		pop.pause = Make("pause").AddComponent<Canvas>();
		pop.score = Make("Score").AddComponent<Text>();
		location = Make("SetCarLocation").AddComponent<SetCarLocation>();
		location.PlayerCar = car.transform;
		location.Location = new Transform[18];
		location.targetObject = new GameObject[18];
		location.conesObject = new GameObject[18];
		// The level with index i places its start, target and cones at x = 20 * i. For example, i
		// = 2 (Level 3) starts at (40, 0, 0), with its target at z 30 and its cones at z 35.
		// Targets take layers 12 to 29.
		for (int i = 0; i < 18; i++)
		{
			location.Location[i] = Make("Start " + (i + 1), 20 * i).transform;
			location.targetObject[i] = Make("Target " + (i + 1), 20 * i, 30, layer: 12 + i);
			location.conesObject[i] = Make("Cones " + (i + 1), 20 * i, 35);
		}
		Make("Gui").AddComponent<Gui>();
		Make("Back").AddComponent<backBtn>();
		Make("Hardal", 5, 15, "hardals");
		Make("Traffic Car", 10, 15, "TrafficCar");
		var body = Make("Zombie", 0, 100, "Flesh");
		body.AddComponent<Animation>();
		zombie = body.AddComponent<zombies>();
		zombie.playercar = car.transform;
		zombie.speed = 2;
		zombie.healthtxt = Make("Health").AddComponent<Text>();
		sniper = Make("Snipper").AddComponent<snipper>();
		turret = Make("Turret", 0, -50).AddComponent<target>();
		turret.game = car.transform;
	}
}
