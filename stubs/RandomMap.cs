// A plain stand-in for the game engine's random map API, which these machines lack. It builds no
// map: it keeps, as lines of text in Log, what the script asks of the engine, in order, and only
// the state that lets the script run on its scenario. Each new script starts a fresh map.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public enum GroupingRotationType { None, Random }

public class Class
{
    public string Name;
    public Class(string name) { Name = name; }
}

public class Constraint
{
    public string Name;
    protected string Rule;
    protected Constraint(string name) { Name = name; }
    public override string ToString() { return Name + "(" + Rule + ")"; }
}

public class EdgeDistanceConstraint : Constraint
{
    public EdgeDistanceConstraint(string name, Area area, float distance) : base(name)
    {
        Rule = "edge of " + area.Name + ", " + RandomMap.Text(distance);
    }
}

public class ClassDistanceConstraint : Constraint
{
    public ClassDistanceConstraint(string name, Class cls, float distance) : base(name)
    {
        Rule = "class " + cls.Name + ", " + RandomMap.Text(distance);
    }
}

// What areas, object definitions and groupings share: a name and the settings made on it, logged
// in the order they were made.
public abstract class MapItem
{
    public string Name;
    protected readonly List<string> settings = new List<string>();
    protected MapItem(string name) { Name = name; }
    protected void Note(string key, object value) { settings.Add(key + "=" + RandomMap.Text(value)); }
    public void AddToClass(Class cls) { Note("class", cls.Name); }
}

public class Area : MapItem
{
    internal float X, Z;
    public Area(string name) : base(name) { }
    public void SetAsPlayersArea(int player) { Note("player", player); }
    public void SetSize(float min, float max) { Note("size", RandomMap.Text(min) + "-" + RandomMap.Text(max)); }
    public void SetCoherence(float coherence) { Note("coherence", coherence); }
    public void SetTerrainType(string terrain) { Note("terrain", terrain); }
    public void SetMinBlobs(int blobs) { Note("minBlobs", blobs); }
    public void SetMaxBlobs(int blobs) { Note("maxBlobs", blobs); }
    public void SetToPlayerLoc(int player) { Note("playerLoc", player); }
    public void SetWarnFailure(bool warn) { Note("warnFailure", warn); }
    public void SetQuest(bool quest) { Note("quest", quest); }
    public void GetLocation(out float x, out float z) { x = X; z = Z; }

    public void Build()
    {
        RandomMap.Log.Add("Build Area " + Name + " " + string.Join(" ", settings));
        RandomMap.areas[Name] = this;
    }
}

public abstract class Placeable : MapItem
{
    protected Placeable(string name) : base(name) { }
    protected virtual string Label { get { return GetType().Name + " " + Name; } }
    public void AddConstraint(Constraint constraint) { Note("constraint", constraint); }

    public void PlaceAtAreaLoc(int player, Area area, int count)
    {
        Place("PlaceAtAreaLoc", player, count, "area=" + area.Name + " at=" + RandomMap.Location(area.X, area.Z), area.X, area.Z);
    }

    public void PlaceInArea(int player, Area area, int count)
    {
        Place("PlaceInArea", player, count, "area=" + area.Name, area.X, area.Z);
    }

    public void PlaceAtLoc(int player, float xFraction, float zFraction, int count)
    {
        float x = RandomMap.XFractionToMeters(xFraction);
        float z = RandomMap.ZFractionToMeters(zFraction);
        Place("PlaceAtLoc", player, count, "at=" + RandomMap.Location(x, z), x, z);
    }

    protected virtual void Place(string how, int player, int count, string where, float x, float z)
    {
        RandomMap.Log.Add(how + " " + Label + " player=" + player + " count=" + count + " " + where + " " + string.Join(" ", settings));
    }
}

