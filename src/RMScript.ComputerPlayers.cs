/*
 * Sets up the scenario's computer players. PostInitSetup makes two players age up after two others
 * do, raises tech levels, sets quest variables on timers and registers a long list of spawn camps.
 * Each spawn goes through one of three small wrappers around UtilsCA_MakeCampAtLocForceArmy. After
 * the camp is made, a wrapper adds at most one extra condition to the returned trigger: a start
 * delay, a quest variable equal to 1, or the spawning player's own age tech being active. The code
 * builds each trigger by calling CreateTrigger or SwitchToTrigger and then adding conditions and
 * effects, so those calls must stay directly after the create or switch they belong to.
 */
using System.Collections.Generic;

public partial class RMScript:RandomMap {
    int _gtCurrentTrackingIndex = 1001;
    Class playerGroupingClass = new Class("player Grouping");
    /// <summary>
    /// Tier settings: five levels per tier, a maximum level of 40 and a starting level of 20.
    /// </summary>
    readonly int _gtLevelsPerTier = 5;
    readonly int _gtMaxPlayerLevel = 40;
    /// <summary>
    /// Each of the three nugget tables holds five values, read by position.
    /// </summary>
    readonly float[] _gtNuggetHp = new float[] { 150f, 180f, 225f, 450f, 700f };
    readonly float[] _gtNuggetMeleeDps = new float[] { 0.18f, 0.18f, 0.27f, 0.55f, 0.7f };
    readonly float[] _gtNuggetRangedDps = new float[] { 0.15f, 0.15f, 0.27f, 0.55f, 0.7f };
    readonly string _gtPlayerTier = "GT_PlayerTier";
    readonly int _gtStartingPlayerLevel = 20;
    /// <summary>
    /// Counters that start at 1001 or 1 and are kept per instance of the class.
    /// </summary>
    int m_CurrentCampIndex = 1001;
    int m_CurrentGroupIndex = 1001;
    int m_CurrentForceCompleteIndex = 1;
    int m_CurrentObjectIndex = 1;
    int m_CurrentAreaIndex = 1;
    int m_MaxPopAllowed = 180;
    string m_DefaultTerrain = "Greek Inland";
    string m_PopupTextResourceBonus = "{61954}";
    /// <summary>
    /// Fixed player slot numbers 1 to 8. PostInitSetup and its helpers take these as their PlayerID
    /// and EnemyID arguments.
    /// </summary>
    int m_HumanPlayerID = 1;
    int m_EnemyAIPlayerID = 2;
    int m_CoopPlayerID = 3;
    int m_Ally01PlayerID = 4;
    int m_Ally02PlayerID = 5;
    int m_Camp01PlayerID = 6;
    int m_ExtrasPlayerID = 7;
    int m_CityPlayerID = 8;
    /// <summary>
    /// Suffix that makes every SetQuestVarAtTime trigger name unique. It is incremented after each
    /// use.
    /// </summary>
    int m_CurrentTriggerID = 1001;
    int m_CurrentCTTriggerIndex = 1001;
    int m_CurrentCHTriggerIndex = 1001;
    /// <summary>
    /// Tech status values. Active (2) is the one written by TriggerEffect_SetTechStatus and checked
    /// by TriggerCondition_TechStatusEquals in the age-up and spawn gating below.
    /// </summary>
    int m_TechStatusActive = 2;
    int m_TechStatusObtainable = 1;
    /// <summary>
    /// Both lookups are created empty here, keyed by terrain name and by region type.
    /// </summary>
    public Dictionary < string, TerrainData > terrainList = new Dictionary < string, TerrainData > ();
    public Dictionary < TerrainPickerRegionType, AnimalCollective > animalList = new Dictionary < TerrainPickerRegionType, AnimalCollective > ();
    /// <summary>
    /// Eight entries, the same as the row count of the three age tables below.
    /// </summary>
    int[] m_TechData_Start = new int[] { 74, 113, 780, 833, 1916, 1420, 1576, 2364 };
    /// <summary>
    /// Eight rows of three tech IDs.
    /// </summary>
    int[, ] m_TechData_Age = new int[, ]
    {
        {
            0, 1, 2
        }
        ,
        {
            110, 111, 112
        }
        ,
        {
            773, 774, 775
        }
        ,
        {
            830, 831, 832
        }
        ,
        {
            1917, 1918, 1919
        }
        ,
        {
            1483, 1418, 1419
        }
        ,
        {
            1573, 1574, 1575
        }
        ,
        {
            2365, 2366, 2367
        }
    };

