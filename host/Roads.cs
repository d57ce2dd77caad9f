// The road pieces of the main scene: the start road, the fall trigger, and the prefabs that the
// pool copies. The player runs along a piece's +z; lanes sit at x = -10, 0 and 10 on a floor 30 wide
// whose top is y = 0.
using UnityEngine;

public static partial class Scenes
{
	static GameObject Floor(GameObject parent, float x, float z, float width, float length)
	{
		return Box(parent, "floor", V(x, -1, z), V(width, 2, length), false);
	}

	// A coin that the player collects, with the wider box that a magnet pulls it from.
	static GameObject Coin(GameObject parent, Vector3 position)
	{
		GameObject coin = Box(parent, "coin", position, V(2, 2, 2), true);
		Add<CoinTrigger>(coin);
		Add<CoinController>(coin).coinBody = Go("coin body", coin).transform;
		Add<CoinMove>(Box(coin, "coin magnet", Vector3.zero, V(40, 10, 40), true));
		return coin;
	}

	static GameObject CoinRows(GameObject parent, float from, int count)
	{
		GameObject coins = Go("coins", parent);
		for (int lane = -1; lane <= 1; lane++)
		{
			GameObject row = Go("coin row", coins);
			for (int i = 0; i < count; i++) Coin(row, V(lane * 10, 2, from + i * 5));
		}
		return coins;
	}

	static GameObject Trap(GameObject group, string name, Vector3 center, Vector3 size, bool slide, bool jump, bool wall)
	{
		TrapTrigger trap = Add<TrapTrigger>(Box(group, name, center, size, true));
		trap.slideThrough = slide;
		trap.jumpThrough = jump;
		trap.invincibleThrough = true;
		trap.isHitWall = wall;
		return trap.gameObject;
	}

	// A group of trap variants across the road at z; ObjectUtil shows one of them.
	static GameObject Traps(GameObject parent, string name, float z)
	{
		GameObject group = Go(name, parent);
		Trap(group, "jump bar", V(0, 1, z), V(30, 2, 2), false, true, false);
		Trap(group, "slide bar", V(0, 3, z), V(30, 6, 2), true, false, true);
		Trap(group, "block", V(0, 3, z), V(8, 6, 2), false, false, true);
		return group;
	}

	static ObjectUtil Piece(GameObject root, Vector3 end, float endYaw, float coinsFrom, float trapZ)
	{
		RoadUtil road = Add<RoadUtil>(root);
		road.m_start = Go("start", root).transform;
		road.m_end = Go("end", root, end, endYaw).transform;
		Add<StreetUtil>(root).myRoadUtil = road;
		ObjectUtil objects = Add<ObjectUtil>(root);
		objects.coin = CoinRows(root, coinsFrom, 4);
		objects.traps = new[] { Traps(root, "traps", trapZ) };
		return objects;
	}

	static GameObject Straight(string name, float trapZ)
	{
		GameObject root = Go(name, holder);
		ObjectUtil objects = Piece(root, V(0, 0, 60), 0, 8, trapZ);
		objects.traps = new[] { objects.traps[0], Traps(root, "traps 2", trapZ + 10) };
		Floor(root, 0, 30, 30, 60);
		Add<CanHitTrigger>(Box(root, "can hit", V(0, 3, 1), V(30, 30, 2), true)).canHit = true;
		RoadEnd(Box(root, "road end", V(0, 3, 56), V(30, 30, 2), true), 0);
		return root;
	}

	// A runner who dies further on revives on the road below this box, facing the yaw.
	static void RoadEnd(GameObject box, float yaw)
	{
		Add<RoadEndTrigger>(box);
		Go("revive point", box, V(0, -3, 0), yaw);
	}

	static GameObject Turn(GameObject root, string name, Vector3 center)
	{
		GameObject turn = Box(root, name, center, V(30, 30, 30), true);
		turn.tag = "turn box";
		return turn;
	}

