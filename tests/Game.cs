/*
 * Xunit facts that load level 2 with Play.Load, move the shared engine forward with Engine.Run,
 * and then read the game's state from the scene. UI parts are found by child index, the car by its
 * CarManager, and the police cars through the private array that Play.Police reads by reflection.
 * Tests drive the game in two ways: Input.Set, whose values the car controller reads on the next
 * frame, or direct calls to button methods, some of which take effect only after another frame.
 * Console output is captured so that lines such as interstitial or banner messages can be counted.
 */
using System.Text.RegularExpressions;
using UnityEngine.UI;
using System.Linq;
using UnityEngine;
using Xunit;

public class Game : Play {

	[Fact]
	public void GameStartsWithTheCounterOneStageAndTheCar () {
		// Load stops at 1.92 s, when the counter is still up and there is no CarManager yet.
		// Another 0.2 s passes the point where the counter hides and the car appears.
		Load (2, 1.9f);
		Assert.True (Child ("UI", 4).GetComponent<Animator> ().GetBool ("Counter"));
		Assert.True (Child ("UI", 4).activeSelf);
		// Engine.Show lists one object per line, and exactly one of those lines names a Ground, so
		// only one stage is in the scene.
		Assert.Single (Engine.Show ().Split ('\n'), line => line.Trim ().StartsWith ("Ground"));
		Assert.Null (Object.FindObjectOfType<CarManager> ());
		Engine.Run (0.2f);
		Assert.False (Child ("UI", 4).activeSelf);
		// AssertAt compares ToString forms, so a position must match only to the printed
		// precision.
		AssertAt (10, -0.2f, 0, Car ().transform.position);
		AssertAt (-8, 10, -60, Find<Camera> ("Main Camera").transform.position);
	}

	[Fact]
	public void OneMoreStarEveryTwentySecondsAndThePausePanelStaysHidden () {
		// At about 20.1 s, children 5 and 6 are on and 7 is off. By about 100.5 s, all five star
		// children, 5 to 9, are on.
		Load (2, 20.1f);
		Assert.Equal (new[] { true, true, false }, new[] { 5, 6, 7 }.Select (i => Child ("UI", i).activeSelf));
		Engine.Run (80.4f);
		Assert.All (Enumerable.Range (5, 5), i => Assert.True (Child ("UI", i).activeSelf));
		// Child 10 is the pause panel, which no star update may show.
		Assert.False (Child ("UI", 10).activeSelf);
	}

	[Fact]
	public void DrivingSteeringAndTheHandbrake () {
		// Inputs act on the next 0.02 s frame. Full throttle gives every wheel 300 motor torque,
		// and full right steering turns only the first two wheels, by 30 degrees.
		Load (2, 2.1f);
		MyCarController car = Car ().GetComponent<MyCarController> ();
		Input.Set ("Vertical", 1);
		Input.Set ("Horizontal", 1);
		Engine.Run (0.02f);
		Assert.All (car.wheelCollider, w => Assert.Equal (300, w.motorTorque));
		Assert.Equal (new float[] { 30, 30, 0, 0 }, car.wheelCollider.Select (w => w.steerAngle));
		Assert.Equal (30, car.WheelsTransforms [1].localEulerAngles.y, 3);
		Assert.All (car.WheelsTransforms, t => Assert.Equal (0.41f, t.position.y, 3));
		// While Jump is held, every wheel gets 100000 brake torque, no motor torque and 0.08
		// stiffness on both friction curves. Releasing it restores 0, 300 and 1.
		Input.Set ("Jump", 1);
		Engine.Run (0.02f);
		Assert.All (car.wheelCollider, w => Assert.Equal ((100000f, 0f, 0.08f, 0.08f), (w.brakeTorque, w.motorTorque, w.forwardFriction.stiffness, w.sidewaysFriction.stiffness)));
		Input.Set ("Jump", 0);
		Engine.Run (0.02f);
		Assert.All (car.wheelCollider, w => Assert.Equal ((0f, 300f, 1f, 1f), (w.brakeTorque, w.motorTorque, w.forwardFriction.stiffness, w.sidewaysFriction.stiffness)));
	}

