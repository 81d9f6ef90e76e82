/*
 * Xunit facts on the game's edge rules: damage that goes below zero, which objects can hide the
 * car, motor cut-off outside an rpm range, steering that eases at speed, and the river with its
 * splash field cleared.
 */
using UnityEngine;
using Xunit;

public class Rules : Play {

	[Fact]
	public void HitsStopAtZeroAndOnlyThePoliceHideTheCar () {
		Load (2, 2.1f);
		GameObject car = Car (), traffic = Object.FindObjectOfType<TrafficeAI> ().gameObject;
		// Ramming a police car into Water must not print an exception.
		Assert.DoesNotContain ("Exception", Console (() => Ram (Police () [0], GameObject.Find ("Water"))));
		// Twenty direct hits and touching the traffic car still leave the car shown. A single
		// police ram afterwards hides it.
		for (int i = 0; i < 20; i++)
			car.GetComponent<IReciveDamage> ().reciveDamage (1);
		car.transform.position = traffic.transform.position;
		Engine.Run (0.02f);
		Assert.True (car.activeSelf);
		Ram (Police () [0], car);
		Assert.False (car.activeSelf);
	}

	[Fact]
	public void NoMotorTorqueOutsideTheSpeedLimitsAndSteeringEasesWithSpeed () {
		Load (2, 2.1f);
		MyCarController car = Car ().GetComponent<MyCarController> ();
		Input.Set ("Vertical", 1);
		Input.Set ("Horizontal", 1);
		// Before each limit, wheel 0's rpm is set to 0 for one frame so that torque comes back
		// first. An rpm of 1000 or -200 then cuts rear wheel 2's torque.
		foreach (float rpm in new float[] { 1000, -200 }) {
			car.wheelCollider [0].rpm = 0;
			Engine.Run (0.02f);
			car.wheelCollider [0].rpm = rpm;
			Engine.Run (0.02f);
			Assert.Equal (0, car.wheelCollider [2].motorTorque);
		}
		// At speed 25 on z, full steering gives 20 degrees instead of 30.
		car.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 25);
		Engine.Run (0.02f);
		Assert.Equal (20, car.wheelCollider [0].steerAngle, 3);
	}

	[Fact]
	public void TheRiverEndsTheGameWithoutItsSplash () {
		Load (2, 2.1f);
		// Engine.Set clears Rever's water field, and the river at (-30, 0, -40) still opens the
		// game-over dialog.
		Engine.Set (Object.FindObjectOfType<Rever> (), "water", null);
		Car ().transform.position = new Vector3 (-30, 0, -40);
		Engine.Run (0.04f);
		Assert.True (Find<Animator> ("Dialog").GetBool ("dailogIn"));
	}
}