    /// <summary>
    /// Same shape as m_TechData_Age: eight rows of three. Some rows repeat values from that table.
    /// </summary>
    int[, ] m_TechData_ChampionAge = new int[, ]
    {
        {
            0, 1498, 1179
        }
        ,
        {
            110, 111, 112
        }
        ,
        {
            1777, 1499, 1181
        }
        ,
        {
            1757, 1500, 1180
        }
        ,
        {
            1917, 1992, 1993
        }
        ,
        {
            1483, 1501, 1505
        }
        ,
        {
            1744, 1646, 1648
        }
        ,
        {
            2365, 2467, 2468
        }
    };

    /// <summary>
    /// Same eight-by-three shape, with -1 filling every slot that holds no ID.
    /// </summary>
    int[, ] m_TechData_DummyAge = new int[, ]
    {
        {
            -1, -1, -1
        }
        ,
        {
            442, 443, 444
        }
        ,
        {
            -1, -1, -1
        }
        ,
        {
            -1, -1, -1
        }
        ,
        {
            -1, -1, -1
        }
        ,
        {
            1484, -1, -1
        }
        ,
        {
            -1, -1, -1
        }
        ,
        {
            -1, -1, -1
        }
    };

    /// <summary>
    /// Runs the one-time setup of the computer players. Age-up links come first, then the tech
    /// upgrades and quest-variable timers, then every spawn camp. The camps use the area strings
    /// and coordinates built earlier in this method. Most camps are gated on an age tech, so they
    /// stay idle until the age-up triggers built by the first two calls fire.
    /// </summary>
    void PostInitSetup() {
        //Do some AgeUps given the players civ
        AgeUpMatching(m_Camp01PlayerID, m_Ally01PlayerID);

        //Do some AgeUps given the bonus players civ also
        AgeUpMatching(m_ExtrasPlayerID, m_Ally02PlayerID);

        // This level-2 set is applied to both allies with the int argument 2. Each ally draws its
        // own random float in the range 10 to 40.
        TechLevelSet nTechSet = new TechLevelSet();

        nTechSet.TOW_TechLevel = 2;
        nTechSet.ECO_TechLevel = 2;
        nTechSet.ARM_TechLevel = 2;
        nTechSet.HAL_TechLevel = 2;
        nTechSet.INF_TechLevel = 2;

        UtilsCH_UpgradeTech(m_Ally01PlayerID, nTechSet, 2, RandFloat(10.0f, 40.0f));
        UtilsCH_UpgradeTech(m_Ally02PlayerID, nTechSet, 2, RandFloat(10.0f, 40.0f));

        // The same pattern at level 3 for both allies, with a fresh random float per call.
        TechLevelSet nTechSet2 = new TechLevelSet();

        nTechSet2.TOW_TechLevel = 3;
        nTechSet2.ECO_TechLevel = 3;
        nTechSet2.ARM_TechLevel = 3;
        nTechSet2.HAL_TechLevel = 3;
        nTechSet2.INF_TechLevel = 3;

        UtilsCH_UpgradeTech(m_Ally01PlayerID, nTechSet2, 3, RandFloat(10.0f, 40.0f));
        UtilsCH_UpgradeTech(m_Ally02PlayerID, nTechSet2, 3, RandFloat(10.0f, 40.0f));

        // Only the wall level is set here. It is given to the enemy AI, Camp01 and Extras through
        // the overload that takes a float of 0.
        TechLevelSet nTechSet3 = new TechLevelSet();

        nTechSet3.WAL_TechLevel = 3;

        UtilsCH_UpgradeTech(m_EnemyAIPlayerID, nTechSet3, 0f);
        UtilsCH_UpgradeTech(m_Camp01PlayerID, nTechSet3, 0f);
        UtilsCH_UpgradeTech(m_ExtrasPlayerID, nTechSet3, 0f);

        // Named areas are turned into trigger strings once, then passed as the target location of
        // many spawns.
        string strPlayer1 = UtilsAH_ConvertAreaToTriggerString("Player1");
        string strPlayer3 = UtilsAH_ConvertAreaToTriggerString("Player3");
        string strPlayer4 = UtilsAH_ConvertAreaToTriggerString("Player4");

        string strQuest_Area_A = UtilsAH_ConvertAreaToTriggerString("Quest_Area_A");
        string strQuest_Area_C = UtilsAH_ConvertAreaToTriggerString("Quest_Area_C");
        string strQuest_Area_D = UtilsAH_ConvertAreaToTriggerString("Quest_Area_D");

        //Set some quest vars on timers for computer players
        SetQuestVarAtTime("P7_EarlyAttack_1_Begin", (7.0f * 60.0f), true);
        SetQuestVarAtTime("P7_EarlyAttack_2_Begin", (13.0f * 60.0f), true);

        SetQuestVarAtTime("P7_SmallSiegeAttacks_Allowed", (10.0f * 60.0f), true);
        SetQuestVarAtTime("P7_SmallSiegeAttacks_Allowed", (18.25f * 60.0f), false);
        SetQuestVarAtTime("P7_LargeSiegeAttacks_Allowed", 1100.0f, true);

        // Each point is written in metres and turned into map fractions as {x, z}. The wrappers
        // read it as Loc[0] and Loc[1].
        float[] Spawn1 = {
            XMetersToFraction(58),
            ZMetersToFraction(404)
        };
        float[] Spawn2 = {
            XMetersToFraction(51),
            ZMetersToFraction(400)
        };
        float[] WallLoc2 = {
            XMetersToFraction(36),
            ZMetersToFraction(373)
        };

        // Argument order: player, unit type, spawn interval, target, spawn point, required quest
        // variable, required age, maintain count. Worked example: this first camp spawns spearmen
        // every 20 s toward Quest_Area_A from (58, 404) m and keeps a count of 20. Its age is 1,
        // so no age condition is added.
        StartSpawnAtAge(m_Ally01PlayerID, "Ce_Inf_Spearman", 20.0f, strQuest_Area_A, Spawn1, "ALLY01_Barracks01_ISDEAD", 1, 20);
        StartSpawnAtAge(m_Ally01PlayerID, "Ce_Inf_Spearman", 20.0f, strQuest_Area_A, Spawn2, "ALLY01_Barracks02_ISDEAD", 1, 20);
        StartSpawnAtAge(m_Ally01PlayerID, "Ce_Inf_LongSwordsman", 30.0f, strQuest_Area_A, Spawn1, "ALLY01_Barracks01_ISDEAD", 2, 11);
        StartSpawnAtAge(m_Ally01PlayerID, "Ce_Inf_LongSwordsman", 30.0f, strQuest_Area_A, Spawn2, "ALLY01_Barracks02_ISDEAD", 2, 12);
        StartSpawnAtAge(m_Ally01PlayerID, "Ce_Inf_WoadRaider", 37.0f, strQuest_Area_A, Spawn1, "ALLY01_Barracks01_ISDEAD", 3, 5);
        StartSpawnAtAge(m_Ally01PlayerID, "Ce_Inf_WoadRaider", 37.0f, strQuest_Area_A, Spawn2, "ALLY01_Barracks02_ISDEAD", 3, 6);
        // The ram needs Ally01's age-3 tech to be active, spawns every 44 s and keeps a count of
        // 2.
        StartSpawnAtAge(m_Ally01PlayerID, "Ce_Sie_Ram", 44.0f, strQuest_Area_A, WallLoc2, "ALLY01_Fortress01_ISDEAD", 3, 2);

        //ALLY02 - (Bonus player)
        float[] Spawn3 = {
            XMetersToFraction(392),
            ZMetersToFraction(123)
        };
        float[] Spawn4 = {
            XMetersToFraction(393),
            ZMetersToFraction(115)
        };

        float[] WallLoc4 = {
            XMetersToFraction(370),
            ZMetersToFraction(92)
        };

        // Ally02's camps use shorter intervals than Ally01's: 17, 25, 33 and 40 s instead of 20,
        // 30, 37 and 44 s.
        StartSpawnAtAge(m_Ally02PlayerID, "Ce_Inf_Spearman", 17.0f, strQuest_Area_C, Spawn3, "ALLY02_Barracks01_ISDEAD", 1, 20);
        StartSpawnAtAge(m_Ally02PlayerID, "Ce_Inf_Spearman", 17.0f, strQuest_Area_C, Spawn4, "ALLY02_Barracks02_ISDEAD", 1, 20);
        StartSpawnAtAge(m_Ally02PlayerID, "Ce_Inf_LongSwordsman", 25.0f, strQuest_Area_C, Spawn3, "ALLY02_Barracks01_ISDEAD", 2, 12);
        StartSpawnAtAge(m_Ally02PlayerID, "Ce_Inf_LongSwordsman", 25.0f, strQuest_Area_C, Spawn4, "ALLY02_Barracks02_ISDEAD", 2, 12);
        StartSpawnAtAge(m_Ally02PlayerID, "Ce_Inf_WoadRaider", 33.0f, strQuest_Area_C, Spawn3, "ALLY02_Barracks01_ISDEAD", 3, 6);
        StartSpawnAtAge(m_Ally02PlayerID, "Ce_Inf_WoadRaider", 33.0f, strQuest_Area_C, Spawn4, "ALLY02_Barracks02_ISDEAD", 3, 6);
        StartSpawnAtAge(m_Ally02PlayerID, "Ce_Sie_Ram", 40.0f, strQuest_Area_C, WallLoc4, "ALLY02_Fortress01_ISDEAD", 3, 2);

        //CAMP01
        float[] Spawn5 = {
            XMetersToFraction(267),
            ZMetersToFraction(431)
        };
        float[] Spawn6 = {
            XMetersToFraction(273),
            ZMetersToFraction(425)
        };
        float[] Spawn7 = {
            XMetersToFraction(275),
            ZMetersToFraction(404)
        };
        float[] Spawn8 = {
            XMetersToFraction(269),
            ZMetersToFraction(399)
        };
        float[] ArcSpawn1 = {
            XMetersToFraction(260),
            ZMetersToFraction(434)
        };
        float[] ArcSpawn2 = {
            XMetersToFraction(261),
            ZMetersToFraction(396)
        };

        float[] WallLoc5 = {
            XMetersToFraction(252),
            ZMetersToFraction(415)
        };

        //These are the 'defensive' spawns
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Spearman", 30.0f, strPlayer3, Spawn5, "CAMP01_Barracks01_ISDEAD", 1, 16);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Spearman", 30.0f, strPlayer3, Spawn6, "CAMP01_Barracks02_ISDEAD", 1, 16);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Spearman", 30.0f, strPlayer3, Spawn7, "CAMP01_Barracks03_ISDEAD", 1, 16);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 41.0f, strPlayer3, Spawn5, "CAMP01_Barracks01_ISDEAD", 2, 6);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 41.0f, strPlayer3, Spawn6, "CAMP01_Barracks02_ISDEAD", 2, 6);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 41.0f, strPlayer3, Spawn7, "CAMP01_Barracks03_ISDEAD", 2, 6);

