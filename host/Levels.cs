// The level scenes, loaded beside the main scene: each a LevelController root holding its road. The
// player starts at the origin on the main scene's start road, running along +z.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterLevels()
	{
		Engine.RegisterScene("level Tutorial", Tutorial);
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

	static GameObject Treasure(GameObject root, Vector3 center, float yaw = 0)
	{
		GameObject treasure = Box(root, "treasure", center, V(30, 6, 2), true);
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
		Hint(root, TutorialType.tilt, V(-80, 3, 245), 90);
		Trap(traps, "block", V(-140, 3, 235), V(2, 6, 8), false, false, true);
		Hint(root, TutorialType.collectTreasure, V(-180, 3, 245), 90);
		level.treasures = new[] { Treasure(root, V(-230, 3, 245), 90) };
		Add<TutorialEndTrigger>(Box(root, "tutorial end", V(-300, 3, 245), V(2, 30, 30), true));
	}
}