	[Fact]
	public void OnScreenButtonsSteerTheFrontWheels () {
		// The press only sets UIController's static isLeft or isRight, so a frame must run before
		// the steer angle changes. Play's constructor clears both flags so that a held press
		// cannot carry into later tests.
		Load (2, 2.1f);
		UIController ui = Find<UIController> ("UI");
		WheelCollider[] wheels = Car ().GetComponent<MyCarController> ().wheelCollider;
		ui.btnDownLeft ();
		Engine.Run (0.02f);
		Assert.Equal (-30, wheels [0].steerAngle);
		// btnUp releases the left press before the right one, otherwise both flags would be set at
		// once.
		ui.btnUp ();
		ui.btnDownRight ();
		Engine.Run (0.02f);
		Assert.Equal (30, wheels [1].steerAngle);
		ui.btnUp ();
		Engine.Run (0.02f);
		Assert.Equal (0, wheels [0].steerAngle);
	}

	[Fact]
	public void DialogButtonsLeaveOrResume () {
		// Each block loads level 2 again because the one before it has left for another level. The
		// pause sets timeScale to 0, and each way out must set it back to 1.
		Load (2, 0.1f);
		Find<UIController> ("UI").btnPause ();
		Find<DailogController> ("Dialog").btnHome ("dailogIn");
		Engine.Run (0.02f);
		Assert.Equal ((0, 1f), (Application.loadedLevel, Time.timeScale));
		Load (2, 0.1f);
		Find<UIController> ("UI").btnPause ();
		Find<DailogController> ("Dialog").btnReset ("dailogIn");
		Engine.Run (0.02f);
		Assert.Equal ((1, 1f), (Application.loadedLevel, Time.timeScale));
		Load (2, 0.1f);
		Find<UIController> ("UI").btnPause ();
		Find<DailogController> ("Dialog").resetGamePnl ("dailogIn");
		// resetGamePnl waits: the level is still 2 at 1.4 s and only becomes 1 by 1.5 s.
		Engine.Run (1.4f);
		Assert.Equal (2, Application.loadedLevel);
		Engine.Run (0.1f);
		Assert.Equal (1, Application.loadedLevel);
		Load (2, 0.1f);
		Find<UIController> ("UI").btnPause ();
		// tbnResume acts at once, without a frame, bringing back timeScale 1 and UI child 0.
		Find<DailogController> ("Dialog").tbnResume ("dailogIn");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Child ("UI", 0).activeSelf);
	}

	[Fact]
	public void RespawnsPutTheCarAndAPoliceCarInPlace () {
		Load (2, 2.1f);
		GameManager manager = Object.FindObjectOfType<GameManager> ();
		// generatePlayer waits between 0.9 and 1.1 s before moving the car, whereas reSpwnPollice
		// below places and shows the police car at once.
		manager.generatePlayer (new Vector3 (5, 0, 5));
		Engine.Run (0.9f);
		AssertAt (10, -0.2f, 0, Car ().transform.position);
		Engine.Run (0.2f);
		AssertAt (5, 0, 5, Car ().transform.position);
		GameObject police = Police () [5];
		manager.reSpwnPollice (new Vector3 (-5, 0, 5), police);
		Assert.True (police.activeSelf);
		AssertAt (-5, 0, 5, police.transform.position);
	}

	[Fact]
	public void PoliceAreReleasedOneAtATimeAndChaseTheCar () {
		Load (2, 1.9f);
		// The manager holds 15 police cars, and all are hidden until about 2 s.
		Assert.Equal (15, Police ().Length);
		Assert.All (Police (), police => Assert.False (police.activeSelf));
		Engine.Run (0.2f);
		Assert.True (Police () [0].activeSelf);
		// The first police car starts near x 30. Its x falls to 18–20 within a second as it closes
		// on the car at x 10.
		Assert.InRange (Police () [0].transform.position.x, 29, 30);
		Engine.Run (1);
		Assert.InRange (Police () [0].transform.position.x, 18, 20);
		Engine.Run (20.8f);
		// The second police car is still hidden at 23.92 s and shown by 24.12 s.
		Assert.False (Police () [1].activeSelf);
		Engine.Run (0.2f);
		Assert.True (Police () [1].activeSelf);
	}

	[Fact]
	public void ScoreCountsFromTheCarAndStandsStillWhilePausedAndAfterTheCrash () {
		Load (2, 2.1f);
		// At 5.02 s the score is 3. While paused, timeScale is 0, so two seconds add nothing.
		Engine.Run (2.9f);
		Text score = Child ("UI", 3).GetComponent<Text> ();
		Assert.Equal ("3", score.text);
		Find<UIController> ("UI").btnPause ();
		Engine.Run (2);
		Assert.Equal ("3", score.text);
		Find<UIController> ("UI").tbnResume ("");
		Engine.Run (1);
		Assert.Equal ("4", score.text);
		// The spot (-60, 5, 0) ends the game, as in GameOverShowsTheDialogOnce, and from then on
		// the score stays at 4.
		Car ().transform.position = new Vector3 (-60, 5, 0);
		Engine.Run (2);
		Assert.Equal ("4", score.text);
	}

	[Fact]
	public void PoliceHitsWearTheCarDownToSmokeThenHideIt () {
		Load (2, 2.1f);
		GameObject car = Car ();
		for (int hit = 1; hit <= 15; hit++) {
			Ram (Police () [0], car);
			// Both smoke children, 0 and 1, are on from the 11th ram. The 15th ram hides the car,
			// and the rams leave it with some velocity.
			Assert.Equal (hit >= 11, car.transform.GetChild (0).gameObject.activeSelf && car.transform.GetChild (1).gameObject.activeSelf);
			Assert.Equal (hit < 15, car.activeSelf);
		}
		Assert.True (car.GetComponent<Rigidbody> ().velocity.magnitude > 0);
	}

	[Fact]
	public void GameOverShowsTheDialogOnce () {
		Load (2, 3);
		GameObject car = Car ();
		string written = Console (() => {
			car.transform.position = new Vector3 (-60, 5, 0);
			Engine.Run (1);
		});
		// One match each over a whole second of frames shows that the game-over steps run once and
		// not every frame.
		Assert.Single (Regex.Matches (written, "interstitial"));
		Assert.Single (Regex.Matches (written, "banner asked"));
		Transform police = Police () [0].transform;
		// After the crash, the camera sits 18 units behind the first police car on x, and that car
		// is sent to (70, 0, 30).
		Assert.Equal (police.position.x - 18, Find<Camera> ("Main Camera").transform.position.x, 3);
		AssertAt (70, 0, 30, police.GetComponent<AIPath> ().target.position);
		Assert.True (Find<Animator> ("Dialog").GetBool ("dailogIn"));
		// The dialog's first child shows the whole-second part of UIController.myTime, and UI
		// children 0 to 3 are hidden.
		Assert.Equal (((int)UIController.myTime).ToString (), Child ("Dialog", 0).GetComponent<Text> ().text);
		Assert.All (Enumerable.Range (0, 4), i => Assert.False (Child ("UI", i).activeSelf));
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeLeaveOrRestart () {
		Load (2, 0.1f);
		UIController ui = Find<UIController> ("UI");
		// btnPause writes an interstitial line, hides child 0, shows the pause panel (child 10)
		// and sets timeScale to 0. tbnResume reverses all three at once.
		Assert.Contains ("interstitial", Console (ui.btnPause));
		Assert.Equal ((false, true, 0f), (Child ("UI", 0).activeSelf, Child ("UI", 10).activeSelf, Time.timeScale));
		ui.tbnResume ("");
		Assert.Equal ((true, false, 1f), (Child ("UI", 0).activeSelf, Child ("UI", 10).activeSelf, Time.timeScale));
		ui.btnPause ();
		ui.btnHome ("");
		Engine.Run (0.02f);
		Assert.Equal ((0, 1f), (Application.loadedLevel, Time.timeScale));
		Load (2, 0.1f);
		Find<UIController> ("UI").btnPause ();
		Find<UIController> ("UI").btnReset ("");
		Engine.Run (0.02f);
		Assert.Equal ((1, 1f), (Application.loadedLevel, Time.timeScale));
		Load (2, 0.1f);
		// ui is looked up again after the reload instead of reusing the reference from the earlier
		// scene.
		ui = Find<UIController> ("UI");
		ui.btnPause ();
		// btnRestart needs two frames to reload level 2. It writes a banner hidden line and leaves
		// the pause panel off.
		Assert.Contains ("banner hidden", Console (() => { ui.btnRestart (); Engine.Run (0.04f); }));
		Assert.Equal ((2, 1f, false), (Application.loadedLevel, Time.timeScale, Child ("UI", 10).activeSelf));
	}
}
