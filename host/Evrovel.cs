// The scenes of the EVROVEL arcade, built in code as the Unity editor would have saved them.
using DG.Tweening;
using EVROVEL.Game;
using EVROVEL.Game.FX;
using EVROVEL.Util;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
	public static class Evrovel
	{
		/// <summary>
		/// Both scene names are the keys Register hands to Engine.RegisterScene, and Load opens
		/// ARCADE by the same string, so renaming one changes both.
		/// </summary>
		public const string TITLE = "EvrovelTitle", ARCADE = "EvrovelArcade";

		/// <summary>
		/// Register has to run before Load: Arcade calls Resources.Load on "Evrovel/Item" and
		/// "Evrovel/Obstacle", and those resolve only to the builders registered here.
		/// </summary>
		public static void Register ()
		{
			Engine.RegisterScene (TITLE, () => { });		// build index 0; the arcade is index 1, which retry reloads
			Engine.RegisterScene (ARCADE, Arcade);
			// The registration order of the three prefabs does not matter as long as all three
			// come before the first load, because Falling loads DestroyFX only when its own
			// builder runs.
			Build.Prefab ("Evrovel/DestroyFX", () =>
			{
				SelfDestructiveComponent fx = Build.Particle<SelfDestructiveComponent> (null, "DestroyFX");
				fx.lifeTime = 1;
				return fx.gameObject;
			});
			Build.Prefab ("Evrovel/Item", () => Falling ("Item", true));
			Build.Prefab ("Evrovel/Obstacle", () => Falling ("Obstacle", false));
		}

		/// <summary>
		/// Load goes straight to the arcade and never opens the empty title scene.
		/// </summary>
		public static void Load () { SceneManager.LoadScene (ARCADE); }

		static void Arcade ()
		{
			Camera camera = Build.Camera (10);
			GameObject cam = camera.gameObject;

			GameControl control = Build.Add<GameControl> ("GameControl");
			control.gameObject.AddComponent<FeverControl> ();
			control.leftPillar = Pillar ("LeftPillar", -1.3f);
			control.rightPillar = Pillar ("RightPillar", 1.3f);

			Transform canvas = Build.Canvas ();
			// The player starts at (-0.2, 6), above both pillar tops at y 4, so it drops onto
			// them.
			GameObject ball = Build.Go ("Player", null, -0.2f, 6);
			ball.tag = "Player";
			cam.AddComponent<ELNOVO.util.CameraController> ();		// the device camera's picture on the ball
			ball.AddComponent<SpriteRenderer> ().sprite = Build.Blank ("Ball");
			ball.AddComponent<Rigidbody2D> ();
			// Each run creates a new material with bounciness 0.4, assigned to this collider only.
			ball.AddComponent<CircleCollider2D> ().sharedMaterial = new PhysicsMaterial2D { bounciness = 0.4f };
			PlayerBehavior player = ball.AddComponent<PlayerBehavior> ();
			player.scoreCounter = Build.Text ("Score", canvas, 360, 1200);
			player.bestScoreCounter = Build.Text ("BestScore", canvas, 600, 1200);
			player.selfFuse = ball.AddComponent<FusedObject> ();
			player.particlePart = Particle (ball.transform);
			// The scale-to-zero tween is built paused with auto-kill off, so it stays alive and
			// can be found later by the id "death_anim" or by the ball as its target.
			ball.transform.DOScale (Vector3.zero, 0.5f).SetTarget (ball).SetId ("death_anim").SetAutoKill (false).Pause ();

			// TouchControl sits on the camera object and is given both the camera and GameControl
			// directly rather than finding them.
			TouchControl touch = cam.AddComponent<TouchControl> ();
			touch.screenCamera = camera;
			touch.gameControl = control;

			// Each generator gets a one-element array holding the prefab that Resources.Load makes
			// the registered builder produce.
			Build.Add<ItemGenerator> ("ItemGenerator").itemsToGenerate = new[] { Resources.Load<GameObject> ("Evrovel/Item") };
			ObstacleGenerator obstacles = Build.Add<ObstacleGenerator> ("ObstacleGenerator");
			obstacles.itemsToGenerate = new[] { Resources.Load<GameObject> ("Evrovel/Obstacle") };
			// New obstacles come between 1.5 and 3 seconds apart.
			obstacles.minDelayToGenerate = 1.5f;
			obstacles.maxDelayToGenerate = 3f;

			Build.Button ("Retry", canvas, 360, 80, Build.Go ("Buttons").AddComponent<Game.ButtonCallbacks> ().reloadScene);
		}

		// the pillar's top is its body's position; the body is kinematic and moved by PillarControl
		static PillarControl Pillar (string _name, float _x)
		{
			PillarControl pillar = Build.Add<PillarControl> (_name);
			// Worked example: the bar sits at y 4, and its 12-tall box is centred 6 below that, at
			// y -2, so it spans -8 to 4 and its top is the bar's position.
			pillar.pillarRigidbody = Build.Bar (pillar.transform, _x, 4, "Pillar", 12, -6);
			pillar.pillarObject = pillar.pillarRigidbody.transform;
			// The right pillar (x 1.3) gets offset 1 and the left pillar (x -1.3) gets 0.
			pillar.fluctuationTimeOffset = _x > 0 ? 1 : 0;
			return pillar;
		}

		static FusedParticle Particle (Transform _parent)
		{
			FusedParticle part = Build.Particle<FusedParticle> (_parent);
			part.gameObject.AddComponent<IgnoreRotationComponent> ();
			return part;
		}

		// an item to catch or an obstacle to avoid: it falls at its own speed through a trigger
		static GameObject Falling (string _name, bool _bItem)
		{
			// The object has no parent and sits at the origin; the generators place the copies.
			GameObject go = Build.Go (_name);
			go.AddComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Kinematic;
			go.AddComponent<CircleCollider2D> ().isTrigger = true;
			go.AddComponent<ItemMovement> ();
			go.AddComponent<SpinRandomizer> ();
			go.AddComponent<RotationRandomizer> ();
			go.AddComponent<SpriteRenderer> ().sprite = Build.Blank (_name);
			// The label child ignores its parent's rotation and scale, so it keeps its own
			// orientation and size while the piece spins.
			GameObject label = Build.Go ("Label", go.transform);
			label.AddComponent<IgnoreRotationComponent> ();
			label.AddComponent<IgnoreParentScaleComponent> ();
			GameObject fx = Resources.Load<GameObject> ("Evrovel/DestroyFX");
			// Both kinds get the same destroy effect and a particle part; only the behaviour
			// component differs.
			if (_bItem)
			{
				ItemBehavior item = go.AddComponent<ItemBehavior> ();
				item.destroyFX = fx;
				item.particlePart = Particle (go.transform);
			}
			else
			{
				ObstacleBehavior obstacle = go.AddComponent<ObstacleBehavior> ();
				obstacle.destroyFX = fx;
				obstacle.particlePart = Particle (go.transform);
			}
			return go;
		}
	}
}
