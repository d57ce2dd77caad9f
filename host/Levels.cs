// The level scenes, loaded beside the main scene: each a LevelController root holding its road. The
// player starts at the origin on the main scene's start road, running along +z.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterLevels()
	{
		Engine.RegisterScene("level Tutorial", Tutorial);
		Engine.RegisterScene("level 1", () => Story("level 1", 2));
		Engine.RegisterScene("level 2", () => Story("level 2", 3));
	}

	static LevelController LevelRoot(string name)
	{
		LevelController level = Add<LevelController>(Go(name));
		return level;
	}

	static GameObject Hint(GameObject root, TutorialType type, Vector3 center, float yaw = 0)
	{
		GameObject hint = Box(root, type + " tutorial", center, V(30, 30, 4), true);
		hint.transform.localRotation = Quaternion.AngleAxis(yaw, Vector3.up);
		Add<TutorialTrigger>(hint).type = type;
		return hint;
	}

	static GameObject Treasure(GameObject root, Vector3 center, float yaw = 0, float width = 30)
	{
		GameObject treasure = Box(root, "treasure", center, V(width, 6, 2), true);
		treasure.transform.localRotation = Quaternion.AngleAxis(yaw, Vector3.up);
		Add<TreasureTrigger>(treasure);
		return treasure;
	}

	// A short road with a turn to the left; each hint stands before its obstacle.
	static void Tutorial()
	{
		LevelController level = LevelRoot("level Tutorial");
		GameObject root = level.gameObject;
		Floor(root, 0, 120, 30, 260);
		Floor(root, -200, 245, 430, 30);
		Hint(root, TutorialType.slide, V(0, 3, 10));
		GameObject traps = Go("traps", root);
		Trap(traps, "slide bar", V(0, 3, 60), V(30, 6, 2), true, false, false);
		Hint(root, TutorialType.jump, V(0, 3, 90));
		Trap(traps, "jump bar", V(0, 1, 140), V(30, 2, 2), false, true, false);
		Hint(root, TutorialType.turn, V(0, 3, 190));
		Turn(root, "turn_left", V(0, 3, 245));
		Hint(root, TutorialType.tilt, V(-80, 3, 245), -90);
		Trap(traps, "block", V(-140, 3, 235), V(2, 6, 8), false, false, true);
		Hint(root, TutorialType.collectTreasure, V(-180, 3, 245), -90);
		level.treasures = new[] { Treasure(root, V(-230, 3, 245), 90) };
		Add<TutorialEndTrigger>(Box(root, "tutorial end", V(-300, 3, 245), V(2, 30, 30), true));
	}

	// A trap whose animation replays after its delay each time it is shown.
	static T Animated<T>(GameObject root, string name, float z, bool slide, bool jump) where T : MonoBehaviour, new()
	{
		GameObject trap = Trap(root, name, V(0, slide ? 3 : 1, z), V(30, slide ? 6 : 2, 2), slide, jump, false);
		Add<Animation>(trap).AddClip(new AnimationClip(name, 1), name);
		return Add<T>(trap);
	}

	// A long road along +z: ten treasures in the middle lane (the last past the wall, in the free
	// lane), traps of each kind, the power-ups, the camera's triggers and the end.
	static void Story(string name, int cameraLevel)
	{
		LevelController level = LevelRoot(name);
		GameObject root = level.gameObject;
		Floor(root, 0, 520, 30, 920);
		Add<LevelTrigger>(Box(root, "level trigger", V(0, 3, 50), V(30, 30, 2), true)).level = cameraLevel;
		level.treasures = new GameObject[10];
		float[] at = { 100, 200, 260, 350, 420, 520, 600, 680, 760, 840 };
		for (int i = 0; i < 10; i++) level.treasures[i] = Treasure(root, V(i < 9 ? 0 : 10, 3, at[i]), 0, 8);
		Trap(root, "jump bar", V(0, 1, 150), V(30, 2, 2), false, true, false);
		Add<TreasureCheckTrigger>(Box(root, "treasure check", V(0, 3, 300), V(30, 30, 2), true));
		Animated<Trap02Controller>(root, "trap02", 380, true, false).delay = 0.5f;
		Add<InvincibleTrigger>(Box(root, "invincible", V(0, 3, 430), V(8, 6, 2), true));
		Trap08Controller trap08 = Add<Trap08Controller>(Go("trap08", root, V(0, 8, 480)));
		GameObject body = Trap(trap08.gameObject, "body", Vector3.zero, V(10, 4, 10), false, false, true);
		body.AddComponent<Rigidbody>().isKinematic = true;
		trap08.body = body.transform;
		Add<Trap08ActivateTrigger>(Box(root, "trap08 activate", V(0, 1, 465), V(30, 2, 50), true)).body = body.transform;
		Add<MagnetTrigger>(Box(root, "magnet", V(0, 3, 550), V(8, 6, 2), true));
		for (int i = 0; i < 4; i++) Coin(root, V(i % 2 == 0 ? -10 : 10, 2, 580 + i * 8));
		Animated<Trap13Enter>(root, "trap13", 650, false, true).delay = 0.5f;
		Add<AroundController>(Box(root, "around", V(0, 3, 700), V(30, 30, 2), true)).shift = -20;
		Add<CanHitTrigger>(Box(root, "can hit", V(0, 3, 740), V(30, 30, 2), true)).canHit = true;
		Box(root, "wall", V(-5, 5, 800), V(20, 10, 4), false);
		LevelEndTrigger end = Add<LevelEndTrigger>(Box(root, "level end", V(0, 3, 900), V(30, 30, 2), true));
		end.treasureDiamond = Go("treasure diamond", end.gameObject);
		end.completeDiamond = Go("complete diamond", end.gameObject);
	}
}
