using Data;
using EVROVEL.Game;
using EVROVEL.Game.FX;
using Host;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
	public class EvrovelTests : Fresh
	{
		readonly Shell shell = new Shell ();

		public EvrovelTests () { shell.Start ("evrovel"); Random.InitState (7); Engine.Step (); }

		static PlayerBehavior Ball { get { return Object.FindObjectOfType<PlayerBehavior> (); } }
		static string Label (string _name) { return Shell.Find<Text> (_name).text; }

		// a falling item or obstacle spawned where the ball is, as the generators spawn them above
		static GameObject DropOnBall (string _prefab)
		{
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
			Assert.True (left.position.y < top - 3);
			shell.Command ("up");
			shell.Command ("wait 2");
			Assert.True (left.position.y > top - 0.5f);

			long score = Ball.score;
			DropOnBall ("Item");
			shell.Command ("wait 0.1");
			Assert.True (Ball.score > score);
			Assert.True (Ball.transform.localScale.x < 1);
			Assert.Equal (Ball.score.ToString (), Label ("BestScore"));
		}

		[Fact]
		public void AnObstacleEndsTheRunAndRetryShowsTheKeptBest ()
		{
			PlayerBehavior ball = Ball;
			ball.increaseScore (7);
			DropOnBall ("Obstacle");
			shell.Command ("wait 0.5");
			Assert.False (GameControl.isPlaying ());
			Assert.Equal (1, SavedData.Instance.playFinishCount);
			Assert.Equal (7, SavedData.Instance.bestScore);
			Assert.Equal (7, GameResult.Last.score);

			GameControl.gameOver (ball, true);		// a second hit after the end
			Assert.Equal (1, SavedData.Instance.playFinishCount);
			shell.Command ("wait 1.5");
			Assert.True (ball == null);

			shell.Command ("tap Retry");
			shell.Command ("wait 0.1");
			Assert.True (GameControl.isPlaying ());
			Assert.Equal ("0", Label ("Score"));
			Assert.Equal ("7", Label ("BestScore"));
		}

		[Fact]
		public void LeavingTheFieldEndsTheRun ()
		{
			Ball.transform.position = new Vector3 (5.6f, 0, 0);
			shell.Command ("wait 0.1");
			Assert.False (GameControl.isPlaying ());
			Assert.Equal (1, SavedData.Instance.playFinishCount);
		}

		[Fact]
		public void APillarStopsAtItsLimitsAndATouchHoldsItForTwoSteps ()
		{
			PillarControl pillar = GameObject.Find ("RightPillar").GetComponent<PillarControl> ();
			pillar.pillarMaxFluctuation = 0;
			pillar.pillarRigidbody.position = new Vector2 (1.3f, 4.5f);		// carried past the top
			pillar.onTouchInput ();
			pillar.onFixedUpdate ();
			Assert.Equal (pillar.lowerVelocity, pillar.pillarRigidbody.velocity);
			pillar.onFixedUpdate ();
			Assert.Equal (pillar.lowerVelocity, pillar.pillarRigidbody.velocity);
			pillar.onFixedUpdate ();
			Assert.Equal (Vector2.zero, pillar.pillarRigidbody.velocity);		// rising again, but already at the top
			Assert.Equal (pillar.upperPillarLimit, pillar.pillarRigidbody.position.y, 3);
		}

		[Fact]
		public void AnInstantiatedPrefabPointsAtItsOwnParts ()
		{
			GameObject prefab = Resources.Load<GameObject> ("Evrovel/Item");
			GameObject copy = Object.Instantiate (prefab);
			FusedParticle part = copy.GetComponent<ItemBehavior> ().particlePart;
			Assert.Same (copy.transform, part.transform.parent);
			Assert.NotSame (prefab.GetComponent<ItemBehavior> ().particlePart, part);
			Assert.Same (prefab.GetComponent<ItemBehavior> ().destroyFX, copy.GetComponent<ItemBehavior> ().destroyFX);
		}

		[Fact]
		public void CoroutinesByNameAndDelayedDestroysRunOnGameTime ()
		{
			GameObject fused = new GameObject ("fused");
			fused.AddComponent<FusedObject> ().destroyIn (1);
			GameObject fx = new GameObject ("fx");
			fx.transform.SetParent (new GameObject ("Slots").transform);
			fx.AddComponent<ParticleSystem> ().startLifetime = 0.5f;		// 1 s of emission, then 0.5 s of life
			fx.AddComponent<ParticleEffect> ();
			Engine.Run (0.9f);
			Assert.True (fused != null && fx != null);
			Engine.Run (0.2f);
			Assert.True (fused == null);
			Assert.False (fused);
			Assert.True (fx != null);
			Engine.Run (0.5f);
			Assert.True (fx == null);
		}
	}
}
