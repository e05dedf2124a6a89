/// <summary>
/// Waypoints grouped into paths: points sharing a pointID form one path ordered by stepID, and
/// static tables let NPC code look up the next, previous, first or last step of a path. A rebuild
/// gathers the points and groups them by pointID, dropping those whose enableLevel is above the
/// selected sub-level. It then gives each NPC index the packed indexes (pointID * 100 + stepID) of
/// the points whose NPC type flags it fits, and finally refreshes each point's connected list. The
/// static tables are shared by all instances and stay filled until clear() is called, so lookups
/// read whatever the last rebuild left.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(FollowCamera))]
public class EnemyWayPoint : UnityEngine.MonoBehaviour {
    [System.NonSerialized]
    public static bool testMode;
    [UnityEngine.HideInInspector]
    public UnityScript.Lang.Array connected = new UnityScript.Lang.Array();
    [UnityEngine.HideInInspector]
    public float[] distance;
    [UnityEngine.HideInInspector]
    public int nextPointID;
    public int pointID;
    public int stepID;
    public string note;
    /// <summary>
    /// Bit mask of NPC types; checkNpc splits it with filterNpcType and matches each part against
    /// the NPC's own point kind.
    /// </summary>
    public int flags_NpcType;
    public int flags_AI_Type;
    [UnityEngine.HideInInspector]
    public int flags_used_AI_Type;
    public int flags_AI_Type_Shield;
    [UnityEngine.HideInInspector]
    public int flags_used_AI_Type_Shield;
    public bool Follow_Camera;
    public bool TwoWay_Support;
    /// <summary>
    /// Packed index (pointID * 100 + stepID) of the other end of a two-way path, written by
    /// checkNpc on both the start and the end step.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int TwoWay_Support_matchPoint;
    public bool Exit_Point;
    public int flag_Dodge_Setting;
    [System.NonSerialized]
    public static int DODGE_SETTING_TURN_POINT;
    public float randomRange = 2f;
    public int flags_Restrict_Action;
    public int flags_enabled_StarterArea;
    public float shiftHeight;
    /// <summary>
    /// The point is skipped by every table build when this exceeds
    /// ConstInstance.subLevelSelectIndex.
    /// </summary>
    public int enableLevel;

    [System.NonSerialized]
    public static UnityScript.Lang.Array waypoints = new UnityScript.Lang.Array();
    [System.NonSerialized]
    public static System.Collections.Hashtable waypointHashtable = new System.Collections.Hashtable();
    [System.NonSerialized]
    public static System.Collections.Hashtable NpcIDHashtable = new System.Collections.Hashtable();
    [System.NonSerialized]
    public static int DODGE_SETTING_NONE = 1;
    [System.NonSerialized]
    public static int DODGE_SETTING_DODGE = 2;
    [System.NonSerialized]
    public static int DODGE_SETTING_SHIFT_DEFENCE = 3;

    [UnityEngine.ContextMenu("Update Waypoints")]
    public void UpdateWaypoints() {
        // Passing true forces a fresh scene scan, which RebuildWaypointList alone does not do when
        // the list is already filled.
        getAllPoints(true);
        RebuildWaypointList();
    }

    [UnityEngine.ContextMenu("GenerateWayPointName")]
    public void GenerateWayPointName() {
        getAllPoints(true);
        RebuildWaypointList();
        // Example: pointID 12, stepID 3 and note "a" give the name 0012-3_a.
        foreach (EnemyWayPoint point in waypoints) {
            UnityEngine.Transform pointTransform = point.gameObject.transform;
            pointTransform.name = string.Format("{0:0000}", point.pointID) + "-" + point.stepID + "_" + point.note;
        }
    }

    [UnityEngine.ContextMenu("getNextPointID")]
    public void getNextPointID() {
        getAllPoints(true);
        RebuildWaypointList();
        // Starting at 0 and moving one past any pointID at or above the running value yields the
        // maximum plus one, e.g. IDs 3 and 7 give 8.
        nextPointID = 0;
        foreach (EnemyWayPoint point in waypoints) {
            if (point.pointID >= nextPointID) {
                nextPointID = point.pointID + 1;
            }
        }
    }

    public void Awake() {
    }