public class ObjectDef : Placeable
{
    public int mID;
    readonly Dictionary<int, int> unitOfPlayer = new Dictionary<int, int>();
    public ObjectDef(string name) : base(name) { mID = RandomMap.objectDefCount++; }
    protected override string Label { get { return "ObjectDef " + mID + " " + Name; } }
    public void SetQuestTargetIndicator(string effect) { Note("indicator", effect); }
    public void SetMinDistance(float distance) { Note("minDistance", distance); }
    public void SetMaxDistance(float distance) { Note("maxDistance", distance); }

    public bool AddItem(string proto, int count, float clusterDistance)
    {
        if (string.IsNullOrEmpty(proto)) return false;
        Note("item", proto + "*" + count + "~" + RandomMap.Text(clusterDistance));
        return true;
    }

    protected override void Place(string how, int player, int count, string where, float x, float z)
    {
        base.Place(how, player, count, where, x, z);
        for (int i = 0; i < count; i++)
        {
            RandomMap.units.Add(new float[] { x, z });
            unitOfPlayer[player] = RandomMap.units.Count - 1;
        }
    }

    public int GetUnitPlacedOfPlayer(int player)
    {
        int unit;
        return unitOfPlayer.TryGetValue(player, out unit) ? unit : -1;
    }
}

public class Grouping : Placeable
{
    public Grouping(string name, string data) : base(name) { Note("file", data); }
    public void SetGroupingPlaceOffMapOK(bool ok) { Note("offMapOK", ok); }
    public void SetRotationType(GroupingRotationType rotation) { Note("rotation", rotation); }
    public void SetRotateUnitOrientations(bool rotate) { Note("rotateUnits", rotate); }
}

public abstract class RandomMap
{
    public static List<string> Log = new List<string>();
    public static Dictionary<string, string> Variables = new Dictionary<string, string>();
    protected static Dictionary<string, List<Constraint>> mQuestTargetConstraints = new Dictionary<string, List<Constraint>>();
    protected static Dictionary<string, bool> mQuestTargetPlaceAtCenter = new Dictionary<string, bool>();
    internal static Dictionary<string, Area> areas = new Dictionary<string, Area>();
    internal static List<float[]> units = new List<float[]>();
    internal static int objectDefCount;
    static Dictionary<int, string[]> players = new Dictionary<int, string[]>();
    static List<string[]> externObjects = new List<string[]>();
    static List<string> triggers = new List<string>();
    static List<string> techs = new List<string>();
    static int currentTrigger, armyCount, playerCount;
    static float mapWidth, mapHeight;
    static Random random = new Random();

    protected RandomMap()
    {
        Log.Clear(); Variables.Clear(); mQuestTargetConstraints.Clear(); mQuestTargetPlaceAtCenter.Clear();
        areas.Clear(); units.Clear(); players.Clear(); externObjects.Clear(); triggers.Clear(); techs.Clear();
        objectDefCount = armyCount = playerCount = 0;
        currentTrigger = -1;
        mapWidth = mapHeight = 0;
    }

    public abstract void Main();

    internal static string Text(object value) { return Convert.ToString(value, CultureInfo.InvariantCulture); }
    internal static string Location(float x, float z) { return "(" + GetTriggerLocationString(x, z) + ")"; }

    public static string VariableGet(string name, string defaultValue)
    {
        string value;
        return Variables.TryGetValue(name, out value) ? value : defaultValue;
    }

