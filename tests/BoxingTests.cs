/*
 * Drives the Boxing scene through Play and checks the fight: punches wait until control begins and
 * spend a stored force, the opponent chooses a hand from its rays, and a head touching the ring
 * decides the bout and the stored Wins and Losses. Every test begins with Play.Start, which gives
 * it fresh data and reset statics. Commands then go through Play.Run, which also fails the test if
 * any script threw. A zero velocity magnitude on a hand is read as a hand that has not punched.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The fight's jobs and the AI's hand choice and the win and loss branches.</summary>
public class BoxingTests
{
	/// <summary>
	/// Looks up a hand's Rigidbody by scene path; its velocity is how these tests see a punch.
	/// </summary>
	static Rigidbody Hand(string path) { return Play.Get<Rigidbody>(path); }

	[Fact]
	public void PunchesStartAfterControlAndSpendTheStoredForce()
	{
		Play.Start("Boxing");
		Boxer boxer = Play.Get<Boxer>("Boxer");
		// A press before control begins must leave the right hand still, which the next line
		// checks.
		Play.Run("press D", "release D");
		Assert.Equal(0, Hand("Boxer/RightHand").velocity.magnitude);
		// By 2.2 s control has begun, and the head's material shows the expected red value.
		Play.Run("wait 2.2");
		Assert.Equal(0.72156862745098f, Play.Get<Renderer>("Boxer/Head").material.color.r);
		Play.Run("press D", "wait 0.01");
		Vector3 v = Hand("Boxer/RightHand").velocity;
		// The right punch goes forward and up and crosses inward: positive z and y, negative x.
		Assert.True(v.z > 0 && v.x < 0 && v.y > 0);
		Assert.Equal(0, Hand("Boxer/LeftHand").velocity.magnitude);
		// Both read about a tenth: the stored force near 10 and the right fill image near 0.1.
		Assert.InRange(boxer.rForce, 9.9f, 10.1f);
		Assert.InRange(Play.Get<Image>("fillImgRight").fillAmount, 0.099f, 0.101f);
		Assert.True(boxer.control.punch);
		// With punch cleared by hand, a release and a fresh press 0.01 s later must not set it
		// again.
		boxer.control.punch = false;
		Play.Run("release D", "press D", "wait 0.01");
		Assert.False(boxer.control.punch);
		// A second later, A throws the left hand, which moves in positive x, the mirror of the
		// right punch.
		Play.Run("wait 1", "press A", "wait 0.01");
		Assert.True(Hand("Boxer/LeftHand").velocity.x > 0);
	}

	[Fact]
	public void OpponentPunchesWhenItsRayFindsTheBoxer()
	{
		Play.Start("Boxing");
		// Compared through ToString, so the check is on the printed channel values.
		Assert.NotEqual(new Color(0.72156862745098f, 0.54901960784314f, 0.16862745098039f).ToString(), Play.Get<Renderer>("Opponent").material.color.ToString());
		// By 3.5 s at least one opponent hand must be moving; either one counts.
		Play.Run("wait 3.5");
		Assert.True(Hand("Opponent/LeftHand").velocity.magnitude + Hand("Opponent/RightHand").velocity.magnitude > 0);
	}

	// Only the hand2 ray hits: the right hand; then nothing is hit: the other hand than last.
	[Fact]
	public void OpponentHandFollowsItsRays()
	{
		Play.Start("Boxing");
		Play.Run("move Boxer -0.8 1 0", "wait 3.5");
		Assert.True(Hand("Opponent/RightHand").velocity.magnitude > 0);
		Assert.Equal(0, Hand("Opponent/LeftHand").velocity.magnitude);
		// At x 5 the boxer is out of reach of both rays.
		Play.Run("move Boxer 5 1 0", "wait 1.5");
		Assert.True(Hand("Opponent/LeftHand").velocity.magnitude > 0);
	}

	[Fact]
	public void DisqualifiedBoxerLosesAndTheMenuLoads()
	{
		Play.Start("Boxing");
		// Starting a bout already counts a loss, so fresh data reads 1 here.
		Assert.Equal(1, PlayerPrefs.GetInt("Losses"));
		// At 2.3 s the boxer is under control, so its head on the ring loses, even though the
		// opponent's head touches the ring right after.
		Play.Run("wait 2.3", "touch Boxer/Head Ring", "touch Opponent/Head Ring");
		Assert.EndsWith("\nGUI \"You Lose.\"\n", Play.Run("show"));
		// 2.9 s after the loss the scene is unchanged; 0.7 s later it is back at HomeScene, after
		// a disconnect is logged to standard error. Losses stays at 1, so the loss is not counted
		// twice.
		Play.Run("wait 2.9");
		Assert.Equal("Boxing", SceneManager.GetActiveScene().name);
		Play.Run("wait 0.7");
		Assert.Contains("Network: disconnected", Play.Log.ToString());
		Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("Losses"));
	}

	[Fact]
	public void BoxerNotUnderControlLosingIsAWin()
	{
		Play.Start("Boxing");
		// Before control begins, the opponent's head on the ring gives the win, and the loss
		// counted at start is taken back to 0.
		Play.Run("touch Opponent/Head Ring");
		Assert.EndsWith("\nGUI \"You Win!\"\n", Play.Run("show"));
		Assert.Equal(1, PlayerPrefs.GetInt("Wins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Losses"));
	}

	[Fact]
	public void CameraLimbsGroundAndOwnColliders()
	{
		Play.Start("Boxing");
		GroundCheck feet = Play.Get<GroundCheck>("Boxer/Feet");
		int events = 0;
		feet.groundEvent += () => events++;
		Play.Run("touch Boxer/Feet Ring");
		Assert.False(feet.isFlying);
		Play.Run("part Boxer/Feet Ring");
		Assert.True(feet.isFlying);
		// The ground event fires on each change, once for the touch and once for the part.
		Assert.Equal(2, events);
		// The head, lifted to y 4, is pulled back within half a second to a local y between 1.3
		// and 1.31.
		Play.Run("move Boxer/Head 0 4 0", "wait 0.5");
		Assert.InRange(Host.Find("Boxer/Head").transform.localPosition.y, 1.3f, 1.31f);
		Play.Run("wait 2");
		Transform camera = Host.Find("Camera").transform;
		// The camera settles near (0, 1, 1.5) and looks across the ring, its forward nearly at
		// right angles to world forward.
		Assert.True(Vector3.Distance(camera.position, new Vector3(0, 1, 1.5f)) < 0.1f);
		Assert.InRange(Vector3.Dot(camera.forward, Vector3.forward), -0.1f, 0.1f);
		Collider[] own = Host.Find("Boxer").GetComponentsInChildren<Collider>();
		// Colliders are taken in child order: the pairs 0–1 and 3–4 ignore each other, while the
		// boxer's collider and the opponent's still collide.
		Assert.True(Physics.GetIgnoreCollision(own[0], own[1]) && Physics.GetIgnoreCollision(own[3], own[4]));
		Assert.False(Physics.GetIgnoreCollision(own[0], Play.Get<Collider>("Opponent")));
	}
}
