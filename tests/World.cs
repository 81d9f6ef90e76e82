using UnityEngine;
using Xunit;

public class World : Play {

	[Fact]
	public void TrafficDrivesToItsPointAndTurnsBackAtTheGoBackBox () {
		Load (2, 0.5f);
		Transform traffic = Object.FindObjectOfType<TrafficeAI> ().transform;
		Assert.True (traffic.position.x > 50 && traffic.forward.x > 0.99f);
		Engine.Run (4);
		Assert.True (traffic.position.x < 88 && traffic.forward.x < -0.99f);
	}
}