	// A bend to one side: the player must turn in its turn box or fall off its end.
	static GameObject Corner(string name, bool left)
	{
		GameObject root = Go(name, holder);
		Piece(root, V(left ? -45 : 45, 0, 45), left ? -90 : 90, 5, 20);
		Floor(root, 0, 15, 30, 30);
		Floor(root, left ? -15 : 15, 45, 60, 30);
		Turn(root, left ? "turn_left" : "turn_right", V(0, 3, 45));
		RoadEnd(Box(root, "road end", V(left ? -40 : 40, 3, 45), V(2, 30, 30), true), left ? -90 : 90);
		return root;
	}

	// A junction: the road ends in a crossbar with an exit to each side, side1 left and side2 right,
	// and a wall ahead.
	static GameObject Street(string name, string turn)
	{
		GameObject root = Go(name, holder);
		Piece(root, V(-45, 0, 55), -90, 5, 25);
		StreetUtil street = root.GetComponent<StreetUtil>();
		street.side1 = root.GetComponent<RoadUtil>().m_end;
		street.side2 = Go("side2", root, V(45, 0, 55), 90).transform;
		Floor(root, 0, 20, 30, 40);
		Floor(root, 0, 55, 90, 30);
		Box(root, "wall", V(0, 5, 72), V(90, 10, 4), false);
		Add<CanHitTrigger>(Box(root, "can hit", V(0, 3, 1), V(30, 30, 2), true)).canHit = true;
		Turn(root, turn, V(0, 3, 55));
		for (int side = 1; side <= 2; side++)
		{
			StreetEndTrigger exit = Add<StreetEndTrigger>(Box(root, "street end " + side, V(side == 1 ? -40 : 40, 3, 55), V(2, 30, 30), true));
			exit.myStreetUtil = street;
			exit.index = side;
			RoadEnd(exit.gameObject, side == 1 ? -90 : 90);
		}
		return root;
	}

	// A straight piece between the two themes: its LevelTrigger changes the camera's level.
	static GameObject Transition(string name, int level)
	{
		GameObject root = Go(name, holder);
		Piece(root, V(0, 0, 60), 0, 8, 40);
		StreetUtil street = root.GetComponent<StreetUtil>();
		street.side1 = root.GetComponent<RoadUtil>().m_end;
		Floor(root, 0, 30, 30, 60);
		Add<LevelTrigger>(Box(root, "level trigger", V(0, 3, 20), V(30, 30, 2), true)).level = level;
		StreetEndTrigger exit = Add<StreetEndTrigger>(Box(root, "street end 1", V(0, 3, 58), V(30, 30, 2), true));
		exit.myStreetUtil = street;
		exit.index = 1;
		return root;
	}

	static void BuildRoads(Player player)
	{
		GameObject start = Go("start road");
		Floor(start, 0, 30, 30, 100);
		MapManager map = Add<MapManager>(Go("MapManager"));
		map.startRoad = start;
		map.startPoint = Go("start point", start, V(0, 0, 80)).transform;
		player.startRoad = start.transform;
		Add<FallTrigger>(Box(null, "fall", V(0, -40, 0), V(100000, 10, 100000), true));

		RoadManager roads = Add<RoadManager>(map.gameObject);
		roads.turn1 = roads.turn2 = new[] { Street("street both", "turn_both"), Street("street left", "turn_left") };
		roads.normalTurn1 = roads.normalTurn2 = new[] { Corner("corner left", true), Corner("corner right", false) };
		roads.normal1 = roads.normal2 = new[] { Straight("straight a", 35), Straight("straight b", 25) };
		roads.level1to2 = Transition("to level 2", 2);
		roads.level2to1 = Transition("to level 1", 1);
		ObjectPool pool = Add<ObjectPool>(Go("ObjectPool"));
		pool.prefabs = new[] { roads.turn1[0], roads.turn1[1], roads.normalTurn1[0], roads.normalTurn1[1], roads.normal1[0], roads.normal1[1], roads.level1to2, roads.level2to1 };
	}
}
