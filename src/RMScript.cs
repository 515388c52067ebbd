public partial class RMScript : RandomMap
{
    private bool isMapSkirmish;
    private bool isTerrainPickerInitalized;
    private RMScript.TerrainData selectedData;
    private string region;
    private string questMapSize;
    private int m_NextNuggetIndex;
    private bool areNuggetsLegendary;
    private bool m_TODStarted;
    /// <summary>
    /// Static, so each of these tables is shared by every RMScript instance instead of being held
    /// per map.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, int> dTechList;
    private int m_TechStatusInactive;
    private static string[] m_CivPrefixArray;
    private static string[] m_CivNameArray;
    private static System.Collections.Generic.Dictionary<string, int> m_COMMON_UNITS;
    private static System.Collections.Generic.Dictionary<string, int>[] m_CUSTOM_UNITS;
    private static System.Collections.Generic.List<RMScript.FactoryTechInfo>[] m_MILITARY_FACTORIES;
    private static System.Collections.Generic.List<RMScript.UnitTechInfo>[] m_MILITARY_UNITS;
    private static string[,] m_SKIRMISH_GUARD_UNITS;
    private static string[] m_SKIRMISH_HIGH_RESOURCES_UNIT;
    private static string[] m_CONVERTING_PRIEST_UNITS;
    private static string[] m_CUSTOM_SURVIVAL_UNIT;
    private static string[] m_CUSTOM_SIEGE_BUILDING;
    private static string[] m_CUSTOM_SIEGE_UNIT;
    private static System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, int>> m_NODE_CAPTURE_UNITS;
    private static string[] m_WALL_UNITS;
    private static System.Collections.Generic.List<RMScript.MiscTechInfo>[] m_MISC_TECH;
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> dAdvisorList;
    private static System.Collections.Generic.List<RMScript.MilestoneTechInfo>[] m_MILESTONE_TECH;
    private bool _gtInitComplete;
    private bool _gtPreInitComplete;
    private bool m_MaxTroopCountSet = false;
    private bool m_AttackManagementSet = false;
    private Class m_DefaultObjClass;
    /// <summary>
    /// Builds and places one object or grouping for each external object entry and returns them
    /// keyed by name. Entries are skipped when their area name finds no area, their team is
    /// negative or their data string is empty. For a "proto" entry the data string is the item
    /// added to an ObjectDef. For a "group" entry it is passed to the Grouping constructor with the
    /// name.
    /// </summary>
    private RMScript.ExternalObjectSet PlaceExternalObjects(Class questTargetClass, float clusterDistance)
    {
        RMScript.ExternalObjectSet result = new RMScript.ExternalObjectSet();
        // Dictionary.Add throws on a repeated key, so two external objects with the same name and
        // kind cannot both be recorded.
        result.ObjectList = new System.Collections.Generic.Dictionary<string, ObjectDef>();
        result.GroupingList = new System.Collections.Generic.Dictionary<string, Grouping>();
        for (int externalObject = 0; externalObject < cNumberExternalObjects; externalObject++)
        {
            string areaString = RandomMap.ExternObjGetArea(externalObject);
            Area area = RandomMap.FindArea(areaString);
            if (area != null)
            {
                int teamNum = RandomMap.ExternObjGetTeam(externalObject);
                if (teamNum >= 0)
                {
                    string resourceString = RandomMap.ExternObjGetData(externalObject);
                    if (resourceString != "")
                    {
                        System.Collections.Generic.List<Constraint> externalConstraints = null;
                        // Constraints are looked up by area name, so every object placed in the
                        // same area receives the same list; a missing entry leaves the list null
                        // and no constraints are added.
                        mQuestTargetConstraints.TryGetValue(areaString, out externalConstraints);
                        // The object's own force-to-center flag wins; only when it is false does
                        // the per-area setting decide. An area absent from that dictionary leaves
                        // the value false.
                        bool placeAtCenter = RandomMap.ExternObjGetForceToCenter(externalObject);
                        if (!placeAtCenter)
                        {
                            mQuestTargetPlaceAtCenter.TryGetValue(areaString, out placeAtCenter);
                        }
                        string externalObjectType = RandomMap.ExternObjGetType(externalObject);
                        string externalName = RandomMap.ExternObjGetName(externalObject);
                        if (externalObjectType == "proto")
                        {
                            ObjectDef newObject = new ObjectDef(externalName);
                            // The definition is stored before the count is checked, so a zero or
                            // negative count still appears in the result but is never placed.
                            result.ObjectList.Add(externalName, newObject);
                            int count = RandomMap.ExternObjGetCount(externalObject);
                            if (count > 0)
                            {
                                if (RandomMap.ExternObjGetUseQuestTargetIndicator(externalObject))
                                {
                                    // The highlight effect is attached before AddItem, so it is
                                    // set even when AddItem later returns false.
                                    newObject.SetQuestTargetIndicator("Effects\\GamePlay\\Highlight\\Highlight.xml");
                                }
                                // Class membership, constraints and placement happen only when
                                // AddItem reports success; otherwise the ObjectDef stays in the
                                // result unplaced.
                                if (newObject.AddItem(resourceString, 1, clusterDistance))
                                {
                                    if (questTargetClass != null)
                                    {
                                        newObject.AddToClass(questTargetClass);
                                    }
                                    if (externalConstraints != null)
                                    {
                                        foreach (Constraint item in externalConstraints)
                                        {
                                            newObject.AddConstraint(item);
                                        }
                                    }
                                    // With placeAtCenter true and a count of 3,
                                    // PlaceAtAreaLoc(teamNum, area, 3) runs; otherwise PlaceInArea
                                    // spreads the 3 copies within the area.
                                    if (placeAtCenter)
                                    {
                                        newObject.PlaceAtAreaLoc(teamNum, area, count);
                                    }
                                    else
                                    {
                                        newObject.PlaceInArea(teamNum, area, count);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (externalObjectType == "group")
                            {
                                Grouping newGrouping = new Grouping(externalName, resourceString);
                                // Off-map placement is allowed for every grouping here, whatever
                                // its count.
                                newGrouping.SetGroupingPlaceOffMapOK(true);
                                result.GroupingList.Add(externalName, newGrouping);
                                int count = RandomMap.ExternObjGetCount(externalObject);
                                if (count > 0)
                                {
                                    if (questTargetClass != null)
                                    {
                                        newGrouping.AddToClass(questTargetClass);
                                    }
                                    // Rotation type and unit orientation come from the entry and
                                    // are set before constraints and placement.
                                    GroupingRotationType rotationType = RandomMap.ExternObjGetGroupingRotationType(externalObject);
                                    newGrouping.SetRotationType(rotationType);
                                    bool rotateUnitOrientations = RandomMap.ExternObjGetGroupingRotateUnitOrientations(externalObject);
                                    newGrouping.SetRotateUnitOrientations(rotateUnitOrientations);
                                    if (externalConstraints != null)
                                    {
                                        foreach (Constraint item in externalConstraints)
                                        {
                                            newGrouping.AddConstraint(item);
                                        }
                                    }
                                    if (placeAtCenter)
                                    {
                                        newGrouping.PlaceAtAreaLoc(teamNum, area, count);
                                    }
                                    else
                                    {
                                        newGrouping.PlaceInArea(teamNum, area, count);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Builds one single-blob, fully coherent area per non-spectator player starting at index 1, so
    /// player 0 never gets one. When ignoreAI is true only human players are included; both shorter
    /// overloads pass true.
    /// </summary>
    private void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug, bool ignoreAI)
    {
        // The counter advances only when an area is built, so names stay gapless. For example,
        // with players 1 to 4 and player 2 a spectator, player 1 gets Player1, player 3 gets
        // Player2 and player 4 gets Player3.
        int areaCounter = 1;
        // The tile count is converted once, and the same fraction is used as both minimum and
        // maximum size, so every player area has one fixed size.
        float sizeFraction = RandomMap.AreaTilesToFraction(tiles);
        for (int i = 1; i < cNumberPlayers; i++)
        {
            if (!ignoreAI || RandomMap.IsPlayerHuman(i))
            {
                if (!RandomMap.IsPlayerSpectator(i))
                {
                    Area playerStart = new Area("Player" + areaCounter);
                    areaCounter++;
                    // The area is tied to player i by ownership and, through SetToPlayerLoc, by
                    // position, independent of the name number.
                    playerStart.SetAsPlayersArea(i);
                    playerStart.SetSize(sizeFraction, sizeFraction);
                    playerStart.AddToClass(playerAreaClass);
                    playerStart.SetCoherence(1.0f);
                    if (debug)
                    {
                        // Only in debug mode is a fixed terrain type painted over the area.
                        playerStart.SetTerrainType("greek\\citytile01_df");
                    }
                    playerStart.SetMinBlobs(1);
                    playerStart.SetMaxBlobs(1);
                    playerStart.SetToPlayerLoc(i);
                    // Build failures for this area do not raise a warning.
                    playerStart.SetWarnFailure(false);
                    playerStart.SetQuest(true);
                    playerStart.Build();
                    // The counter was already advanced, so subtracting one gives the name of the
                    // area just built. That name is then marked for center placement, the same key
                    // PlaceExternalObjects reads.
                    SetQuestTargetPlaceAtCenter("Player" + (areaCounter - 1), true);
                }
            }
        }
    }
    /// <summary>
    /// Same as the full overload with AI players skipped.
    /// </summary>
    private void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug)
    {
        CreatePlayerAreas(playerAreaClass, tiles, debug, true);
    }
    /// <summary>
    /// Non-debug build with AI players skipped.
    /// </summary>
    private void CreatePlayerAreas(Class playerAreaClass, int tiles)
    {
        CreatePlayerAreas(playerAreaClass, tiles, false, true);
    }
}
