/*
 * Checks the ice-cream truck in MainMenu, where each test starts: its numbered timer actions,
 * driving input, hits, wheel contact, and the car stopper and rotator. Tick forces one timer
 * action at once, and Field reads a private field from the inspect dump.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TruckTests : Game
{
	IceCreamTruck_control Truck => Script<IceCreamTruck_control>("IceCreamTruck");
	Rigidbody Body => Truck.rigidbody;

	public TruckTests() => Start("MainMenu");

	// Runs the timer's tick n at once, well before the truck's own timer comes round.
	string Tick(int n) => Run($"set IceCreamTruck changeTruck {n - 1}", "send IceCreamTruck ChangeTruck");

	/// <summary>
	/// A field missing from the dump gives an empty string, so the assertion fails instead of
	/// throwing.
	/// </summary>
	string Field(string name) => Regex.Match(Run("inspect IceCreamTruck"), $@"\.{name} = (\S+)").Groups[1].Value;

	[Fact]
	public void TruckStartsHonksAndDrivesOnItsOwnTimer()
	{
		// By 15 s the truck's own timer has started the engine and honked; forward input then
		// gives -87.
		string log = Run("wait 15", "axis Vertical 1", "wait 1");
		Assert.Contains("sound engineStartup", log);
		Assert.Contains("sound honkAudio", log);
		Assert.Equal("True", Field("engineStarted"));
		Assert.Equal(-87, Truck.motorThrottle);
		Assert.Equal(-87, Truck.wheelCollider_BR.motorTorque);
		Assert.False(Truck.handbrake);
		Assert.Equal(1, Truck.activeState);
	}

	[Fact]
	public void TimerTicksPickTheirActionsInOrder()
	{
		Assert.Contains("sound engineStartup", Tick(1));
		Assert.Contains("sound honkAudio", Tick(21));
		Tick(60);
		Assert.Equal("(-27.05, 12, -27.82)", Truck.ball1.transform.position.ToString());
		// Ticks 3, 6, 9 and 15 override face 4 with faces 0, 2, 1 and 2.
		foreach ((int tick, int face) in new[] { (3, 0), (6, 2), (9, 1), (15, 2) })
		{
			Truck.activeState = 4;
			Tick(tick);
			Assert.Equal(face, Truck.activeState);
		}
	}

	[Fact]
	public void EighteenAndTwelveToggleTheDance()
	{
		Tick(18);
		Assert.Equal("True", Field("isDancing"));
		Assert.True(Body.force.y > 0);
		Tick(12);
		Assert.Equal("False", Field("isDancing"));
		Assert.Equal(0, Truck.activeState);
	}

	[Fact]
	public void SixtyThreeFlipsOnlyWhenOnItsSide()
	{
		// With every wheel grounded, tick 63 does nothing; with the two left wheels lifted, it
		// pushes and twists the truck and drops the centre of mass until two seconds later.
		string log = Tick(63);
		Assert.DoesNotContain("honk", log);
		Assert.Equal(0, Body.force.y);
		Run("set wheelCollider_FL isGrounded false", "set wheelCollider_BL isGrounded false");
		Tick(63);
		Assert.Equal(200, Body.force.y);
		Assert.Equal(100, Body.torque.z);
		Assert.Equal(0, Body.centerOfMass.y);
		Run("wait 2");
		Assert.Equal(0.75f, Body.centerOfMass.y);
	}

	[Fact]
	public void ThrottleWaitsForTheEngineAndOnlyForwardReleasesTheHandbrake()
	{
		Run("set IceCreamTruck breakPower 5", "axis Vertical 1");
		Assert.Equal(10, Truck.motorThrottle);
		Assert.DoesNotContain("jumpAudio", Run("send IceCreamTruck Jump"));
		Tick(1);
		// Reverse after a pause gives throttle 30 with the handbrake on; forward releases it, and
		// brake torque returns to breakPower.
		Run("axis Vertical 0", "wait 1.3", "axis Vertical -1");
		Assert.Equal(30, Truck.motorThrottle);
		Assert.True(Truck.handbrake);
		Assert.Equal(1000, Truck.wheelCollider_FL.brakeTorque);
		Run("axis Vertical 1");
		Assert.Equal(-87, Truck.motorThrottle);
		Assert.False(Truck.handbrake);
		Assert.Equal(5, Truck.wheelCollider_FL.brakeTorque);
		Assert.Contains("sound jumpAudio", Run("send IceCreamTruck Jump"));
		Assert.Equal(2 * 60 + 2 * 52, Body.force.y);
	}

	[Fact]
	public void HardHitsHoldTheHurtFaceForASecondAndSoftOnesOnlySound()
	{
		// A hit at 5 only plays the sound; one at 12 also holds face 4 for one second.
		Assert.Contains("sound carhit", Run("collide Wall IceCreamTruck 5"));
		Assert.Equal(0, Truck.activeState);
		Run("wait 1.1");
		Assert.Contains("sound carhit", Run("collide Wall IceCreamTruck 12"));
		Assert.Equal(4, Truck.activeState);
		Run("wait 1");
		Assert.Equal(0, Truck.activeState);
	}

	[Fact]
	public void NoWheelOnTheGroundGivesTheAirFace()
	{
		Run("set wheelCollider_FL isGrounded false", "set wheelCollider_FR isGrounded false", "set wheelCollider_BL isGrounded false");
		Assert.Equal(0, Truck.activeState);
		// The air face needs all four wheels off the ground.
		Run("set wheelCollider_BR isGrounded false", "wait 0.02");
		Assert.Equal(2, Truck.activeState);
	}

	[Fact]
	public void CarStopperLogsOnlyTheTruck()
	{
		Assert.DoesNotContain("Car Stopped", Run("collide Wall Rotator 12"));
		Assert.Contains("log Car Stopped - proceed to bounce back", Run("collide Wall IceCreamTruck 12"));
	}

	[Fact]
	public void RotatorSpinsEachFrame()
	{
		Transform rotator = GameObject.Find("Rotator").transform;
		float before = rotator.localEulerAngles.y;
		Run("wait 0.2");
		Assert.Equal(20, rotator.localEulerAngles.y - before, 3);
	}
}
