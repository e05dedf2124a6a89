// What the stages of the other modes load beside the campaign's: enemy points of every kind (shield,
// kidnapper, hostage, civilian and animal routes on the fixed maps; routes that walk with the camera
// on the moving maps), the VIP's markers and model, and a camera rig that also carries the
// waypoint detector of the moving maps. Art stays blank.
using UnityEngine;

public static partial class Scenes
{
	const int Walk = (int)NPC_TYPE.SHORT | (int)NPC_TYPE.MIDDLE | (int)NPC_TYPE.LONG;

	static partial void RegisterModes()
	{
		foreach (string[][] chapter in LevelResourceLoader.level_name)
			foreach (string[] stage in chapter)
			{
				string map = stage[0], points = GameLevelPath + "EnemyPoints_" + map + stage[1];
				if (map == "Range_Static_001") continue;
				EngineHost.RegisterResource(points, map.Contains("_Move_") ? (System.Func<GameObject>)(() => MovingPoints(points)) : () => ModePoints(points));
				EngineHost.RegisterResource(GameLevelPath + "VIPPoints_" + map, () => VipPoints(map));
			}
		foreach (string model in System.Enum.GetNames(typeof(MODEL)))
			EngineHost.RegisterResource("Prefab/npc/" + model, () => Npc(model));
		EngineHost.RegisterResource("Prefab/npc/hostage_01_vip", Vip);
		EngineHost.RegisterResource(GameLevelPath + "CameraPrefabs", () => DetectingRig());
	}

	/// <summary>The campaign's lift routes (1-6), then a route for each other kind of NPC: shields and
	/// kidnappers rise on lifts beside the firing spot; hostages, civilians and animals walk (or fly)
	/// across the view and leave it; only the first step of a route names who may start there.</summary>
	static GameObject ModePoints(string path)
	{
		var root = EnemyPoints(path);
		float z = FiringSpot.z, y = FiringSpot.y, low = FloorTop - 1f;
		for (int side = 0; side < 2; side++)
		{
			float s = side == 0 ? 1f : -1f;
			Route(root, 7 + side, (int)NPC_TYPE.SHIELD, (int)EnemyAI_Type.LIFT, new Vector3(5f * s, low, z), new Vector3(5f * s, y, z));
			Route(root, 9 + side, (int)NPC_TYPE.KIDNAPPER, 0, new Vector3(3f * s, low, z + 1f), new Vector3(3f * s, y, z + 1f));
			// Hostages cross out of both attack zones (x -20 to 20) before their route ends.
			Route(root, 11 + side, (int)NPC_TYPE.HOSTAGE, 0, new Vector3(22f * s, FloorTop, 11f + side), new Vector3(-22f * s, FloorTop, 11f + side));
			// Civilians stop in view for their action, then go back.
			Route(root, 13 + side, (int)NPC_TYPE.CIVILIAN, 0, new Vector3(16f * s, FloorTop, 12f), new Vector3(6f * s, FloorTop, 12f), new Vector3(16f * s, FloorTop, 12f));
			// Land animals cross x = 0 at z = 12 and 13.5, birds higher up; an animal leaves at its last step.
			Route(root, 15 + side, (int)NPC_TYPE.ANIMAL_LAND, 0, new Vector3(16f * s, FloorTop, 12f + 1.5f * side), new Vector3(-16f * s, FloorTop, 12f + 1.5f * side));
			Route(root, 17 + side, (int)NPC_TYPE.ANIMAL_FLY, 0, new Vector3(16f * s, 1f, 14f), new Vector3(-16f * s, 1f, 14f));
		}
		return root;
	}

