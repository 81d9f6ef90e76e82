/*
 * Builds in code every object that the game's scripts look for. Register runs once, before any
 * level loads: it builds the car, police, effect and stage trees and passes them to Resources.Add,
 * which takes them out of the level so that no level load destroys them. The three level builders
 * run later, from Engine.Load, each time their level loads, and put fresh objects straight into
 * the level. Private fields are filled by name through Engine.Set; a misspelt name makes GetField
 * give null, and Set then throws.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The levels and prefabs, built in code in place of Unity's scene and prefab files, with just the
/// objects and components that the scripts look up. Child order is what their GetChild calls need.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The two stage trees are built once in Register and handed to every new GameManager, so each
	/// load of the game level shares the same prefabs.
	/// </summary>
	static GameObject[] stages;

	/// <summary>
	/// Registers the three levels and the prefabs; level 0 is the menu, 1 the loading screen, 2 the game.
	/// </summary>
	public static void Register () {
		// The array index is the level number that Application.LoadLevel takes; Engine.Load calls
		// the entry at that index.
		Application.levels = new System.Action[] { Menu, Loading, Game };
		Resources.Add ("Prefab/MobiCarAkhriVersion", Car ());
		// Five police prefabs, under Prefab/PoliceCar0 to Prefab/PoliceCar4.
		for (int i = 0; i < 5; i++)
			Resources.Add ("Prefab/PoliceCar" + i, Police ("PoliceCar" + i));
		GameObject splash = Effect ("Splash");
		GameObject leaves = Effect ("Leaves");
		// Splash and leaves must exist first, because each stage wires its river, water and tree
		// to them; both stages share these two prefabs.
		stages = new GameObject[] { Stage ("Stage0", splash, leaves), Stage ("Stage1", splash, leaves) };
		// Adding a stage also takes its children out of the level, since Engine.Keep walks the
		// whole tree.
		foreach (GameObject prefab in new GameObject[] { splash, leaves, stages [0], stages [1] })
			Resources.Add (prefab.name, prefab);
	}

	/// <summary>
	/// The parent is set before the position because SetParent keeps the world position; setting
	/// localPosition afterwards makes x, y and z relative to the parent, or world coordinates when
	/// there is no parent.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x, float y, float z) {
		GameObject o = new GameObject (name);
		o.transform.SetParent (parent ? parent.transform : null);
		o.transform.localPosition = new Vector3 (x, y, z);
		return o;
	}

	static BoxCollider Box (GameObject o, float width, float height, float length) {
		BoxCollider box = o.AddComponent<BoxCollider> ();
		box.size = new Vector3 (width, height, length);
		return box;
	}

	static void Camera (GameObject camera) {
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioListener> ();
	}

	static void Menu () {
		Camera (Make ("Main Camera", null, 0, 1, -10));
		GameObject ui = Make ("MainUI", null, 0, 0, 0);
		// One pair of sprites serves both the sound and the music toggles. Both images start on
		// the first sprite, named on, which Show prints after the image.
		Sprite[] onOff = { new Sprite { name = "on" }, new Sprite { name = "off" } };
		MainUIcontroller main = ui.AddComponent<MainUIcontroller> ();
		Engine.Set (main, "SoundSprite", onOff);
		Engine.Set (main, "MusicSprite", onOff);
		ui.AddComponent<AudioSource> ();
		GameObject panel = Make ("MenuPanel", ui, 0, 0, 0);
		panel.AddComponent<Animator> ();
		Make ("Title", panel, 0, 3, 0);
		Make ("Play", panel, 0, 0, 0);
		GameObject settings = Make ("Settings", panel, 0, -3, 0);
		Make ("Links", settings, -2, 0, 0);
		Make ("Sound", settings, 0, 0, 0).AddComponent<Image> ().sprite = onOff [0];
		Make ("Music", settings, 2, 0, 0).AddComponent<Image> ().sprite = onOff [0];
		Make ("QuitPanel", ui, 0, 0, 0).AddComponent<Animator> ();
	}

	static void Loading () {
		Make ("Loading", null, 0, 0, 0).AddComponent<LoadingLevel> ();
	}

	static void Game () {
		GameObject camera = Make ("Main Camera", null, 0, 10, -60);
		Camera (camera);
		camera.AddComponent<CameraFollow> ();
		Engine.Set (Make ("GameManager", null, 0, 0, 0).AddComponent<GameManager> (), "Stages", stages);
		GameObject ui = Make ("UI", null, 0, 0, 0);
		UIController controls = ui.AddComponent<UIController> ();
		// Child i sits at x = i, and only the first five start active. The GetChild calls below
		// rely on this order: 3 is Score, 4 is Counter and 10 is PausePanel.
		string[] children = { "Left", "Right", "Pause", "Score", "Counter", "Star", "Star", "Star", "Star", "Star", "PausePanel" };
		for (int i = 0; i < children.Length; i++)
			Make (children [i], ui, i, 0, 0).SetActive (i < 5);
		Engine.Set (controls, "score", ui.transform.GetChild (3).gameObject.AddComponent<Text> ());
		ui.transform.GetChild (4).gameObject.AddComponent<Animator> ();
		Engine.Set (controls, "pausePnl", ui.transform.GetChild (10).gameObject);
		// Dialog's own Score child comes after the UI's Score in the object list, so
		// GameObject.Find("Score") returns the UI one while both are active.
		GameObject dialog = Make ("Dialog", null, 0, 0, 0);
		DailogController dc = dialog.AddComponent<DailogController> ();
		dialog.AddComponent<Animator> ();
		Engine.Set (dc, "score", Make ("Score", dialog, 0, 0, 0).AddComponent<Text> ());
	}

	static GameObject Car () {
		GameObject car = Make ("MobiCarAkhriVersion", null, 0, 0, 0);
		car.tag = "MobiCar";
		car.AddComponent<Rigidbody> ();
		// Raising the centre by half the height puts the box's bottom at the car's origin, so it
		// spans 0 to 1 in local y.
		Box (car, 2, 1, 4).center = new Vector3 (0, 0.5f, 0);
		ParticleSystem[] smoke = new ParticleSystem[2];
		for (int i = 0; i < 2; i++) {
			// The two smoke emitters sit behind the car at x -0.5 and 0.5 and start inactive.
			// Instantiate repoints CarManager's array to the copies.
			GameObject s = Make ("Smoke", car, i - 0.5f, 0.5f, -2);
			smoke [i] = s.AddComponent<ParticleSystem> ();
			s.SetActive (false);
		}
		Engine.Set (car.AddComponent<CarManager> (), "smoke", smoke);
		MyCarController controller = car.AddComponent<MyCarController> ();
		controller.DefaultParameter = new Parameter3D { MinSpeedSteerAngel = 30, MaxReversSpeed = -20 };
		controller.wheelCollider = new WheelCollider[4];
		controller.WheelsTransforms = new Transform[4];
		// One material serves every wheel's Skidding; it lies outside the tree, so every car copy
		// shares it too.
		Material mark = new Material { name = "skid" };
		// Wheels 0 and 1 are the front ones, which steer.
		for (int i = 0; i < 4; i++) {
			// i = 0 gives (-0.9, 1.4), 1 gives (0.9, 1.4), 2 gives (-0.9, -1.4) and 3 gives (0.9,
			// -1.4). With radius 0.4 at y 0.4, each wheel reaches down to the car's origin.
			float x = i % 2 == 0 ? -0.9f : 0.9f, z = i < 2 ? 1.4f : -1.4f;
			WheelCollider wheel = Make ("WheelCollider", car, x, 0.4f, z).AddComponent<WheelCollider> ();
			wheel.radius = 0.4f;
			wheel.suspensionDistance = 0.3f;
			wheel.forwardFriction.stiffness = 1;
			wheel.sidewaysFriction.stiffness = 1;
			wheel.gameObject.AddComponent<Skidding> ().skiddMat = mark;
			controller.wheelCollider [i] = wheel;
			// The visible wheel is a separate sibling at the same spot, not a child of the
			// collider.
			controller.WheelsTransforms [i] = Make ("Wheel", car, x, 0.4f, z).transform;
		}
		return car;
	}

	static GameObject Police (string name) {
		GameObject police = Make (name, null, 0, 0, 0);
		police.tag = "EvilPolice";
		police.AddComponent<Rigidbody> ();
		Box (police, 2, 1, 4).center = new Vector3 (0, 0.5f, 0);
		police.AddComponent<AIPath> ();
		police.AddComponent<PoliceAI> ();
		return police;
	}

	static GameObject Effect (string name) {
		GameObject effect = Make (name, null, 0, 0, 0);
		effect.AddComponent<ParticleSystem> ();
		// As prefabs these never start; each copy made by Instantiate removes itself 1 s after its
		// Start.
		effect.AddComponent<AutoDestroy> ();
		return effect;
	}

	/// <summary>
	/// The ground's top is at y 0, with the road along x under the car's spawn point (10, -0.2, 0).
	/// The hazards stand clear of the spawn point, of the police's way to the car and of their way
	/// to (70, 0, 30) after the crash.
	/// </summary>
	static GameObject Stage (string name, GameObject splash, GameObject leaves) {
		GameObject stage = Make (name, null, 0, 0, 0);
		// The ground spans x -70 to 130 and z -100 to 100.
		Box (Make ("Ground", stage, 30, -0.5f, 0), 200, 1, 200);
		GameObject road = Make ("Road", stage, 30, -0.04f, 0);
		road.tag = "showSkid";
		// The road box spans y -0.09 to 0.01 and z -4 to 4, along the ground's full length in x.
		Box (road, 200, 0.1f, 8);
		GameObject river = Make ("River", stage, -30, 1, -40);
		// River and Water share the one splash prefab's ParticleSystem.
		Engine.Set (river.AddComponent<Rever> (), "water", splash.GetComponent<ParticleSystem> ());
		// River and Tree are triggers, so overlaps with them send OnTrigger messages; Water is
		// solid and gets OnCollision ones. River spans x -35 to -25, y 0 to 2 and z -45 to -35.
		Box (river, 10, 2, 10).isTrigger = true;
		GameObject tree = Make ("Tree", stage, -30, 1, 40);
		Engine.Set (tree.AddComponent<TreeEffect> (), "treePartical", leaves);
		Box (tree, 2, 2, 2).isTrigger = true;
		GameObject water = Make ("Water", stage, 40, 1, -40);
		Engine.Set (water.AddComponent<WaterEffect> (), "waterEffect", splash.GetComponent<ParticleSystem> ());
		Box (water, 10, 2, 10);
		GameObject edge = Make ("Edge", stage, -60, 5, 0);
		edge.AddComponent<DeActivateEveryThing> ();
		// The edge box spans y 3 to 7, above the ground's top.
		Box (edge, 4, 4, 4);
		// The traffic car drives between two points, each with a "goBack" box just past it.
		GameObject from = Make ("Point", stage, 40, 0, -60), to = Make ("Point", stage, 90, 0, -60);
		// Each 1-wide box stands 3 units beyond its point, covering x 36.5 to 37.5 and x 92.5 to
		// 93.5.
		foreach (float x in new float[] { 37, 93 }) {
			GameObject back = Make ("GoBack", stage, x, 1, -60);
			back.tag = "goBack";
			Box (back, 1, 2, 4);
		}
		// The traffic car starts at x 50, between the points; its target is the point at x 90 and
		// its currentTransform the one at x 40.
		GameObject traffic = Make ("Traffic", stage, 50, 0, -60);
		TrafficeAI ai = traffic.AddComponent<TrafficeAI> ();
		Engine.Set (ai, "target", to.transform);
		Engine.Set (ai, "currentTransform", from.transform);
		traffic.AddComponent<RayCast> ();
		traffic.AddComponent<NavMeshAgent> ().speed = 10;
		// Its box spans y 0 to 1.5, so it rests on the ground's top.
		Box (traffic, 2, 1.5f, 4).center = new Vector3 (0, 0.75f, 0);
		traffic.AddComponent<Rigidbody> ();
		GameObject wheel = Make ("Wheel", traffic, 1, 0.5f, 1.5f);
		Engine.Set (wheel.AddComponent<WheelController> (), "_transform", Make ("Tyre", wheel, 0, 0, 0).transform);
		return stage;
	}
}
