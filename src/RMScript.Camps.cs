/*
 * Builds spawner camps for a random map and loads the scenario that hosts them. Each camp places
 * one spawner object, or in the location variant possibly none, and records where it landed. It
 * then wires timed triggers that deploy units there and can send them on to a target location. The
 * condition and effect calls after each CreateTrigger take no trigger ID, so the order of calls
 * decides which trigger they build. m_CurrentCampIndex is shared by both camp builders and goes
 * into every name they create, which keeps the names of separate camps apart.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    /// <summary>
    /// Places the spawner somewhere inside spawnArea and returns the ID of its repeating spawn
    /// trigger, or -1 when there is no area or no factory unit.
    /// </summary>
    int Core_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, 
        Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping, float offsetX, float offsetZ, bool bRotate,
        string strReqQuestVar, int MaintainCount, int nPredefinedArmyID)
    {
        // Nothing is created on this early return, and m_CurrentCampIndex is not advanced.
        if (spawnArea == null || string.IsNullOrEmpty(strFactoryUnit))
        {
            return -1;
        }
        
        float xLoc=0;
        float zLoc=0;
        string NamePrefix = "UtilsCA_CAMPA_";
        string startActiveString = "true";

        string campLocString=null;
        int moveTriggerID=-1;
        int triggerLoopID=-1;
        int factoryArmyID=-1;
        int deployArmyID=nPredefinedArmyID;
        
        // A caller-supplied army ID other than -1 is reused, so several camps can feed one army;
        // -1 gets a fresh deploy army per camp.
        if (deployArmyID==-1)
        {
            deployArmyID=CreateArmy(playerID, NamePrefix+m_CurrentCampIndex+"_ARMY_DEPLOY");
        }
        
        // create spawner
        ObjectDef factory = new ObjectDef(NamePrefix+m_CurrentCampIndex+"_FACTORY");
        factory.AddItem(strFactoryUnit, 1, 0.0f);
        factory.AddToClass(cSpawnerClass);
        // Zero or negative distances add no constraint, so the spawner may sit right at the area
        // edge or next to another spawner.
        if (nEdgeDist > 0.0f)
        {
            Constraint edgeDist = new EdgeDistanceConstraint(NamePrefix+m_CurrentCampIndex+"_EDGE", spawnArea, nEdgeDist);
            factory.AddConstraint(edgeDist);
        }
        if (nClassDist > 0.0f)
        {
            Constraint classDist = new ClassDistanceConstraint(NamePrefix+m_CurrentCampIndex+"_CLASS", cSpawnerClass, nClassDist);
            factory.AddConstraint(classDist);
        }
        factory.PlaceInArea(playerID, spawnArea, 1);
        // The real placed position is read back, so the deploy point matches the spawner and not
        // the area.
        GetUnitPosition(factory.GetUnitPlacedOfPlayer(playerID), out xLoc, out zLoc);
        campLocString = GetTriggerLocationString(xLoc, zLoc);
        factoryArmyID = CreateArmy(playerID, NamePrefix+m_CurrentCampIndex+"_ARMY_SPAWN");
        AddUnitsToArmy(playerID, factoryArmyID, factory.mID);
        
        if (!string.IsNullOrEmpty(strCampGrouping))
        {
            // The grouping is offset from the spawner's placed position: a spawner at (100, 200)
            // with offsets (5, -3) puts it at (105, 197).
            UtilsAH_AddGrouping(playerID, strCampGrouping, xLoc + offsetX, zLoc + offsetZ, NamePrefix,  m_CurrentCampIndex, bRotate );
        }
        
        if (!string.IsNullOrEmpty(strTargetLoc))
        {
            
            // The loop trigger is built before the move trigger because its ID is passed into the
            // move effect below; here its timer is fixed at 19 seconds.
            if (bForceArmy == true)
            {
                triggerLoopID = CreateTrigger(NamePrefix+m_CurrentCampIndex+"_TRIGGER_LOOP", false, false, true);
                TriggerCondition_Timer(19.0f);
                TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, startActiveString);
            }
            
            moveTriggerID = CreateTrigger(NamePrefix+m_CurrentCampIndex+"_TRIGGER_MOVE", false, false);
            TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, startActiveString, triggerLoopID);
        }

        // Every later condition and effect up to the next CreateTrigger attaches to this spawn
        // trigger.
        int deployTriggerID = CreateTrigger(NamePrefix+m_CurrentCampIndex+"_TRIGGER_SPAWN", true, false, true);
        TriggerCondition_Timer(nSpawnInterval);
        if (factoryArmyID>-1)
        {
            // Deploying waits while the spawner army is within 10 of the camp point.
            TriggerCondition_ArmyDistanceToPoint(playerID, factoryArmyID, campLocString, "<", 10);
        }
        // A MaintainCount of zero or less leaves the number of deployed units unbounded apart from
        // the population check.
        if (MaintainCount >0)
        {
            TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<",MaintainCount);
        }
        if (!string.IsNullOrEmpty(strReqQuestVar))
        {
            // A named quest variable holds spawning while it is non-zero.
            TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
        }
        TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
        TriggerEffect_ArmyDeploy(playerID, deployArmyID, strDeployUnit, campLocString, 1, startActiveString);
        
        if (moveTriggerID>-1)
        {
            // Each deploy also fires the move trigger, so new units are sent toward strTargetLoc.
            TriggerEffect_FireEvent(moveTriggerID);
        }
        // SetTriggerActive must run before the next CreateTrigger so it switches off the spawn
        // trigger; the start trigger then fires it once nStartDelay has passed.
        if (nStartDelay > 0)
        {
            SetTriggerActive(false);
            CreateTrigger(NamePrefix+m_CurrentCampIndex+"_TRIGGER_START", true, false);
            TriggerCondition_Timer(nStartDelay);
            TriggerEffect_FireEvent(deployTriggerID);
        }
        // Advanced only on success, so the next camp gets new names.
        m_CurrentCampIndex++;
        return deployTriggerID;
    } // end makecampinarea

    /// <summary>
    /// Same camp wiring as the area variant, but the spawner is placed around a point given as map
    /// fractions, within the min and max distances and the caller's constraints, and the loop delay
    /// is a parameter.
    /// </summary>
    int Core_MakeCampAtLoc(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy,
        Class cSpawnerClass,
        float locX, float locZ, string strCampGrouping, float offsetX, float offsetZ, bool bRotate,
        string strReqQuestVar, int MaintainCount, List<Constraint> factoryConstraints,
        float minFactoryDistance, float maxFactoryDistance, float nLoopDelay, int nPredefinedArmyID)
    {
        float xLoc=0;
        float zLoc=0;
        string NamePrefix = "UtilsCA_CAMPL_";
        
        string startActiveString = "true";
        string campLocString=null;
        int moveTriggerID=-1;
        int triggerLoopID=-1;
        int factoryArmyID=-1;
        int deployArmyID=nPredefinedArmyID;
        
        if (deployArmyID==-1)
        {
            deployArmyID=CreateArmy(playerID, NamePrefix+m_CurrentCampIndex+"_ARMY_DEPLOY");
        }
        
        // With no factory unit, no spawner or spawner army exists; factoryArmyID stays -1, which
        // later skips the distance condition.
        if (!string.IsNullOrEmpty(strFactoryUnit))//allow location with no factory
        {
            // create spawner
            ObjectDef factory = new ObjectDef(NamePrefix+m_CurrentCampIndex+"_FACTORY");
            factory.AddItem(strFactoryUnit, 1, 0);
            factory.SetMinDistance(minFactoryDistance);
            factory.SetMaxDistance(maxFactoryDistance);
            factory.AddToClass(cSpawnerClass);
            if (factoryConstraints != null)
            {
                foreach(Constraint constraint in factoryConstraints)
                {
                    factory.AddConstraint(constraint);
                }
            }
            factory.PlaceAtLoc(playerID, locX, locZ, 1);
            GetUnitPosition(factory.GetUnitPlacedOfPlayer(playerID), out xLoc, out zLoc);
            campLocString = GetTriggerLocationString(xLoc, zLoc);
            factoryArmyID = CreateArmy(playerID, NamePrefix+m_CurrentCampIndex+"_ARMY_SPAWN");
            AddUnitsToArmy(playerID, factoryArmyID, factory.mID);
        }
        else
        {
            // The fractions are turned into meters here, so units deploy at the exact point rather
            // than at a placed object.
            xLoc = XFractionToMeters(locX);
            zLoc = ZFractionToMeters(locZ);
            campLocString = GetTriggerLocationString(xLoc, zLoc);
        }
        
        if (!string.IsNullOrEmpty(strCampGrouping))
        {
            UtilsAH_AddGrouping(playerID, strCampGrouping, xLoc + offsetX, zLoc + offsetZ, NamePrefix, m_CurrentCampIndex, bRotate );
        }
        
        // move armies
        if (!string.IsNullOrEmpty(strTargetLoc))
        {
            
            if (bForceArmy == true)
            {
                triggerLoopID = CreateTrigger(NamePrefix+m_CurrentCampIndex+"_TRIGGER_LOOP", false, false, true);
                // Unlike the area variant, the re-move interval comes from nLoopDelay.
                TriggerCondition_Timer(nLoopDelay);
                TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, startActiveString);
            }
            
            moveTriggerID = CreateTrigger(NamePrefix+m_CurrentCampIndex+"_TRIGGER_MOVE", false, false);
            TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, startActiveString, triggerLoopID);
        }
        
        // deploy units
        int deployTriggerID = CreateTrigger(NamePrefix+m_CurrentCampIndex+"_TRIGGER_SPAWN", true, false, true);
        // Fast spawners, with an interval of 5 or less, get trigger priority 4.
        if (nSpawnInterval<=5)
        {
            SetTriggerPriority(4);
        }
        TriggerCondition_Timer(nSpawnInterval);
        if (factoryArmyID>-1)
        {
            // Only present when a spawner was placed.
            TriggerCondition_ArmyDistanceToPoint(playerID, factoryArmyID, campLocString, "<", 10);
        }
        if (MaintainCount >0)
        {
            TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<",MaintainCount);
        }
        if (!string.IsNullOrEmpty(strReqQuestVar))
        {
            TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
        }
        TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
        // A non-zero ATTACK_COMPLETE stops every camp from spawning.
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
        TriggerEffect_ArmyDeploy(playerID, deployArmyID, strDeployUnit, campLocString, 1, startActiveString);
        
        if (moveTriggerID>-1)
        {
            TriggerEffect_FireEvent(moveTriggerID);
        }
        
        if (nStartDelay > 0)
        {
            // Same order rule as the area variant: the spawn trigger is switched off before the
            // start trigger is created.
            SetTriggerActive(false);
            CreateTrigger(NamePrefix+m_CurrentCampIndex+"_TRIGGER_START", true, false);
            TriggerCondition_Timer(nStartDelay);
            TriggerEffect_FireEvent(deployTriggerID);
        }
        m_CurrentCampIndex++;
        return deployTriggerID;
    } // end makecampatloc

    // Main entry point for random map script
    public override void Main()
    {
        // Runs setup in a fixed order: pre-init, loading the named scenario, placing external
        // objects under the quest target class, then init and post-init.
        UtilsGT_PreInit();

        SetStatusText("", 0.01f);
        string scenarioFile = VariableGet("scenarioFile", "");
        // An empty or missing scenarioFile variable ends the run here with a failure status,
        // before any terrain or objects are set up.
        if (string.IsNullOrEmpty(scenarioFile))
        {
            SetStatusText("Failed to load. Invalid scenarioFile.", 1.0f);
            return;
        }
        GetTerrain(m_DefaultTerrain);
        InitializeFromScenario(scenarioFile);
        SetSkipBeautify(true);
        m_DefaultObjClass = new Class("questTargets");
        new ClassDistanceConstraint("quest target constraint", m_DefaultObjClass, 30);
        PlaceExternalObjects(m_DefaultObjClass, 0.0f);
        UtilsGT_Init();
        FinishMapVisuals();
        PostInitSetup();
        SetStatusText("Done.", 1.0f);
    }
    
    void FinishMapVisuals()
    {
    }
}
