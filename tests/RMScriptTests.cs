using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

// One class: the engine stand-in's state is static.
public class RMScriptTests
{
    // Players 4, 5, 6 and 7 have civs 2, 3, 4 and 5, so their age 2 and 3 techs are 773/774,
    // 830/831, 1917/1918 and 1483/1418.
    const string Map =
        "size 500 500\n" +
        "player 1 human 0\nplayer 2 ai 1\nplayer 3 human 0\nplayer 4 ai 2\n" +
        "player 5 ai 3\nplayer 6 ai 4\nplayer 7 ai 5\nplayer 8 ai 6\n" +
        "area Player1 90 90\narea Player3 160 60\narea Player4 440 220\n" +
        "area Quest_Area_A 70 390\narea Quest_Area_C 380 130\narea Quest_Area_D 250 250\n" +
        "center Quest_Area_D\nconstraint Quest_Area_D 12\n";

    // Runs the script as the host does, on the scenario (none when null), and returns the log.
    static List<string> Run(string scenario, string playerLevel = null)
    {
        // The script must be constructed first: the RandomMap constructor clears Variables along
        // with the log, so variables set before it would be lost.
        RMScript script = new RMScript();
        if (scenario != null)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, scenario);
            RandomMap.Variables["scenarioFile"] = path;
        }
        if (playerLevel != null) RandomMap.Variables["playerLevel"] = playerLevel;
        script.Main();
        return RandomMap.Log;
    }

    // What lands on a trigger, without its name.
    static string[] On(string trigger)
    {
        // The prefix includes ": ", so a trigger whose name only starts with this one, such as
        // UtilsCH_UPGRADE_1001_AGECHECK, is not matched; the name and those two characters are cut
        // off.
        return RandomMap.Log.Where(l => l.StartsWith(trigger + ": ")).Select(l => l.Substring(trigger.Length + 2)).ToArray();
    }

    static string Created(string trigger)
    {
        // A creation line reads "CreateTrigger id name active=... runImmediately=... loop=...", so
        // field 2 is the name; Single fails the test when the trigger was never created or was
        // created twice under one name.
        return RandomMap.Log.Single(l => l.StartsWith("CreateTrigger ") && l.Split(' ')[2] == trigger);
    }

    /// <summary>
    /// Field 1 of the creation line is the trigger's index, the number that FireEvent and ArmyMove
    /// log to refer to it.
    /// </summary>
    static string Id(string trigger) { return Created(trigger).Split(' ')[1]; }

    static float Timer(string line)
    {
        Assert.StartsWith("TriggerCondition_Timer ", line);
        return float.Parse(line.Split(' ')[1], CultureInfo.InvariantCulture);
    }

    [Fact]
    public void StartsOnAScenario()
    {
        List<string> log = Run(Map + "object proto Relic Quest_Area_D 0 Relic 1\n");
        Assert.Equal("GetTerrain Greek Inland", log[1]);
        Assert.Contains("SetSkipBeautify True", log);
        Assert.Contains(log, l => l.StartsWith("PlaceAtAreaLoc ObjectDef 0 Relic "));
        Assert.Contains(log, l => l.StartsWith("CreateTrigger "));
        // "Done." at progress 1 must be the very last line, after every placement and trigger.
        Assert.Equal("SetStatusText \"Done.\" 1", log.Last());
    }

    [Fact]
    public void StopsWithoutAScenarioFile()
    {
        // With no scenarioFile variable, the whole log must be exactly these two status lines:
        // nothing is read, placed or triggered.
        Assert.Equal(new[] { "SetStatusText \"\" 0.01", "SetStatusText \"Failed to load. Invalid scenarioFile.\" 1" }, Run(null));
    }

    [Fact]
    public void PlacesTheExternalObjects()
    {
        // The last six rows give a missing area, team -1, empty data (ExternObjGetData turns ""
        // into an empty string), a count of 0 for an object and for a grouping, and an unknown
        // type; none of them may be placed.
        List<string> log = Run(Map +
            "object proto Gold Quest_Area_A 0 Mine_Gold 2 indicator\n" +
            "object proto Statue Quest_Area_C 1 Statue 1 center\n" +
            "object proto Relic Quest_Area_D 0 Relic 1\n" +
            "object group Ruins Quest_Area_C 3 ruins.xml 1 rotation=Random orient\n" +
            "object proto NoArea Nowhere 0 Mine_Gold 1\n" +
            "object proto NoTeam Quest_Area_A -1 Mine_Gold 1\n" +
            "object proto NoData Quest_Area_A 0 \"\" 1\n" +
            "object proto NoCount Quest_Area_A 0 Mine_Gold 0\n" +
            "object group NoCountGroup Quest_Area_A 0 ruins.xml 0\n" +
            "object tree OtherType Quest_Area_A 0 Oak 1\n");
        // ObjectDef numbers follow construction order, 0 to 2 here, and settings appear in the
        // order they were made. Gold, with an indicator but no center, goes in its area. Statue's
        // center flag and Quest_Area_D's center line both place at the area's point, and only
        // Quest_Area_D, which has a constraint line, gets its edge constraint.
        Assert.Equal(new[] {
            "PlaceInArea ObjectDef 0 Gold player=0 count=2 area=Quest_Area_A indicator=Effects\\GamePlay\\Highlight\\Highlight.xml item=Mine_Gold*1~0 class=questTargets",
            "PlaceAtAreaLoc ObjectDef 1 Statue player=1 count=1 area=Quest_Area_C at=(380,130) item=Statue*1~0 class=questTargets",
            "PlaceAtAreaLoc ObjectDef 2 Relic player=0 count=1 area=Quest_Area_D at=(250,250) item=Relic*1~0 class=questTargets constraint=Quest_Area_D_EDGE(edge of Quest_Area_D, 12)",
            "PlaceInArea Grouping Ruins player=3 count=1 area=Quest_Area_C file=ruins.xml offMapOK=True class=questTargets rotation=Random rotateUnits=True",
        }, log.Where(l => l.StartsWith("Place")));
    }

    [Fact]
    public void PublishesThePlayerTier()
    {
        Assert.Contains("UtilsGT_TRACKING_1001: TriggerEffect_QuestVarSet GT_PlayerTier 2", Run(Map, "32"));
        Assert.Contains("UtilsGT_TRACKING_1001: TriggerEffect_QuestVarSet GT_PlayerTier 4", Run(Map, "45"));
        // With no playerLevel, VariableGet falls back to the starting level, so the tier is (start
        // - start) / levels per tier = 0.
        Assert.Contains("UtilsGT_TRACKING_1001: TriggerEffect_QuestVarSet GT_PlayerTier 0", Run(Map));
    }

    [Fact]
    public void MatchesTheAiAgesToTheirAllies()
    {
        // In each case, player c[0]'s age-up trigger for age c[2] starts inactive and, after 10 to
        // 120 seconds, activates the player's own age tech c[3]. The ally's check trigger waits
        // for the ally's age tech c[4] and then fires it. The logged 2 is the active tech status.
        Run(Map);
        // player, ally, age, the player's age tech, the ally's age tech
        foreach (int[] c in new[] { new[] { 6, 4, 2, 1917, 773 }, new[] { 6, 4, 3, 1918, 774 }, new[] { 7, 5, 2, 1483, 830 }, new[] { 7, 5, 3, 1418, 831 } })
        {
            string ageUp = "AGEUP_P" + c[0] + "_AGE" + c[2];
            Assert.EndsWith("active=False runImmediately=False loop=False", Created(ageUp));
            string[] lines = On(ageUp);
            // lines[0] must be the timer, and everything after it must be exactly one
            // SetTechStatus.
            Assert.InRange(Timer(lines[0]), 10f, 120f);
            Assert.Equal(new[] { "TriggerEffect_SetTechStatus " + c[0] + " " + c[3] + " 2" }, lines.Skip(1));
            Assert.Equal(new[] { "TriggerCondition_TechStatusEquals " + c[1] + " " + c[4] + " 2", "TriggerEffect_FireEvent " + Id(ageUp) + " " + ageUp },
                On("AGECHECK_P" + c[1] + "_AGE" + c[2]));
        }
    }

    [Fact]
    public void UpgradesTheAiTechs()
    {
        Run(Map);
        // WAL is absent because its level is 0 in these four sets, and a level of 0 writes no
        // SetTechStatus line.
        string[] kinds = { "TOW", "ECO", "ARM", "HAL", "INF" };
        // trigger index, ally, level and age, the ally's age tech
        foreach (int[] c in new[] { new[] { 1001, 4, 2, 773 }, new[] { 1002, 5, 2, 830 }, new[] { 1003, 4, 3, 774 }, new[] { 1004, 5, 3, 831 } })
        {
            string upgrade = "UtilsCH_UPGRADE_" + c[0];
            // Age 2 and 3 upgrades start inactive; their _AGECHECK trigger fires them once the
            // ally's age tech is active.
            Assert.EndsWith("active=False runImmediately=False loop=False", Created(upgrade));
            string[] lines = On(upgrade);
            Assert.InRange(Timer(lines[0]), 10f, 40f);
            // GetTechID returns the id already registered for a name, so calling it here gives the
            // same number the script logged.
            Assert.Equal(kinds.Select(k => "TriggerEffect_SetTechStatus " + c[1] + " " + RandomMap.GetTechID(k + "_Level" + c[2]) + " 2"), lines.Skip(1));
            Assert.Equal(new[] { "TriggerCondition_TechStatusEquals " + c[1] + " " + c[3] + " 2", "TriggerEffect_FireEvent " + Id(upgrade) + " " + upgrade },
                On(upgrade + "_AGECHECK"));
        }
        // Upgrades 1005 to 1007 have no required age above 1, so they start active with a timer of
        // 0, set only WAL level 3 and get no _AGECHECK trigger.
        foreach (int[] c in new[] { new[] { 1005, 2 }, new[] { 1006, 6 }, new[] { 1007, 7 } })
        {
            string upgrade = "UtilsCH_UPGRADE_" + c[0];
            Assert.EndsWith("active=True runImmediately=False loop=False", Created(upgrade));
            Assert.Equal(new[] { "TriggerCondition_Timer 0", "TriggerEffect_SetTechStatus " + c[1] + " " + RandomMap.GetTechID("WAL_Level3") + " 2" }, On(upgrade));
            Assert.DoesNotContain(RandomMap.Log, l => l.Contains(upgrade + "_AGECHECK"));
        }
    }

    [Fact]
    public void SetsTheTimedQuestVars()
    {
        Run(Map);
        foreach (string[] c in new[] {
            new[] { "P7_EarlyAttack_1_Begin_1001", "420", "1" }, new[] { "P7_EarlyAttack_2_Begin_1002", "780", "1" },
            new[] { "P7_SmallSiegeAttacks_Allowed_1003", "600", "1" }, new[] { "P7_SmallSiegeAttacks_Allowed_1004", "1095", "0" },
            new[] { "P7_LargeSiegeAttacks_Allowed_1005", "1100", "1" } })
        {
            // c[0] ends with "_" and a four-digit index. Substring drops those five characters to
            // give the quest var, for example "P7_EarlyAttack_1_Begin_1001" gives
            // "P7_EarlyAttack_1_Begin". c[1] is the timer and c[2] the value set, which is 0 in
            // the fourth case.
            string trigger = "SET_QVAR_AT_TIME_" + c[0];
            Assert.EndsWith("active=True runImmediately=False loop=False", Created(trigger));
            Assert.Equal(new[] { "TriggerCondition_Timer " + c[1], "TriggerEffect_QuestVarSet " + c[0].Substring(0, c[0].Length - 5) + " " + c[2] }, On(trigger));
        }
    }

    [Fact]
    public void BuildsTheSpawnCamps()
    {
        List<string> log = Run(Map);
        // Ally 1's first spearman camp: age 1, at (58, 404), sent to Quest_Area_A.
        string camp = "UtilsCA_CAMPL_1001_TRIGGER_";
        // The spawn conditions come in this order: a 20 s timer, fewer than 20 spearmen, the
        // barracks quest var, population below 180, and the attack not complete. The trigger then
        // deploys into army 0, the first army created, at 58,404, which is the "0.##" form of (58,
        // 404), and fires MOVE.
        Assert.Equal(new[] {
            "TriggerCondition_Timer 20",
            "TriggerCondition_PlayerUnitCount 4 Ce_Inf_Spearman < 20",
            "TriggerCondition_QuestVarCheck ALLY01_Barracks01_ISDEAD == 0",
            "TriggerCondition_PlayerPopulation 4 < 180",
            "TriggerCondition_QuestVarCheck ATTACK_COMPLETE == 0",
            "TriggerEffect_ArmyDeploy 4 0 Ce_Inf_Spearman 58,404 1 true",
            "TriggerEffect_FireEvent " + Id(camp + "MOVE") + " " + camp + "MOVE" }, On(camp + "SPAWN"));
        // LOOP starts inactive and loops. MOVE sends army 0 to 70,390, Quest_Area_A's point in
        // Map, and hands ArmyMove LOOP's id, while LOOP itself sends the army again every 19
        // seconds.
        Assert.EndsWith("active=False runImmediately=False loop=True", Created(camp + "LOOP"));
        Assert.Equal(new[] { "TriggerCondition_Timer 19", "TriggerEffect_ArmyMove 4 0 70,390 true" }, On(camp + "LOOP"));
        Assert.Equal(new[] { "TriggerEffect_ArmyMove 4 0 70,390 true " + Id(camp + "LOOP") }, On(camp + "MOVE"));
        // Its age-2 camp checks the age-2 tech of player 4's civ.
        Assert.Equal("TriggerCondition_TechStatusEquals 4 773 2", On("UtilsCA_CAMPL_1003_TRIGGER_SPAWN").Last());
        // The enemy AI's first camp has no target.
        Assert.DoesNotContain(log, l => l.Contains("UtilsCA_CAMPL_1037_TRIGGER_LOOP") || l.Contains("UtilsCA_CAMPL_1037_TRIGGER_MOVE"));
        // With no target, only SPAWN exists. Armies are numbered from 0 in creation order, so army
        // 36 is the 37th army created.
        Assert.Equal("TriggerEffect_ArmyDeploy 2 36 Gr_Inf_Spearman 267,431 1 true", On("UtilsCA_CAMPL_1037_TRIGGER_SPAWN").Last());
        // The first stage-2 priest camp waits for its event.
        Assert.Equal("TriggerCondition_QuestVarCheck WEST_Stage2Priests_Allowed == 1", On("UtilsCA_CAMPL_1073_TRIGGER_SPAWN").Last());
    }

    [Fact]
    public void DoesNotSendACampToAMissingArea()
    {
        // Only Quest_Area_A's line is removed; Quest_Area_D's area line stays ahead of the
        // constraint line that looks it up.
        List<string> log = Run(Map.Replace("area Quest_Area_A 70 390\n", ""));
        Assert.DoesNotContain(log, l => l.Contains("UtilsCA_CAMPL_1001_TRIGGER_MOVE"));
        // The camp is still built and deploys as before; only its MOVE trigger is left out.
        Assert.Equal("TriggerEffect_ArmyDeploy 4 0 Ce_Inf_Spearman 58,404 1 true", On("UtilsCA_CAMPL_1001_TRIGGER_SPAWN").Last());
    }
}
