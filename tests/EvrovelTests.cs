/*
 * Plays the evrovel arcade through the shell. Each test starts the scene, seeds Random with 7 and
 * steps the engine once, then sinks pillars with touches, drops item or obstacle prefabs onto the
 * ball, and checks score, the saved best and the game-over state. The last test calls one pillar's
 * input and fixed-update methods directly to follow its limits step by step.
 */
using Data;
using EVROVEL.Game;
using Host;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
	public class EvrovelTests : Fresh
	{

		/// <summary>
		/// The fixed seed keeps the generators' draws the same on every run.
		/// </summary>
		public EvrovelTests () { shell.Start ("evrovel"); Random.seed = 7; Engine.Step (); }

		/// <summary>
		/// Looked up on each use rather than kept, so it follows whatever ball object exists at
		/// that moment.
		/// </summary>
		static PlayerBehavior Ball { get { return Object.FindObjectOfType<PlayerBehavior> (); } }

		// a falling item or obstacle spawned where the ball is, as the generators spawn them above
		static GameObject DropOnBall (string _prefab)
		{
			// Spawned at the ball's position so it hits at once instead of falling from above.
			return (GameObject)Object.Instantiate (Resources.Load<GameObject> ("Evrovel/" + _prefab), Ball.transform.position, Quaternion.identity);
		}

		[Fact]
		public void TheArcadePlays ()
		{
			GameObject.Find ("ObstacleGenerator").SetActive (false);		// no chance end to this run:
			Ball.transform.position = new Vector3 (-1.3f, 6, 0);				// no obstacles, no corner to glance off
			shell.Command ("wait 2");
			ItemBehavior item = Object.FindObjectOfType<ItemBehavior> ();
			float y = item.transform.position.y;
			shell.Command ("wait 0.1");
			Assert.True (item.transform.position.y < y);

			Transform left = GameObject.Find ("LeftPillar/Bar").transform;
			float top = left.position.y;
			shell.Command ("down 100 600");
			shell.Command ("wait 1");
			// A held touch sinks the left bar more than 3 units within 1 s; 2 s after release it
			// is back within 0.5 of the top.
			Assert.True (left.position.y < top - 3);
			shell.Command ("up");
			shell.Command ("wait 2");
			Assert.True (left.position.y > top - 0.5f);

			long score = Ball.score;
			DropOnBall ("Item");
			shell.Command ("wait 0.1");
			// An item raises the score, shrinks the ball below scale 1, and the best label follows
			// the new score.
			Assert.True (Ball.score > score);
			Assert.True (Ball.transform.localScale.x < 1);
			Assert.Equal (Ball.score.ToString (), Label ("BestScore"));
		}

		[Fact]
		public void AnObstacleEndsTheRunAndRetryShowsTheKeptBest ()
		{
			PlayerBehavior ball = Ball;
			// Scored 7 before the hit so the save, the result and the best label can all be
			// checked against 7.
			ball.increaseScore (7);
			DropOnBall ("Obstacle");
			shell.Command ("wait 0.5");
			Assert.False (GameControl.isPlaying ());
			Assert.Equal (1, SavedData.Instance.playFinishCount);
			Assert.Equal (7, SavedData.Instance.bestScore);
			Assert.Equal (7, GameResult.Last.score);

			GameControl.gameOver (ball, true);		// a second hit after the end
			// A second gameOver after the end does not count another finished play.
			Assert.Equal (1, SavedData.Instance.playFinishCount);
			shell.Command ("wait 1.5");
			// A destroyed Unity object compares equal to null, so this shows the ball was removed.
			Assert.True (ball == null);

			shell.Command ("tap Retry");
			shell.Command ("wait 0.1");
			Assert.True (GameControl.isPlaying ());
			Assert.Equal ("0", Label ("Score"));
			Assert.Equal ("7", Label ("BestScore"));
		}

		[Fact]
		public void ASunkPillarRollsTheBallOffTheFieldAndEndsTheRun ()
		{
			GameObject.Find ("ObstacleGenerator").SetActive (false);
			shell.Command ("wait 1");
			shell.Command ("down 100 600");		// the left pillar sinks under the ball
			shell.Command ("wait 1.6");
			Assert.True (Ball.transform.position.x < -1.2f);
			shell.Command ("wait 2");
			Assert.False (GameControl.isPlaying ());
			Assert.Equal (1, SavedData.Instance.playFinishCount);
		}

		[Fact]
		public void APillarStopsAtItsLimitsAndATouchHoldsItForTwoSteps ()
		{
			PillarControl pillar = GameObject.Find ("RightPillar").GetComponent<PillarControl> ();
			// Zero fluctuation leaves only the pillar's own velocities; the position starts above
			// the upper limit.
			pillar.pillarMaxFluctuation = 0;
			pillar.pillarRigidbody.position = new Vector2 (1.3f, 4.5f);		// carried past the top
			pillar.onTouchInput ();
			pillar.onFixedUpdate ();
			// After a touch, two fixed steps move at lowerVelocity; on the third the pillar would
			// rise, but it is already at the top, so velocity is zero and y sits on
			// upperPillarLimit.
			Assert.Equal (pillar.lowerVelocity, pillar.pillarRigidbody.velocity);
			pillar.onFixedUpdate ();
			Assert.Equal (pillar.lowerVelocity, pillar.pillarRigidbody.velocity);
			pillar.onFixedUpdate ();
			Assert.Equal (Vector2.zero, pillar.pillarRigidbody.velocity);		// rising again, but already at the top
			Assert.Equal (pillar.upperPillarLimit, pillar.pillarRigidbody.position.y, 3);
		}
	}
}