    public void OnDrawGizmos() {
        UnityEngine.Gizmos.DrawIcon(transform.position, "Waypoint.tif");
    }

    public void OnDrawGizmosSelected() {
        // Outside play mode an empty static list is rebuilt first so the connected lists exist
        // before drawing.
        if (waypoints.length == 0 && !UnityEngine.Application.isPlaying) RebuildWaypointList();
        int layerMask = 16777216;
        // The inverted mask makes the linecast test every layer except the ones set in the
        // constant.
        layerMask = ~layerMask;
        foreach (EnemyWayPoint other in connected) {
            // Only segments to directly adjacent steps are drawn, even though connected holds the
            // whole path.
            if (other.stepID == stepID + 1 || other.stepID == stepID - 1) {
                // A blocked segment is drawn red; clear segments are green toward the next step
                // and yellow toward the previous one.
                if (UnityEngine.Physics.Linecast(transform.position, other.transform.position, layerMask)) {
                    UnityEngine.Gizmos.color = UnityEngine.Color.red;
                    UnityEngine.Gizmos.DrawLine(transform.position, other.transform.position);
                } else {
                    UnityEngine.Gizmos.color = other.stepID == stepID + 1 ? UnityEngine.Color.green : UnityEngine.Color.yellow;
                    UnityEngine.Gizmos.DrawLine(transform.position, other.transform.position);
                }
            }
        }
    }

    public static int FindNextID(int pointID, int stepID) {
        return FindNextID(pointID, stepID, false);
    }

    public static int FindNextID(int pointID, int stepID, bool reverse) {
        // Returns only the stepID of the point FindNext chooses.
        return FindNext(pointID, stepID, reverse).stepID;
    }

    public static EnemyWayPoint FindNext(int pointID, int stepID) {
        return FindNext(pointID, stepID, false, false);
    }

    public static EnemyWayPoint FindNext(int pointID, int stepID, bool reverse) {
        return FindNext(pointID, stepID, reverse, false);
    }

    public static EnemyWayPoint FindNext(int pointID, int stepID, bool reverse, bool continueFind) {
        EnemyWayPoint found = null;
        // 99 and -1 mean that no candidate has been found yet, so this search relies on stepIDs
        // staying between 0 and 98.
        int bestStep = reverse ? -1 : 99;
        if (waypointHashtable.Contains(pointID)) {
            foreach (EnemyWayPoint point in (UnityScript.Lang.Array)waypointHashtable[pointID]) {
                bool better;
                // Reverse keeps the largest step below the current one, forward the smallest step
                // above it; for steps 0, 2 and 5, starting from 2 gives 5 forward and 0 in
                // reverse.
                if (reverse) {
                    better = point.stepID < stepID && point.stepID > bestStep;
                } else {
                    better = point.stepID > stepID && point.stepID < bestStep;
                }
                if (better) {
                    bestStep = point.stepID;
                    found = point;
                }
            }
            // If no step lies in the asked direction, continueFind retries once the other way
            // (passing false so it cannot flip again); otherwise it wraps to the last step in
            // reverse or to step 0 forward, e.g. step 5 of 0, 2, 5 going forward returns step 0.
            if (bestStep == (reverse ? -1 : 99)) {
                if (continueFind) {
                    return FindNext(pointID, stepID, !reverse, false);
                }
                return reverse ? FindEnd(pointID) : Find(pointID, 0);
            }
        }
        // A pointID missing from the table returns null.
        return found;
    }

    public static EnemyWayPoint FindEnd(int pointID) {
        return FindEnd(pointID, false);
    }

    public static EnemyWayPoint FindEnd(int pointID, bool reverse) {
        // Reverse travel ends at step 0.
        if (reverse) return Find(pointID, 0);
        EnemyWayPoint found = null;
        // maxStep starts at 0, so step 0 is never picked and a path holding only step 0 yields
        // null.
        int maxStep = 0;
        if (waypointHashtable.Contains(pointID)) {
            foreach (EnemyWayPoint point in (UnityScript.Lang.Array)waypointHashtable[pointID]) {
                if (point.stepID > maxStep) {
                    maxStep = point.stepID;
                    found = point;
                }
            }
        }
        return found;
    }

