/*
 * Loads level scenes and checks moving pieces, the intro demo, the turbo arrow, the camera and
 * tracker, and ball sounds by stepping exact frame counts. Assertions read positions, velocities
 * and components right after each "frames n" command. Later checks depend on the frames already
 * run, so each wait adds to the earlier ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PieceTests : Play {

	static int count (string name) {
		// Counts only active objects with this name, so deactivated ones are excluded.
		return Engine.objects.Count (g => g.name == name && g.activeInHierarchy);
	}

	[Fact]
	public void theIntroDemoSpawnsShrinksAndThrows () {
		load ("Menu");
		GameObject goDemoBall = find ("demo ball(Clone)");
		Transform introBall = find ("intro ball").transform;
		Assert.Equal (12, count ("demo ball(Clone)"));
		// At frame 366 the intro ball has been thrown to the right.
		run ("frames 366");
		Assert.InRange (introBall.GetComponent<Rigidbody> ().velocity.x, 13.9f, 18.1f);
		// By frame 810 the first demo ball is shrinking. By frame 906 it is destroyed, and by
		// frame 966 twelve new ones have spawned.
		run ("frames 444");
		Assert.InRange (goDemoBall.transform.localScale.x, 0.1f, 4.9f);
		run ("frames 96");
		Assert.DoesNotContain (goDemoBall, Engine.objects);
		Assert.Equal (0, count ("demo ball(Clone)"));
		run ("frames 60");
		Assert.Equal (12, count ("demo ball(Clone)"));
		// By frame 1263 the intro ball has come to rest near x -7.5.
		run ("frames 297");
		Assert.InRange (introBall.position.x, -8, -7);
		Assert.True (introBall.GetComponent<Rigidbody> ().velocity.y > -1);
	}

	[Fact]
	public void movingPieces () {
		load ("5");
		Transform obstacle = find ("obstacle").transform;
		run ("frames 5");
		// The obstacle moves 3 units in 6 frames, from x 6 back to x 3.
		Assert.Equal (6, obstacle.localPosition.x);
		run ("frames 6");
		Assert.Equal (3, obstacle.localPosition.x);

		Transform rotator = find ("rotator").transform;
		float angle = rotator.localEulerAngles.z;
		run ("frames 1");
		// Adding 360 before the modulo keeps the per-frame step at 0.5 when the angle wraps past
		// 0.
		Assert.Equal (0.5f, (rotator.localEulerAngles.z - angle + 360) % 360, 3);

		Transform steady = find ("steady").transform;
		// Steady rotation overwrites the z angle with its own angle rather than adding to it, so
		// 45 becomes 30.
		get<SteadyRotation> ("steady").angle = 30;
		steady.localEulerAngles = new Vector3 (0, 0, 45);
		run ("frames 1");
		Assert.Equal (30, steady.localEulerAngles.z, 3);

		Assert.Equal (new Vector3 (1, 0, 0), get<Rigidbody> ("moving").velocity);

		find ("mirrored").transform.position = new Vector3 (-25, -3, 0);
		run ("frames 1");
		// A mirrored piece moved to x -25 appears at x 24 one frame later.
		Assert.Equal (new Vector3 (24, -3, 0), find ("mirrored").transform.position);

		Rigidbody movable = get<Rigidbody> ("movable");
		// A touch from "important" freezes the body, and a touch from Bowling frees it again.
		run ("touch movable important");
		Assert.Equal (RigidbodyConstraints.FreezeAll, movable.constraints);
		run ("touch movable Bowling");
		Assert.Equal (RigidbodyConstraints.None, movable.constraints);

		load ("5");
		// With repeat off, the obstacle stays at x 6 after 20 frames.
		get<Obstacle> ("obstacle").repeat = false;
		run ("frames 20");
		Assert.Equal (6, find ("obstacle").transform.localPosition.x);

		// Not load: the obstacle is placed before its first frame, so its Start keeps z 1.
		Application.LoadLevel ("5");
		Engine.endFrame ();
		find ("obstacle").transform.localPosition = new Vector3 (3, -2, 1);
		run ("frames 12");
		Assert.Equal (3, find ("obstacle").transform.localPosition.x);
	}

	[Fact]
	public void theTurboArrowReplacesTheVelocityOfAllButBalls () {
		load ("6");
		run ("push Bowling 3 0 0", "touch Bowling turbo arrow");
		// For Bowling the turbo arrow sets velocity to (1, 0.5, 0) in place of the pushed (3, 0,
		// 0). A spawned ball keeps its own velocity.
		Assert.Equal (new Vector3 (1, 0.5f, 0), get<Rigidbody> ("Bowling").velocity);
		run ("push ball(Clone) 3 0 0", "touch ball(Clone) turbo arrow");
		Assert.Equal (new Vector3 (3, 0, 0), get<Rigidbody> ("ball(Clone)").velocity);
		// The ball is stopped, and after the three lives are spent the arrow is gone two frames
		// later.
		run ("push ball(Clone) 0 0 0");
		spendLives ();
		run ("frames 2");
		Assert.Null (find ("turbo arrow"));
	}

	[Fact]
	public void theCameraAndTheTrackerFollowTheBall () {
		load ("7");
		find ("Bowling").transform.position = new Vector3 (2, 27.6f, 0);
		run ("frames 1");
		// The camera takes the ball's x and y and sits at z -5. The tracker takes the ball's x.
		Assert.Equal (new Vector3 (2, 27.6f, -5), find ("Main Camera").transform.position);
		Assert.Equal ("13", get<TextMesh> ("tracker").text);
		Assert.Equal (2, find ("tracker").transform.position.x);
		find ("Bowling").transform.position = new Vector3 (2, 10, 0);
		run ("frames 1");
		// At height 10 the tracker moves to x -5000.
		Assert.Equal (-5000, find ("tracker").transform.position.x);
	}

	[Fact]
	public void aKnockedBallSoundsNowAndThenAndParticlesScale () {
		load ("8");
		AudioSource source = get<AudioSource> ("ball(Clone)");
		int sounds = 0;
		// A sound plays on only some touches, between 5 and 50 of 2000. Resetting isPlaying lets
		// the next play be detected.
		for (int i = 0; i < 2000; i++) {
			run ("touch ball(Clone) Bowling");
			if (source.isPlaying) {
				sounds++;
				Assert.Equal ("collision", source.clip.name);
				Assert.InRange (source.pitch, 0.75f, 1.5f);
				source.isPlaying = false;
			}
		}
		Assert.InRange (sounds, 5, 50);
		// Particle start size is checked against 3√3 to four decimal places.
		Assert.Equal (3 * System.MathF.Sqrt (3), get<ParticleSystem> ("particles").startSize, 4);
	}
}