    // Reads the scenario format that the README describes.
    public static void InitializeFromScenario(string path)
    {
        Log.Add("InitializeFromScenario " + path);
        foreach (string line in File.ReadAllLines(path))
        {
            string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length == 0 || f[0].StartsWith("#")) continue;
            switch (f[0])
            {
                case "size":
                    mapWidth = float.Parse(f[1], CultureInfo.InvariantCulture);
                    mapHeight = float.Parse(f[2], CultureInfo.InvariantCulture);
                    break;
                case "player":
                    players[int.Parse(f[1])] = f;
                    playerCount = Math.Max(playerCount, int.Parse(f[1]) + 1);
                    break;
                case "area":
                    Area area = new Area(f[1]);
                    area.X = float.Parse(f[2], CultureInfo.InvariantCulture);
                    area.Z = float.Parse(f[3], CultureInfo.InvariantCulture);
                    areas[f[1]] = area;
                    break;
                case "center":
                    mQuestTargetPlaceAtCenter[f[1]] = true;
                    break;
                case "constraint":
                    if (!mQuestTargetConstraints.ContainsKey(f[1])) mQuestTargetConstraints[f[1]] = new List<Constraint>();
                    mQuestTargetConstraints[f[1]].Add(new EdgeDistanceConstraint(f[1] + "_EDGE", areas[f[1]], float.Parse(f[2], CultureInfo.InvariantCulture)));
                    break;
                case "object":
                    externObjects.Add(f);
                    break;
            }
        }
    }

    protected int cNumberPlayers { get { return playerCount; } }
    protected int cNumberExternalObjects { get { return externObjects.Count; } }

    static string PlayerField(int player, int field)
    {
        string[] f;
        return players.TryGetValue(player, out f) ? f[field] : null;
    }

    public static bool IsPlayerHuman(int player) { return PlayerField(player, 2) == "human"; }
    public static bool IsPlayerSpectator(int player) { return PlayerField(player, 2) == "spectator"; }
    public static int GetPlayerCiv(int player) { return int.Parse(PlayerField(player, 3)); }

    public static Area FindArea(string name)
    {
        Area area;
        return areas.TryGetValue(name, out area) ? area : null;
    }

    // object TYPE NAME AREA TEAM DATA COUNT [center] [indicator] [orient] [rotation=NAME]
    public static string ExternObjGetType(int i) { return externObjects[i][1]; }
    public static string ExternObjGetName(int i) { return externObjects[i][2]; }
    public static string ExternObjGetArea(int i) { return externObjects[i][3]; }
    public static int ExternObjGetTeam(int i) { return int.Parse(externObjects[i][4]); }
    public static string ExternObjGetData(int i) { return externObjects[i][5] == "\"\"" ? "" : externObjects[i][5]; }
    public static int ExternObjGetCount(int i) { return int.Parse(externObjects[i][6]); }
    public static bool ExternObjGetForceToCenter(int i) { return externObjects[i].Skip(7).Contains("center"); }
    public static bool ExternObjGetUseQuestTargetIndicator(int i) { return externObjects[i].Skip(7).Contains("indicator"); }
    public static bool ExternObjGetGroupingRotateUnitOrientations(int i) { return externObjects[i].Skip(7).Contains("orient"); }

    public static GroupingRotationType ExternObjGetGroupingRotationType(int i)
    {
        string rotation = externObjects[i].Skip(7).FirstOrDefault(f => f.StartsWith("rotation="));
        return rotation == null ? GroupingRotationType.None : Enum.Parse<GroupingRotationType>(rotation.Substring(9));
    }

    protected void SetQuestTargetPlaceAtCenter(string areaName, bool value) { mQuestTargetPlaceAtCenter[areaName] = value; }

    public static float XFractionToMeters(float fraction) { return fraction * mapWidth; }
    public static float ZFractionToMeters(float fraction) { return fraction * mapHeight; }
    public static float XMetersToFraction(float meters) { return meters / mapWidth; }
    public static float ZMetersToFraction(float meters) { return meters / mapHeight; }
    // Here a tile is one square meter.
    public static float AreaTilesToFraction(int tiles) { return tiles / (mapWidth * mapHeight); }

    public static void GetTerrain(string name) { Log.Add("GetTerrain " + name); }
    public static void SetSkipBeautify(bool skip) { Log.Add("SetSkipBeautify " + skip); }
    public static void SetStatusText(string text, float progress) { Log.Add("SetStatusText \"" + text + "\" " + Text(progress)); }
    public static float RandFloat(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

    public static int GetTechID(string name)
    {
        int id = techs.IndexOf(name);
        if (id >= 0) return id;
        techs.Add(name);
        Log.Add("GetTechID " + name + " " + (techs.Count - 1));
        return techs.Count - 1;
    }

    public static void GetUnitPosition(int unit, out float x, out float z)
    {
        x = units[unit][0];
        z = units[unit][1];
    }

    public static string GetTriggerLocationString(float x, float z)
    {
        return x.ToString("0.##", CultureInfo.InvariantCulture) + "," + z.ToString("0.##", CultureInfo.InvariantCulture);
    }

    public static int CreateArmy(int player, string name)
    {
        Log.Add("CreateArmy " + armyCount + " " + name + " player=" + player);
        return armyCount++;
    }

    public static void AddUnitsToArmy(int player, int army, int objectDefID)
    {
        Log.Add("AddUnitsToArmy player=" + player + " army=" + army + " objectDef=" + objectDefID);
    }

    public static int CreateTrigger(string name) { return CreateTrigger(name, true, false, false); }
    public static int CreateTrigger(string name, bool active, bool runImmediately) { return CreateTrigger(name, active, runImmediately, false); }

    public static int CreateTrigger(string name, bool active, bool runImmediately, bool loop)
    {
        triggers.Add(name);
        currentTrigger = triggers.Count - 1;
        Log.Add("CreateTrigger " + currentTrigger + " " + name + " active=" + active + " runImmediately=" + runImmediately + " loop=" + loop);
        return currentTrigger;
    }

    public static void SwitchToTrigger(int id)
    {
        currentTrigger = id;
        Log.Add("SwitchToTrigger " + id + " " + triggers[id]);
    }

    // A line for what lands on the current trigger, starting with that trigger's name.
    static void OnTrigger(string call, params object[] args)
    {
        Log.Add(triggers[currentTrigger] + ": " + call + " " + string.Join(" ", args.Select(Text)));
    }

    public static void SetTriggerActive(bool active) { OnTrigger("SetTriggerActive", active); }
    public static void SetTriggerPriority(int priority) { OnTrigger("SetTriggerPriority", priority); }
    public static void TriggerCondition_Timer(float seconds) { OnTrigger("TriggerCondition_Timer", seconds); }
    public static void TriggerCondition_ArmyDistanceToPoint(int player, int army, string location, string op, float distance) { OnTrigger("TriggerCondition_ArmyDistanceToPoint", player, army, location, op, distance); }
    public static void TriggerCondition_PlayerUnitCount(int player, string proto, string op, int count) { OnTrigger("TriggerCondition_PlayerUnitCount", player, proto, op, count); }
    public static void TriggerCondition_QuestVarCheck(string questVar, string op, int value) { OnTrigger("TriggerCondition_QuestVarCheck", questVar, op, value); }
    public static void TriggerCondition_PlayerPopulation(int player, string op, int population) { OnTrigger("TriggerCondition_PlayerPopulation", player, op, population); }
    public static void TriggerCondition_TechStatusEquals(int player, int tech, int status) { OnTrigger("TriggerCondition_TechStatusEquals", player, tech, status); }
    public static void TriggerEffect_ArmyMove(int player, int army, string location, string run) { OnTrigger("TriggerEffect_ArmyMove", player, army, location, run); }
    public static void TriggerEffect_ArmyMove(int player, int army, string location, string run, int loopTrigger) { OnTrigger("TriggerEffect_ArmyMove", player, army, location, run, loopTrigger); }
    public static void TriggerEffect_ArmyDeploy(int player, int army, string proto, string location, int count, string run) { OnTrigger("TriggerEffect_ArmyDeploy", player, army, proto, location, count, run); }
    public static void TriggerEffect_FireEvent(int trigger) { OnTrigger("TriggerEffect_FireEvent", trigger, triggers[trigger]); }
    public static void TriggerEffect_QuestVarSet(string questVar, int value) { OnTrigger("TriggerEffect_QuestVarSet", questVar, value); }
    public static void TriggerEffect_SetTechStatus(int player, int tech, int status) { OnTrigger("TriggerEffect_SetTechStatus", player, tech, status); }
}