    public static EnemyWayPoint Find(int pointIdx) {
        // Unpacks a packed index, e.g. 1203 into pointID 12 and step 3.
        return Find(getPointID(pointIdx), getStepID(pointIdx));
    }

    public static EnemyWayPoint Find(int pointID, int stepID) {
        if (waypointHashtable.Contains(pointID)) {
            foreach (EnemyWayPoint point in (UnityScript.Lang.Array)waypointHashtable[pointID]) {
                // The first match in table order wins; duplicate steps are only reported, by
                // buildWaypointHashtable.
                if (point.stepID == stepID) {
                    return point;
                }
            }
        }
        return null;
    }

    public static bool isEndPoint(int pointID, int stepID) {
        return isEndPoint(pointID, stepID, false);
    }

    public static bool isEndPoint(int pointID, int stepID, bool reverse) {
        // In reverse only step 0 counts as an end, with no table check.
        if (reverse) return stepID == 0;
        if (waypointHashtable.Contains(pointID)) {
            foreach (EnemyWayPoint point in (UnityScript.Lang.Array)waypointHashtable[pointID]) {
                if (point.stepID > stepID) {
                    return false;
                }
            }
        }
        // An unknown pointID, or a path with no higher step, counts as an end.
        return true;
    }

    public static void RebuildWaypointList() {
        // Passing false reuses the current list unless it is empty, so points already gathered are
        // not rescanned.
        getAllPoints(false);
        // The NPC table needs the pointID table for its Find and end checks, so this order must
        // hold.
        buildWaypointHashtable();
        buildNpcIDHashtable();
        showWaypointHashtable();
        showNpcIDHashtable();
        doRecalculateConnectedWaypoints();
    }

    public static void RebuildWaypointList(int NpcIdx) {
        getAllPoints(true);
        buildWaypointHashtable();
        // The full scan above put every enabled step into waypointHashtable; the list is then
        // narrowed to the points WayPointColliderDetect reports.
        waypoints = WayPointColliderDetect.getColliderWayPoints();
        System.Collections.Hashtable available = new System.Collections.Hashtable();
        foreach (EnemyWayPoint point in waypoints) {
            if (point.enableLevel > ConstInstance.subLevelSelectIndex) continue;
            // A pointID stays if any reported point on it is enabled, and it keeps its whole step
            // array from the full scan, including steps that were not reported.
            if (!available.Contains(point.pointID)) {
                available.Add(point.pointID, waypointHashtable[point.pointID]);
            }
        }
        waypointHashtable = available;
        NpcIDHashtable.Clear();
        foreach (EnemyWayPoint point in waypoints) {
            if (!waypointHashtable.Contains(point.pointID)) continue;
            if (point.enableLevel > ConstInstance.subLevelSelectIndex) continue;
            // Only the given NPC index is refilled; passing null makes checkNpc load the level
            // data itself.
            checkNpc(null, NpcIdx, point);
        }
        showWaypointHashtable();
        showNpcIDHashtable();
        doRecalculateConnectedWaypoints();
    }

    public static int getCurrentAvailablePoints() {
        getAllPoints(true);
        buildWaypointHashtable();
        waypoints = WayPointColliderDetect.getColliderWayPoints();
        System.Collections.Hashtable available = new System.Collections.Hashtable();
        foreach (EnemyWayPoint point in waypoints) {
            if (point.enableLevel > ConstInstance.subLevelSelectIndex) continue;
            if (!available.Contains(point.pointID)) {
                available.Add(point.pointID, waypointHashtable[point.pointID]);
            }
        }
        waypointHashtable = available;
        // Counts distinct paths, not points, and leaves the point list and pointID table narrowed
        // just as RebuildWaypointList(int) does.
        return waypointHashtable.Count;
    }

    public static void getAllPoints(bool reset) {
        // When reset is false, an existing list is kept even if the scene has changed.
        if (waypoints.length == 0 || reset) {
            object[] found = UnityEngine.Object.FindObjectsOfType(typeof(EnemyWayPoint));
            waypoints = new UnityScript.Lang.Array(found);
        }
    }

