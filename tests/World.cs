/*
 * Xunit facts on the scene objects around the car. They cover the traffic car's route and its turn
 * at the GoBack box, and hazards that react only to the car. Skid marks are checked for how long
 * they stay on and off the road. The traffic wheel's tyre is checked for snapping to the ground
 * below it.
 */
using UnityEngine;
using Xunit;

public class World : Play {

	[Fact]
	public void TrafficDrivesToItsPointAndTurnsBackAtTheGoBackBox () {
		Load (2, 0.5f);
		Transform traffic = Object.FindObjectOfType<TrafficeAI> ().transform;
		// At 0.52 s the traffic car is past x 50 and heading along +x. Four seconds later it has
		// turned to -x and is back below x 88.
		Assert.True (traffic.position.x > 50 && traffic.forward.x > 0.99f);
		Engine.Run (4);
		Assert.True (traffic.position.x < 88 && traffic.forward.x < -0.99f);
		// The GoBack box is placed 4.5 units to the right of the traffic car and 1 unit up, and
		// within two frames the car heads along +x again.
		GameObject.Find ("GoBack").transform.position = traffic.position + traffic.right * 4.5f + Vector3.up;
		Engine.Run (0.04f);
		Assert.True (traffic.forward.x > 0.99f);
		// The traffic car's pitch and roll survive a frame, so its update does not reset them.
		traffic.rotation = Quaternion.Euler (10, 90, 5);
		Engine.Run (0.02f);
		AssertAt (10, 90, 5, traffic.eulerAngles);
	}

	[Fact]
	public void HazardsReactToTheCarAlone () {
		Load (2, 2.1f);
		GameObject car = Car (), police = Police () [0];
		police.transform.position = new Vector3 (-60, 5, 0);
		Engine.Run (0.02f);
		Assert.False (police.activeSelf);
		// A police car at (-60, 5, 0) is hidden and sets the static isMobiDestroy, which is
		// cleared by hand before the next checks.
		Assert.True (GameManager.isMobiDestroy);
		GameManager.isMobiDestroy = false;
		police.SetActive (true);
		foreach (Vector3 place in new[] { new Vector3 (-30, 0, -40), new Vector3 (-30, 0, 40) }) {
			police.transform.position = place;
			Engine.Run (0.02f);
		}
		// The police car at the river and at the tree changes nothing.
		Assert.True (police.activeSelf && GameObject.Find ("Tree") && !GameObject.Find ("Splash(Clone)") && !GameManager.isMobiDestroy);
		car.transform.position = new Vector3 (-30, 0, -40);
		Engine.Run (0.02f);
		Assert.False (car.activeSelf);
		// The car at the river is hidden, a splash appears 2 units up and the dialog opens. The
		// splash is removed within 1.1 s.
		AssertAt (-30, 2, -40, GameObject.Find ("Splash(Clone)").transform.position);
		Assert.True (Find<Animator> ("Dialog").GetBool ("dailogIn"));
		Engine.Run (1.1f);
		Assert.Null (GameObject.Find ("Splash(Clone)"));
		car.SetActive (true);
		car.transform.position = new Vector3 (-30, 0, 40);
		Engine.Run (0.02f);
		Assert.Null (GameObject.Find ("Tree"));
		// At the tree, the Tree is removed and leaves appear 7 units up. At (40, 0, -40), Water is
		// removed with a splash 5 units up.
		AssertAt (-30, 7, 40, GameObject.Find ("Leaves(Clone)").transform.position);
		car.transform.position = new Vector3 (40, 0, -40);
		Engine.Run (0.02f);
		Assert.Null (GameObject.Find ("Water"));
		AssertAt (40, 5, -40, GameObject.Find ("Splash(Clone)").transform.position);
	}

	[Fact]
	public void SkidMarksStayOnTheRoadAndGoAtOnceElsewhere () {
		Load (2, 3.2f);
		// Engine.Show counts same-named objects as x204, so 204 marks exist at 3.22 s.
		Assert.Contains ("wheelsMarks x204", Engine.Show ());
		Car ().transform.position = new Vector3 (10, -0.2f, 50);
		Engine.Run (1.1f);
		// Off the road at z 50, the marks are gone within 1.1 s, and at height 20 no new marks
		// appear.
		Assert.DoesNotContain ("wheelsMarks", Engine.Show ());
		Car ().transform.position = new Vector3 (10, 20, 0);
		Engine.Run (0.02f);
		Assert.DoesNotContain ("wheelsMarks", Engine.Show ());
		Car ().transform.position = new Vector3 (10, -0.2f, 0);
		Engine.Run (0.02f);
		Mesh mark = GameObject.Find ("wheelsMarks").GetComponent<MeshFilter> ().mesh;
		// Back on the road at x 10, every new vertex lies within 2 units of the car. The destroyed
		// mark then converts to false.
		Assert.All (mark.vertices, v => Assert.InRange (v.x, 8, 12));
		Engine.Run (1.1f);
		Assert.False (mark);
	}

	[Fact]
	public void TrafficWheelSitsOnTheGroundBelowElseOnItself () {
		Load (2, 0.1f);
		Transform traffic = Object.FindObjectOfType<TrafficeAI> ().transform, wheel = traffic.GetChild (0), tyre = wheel.GetChild (0);
		traffic.position = new Vector3 (40, 2, -40);
		Engine.Run (0.02f);
		// Over ground at y 2, the tyre moves to y 2 while keeping the wheel's x and z. At y 10 it
		// keeps the wheel's own position.
		AssertAt (wheel.position.x, 2, wheel.position.z, tyre.position);
		traffic.position = new Vector3 (40, 10, -40);
		Engine.Run (0.02f);
		AssertAt (wheel.position.x, wheel.position.y, wheel.position.z, tyre.position);
	}
}
