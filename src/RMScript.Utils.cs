using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    public class TerrainData { }
    public class AnimalCollective { }
    public enum TerrainPickerRegionType { }
    public class FactoryTechInfo { }
    public class UnitTechInfo { }
    public class MiscTechInfo { }
    public class MilestoneTechInfo { }

    public class ExternalObjectSet
    {
        public Dictionary<string, ObjectDef> ObjectList;
        public Dictionary<string, Grouping> GroupingList;
    }

    /// <summary>
    /// The tech level to reach for each kind of tech. A level of 0 leaves that kind alone.
    /// </summary>
    public class TechLevelSet
    {
        public int TOW_TechLevel;
        public int ECO_TechLevel;
        public int ARM_TechLevel;
        public int HAL_TechLevel;
        public int INF_TechLevel;
        public int WAL_TechLevel;
    }

    int _gtPlayerLevel;

    /// <summary>
    /// A camp at a location whose deploy army is sent to strTargetLoc again every 19 seconds, with
    /// no camp grouping, no factory constraints or distances, and a deploy army of its own.
    /// </summary>
    int UtilsCA_MakeCampAtLocForceArmy(int PlayerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, Class cSpawnerClass, float locX, float locZ, string strReqQuestVar, int MaintainCount)
    {
        return Core_MakeCampAtLoc(PlayerID, strFactoryUnit, strDeployUnit, nStartDelay, nSpawnInterval, strTargetLoc, true,
            cSpawnerClass, locX, locZ, null, 0, 0, false,
            strReqQuestVar, MaintainCount, null, 0, 0, 19.0f, -1);
    }

    /// <summary>
    /// The trigger location string of the named area's location, or null when there is no such
    /// area.
    /// </summary>
    string UtilsAH_ConvertAreaToTriggerString(string areaName)
    {
        Area area = FindArea(areaName);
        if (area == null)
        {
            return null;
        }
        float xLoc;
        float zLoc;
        area.GetLocation(out xLoc, out zLoc);
        return GetTriggerLocationString(xLoc, zLoc);
    }

    /// <summary>
    /// Places one camp grouping at a location given in meters.
    /// </summary>
    void UtilsAH_AddGrouping(int playerID, string strGrouping, float xLoc, float zLoc, string NamePrefix, int nIndex, bool bRotate)
    {
        Grouping grouping = new Grouping(NamePrefix + nIndex + "_GROUPING", strGrouping);
        if (bRotate)
        {
            grouping.SetRotationType(GroupingRotationType.Random);
        }
        grouping.PlaceAtLoc(playerID, XMetersToFraction(xLoc), ZMetersToFraction(zLoc), 1);
    }

    /// <summary>
    /// The age tech of the player's civ: the start tech for age 1, and the age-up techs for ages
    /// 2 to 4.
    /// </summary>
    int UtilsCH_GetAgeTechID(int PlayerID, int nAge)
    {
        int civ = GetPlayerCiv(PlayerID);
        if (nAge == 1)
        {
            return m_TechData_Start[civ];
        }
        return m_TechData_Age[civ, nAge - 2];
    }

    /// <summary>
    /// With no age, the upgrade is not gated, as for age 1, which every player starts in.
    /// </summary>
    void UtilsCH_UpgradeTech(int PlayerID, TechLevelSet nTechSet, float nDelay)
    {
        UtilsCH_UpgradeTech(PlayerID, nTechSet, 1, nDelay);
    }

    /// <summary>
    /// Sets each kind of tech in nTechSet to its level, nDelay seconds after PlayerID reaches
    /// nReqAge. Above age 1, the upgrade trigger starts inactive and an age-check trigger fires it
    /// once the player's age tech is active.
    /// </summary>
    void UtilsCH_UpgradeTech(int PlayerID, TechLevelSet nTechSet, int nReqAge, float nDelay)
    {
        string NamePrefix = "UtilsCH_UPGRADE_" + m_CurrentCHTriggerIndex;
        int upgradeTriggerID = CreateTrigger(NamePrefix, nReqAge <= 1, false);
        TriggerCondition_Timer(nDelay);
        string[] kinds = { "TOW", "ECO", "ARM", "HAL", "INF", "WAL" };
        int[] levels = { nTechSet.TOW_TechLevel, nTechSet.ECO_TechLevel, nTechSet.ARM_TechLevel, nTechSet.HAL_TechLevel, nTechSet.INF_TechLevel, nTechSet.WAL_TechLevel };
        for (int i = 0; i < kinds.Length; i++)
        {
            if (levels[i] > 0)
            {
                TriggerEffect_SetTechStatus(PlayerID, GetTechID(kinds[i] + "_Level" + levels[i]), m_TechStatusActive);
            }
        }
        if (nReqAge > 1)
        {
            CreateTrigger(NamePrefix + "_AGECHECK");
            TriggerCondition_TechStatusEquals(PlayerID, UtilsCH_GetAgeTechID(PlayerID, nReqAge), m_TechStatusActive);
            TriggerEffect_FireEvent(upgradeTriggerID);
        }
        m_CurrentCHTriggerIndex++;
    }

    /// <summary>
    /// Reads the human player's level from the host, within the starting and the maximum level.
    /// </summary>
    void UtilsGT_PreInit()
    {
        int level = int.Parse(VariableGet("playerLevel", _gtStartingPlayerLevel.ToString()));
        _gtPlayerLevel = Math.Clamp(level, _gtStartingPlayerLevel, _gtMaxPlayerLevel);
        _gtPreInitComplete = true;
    }

    /// <summary>
    /// Publishes the player's tier as a quest var, once, after PreInit.
    /// </summary>
    void UtilsGT_Init()
    {
        if (!_gtPreInitComplete || _gtInitComplete)
        {
            return;
        }
        CreateTrigger("UtilsGT_TRACKING_" + _gtCurrentTrackingIndex, true, true);
        TriggerEffect_QuestVarSet(_gtPlayerTier, (_gtPlayerLevel - _gtStartingPlayerLevel) / _gtLevelsPerTier);
        _gtCurrentTrackingIndex++;
        _gtInitComplete = true;
    }
}