    public static void buildWaypointHashtable() {
        waypointHashtable.Clear();
        foreach (EnemyWayPoint point in waypoints) {
            if (point.enableLevel > ConstInstance.subLevelSelectIndex) continue;
            if (!waypointHashtable.Contains(point.pointID)) {
                waypointHashtable.Add(point.pointID, new UnityScript.Lang.Array());
            }
            // Duplicates are only logged, and only in debug builds; the point is still added, so
            // Find returns whichever one came first.
            if (UnityEngine.Debug.isDebugBuild) {
                foreach (EnemyWayPoint existing in (UnityScript.Lang.Array)waypointHashtable[point.pointID]) {
                    if (existing.stepID == point.stepID) {
                        UnityEngine.Debug.LogError(point.name + " >> point's pointID or stepID is duplicated !");
                    }
                }
            }
            (waypointHashtable[point.pointID] as UnityScript.Lang.Array).Add(point);
        }
    }

    public static void buildNpcIDHashtable() {
        NpcIDHashtable.Clear();
        int[] levelData = null;
        levelData = LevelData.getLevelData();
        foreach (EnemyWayPoint point in waypoints) {
            if (!waypointHashtable.Contains(point.pointID)) continue;
            if (point.enableLevel > ConstInstance.subLevelSelectIndex) continue;
            // levelData[12] sets how many NPC indexes are tested against each enabled point.
            for (int npcIdx = 0; npcIdx < levelData[12]; npcIdx++) {
                checkNpc(levelData, npcIdx, point);
            }
        }
    }

    public static void checkNpc(int[] current_level_data, int NpcIdx, EnemyWayPoint point) {
        if (current_level_data == null) current_level_data = LevelData.getLevelData();
        int npcPointKind = LevelData.getNpcPointKind(current_level_data, NpcIdx);
        // An NPC whose point kind is 0 gets no points.
        if (npcPointKind == 0) return;
        UnityScript.Lang.Array npcTypes = filterNpcType(npcPointKind);
        UnityScript.Lang.Array pointTypes = null;
        EnemyWayPoint startPoint;
        // Two-way support is kept only on a path's last step above 0, or on step 0 when the last
        // step also has it; the last step copies the flag onto step 0, and each of the two stores
        // the other's packed index.
        if (point.TwoWay_Support) {
            if (point.stepID != 0 && isEndStepPoint(point)) {
                startPoint = Find(point.pointID, 0);
                startPoint.TwoWay_Support = true;
                startPoint.TwoWay_Support_matchPoint = getPointIdx(point);
                point.TwoWay_Support_matchPoint = getPointIdx(startPoint);
            } else if (point.stepID == 0 && !FindEnd(point.pointID).TwoWay_Support || point.stepID != 0) {
                if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogError(point.name + "-> cannot set TwoWay_Support to true!!!");
                point.TwoWay_Support = false;
            }
        }
        pointTypes = filterNpcType(point.flags_NpcType);
        // Each part of the NPC's kind is compared with each part of the point's flags; a point
        // part whose bits all lie in an NPC part matches, and the return lists the point at most
        // once per call.
        foreach (object npcTypeValue in npcTypes) {
            int npcType = System.Convert.ToInt32(npcTypeValue);
            foreach (object pointTypeValue in pointTypes) {
                int pointType = System.Convert.ToInt32(pointTypeValue);
                if ((pointType & npcType) == pointType) {
                    if (!NpcIDHashtable.Contains(NpcIdx)) NpcIDHashtable.Add(NpcIdx, new UnityScript.Lang.Array());
                    (NpcIDHashtable[NpcIdx] as UnityScript.Lang.Array).Add(getPointIdx(point));
                    return;
                }
            }
        }
    }

    public static void showWaypointHashtable() {
    }

    public static void showNpcIDHashtable() {
    }

    public static void doRecalculateConnectedWaypoints() {
        foreach (EnemyWayPoint point in waypoints) {
            point.RecalculateConnectedWaypoints();
        }
    }

    public static int getPointID(int pointIdx) {
        // Packing relies on stepID staying below 100: 1203 gives pointID 12 here and step 3 in
        // getStepID.
        return pointIdx / 100;
    }

    public static int getStepID(int pointIdx) {
        return pointIdx % 100;
    }