	/// <summary>Routes of a moving map, walked by enemies that fire as they go: some keep to the camera
	/// (under FollowCamera) and cross the view from outside one attack zone to outside the other;
	/// fixed ones further along the track come from beyond the zones toward the camera.</summary>
	static GameObject MovingPoints(string path)
	{
		var root = Obj(path.Substring(path.LastIndexOf('/') + 1), null);
		var follow = Obj("FollowCamera", root);
		var fixedPoints = Obj("Fixed", root);
		for (int route = 1; route <= 4; route++)
			Route(follow, route, Walk, (int)EnemyAI_Type.RUNNING_ATTACK, new Vector3(-23f, FloorTop, 12f + route), new Vector3(23f, FloorTop, 12f + route));
		// A motorcycle drives in to the far side, turns back and leaves.
		Route(follow, 8, (int)NPC_TYPE.MOTORCYCLE, 0, new Vector3(-23f, FloorTop, 17f), new Vector3(8f, FloorTop, 17f));
		for (int route = 5; route <= 7; route++)
		{
			float x = -20f * (route - 4);
			Route(fixedPoints, route, Walk, (int)EnemyAI_Type.RUNNING_ATTACK, new Vector3(x, FloorTop, 44f), new Vector3(x - 6f, FloorTop, 13f));
		}
		foreach (EnemyWayPoint point in fixedPoints.GetComponentsInChildren<EnemyWayPoint>())
			point.GetComponent<FollowCamera>().enabled = false;
		foreach (EnemyWayPoint point in follow.GetComponentsInChildren<EnemyWayPoint>())
			point.Follow_Camera = true;
		return root;
	}

	/// <summary>A route whose first step takes the NPC kinds and AI types given and whose last step
	/// ends the walk (no turn point); each step has the small trigger the waypoint detector sees.</summary>
	static void Route(GameObject root, int route, int npcTypes, int aiTypes, params Vector3[] steps)
	{
		for (int step = 0; step < steps.Length; step++)
		{
			WayPoint(root, route, step, steps[step], step == 0 ? npcTypes : 0, step == 0 ? aiTypes : 0);
			var point = root.transform.Find(string.Format("{0:0000}-{1}", route, step)).gameObject;
			point.layer = Layer("Ignore Raycast");
			Box(point, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f)).isTrigger = true;
			if (step == steps.Length - 1) point.GetComponent<EnemyWayPoint>().flag_Dodge_Setting = EnemyWayPoint.DODGE_SETTING_NONE;
		}
	}

	/// <summary>The camera rig, with the trigger that tells which waypoints are in view on a moving map.</summary>
	static GameObject DetectingRig()
	{
		var rig = CameraRig();
		var detector = Obj("WayPointDetector", rig);
		detector.layer = Layer("Ignore Raycast");
		Box(detector, new Vector3(0f, 0f, 27.5f), new Vector3(52f, 12f, 45f)).isTrigger = true;
		var body = detector.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		detector.AddComponent<WayPointColliderDetect>();
		return rig;
	}

	/// <summary>The VIP's markers (AI_VIP finds them by tag and reads their x): it enters from the start
	/// to x = 3, is escorted to the escape point and leaves at the exit; while escorted the bounds are
	/// offsets from the camera's x where it starts running ahead or falls back to walking.</summary>
	static GameObject VipPoints(string map)
	{
		var root = Obj("VIPPoints_" + map, null);
		string[] tags = { "Vip_Start_Point", "Vip_Left_Bound", "Vip_Right_Bound", "Vip_Escapt_Point", "Vip_Exit_Point" };
		float[] xs = { 6f, 3f, -3f, -20f, -26f };
		for (int i = 0; i < tags.Length; i++)
		{
			var marker = Obj(tags[i], root);
			marker.tag = tags[i];
			marker.transform.position = new Vector3(xs[i], FloorTop, 11f);
		}
		return root;
	}

	/// <summary>An NPC model whose hit and helmet point lists are empty, as a saved prefab's are until
	/// GameControl gives them (a hostage hit by an enemy reads its list).</summary>
	static GameObject Npc(string model)
	{
		var go = Character(model);
		var hp = go.GetComponent<ModelHP>();
		hp.hitPointTF = hp.helmetPointTF = new Transform[0];
		// A four-legged body is long along its heading.
		if (model.StartsWith("animal")) ((BoxCollider)go.GetComponent<ModelBodyAnimator>().hitCollider).size = new Vector3(0.5f, 0.9f, 1.4f);
		return go;
	}

	/// <summary>The VIP: a hostage model with its AI, standing a little in front of the enemies.</summary>
	static GameObject Vip()
	{
		var vip = Npc("hostage_01_vip");
		vip.transform.position = new Vector3(6f, FloorTop, 11f);
		vip.AddComponent<AIAnimation_Hostage>();
		vip.AddComponent<AI_VIP>();
		return vip;
	}
}