        // The fourth barracks and both archery ranges start at age 2, not age 1 like the first
        // three barracks.
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Spearman", 28f, strPlayer3, Spawn8, "CAMP01_Barracks04_ISDEAD", 2, 14);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Arc_Toxotai", 20f, strPlayer3, ArcSpawn1, "CAMP01_ArcRange01_ISDEAD", 2, 4);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Arc_Toxotai", 20f, strPlayer3, ArcSpawn2, "CAMP01_ArcRange02_ISDEAD", 2, 4);

        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hoplite", 63.0f, strPlayer3, Spawn5, "CAMP01_Barracks01_ISDEAD", 3, 3);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hoplite", 63.0f, strPlayer3, Spawn6, "CAMP01_Barracks02_ISDEAD", 3, 3);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hoplite", 63.0f, strPlayer3, Spawn7, "CAMP01_Barracks03_ISDEAD", 3, 4);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 41.0f, strPlayer3, Spawn8, "CAMP01_Barracks04_ISDEAD", 3, 6);

        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Somatophylaz_C", 42.0f, strPlayer3, WallLoc5, "CAMP01_Fortress01_ISDEAD", 3, 3);

        //These are the 'offensive' spawns
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 71.0f, strPlayer1, Spawn5, "CAMP01_Barracks01_ISDEAD", 2, 16);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 71.0f, strPlayer1, Spawn6, "CAMP01_Barracks02_ISDEAD", 2, 16);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 71.0f, strPlayer1, Spawn6, "CAMP01_Barracks03_ISDEAD", 2, 16);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 71.0f, strPlayer1, Spawn6, "CAMP01_Barracks04_ISDEAD", 2, 16);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Arc_Toxotai", 71.0f, strPlayer1, ArcSpawn1, "CAMP01_ArcRange01_ISDEAD", 3, 5);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Arc_Toxotai", 71.0f, strPlayer1, ArcSpawn2, "CAMP01_ArcRange02_ISDEAD", 3, 5);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Sie_BatteringRam", 101.0f, strPlayer1, WallLoc5, "CAMP01_Fortress01_ISDEAD", 3, 2);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Sie_BatteringRam", 101.0f, strPlayer1, WallLoc5, "CAMP01_Fortress01_ISDEAD", 3, 2);

        // The enemy AI gets its own camps at Camp01's spawn points with a null target, each
        // spawning every 75 s and keeping a count of 5.
        StartSpawnAtAge(m_EnemyAIPlayerID, "Gr_Inf_Spearman", 75f, null, Spawn5, "CAMP01_Barracks01_ISDEAD", 1, 5);
        StartSpawnAtAge(m_EnemyAIPlayerID, "Gr_Inf_Spearman", 75f, null, Spawn6, "CAMP01_Barracks02_ISDEAD", 1, 5);
        StartSpawnAtAge(m_EnemyAIPlayerID, "Gr_Inf_Hypaspist", 75f, null, Spawn7, "CAMP01_Barracks03_ISDEAD", 2, 5);
        StartSpawnAtAge(m_EnemyAIPlayerID, "Gr_Inf_Hoplite", 75f, null, Spawn8, "CAMP01_Barracks04_ISDEAD", 3, 5);

        //CAMP01B - (Bonus Player)
        float[] Spawn9 = {
            XMetersToFraction(405),
            ZMetersToFraction(343)
        };
        float[] Spawn10 = {
            XMetersToFraction(411),
            ZMetersToFraction(350)
        };
        float[] Spawn11 = {
            XMetersToFraction(432),
            ZMetersToFraction(346)
        };
        float[] Spawn12 = {
            XMetersToFraction(437),
            ZMetersToFraction(344)
        };

        float[] WallLoc6 = {
            XMetersToFraction(400),
            ZMetersToFraction(331)
        };
        float[] WallLoc7 = {
            XMetersToFraction(441),
            ZMetersToFraction(336)
        };
        float[] PriestSpawnB = {
            XMetersToFraction(422),
            ZMetersToFraction(327)
        };

        // The second set of camps is still owned by Camp01. It targets Player4 and uses CAMP02
        // quest variables.
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Spearman", 30.0f, strPlayer4, Spawn9, "CAMP02_Barracks01_ISDEAD", 1, 16);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Spearman", 30.0f, strPlayer4, Spawn10, "CAMP02_Barracks02_ISDEAD", 1, 16);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Spearman", 30.0f, strPlayer4, Spawn11, "CAMP02_Barracks03_ISDEAD", 1, 16);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 41.0f, strPlayer4, Spawn9, "CAMP02_Barracks01_ISDEAD", 2, 6);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 41.0f, strPlayer4, Spawn10, "CAMP02_Barracks02_ISDEAD", 2, 6);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 41.0f, strPlayer4, Spawn11, "CAMP02_Barracks03_ISDEAD", 2, 6);

        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Spearman", 30f, strPlayer4, Spawn12, "CAMP02_Barracks04_ISDEAD", 2, 13);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Arc_Toxotai", 20f, strPlayer4, WallLoc6, "CAMP02_ArcRange01_ISDEAD", 2, 4);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Arc_Toxotai", 20f, strPlayer4, WallLoc7, "CAMP02_ArcRange02_ISDEAD", 2, 4);

        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hoplite", 63.0f, strPlayer4, Spawn9, "CAMP02_Barracks01_ISDEAD", 3, 3);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hoplite", 63.0f, strPlayer4, Spawn10, "CAMP02_Barracks02_ISDEAD", 3, 3);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hoplite", 63.0f, strPlayer4, Spawn11, "CAMP02_Barracks03_ISDEAD", 3, 3);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 41.0f, strPlayer4, Spawn12, "CAMP02_Barracks04_ISDEAD", 3, 6);

        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Somatophylaz_C", 40.0f, strPlayer4, PriestSpawnB, "CAMP02_Fortress01_ISDEAD", 3, 3);

        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Arc_Toxotai", 71.0f, strPlayer1, WallLoc6, "CAMP02_ArcRange01_ISDEAD", 2, 10);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Arc_Toxotai", 71.0f, strPlayer1, WallLoc7, "CAMP02_ArcRange02_ISDEAD", 2, 10);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 71.0f, strPlayer1, Spawn9, "CAMP02_Barracks01_ISDEAD", 3, 16);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 71.0f, strPlayer1, Spawn10, "CAMP02_Barracks02_ISDEAD", 3, 16);
        // These two camps pass a required age of 4, and the helper looks that up through
        // UtilsCH_GetAgeTechID like any other age.
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Hypaspist", 71.0f, strPlayer1, Spawn11, "CAMP02_Barracks03_ISDEAD", 4, 7);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Inf_Somatophylaz_C", 40.0f, strPlayer1, Spawn12, "CAMP02_Barracks04_ISDEAD", 4, 7);

        // These rams spawn every 121 s, the slowest of the wall-point spawns.
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Sie_BatteringRam", 121.0f, strPlayer1, PriestSpawnB, "CAMP02_Fortress01_ISDEAD", 3, 2);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Sie_BatteringRam", 121.0f, strPlayer1, PriestSpawnB, "CAMP02_Fortress01_ISDEAD", 3, 2);

        // The enemy AI's camps at the second site mirror those at the first, with a count of 5
        // each.
        StartSpawnAtAge(m_EnemyAIPlayerID, "Gr_Inf_Spearman", 75f, null, Spawn9, "CAMP02_Barracks01_ISDEAD", 1, 5);
        StartSpawnAtAge(m_EnemyAIPlayerID, "Gr_Inf_Spearman", 75f, null, Spawn10, "CAMP02_Barracks02_ISDEAD", 1, 5);
        StartSpawnAtAge(m_EnemyAIPlayerID, "Gr_Inf_Hypaspist", 75f, null, Spawn11, "CAMP02_Barracks03_ISDEAD", 2, 5);
        StartSpawnAtAge(m_EnemyAIPlayerID, "Gr_Inf_Hoplite", 75f, null, Spawn12, "CAMP02_Barracks04_ISDEAD", 3, 5);

        // Adding some priests
        float[] ME_Sp_Temple1 = {
            XMetersToFraction(361),
            ZMetersToFraction(457)
        };
        float[] ME_Sp_Temple2 = {
            XMetersToFraction(363),
            ZMetersToFraction(444)
        };
        float[] ME_Sp_Temple3 = {
            XMetersToFraction(362),
            ZMetersToFraction(424)
        };
        float[] ME_Sp_Temple4 = {
            XMetersToFraction(399),
            ZMetersToFraction(401)
        };
        float[] ME_Sp_Temple5 = {
            XMetersToFraction(407),
            ZMetersToFraction(388)
        };
        float[] ME_Sp_Temple6 = {
            XMetersToFraction(422),
            ZMetersToFraction(381)
        };

        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Spc_Priest", 69f, strQuest_Area_A, ME_Sp_Temple1, "ENEMYAI_TempleA01_ISDEAD", 1, 3);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Spc_Priest", 69f, strQuest_Area_A, ME_Sp_Temple2, "ENEMYAI_TempleA02_ISDEAD", 2, 4);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Spc_Priest", 69f, strQuest_Area_A, ME_Sp_Temple3, "ENEMYAI_TempleA03_ISDEAD", 3, 6);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Spc_Priest", 69f, strQuest_Area_C, ME_Sp_Temple4, "ENEMYAI_TempleB01_ISDEAD", 1, 3);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Spc_Priest", 69f, strQuest_Area_C, ME_Sp_Temple5, "ENEMYAI_TempleB02_ISDEAD", 2, 4);
        StartSpawnAtAge(m_Camp01PlayerID, "Gr_Spc_Priest", 69f, strQuest_Area_C, ME_Sp_Temple6, "ENEMYAI_TempleB03_ISDEAD", 3, 5);

        // These priests are gated on quest variables, not on age. The WEST and EAST variables each
        // release three temples. Here the last argument is the maintain count (10 or 11).
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 59.0f, strPlayer1, ME_Sp_Temple1, "ENEMYAI_TempleA01_ISDEAD", "WEST_Stage2Priests_Allowed", 10);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 59.0f, strPlayer1, ME_Sp_Temple2, "ENEMYAI_TempleA02_ISDEAD", "WEST_Stage2Priests_Allowed", 10);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 59.0f, strPlayer1, ME_Sp_Temple3, "ENEMYAI_TempleA03_ISDEAD", "WEST_Stage2Priests_Allowed", 10);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 59.0f, strPlayer1, ME_Sp_Temple4, "ENEMYAI_TempleB01_ISDEAD", "EAST_Stage2Priests_Allowed", 11);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 59.0f, strPlayer1, ME_Sp_Temple5, "ENEMYAI_TempleB02_ISDEAD", "EAST_Stage2Priests_Allowed", 11);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 59.0f, strPlayer1, ME_Sp_Temple6, "ENEMYAI_TempleB03_ISDEAD", "EAST_Stage2Priests_Allowed", 11);

        // A second set of waves from the same temples, every 79 s, toward Player3 from the west
        // temples and Player4 from the east temples.
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 79.0f, strPlayer3, ME_Sp_Temple1, "ENEMYAI_TempleA01_ISDEAD", "WEST_Stage2Priests_Allowed", 11);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 79.0f, strPlayer3, ME_Sp_Temple2, "ENEMYAI_TempleA02_ISDEAD", "WEST_Stage2Priests_Allowed", 11);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 79.0f, strPlayer3, ME_Sp_Temple3, "ENEMYAI_TempleA03_ISDEAD", "WEST_Stage2Priests_Allowed", 11);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 79.0f, strPlayer4, ME_Sp_Temple4, "ENEMYAI_TempleB01_ISDEAD", "EAST_Stage2Priests_Allowed", 10);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 79.0f, strPlayer4, ME_Sp_Temple5, "ENEMYAI_TempleB02_ISDEAD", "EAST_Stage2Priests_Allowed", 10);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 79.0f, strPlayer4, ME_Sp_Temple6, "ENEMYAI_TempleB03_ISDEAD", "EAST_Stage2Priests_Allowed", 10);

        // The Stage3 waves share one quest variable, and the spawn interval grows per temple from
        // 79 s up to 479 s.
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 79.0f, strPlayer3, ME_Sp_Temple1, "ENEMYAI_TempleA01_ISDEAD", "Stage3_Priests_Allowed", 3);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 121.0f, strPlayer3, ME_Sp_Temple2, "ENEMYAI_TempleA02_ISDEAD", "Stage3_Priests_Allowed", 4);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 239.0f, strPlayer3, ME_Sp_Temple3, "ENEMYAI_TempleA03_ISDEAD", "Stage3_Priests_Allowed", 6);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 299.0f, strPlayer4, ME_Sp_Temple4, "ENEMYAI_TempleB01_ISDEAD", "Stage3_Priests_Allowed", 6);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 361.0f, strPlayer4, ME_Sp_Temple5, "ENEMYAI_TempleB02_ISDEAD", "Stage3_Priests_Allowed", 7);
        StartSpawnAtEvent(m_Camp01PlayerID, "Gr_Spc_Priest", 479.0f, strPlayer4, ME_Sp_Temple6, "ENEMYAI_TempleB03_ISDEAD", "Stage3_Priests_Allowed", 7);
    }

    //____________________________________________________________________________
    void SetQuestVarAtTime(string QuestVar, float nTime, bool bValue) {
        // Adding the counter keeps the names distinct when the same variable is scheduled twice,
        // as P7_SmallSiegeAttacks_Allowed is.
        CreateTrigger("SET_QVAR_AT_TIME_" + QuestVar + "_" + m_CurrentTriggerID);

        TriggerCondition_Timer(nTime);

        TriggerEffect_QuestVarSet(QuestVar, (bValue == true) ? 1 : 0);

        m_CurrentTriggerID++;
    }

    /// <summary>
    /// Passes nStartDelay to the camp helper and adds no further condition. The returned handle is
    /// passed straight back to the caller.
    /// </summary>
    int StartSpawnAtTime(int PlayerID, string strUnitType, float nSpawnInterval, string strTargetLoc, float[] Loc, string strReqQuestVar, float nStartDelay, int MaintainCount) {
        int nTriggerHandle = UtilsCA_MakeCampAtLocForceArmy(PlayerID, null, strUnitType, nStartDelay, nSpawnInterval,
            strTargetLoc, m_DefaultObjClass, Loc[0], Loc[1], strReqQuestVar, MaintainCount);

        return nTriggerHandle;
    }

    /// <summary>
    /// The start delay is always 0 here. The camp is held back instead by a quest-variable
    /// condition.
    /// </summary>
    int StartSpawnAtEvent(int PlayerID, string strUnitType, float nSpawnInterval, string strTargetLoc, float[] Loc, string strReqQuestVar, string strRequiredEvent, int MaintainCount) {
        int nTriggerHandle = UtilsCA_MakeCampAtLocForceArmy(PlayerID, null, strUnitType, 0.0f, nSpawnInterval,
            strTargetLoc, m_DefaultObjClass, Loc[0], Loc[1], strReqQuestVar, MaintainCount);

        // Switches back to the camp's trigger so the condition below is added to that trigger.
        SwitchToTrigger(nTriggerHandle);

        // A null or empty event name adds no condition, so the camp runs without waiting for a
        // quest variable.
        if (!string.IsNullOrEmpty(strRequiredEvent)) {
            // Matches the 1 that SetQuestVarAtTime writes for true.
            TriggerCondition_QuestVarCheck(strRequiredEvent, "==", 1);
        }

        return nTriggerHandle;
    }

    /// <summary>
    /// Looks up the spawning player's own age tech, not an ally's. Worked example: Camp01's hoplite
    /// camps pass age 3, so they start only once Camp01's age-3 tech is active.
    /// </summary>
    int StartSpawnAtAge(int PlayerID, string strUnitType, float nSpawnInterval, string strTargetLoc, float[] Loc, string strReqQuestVar, int nReqAge, int MaintainCount) {
        int nTriggerHandle = UtilsCA_MakeCampAtLocForceArmy(PlayerID, null, strUnitType, 0.0f, nSpawnInterval,
            strTargetLoc, m_DefaultObjClass, Loc[0], Loc[1], strReqQuestVar, MaintainCount);

        int nTechHandle = UtilsCH_GetAgeTechID(PlayerID, nReqAge);

        SwitchToTrigger(nTriggerHandle);

        // Age 1 or lower adds no condition; the tech ID fetched above is then left unused.
        if (nReqAge > 1) TriggerCondition_TechStatusEquals(PlayerID, nTechHandle, m_TechStatusActive);

        return nTriggerHandle;
    }

    /// <summary>
    /// Makes PlayerID follow EnemyID up the ages. Two age-up triggers for PlayerID are created with
    /// CreateTrigger's two false arguments. Two check triggers watch EnemyID's age-2 and age-3
    /// techs; when one becomes active, the check fires the matching age-up trigger. That trigger
    /// waits its own random delay of 10 to 120 s before making PlayerID's age tech active.
    /// </summary>
    void AgeUpMatching(int PlayerID, int EnemyID) {
        int nPlayerAge2TechID = UtilsCH_GetAgeTechID(PlayerID, 2);
        int nPlayerAge3TechID = UtilsCH_GetAgeTechID(PlayerID, 3);
        int nEnemyAge2TechID = UtilsCH_GetAgeTechID(EnemyID, 2);
        int nEnemyAge3TechID = UtilsCH_GetAgeTechID(EnemyID, 3);

        // The handle is kept so the age-2 check trigger below can fire this trigger.
        int nTriggerHandle1 = CreateTrigger("AGEUP_P" + PlayerID + "_AGE2", false, false);
        TriggerCondition_Timer(RandFloat(10.0f, 120.0f));
        // The active tech status places the player in the age outright, with no research.
        TriggerEffect_SetTechStatus(PlayerID, nPlayerAge2TechID, m_TechStatusActive);

        // Age 3 gets its own random delay, drawn separately from the age-2 delay.
        int nTriggerHandle2 = CreateTrigger("AGEUP_P" + PlayerID + "_AGE3", false, false);
        TriggerCondition_Timer(RandFloat(10.0f, 120.0f));
        TriggerEffect_SetTechStatus(PlayerID, nPlayerAge3TechID, m_TechStatusActive);

        // Watches EnemyID's age-2 tech and fires the PlayerID age-2 trigger once that tech is
        // active.
        CreateTrigger("AGECHECK_P" + EnemyID + "_AGE2");
        TriggerCondition_TechStatusEquals(EnemyID, nEnemyAge2TechID, m_TechStatusActive);

        TriggerEffect_FireEvent(nTriggerHandle1);

        // The age-3 check works the same way for the age-3 tech and the second trigger.
        CreateTrigger("AGECHECK_P" + EnemyID + "_AGE3");
        TriggerCondition_TechStatusEquals(EnemyID, nEnemyAge3TechID, m_TechStatusActive);

        TriggerEffect_FireEvent(nTriggerHandle2);
    }
}