    public static int getPointIdx(EnemyWayPoint point) {
        // Inverse of getPointID and getStepID, e.g. pointID 12 with step 3 gives 1203.
        return point.pointID * 100 + point.stepID;
    }

    public static int getPointIdx(int pointID, int stepID) {
        return pointID * 100 + stepID;
    }

    public static UnityScript.Lang.Array filterNpcType(int NpcPointKind) {
        UnityScript.Lang.Array result = new UnityScript.Lang.Array();
        foreach (string name in System.Enum.GetNames(typeof(NPC_TYPE))) {
            int value = System.Convert.ToInt32(System.Enum.Parse(typeof(NPC_TYPE), name));
            // Keeps each enum value whose bits are all set in the mask, e.g. a mask of 5 keeps
            // values 1 and 4 and drops 2; a zero value would always be kept.
            if ((NpcPointKind & value) == value) result.Add(value);
        }
        return result;
    }

    public static UnityScript.Lang.Array filterAIType(int aiType) {
        // An npc_Type of 0 selects EnemyAI_Type.
        return filterAIType(0, aiType);
    }

    public static UnityScript.Lang.Array filterAIType(int npc_Type, int aiType) {
        UnityScript.Lang.Array result = new UnityScript.Lang.Array();
        foreach (string name in GetEnumNames(npc_Type)) {
            int value = ParseEnumNames(npc_Type, name);
            if ((aiType & value) == value) result.Add(value);
        }
        return result;
    }

    public static string[] GetEnumNames(int npc_Type) {
        string[] names = null;
        // npc_Type 0 uses EnemyAI_Type and 6 uses EnemyAI_Type_Shield; any other value returns
        // null.
        if (npc_Type == 0) names = System.Enum.GetNames(typeof(EnemyAI_Type)); else if (npc_Type == 6) names = System.Enum.GetNames(typeof(EnemyAI_Type_Shield));
        return names;
    }

    public static int ParseEnumNames(int npc_Type, string name) {
        int value = 0;
        // Any other npc_Type returns 0.
        if (npc_Type == 0) value = System.Convert.ToInt32(System.Enum.Parse(typeof(EnemyAI_Type), name)); else if (npc_Type == 6) value = System.Convert.ToInt32(System.Enum.Parse(typeof(EnemyAI_Type_Shield), name));
        return value;
    }

    public static UnityScript.Lang.Array filterStarterType(int enabled_StarterArea) {
        UnityScript.Lang.Array result = new UnityScript.Lang.Array();
        foreach (string name in System.Enum.GetNames(typeof(StarterArea))) {
            int value = System.Convert.ToInt32(System.Enum.Parse(typeof(StarterArea), name));
            // Same subset test as filterNpcType, applied to the StarterArea values.
            if ((enabled_StarterArea & value) == value) result.Add(value);
        }
        return result;
    }

    public void RecalculateConnectedWaypoints() {
        connected = new UnityScript.Lang.Array();
        foreach (EnemyWayPoint point in waypoints) {
            // Links to every other step of the same path, not just its neighbours; the gizmo
            // drawing narrows this to adjacent steps.
            if (point == this) continue;
            if (pointID == point.pointID) {
                connected.Add(point);
            }
        }
        // distance is refreshed only in debug builds.
        if (UnityEngine.Debug.isDebugBuild) {
            distance = new float[connected.length];
            for (int i = 0; i < distance.Length; i++) {
                EnemyWayPoint other = (EnemyWayPoint)connected[i];
                distance[i] = UnityEngine.Vector3.Distance(transform.position, other.transform.position);
            }
        }
    }

    public static void clear() {
        // Empties the shared tables in place, so the next getAllPoints(false) rescans the scene.
        waypoints.Clear();
        waypointHashtable.Clear();
        NpcIDHashtable.Clear();
    }

    public static bool isEndStepPoint(EnemyWayPoint point) {
        // Needs point.pointID to be present in waypointHashtable; returns true when no step of the
        // path is higher.
        foreach (EnemyWayPoint other in (UnityScript.Lang.Array)waypointHashtable[point.pointID]) {
            if (other.stepID > point.stepID) {
                return false;
            }
        }
        return true;
    }
}
