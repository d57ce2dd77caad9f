// The scenes, in their plainest form: blank boxes for art, the names the scripts look up, and the
// fields set as Unity's inspector would. Prefabs are built under an inactive holder.
using System.Collections.Generic;
using System.Linq;
using AnimationOrTween;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// An inactive root made at the start of the main scene. Objects under it are never active in
	/// the hierarchy, so their behaviours don't wake and Screen skips them, while Instantiate can
	/// still copy them. Every builder that uses it must run after MainScene sets it.
	/// </summary>
	static GameObject holder;

	public static void Register()
	{
		Engine.RegisterScene("loading", Loading);
		Engine.RegisterScene("main", MainScene);
		RegisterLevels();
	}

	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	/// <summary>
	/// The position is local to the parent, or the world position for a root; yaw turns the object
	/// that many degrees about the up axis.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, Vector3 position = default(Vector3), float yaw = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		go.transform.localRotation = Quaternion.AngleAxis(yaw, Vector3.up);
		return go;
	}

	/// <summary>
	/// Scenes are built before anything wakes, so a behaviour put on a hidden object waits until
	/// the object is shown.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent = null)
	{
		GameObject go = Go(name, parent);
		go.SetActive(false);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Add<UILabel>(Go(name, parent));
		label.text = text;
		return label;
	}

	/// <summary>
	/// The message goes to target's GameObject, so any behaviour there with a method named function
	/// may answer, not only target.
	/// </summary>
	static GameObject Button(GameObject parent, string name, Component target, string function)
	{
		UIButtonMessage message = Add<UIButtonMessage>(Go(name, parent));
		message.target = target.gameObject;
		message.functionName = function;
		return message.gameObject;
	}

	// A button whose UIPlayTweens show one object and hide another.
	static GameObject Opens(GameObject button, GameObject show, GameObject hide = null)
	{
		// EnableThenPlay activates a hidden target first, so the object to show can start hidden.
		if (show != null)
		{
			UIPlayTween open = Add<UIPlayTween>(button);
			open.tweenTarget = show;
			open.ifDisabledOnPlay = EnableCondition.EnableThenPlay;
		}
		if (hide != null)
		{
			// The second tween plays on the object to hide and deactivates it once it has played
			// forward.
			UIPlayTween close = Add<UIPlayTween>(button);
			close.tweenTarget = hide;
			close.disableWhenFinished = DisableCondition.DisableAfterForward;
		}
		return button;
	}

	static AudioSource Sound(GameObject parent, string name, float length, bool loop = false)
	{
		AudioSource source = Add<AudioSource>(Go(name, parent));
		source.clip = new AudioClip(name, length);
		source.loop = loop;
		return source;
	}

	static GameObject Box(GameObject parent, string name, Vector3 center, Vector3 size, bool trigger)
	{
		GameObject go = Go(name, parent, center);
		BoxCollider box = Add<BoxCollider>(go);
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	static void Loading()
	{
		// The loading script gets a 30 s music clip and three objects, all at the root.
		LoadingScene scene = Add<LoadingScene>(Go("LoadingScene"));
		scene.bgAudio = new AudioClip("loading music", 30);
		scene.movieObj = Go("movie");
		scene.aniObj = Go("boot animation");
		scene.loadingObj = Label(null, "loading", "Loading...").gameObject;
	}

	static void MainScene()
	{
		// The holder is made first, since BuildPlayer and BuildUI put prefabs under it.
		holder = Hidden("prefabs");
		GameObject music = Go("Music");
		Sound(music, "Coin", 0.3f);
		Sound(music, "trigger skill", 1);

		AudioPlayer audio = Add<AudioPlayer>(Go("AudioPlayer"));
		audio.uiMusic = Sound(audio.gameObject, "ui music", 60, true);
		audio.gameMusic = Sound(audio.gameObject, "game music", 60, true);
		audio.cheer = Sound(audio.gameObject, "cheer", 3);
		audio.rewardLife = Sound(audio.gameObject, "reward life", 1);
		audio.getTreasure = Sound(audio.gameObject, "get treasure", 1);
		audio.levelEndEffect = Sound(audio.gameObject, "level end", 2);
		audio.deadEffect = Sound(audio.gameObject, "dead", 1);
		audio.treasureEffects = new List<AudioSource>();
		// Eleven treasure sounds, "treasure 0" to "treasure 10".
		for (int i = 0; i < 11; i++) audio.treasureEffects.Add(Sound(audio.gameObject, "treasure " + i, 1));

		Player player = BuildPlayer();
		GameManager manager = Add<GameManager>(Go("GameManager"));
		// The three characters, char0 to char2, are children of the player's roles object.
		manager.characters = new[] { Go("char0", player.rolesTrans.gameObject), Go("char1", player.rolesTrans.gameObject), Go("char2", player.rolesTrans.gameObject) };
		manager.levelNames = new[] { "level 1", "level 2" };
		manager.levelStarTreasures = new[] { 2, 4, 6, 8, 9 };
		manager.levelStarResurrects = new[] { 4, 3, 2, 1, 1 };

		AudioManager audioManager = Add<AudioManager>(audio.gameObject);
		audioManager.musics = new List<AudioSource> { audio.uiMusic, audio.gameMusic, audio.cheer };

		// The builders run before the effect list is gathered below, so the sounds they make count
		// as effects.
		BuildRoads(player);
		BuildCamera();
		BuildUI();
		// Every other sound the scene holds is an effect.
		audioManager.effects = Engine.Objects.Select(go => go.GetComponent<AudioSource>()).Where(a => a != null && !audioManager.musics.Contains(a)).ToList();
	}

	static Player BuildPlayer()
	{
		GameObject go = Go("Player");
		// Puts the player on the layer named "Player".
		go.layer = LayerMask.NameToLayer("Player");
		CharacterController controller = Add<CharacterController>(go);
		controller.radius = 2;
		controller.height = 6;
		Add<Scoll>(go);
		GameObject roles = Go("roles", go);
		Animation animation = Add<Animation>(roles);
		foreach (string clip in new[] { "run", "jump", "slide", "skate", "idle", "cheer" })
			animation.AddClip(new AnimationClip(clip, clip == "run" ? 0.8f : 1f), clip);
		ModelControl model = Add<ModelControl>(roles);
		model.ani = animation;
		model.runName = "run"; model.jumpName = "jump"; model.slideName = "slide";
		model.skateName = "skate"; model.idleName = "idle"; model.cheerName = "cheer";
		GameObject sounds = Go("sounds", go);
		model.hitWallSound = Sound(sounds, "hit wall", 1);
		model.slideSound = Sound(sounds, "slide", 1);
		model.fallSound = Sound(sounds, "fall", 1);
		model.runSound = Sound(sounds, "run", 1);
		model.jumpSound = Sound(sounds, "jump", 0.5f);
		GameObject ragdoll = Go("ragdoll", holder);
		// The ragdoll prefab under the holder carries its own Rigidbody as rig.
		Add<RagdollController>(ragdoll).rig = Add<Rigidbody>(ragdoll);
		model.ragdollPrefab = ragdoll;

		Player player = Add<Player>(go);
		player.rolesTrans = roles.transform;
		player.m_headTransform = Go("head", go, V(0, 5, 0)).transform;
		player.invincibleObj = Go("invincible effect", go);
		player.magnetObj = Go("magnet effect", go);
		player.canRun = true;
		// minSpeed and moveSpeed both start at 30, half of maxSpeed.
		player.minSpeed = player.moveSpeed = 30;
		player.maxSpeed = 60;
		player.m_accelerationSpeed = 80;
		player.sensorSpeed = 10;
		player.jumpGravity = -60;
		player.deathForce = V(0, 10, 5);

		DeadFXController fx = Add<DeadFXController>(Go("DeadFX"));
		fx.hitParticle = Add<ParticleSystem>(Go("hit", fx.gameObject));
		fx.fallGroundEffectEmitter = Add<ParticleEmitter>(Go("fall ground", fx.gameObject));
		fx.shiftEffectEmitter = Add<ParticleEmitter>(Go("shift", fx.gameObject));
		fx.slideEffectEmitter = Add<ParticleEmitter>(Go("slide", fx.gameObject));
		fx.eatTreasureEmitter = Add<ParticleEmitter>(Go("eat treasure", fx.gameObject));
		fx.shineFxEmitter = Add<ParticleEmitter>(Go("shine", fx.gameObject));
		return player;
	}

	static CameraAttribute Attribute(float distance, float height, float fog, Color color, float far, float jump)
	{
		// Slide height is 4 below height, level-end height 8 above it, and the fog ends at three
		// times its start; one colour serves for both fog and background. attribute1 (height 12,
		// fog 100) gives 8, 20 and fog 100 to 300.
		return new CameraAttribute
		{
			distance = distance, height = height, slideHeight = height - 4, levelEndHeight = height + 8,
			rotationDamping = 3, heightDamping = 2, fogStart = fog, fogEnd = fog * 3,
			fogColor = color, backgroudColor = color, cameraFarValue = far, bloomIntensity = 0.5f, jumpSpeed = jump
		};
	}

	static void BuildCamera()
	{
		// The MainCamera tag is what Camera.main finds.
		GameObject go = Go("Main Camera", null, V(0, 12, -25));
		go.tag = "MainCamera";
		Add<Camera>(go);
		smoothfollow follow = Add<smoothfollow>(go);
		follow.attribute1 = Attribute(25, 12, 100, new Color(0.6f, 0.7f, 0.9f), 600, 30);
		follow.attribute2 = Attribute(28, 14, 80, new Color(0.9f, 0.6f, 0.4f), 500, 32);
		follow.attribute3 = Attribute(30, 16, 60, new Color(0.3f, 0.3f, 0.4f), 400, 34);
		follow.attribute4 = Attribute(32, 18, 40, new Color(0.2f, 0.5f, 0.2f), 300, 36);
		follow.forestAttribute = Attribute(22, 10, 50, new Color(0.1f, 0.4f, 0.1f), 350, 28);
		follow.bloomComps = new[] { Add<BloomAndLensFlares>(go) };
		follow.fogSpeed = 1;
		follow.lookVector = V(0, -0.2f, 0);
		GameObject path = Go("camera path");
		// Four points at height 25 on a square around the origin; for i = 0 to 3 they sit at x,z =
		// (0,-60), (60,0), (0,60) and (-60,0).
		for (int i = 0; i < 4; i++) Go("point " + i, path, V(i == 1 ? 60 : i == 3 ? -60 : 0, 25, i == 0 ? -60 : i == 2 ? 60 : 0));
		follow.pathController = Add<SplineController>(path);
		follow.wanderTarget = Go("wander target", null, V(0, 0, 10)).transform;
		// The position target is the same wander target transform, at (0, 0, 10).
		follow.positionTrans = follow.wanderTarget;
	}
}
