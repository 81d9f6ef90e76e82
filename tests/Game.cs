using System.Linq;
using UnityEngine;
using Xunit;

public class Game : Play {

	[Fact]
	public void GameStartsWithTheCounterOneStageAndTheCar () {
		Load (2, 1.9f);
		Assert.True (Child ("UI", 4).GetComponent<Animator> ().GetBool ("Counter"));
		Assert.True (Child ("UI", 4).activeSelf);
		Assert.Single (Engine.Show ().Split ('\n'), line => line.Trim ().StartsWith ("Ground"));
		Assert.Null (Object.FindObjectOfType<CarManager> ());
		Engine.Run (0.2f);
		Assert.False (Child ("UI", 4).activeSelf);
		AssertAt (10, -0.2f, 0, Car ().transform.position);
		AssertAt (-8, 10, -60, Find<Camera> ("Main Camera").transform.position);
	}
}
