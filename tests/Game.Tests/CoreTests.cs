/*
 * Runs the first four seconds with the player facing a desk on a stone floor, and checks the music
 * source, the look target, the step sound, and the opening line that turns the controller off and
 * back on.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class CoreTests : GameTest {
	[Fact]
	public void OpeningTextThenLookAtSetsTargetAndStepSound() {
		PlayerRig.Box("floor", new Vector3(0, -1, 0), new Vector3(10, 0.2f, 10)).tag = "stone";
		GameObject desk = PlayerRig.Box("desk", new Vector3(0, 0.5f, 3), Vector3.one);
		PlayerRig.StandAndLook(Vector3.zero, desk);
		var controller = PlayerRig.player.GetComponent<FirstPersonController>();
		PlayerRig.main.playtest = false;

		Run(0.5f);
		AudioSource[] sources = PlayerRig.player.GetComponents<AudioSource>();
		Assert.True(sources[1].isPlaying && sources[1].loop && !sources[0].isPlaying); // the background music, on its own source
		Assert.Equal("desk", mainScript.target);
		Assert.Same(desk.GetComponent<Collider>(), PlayerRig.main.targetObj);
		Assert.Equal(6, controller.soundStep);
		Assert.Equal("", PlayerRig.Seen());

		// At 1.5 s in all the line is up and walking is off; by 4 s both are undone.
		Run(1);
		Assert.Equal("black text: I want some milk.\n", PlayerRig.Seen());
		Assert.False(controller.enabled);

		Run(2.5f);
		Assert.Equal("", PlayerRig.Seen());
		Assert.True(controller.enabled);
	}
}
