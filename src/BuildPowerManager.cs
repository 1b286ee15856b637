using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Power systems: cables that touch each other (on neighbouring blocks or on one block) form a
/// system together with the components standing on them. Cables of different owners join only
/// on a block with a multiplayer connector, and an open power switch cuts the cables on its block
/// out. Each frame a system gives its generators' output to its consumers; batteries take what is
/// left and cover what is missing. A system whose demand cannot be met is overloaded. The server
/// decides which systems are on and sends it as NTS_PowerSystemStateChanges.
/// </summary>
public class BuildPowerManager : MonoBehaviour
{
    /// <summary>
    /// A cable at one place (block and side).
    /// </summary>
    public class TerrainBlockPowerCableData
    {
        public BuildComponentPowerCable BuildComponentPowerCable;
        public TerrainBlock TerrainBlock;
        public BuildingManager.DIRECTION_TYPE DirectionType;
        public PowerSystem PowerSystem;
    }

    public class PowerSystem
    {
        public int ID;
        public bool IsOn = true;
        public List<BuildComponentPowerCable> BuildComponentPowerCables = new List<BuildComponentPowerCable>();
        public List<BuildComponent> BuildComponents = new List<BuildComponent>();
        public float ProducingUnits;
        public float RequiredUnits;
        public bool IsOverPowered;
    }

    /// <summary>
    /// Highlight of all power cables switched on from the top bar.
    /// </summary>
    public static bool IS_BUILDPOWER_SYSTEM_HIGHLIGHTED;

    /// <summary>
    /// Highlight kept on by the power build mode.
    /// </summary>
    public bool isHighLightPowerCable;

    [SerializeField]
    public MeshPlanesInfoPowerCable MeshPlanesInfoPowerCable;

    public List<PowerSystem> PowerSystems = new List<PowerSystem>();

    private static Dictionary<string, TerrainBlockPowerCableData> terrainBlockPowerCableDatas = new Dictionary<string, TerrainBlockPowerCableData>();

    private List<BuildComponentPowerSwitch> powerSwitches = new List<BuildComponentPowerSwitch>();
    private List<BuildComponentPowerCableMPConnector> powerCableMPConnectors = new List<BuildComponentPowerCableMPConnector>();

    private bool isRecheckRequired = true;
    private int lastMeshComponentCount = -1;
    private int lastComponentCount = -1;
    private int powerSystemIDCounter;

    private static readonly Vector3Int[] NEIGHBOURS6 =
    {
        new Vector3Int(1, 0, 0), new Vector3Int(-1, 0, 0), new Vector3Int(0, 1, 0),
        new Vector3Int(0, -1, 0), new Vector3Int(0, 0, 1), new Vector3Int(0, 0, -1)
    };

    private static readonly BuildingManager.DIRECTION_TYPE[] DIRECTIONS = (BuildingManager.DIRECTION_TYPE[])System.Enum.GetValues(typeof(BuildingManager.DIRECTION_TYPE));

    #region Init

    /// <summary>
    /// Item loading: the cable mesh set is turned into mesh planes.
    /// </summary>
    public void LoadItem()
    {
        if (this.MeshPlanesInfoPowerCable != null)
        {
            this.MeshPlanesInfoPowerCable.Init();
        }
    }

    /// <summary>
    /// Before a game is loaded or started: no systems, no registrations, no highlight.
    /// </summary>
    public void ReInitManager()
    {
        PowerSystems.Clear();
        terrainBlockPowerCableDatas.Clear();
        powerSwitches.Clear();
        powerCableMPConnectors.Clear();
        isRecheckRequired = true;
        lastMeshComponentCount = -1;
        lastComponentCount = -1;
        powerSystemIDCounter = 0;
        IS_BUILDPOWER_SYSTEM_HIGHLIGHTED = false;
        isHighLightPowerCable = false;
    }

    #endregion Init

    #region Register

    public void AddPowerSwitch(BuildComponentPowerSwitch powerSwitch)
    {
        if (!powerSwitches.Contains(powerSwitch))
        {
            powerSwitches.Add(powerSwitch);
        }
        isRecheckRequired = true;
    }

    public void RemovePowerSwitch(BuildComponentPowerSwitch powerSwitch)
    {
        powerSwitches.Remove(powerSwitch);
        isRecheckRequired = true;
    }

    public void AddPowerCableMPConnector(BuildComponentPowerCableMPConnector connector)
    {
        if (!powerCableMPConnectors.Contains(connector))
        {
            powerCableMPConnectors.Add(connector);
        }
        isRecheckRequired = true;
    }

    public void RemovePowerCableMPConnector(BuildComponentPowerCableMPConnector connector)
    {
        powerCableMPConnectors.Remove(connector);
        isRecheckRequired = true;
    }

    /// <summary>
    /// A switch opened or closed: the systems are formed anew.
    /// </summary>
    public void ChangePowerSwitchState(BuildComponentPowerSwitch powerSwitch, bool isOn)
    {
        isRecheckRequired = true;
    }

    #endregion Register

    #region Get

    public static TerrainBlockPowerCableData GetTerrainBlockPowerCableDataOfEntry(TerrainBlock terrainBlock, BuildingManager.DIRECTION_TYPE directionType)
    {
        if (terrainBlock == null)
        {
            return null;
        }
        TerrainBlockPowerCableData data;
        if (terrainBlockPowerCableDatas.TryGetValue(BMF.GetPCKey(terrainBlock, directionType), out data) && !BMF.IsBCDestroyed(data.BuildComponentPowerCable))
        {
            return data;
        }
        return null;
    }

    public BuildComponentBase GetBuildComponentPowerCableOfTerrainBlock(TerrainBlock terrainBlock, BuildingManager.DIRECTION_TYPE directionType)
    {
        TerrainBlockPowerCableData data = GetTerrainBlockPowerCableDataOfEntry(terrainBlock, directionType);
        return data == null ? null : data.BuildComponentPowerCable;
    }

    #endregion Get

    #region Update

    public void UpdateBuildPowerManager()
    {
        BuildMeshManager meshManager = MainManager.BuildingManager.BuildMeshManager;
        int meshComponentCount = meshManager == null ? 0 : meshManager.BuildComponentsMesh.Count;
        int componentCount = MainManager.BuildingManager.BuildComponentsAll.Count;
        if (isRecheckRequired || meshComponentCount != lastMeshComponentCount || componentCount != lastComponentCount)
        {
            RecheckPowerSystems();
        }
        UpdatePowerFlows(NTTimeManager.DELTA);
    }

    /// <summary>
    /// Server: forms the systems anew and returns the on/off state of every system for the
    /// clients. With isOnlyChanges, systems that are on (their demand met) are left out (on is the default).
    /// </summary>
    public NTS_PowerSystemStateChanges NTSRecheckPowerSystemsServer(bool isOnlyChanges)
    {
        RecheckPowerSystems();
        UpdatePowerFlows(0f);
        List<NTS_PowerSystemStateChange> changes = new List<NTS_PowerSystemStateChange>();
        foreach (PowerSystem powerSystem in PowerSystems)
        {
            if (isOnlyChanges && powerSystem.IsOn)
            {
                continue;
            }
            changes.Add(new NTS_PowerSystemStateChange { ID = powerSystem.ID, State = powerSystem.IsOn });
        }
        return new NTS_PowerSystemStateChanges
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            NTS_PowerSystemStateChange = changes.ToArray()
        };
    }

    /// <summary>
    /// Client: the systems are formed as on the server and take the states it sent.
    /// </summary>
    public void NTSetPowerSystemsStateFromNTS(NTS_PowerSystemStateChanges nts)
    {
        RecheckPowerSystems();
        if (!nts.IsEmpty())
        {
            foreach (NTS_PowerSystemStateChange change in nts.NTS_PowerSystemStateChange)
            {
                foreach (PowerSystem powerSystem in PowerSystems)
                {
                    if (powerSystem.ID == change.ID)
                    {
                        powerSystem.IsOn = change.State;
                    }
                }
            }
        }
        UpdatePowerFlows(0f);
    }

    /// <summary>
    /// Applies the current power state at once, so jobs at components that lost power end now.
    /// </summary>
    public void ExectueJobUpdate()
    {
        UpdatePowerFlows(0f);
    }

    #endregion Update

    #region Systems

    private void RecheckPowerSystems()
    {
        isRecheckRequired = false;
        lastComponentCount = MainManager.BuildingManager.BuildComponentsAll.Count;
        terrainBlockPowerCableDatas.Clear();
        PowerSystems.Clear();
        powerSystemIDCounter = 0;

        BuildMeshManager meshManager = MainManager.BuildingManager.BuildMeshManager;
        if (meshManager == null)
        {
            lastMeshComponentCount = 0;
            return;
        }
        lastMeshComponentCount = meshManager.BuildComponentsMesh.Count;
        List<TerrainBlockPowerCableData> datas = new List<TerrainBlockPowerCableData>();
        foreach (BuildComponent buildComponent in meshManager.BuildComponentsMesh)
        {
            BuildComponentPowerCable cable = buildComponent as BuildComponentPowerCable;
            if (cable == null || BMF.IsBCDestroyed(cable))
            {
                continue;
            }
            TerrainBlock terrainBlock = cable.BuildPowerCableInfoSingle.TerrainBlock ?? cable.TerrainBlock;
            if (terrainBlock == null)
            {
                continue;
            }
            TerrainBlockPowerCableData data = new TerrainBlockPowerCableData
            {
                BuildComponentPowerCable = cable,
                TerrainBlock = terrainBlock,
                DirectionType = cable.BuildPowerCableInfoSingle.DirectionType
            };
            terrainBlockPowerCableDatas[BMF.GetPCKey(terrainBlock, data.DirectionType)] = data;
            datas.Add(data);
        }

        foreach (TerrainBlockPowerCableData data in datas)
        {
            if (data.PowerSystem != null || IsCutBySwitch(data.TerrainBlock))
            {
                continue;
            }
            PowerSystem powerSystem = new PowerSystem { ID = powerSystemIDCounter++ };
            FloodFill(data, powerSystem);
            PowerSystems.Add(powerSystem);
        }

        foreach (BuildComponent buildComponent in GetPoweredComponents())
        {
            PowerSystem powerSystem = FindPowerSystemOfComponent(buildComponent);
            if (powerSystem != null)
            {
                powerSystem.BuildComponents.Add(buildComponent);
                continue;
            }
            // Off every cable: no power, no overload.
            BCM bcm = buildComponent.BCM;
            if (bcm.BCMPowerConsumerController != null && bcm.BCMPowerConsumerController.IsPowered)
            {
                bcm.BCMPowerConsumerController.IsPowered = false;
                buildComponent.OnBCMPowerChangeAction(NTTimeManager.NTTimeGame);
            }
            if (bcm.IsOverPowered())
            {
                bcm.SetOverPowered(false, NTTimeManager.NTTimeGame);
            }
        }
        ApplyHighLight();
    }

    private void FloodFill(TerrainBlockPowerCableData start, PowerSystem powerSystem)
    {
        Queue<TerrainBlockPowerCableData> open = new Queue<TerrainBlockPowerCableData>();
        start.PowerSystem = powerSystem;
        open.Enqueue(start);
        while (open.Count > 0)
        {
            TerrainBlockPowerCableData data = open.Dequeue();
            powerSystem.BuildComponentPowerCables.Add(data.BuildComponentPowerCable);
            foreach (TerrainBlockPowerCableData neighbour in GetNeighbourCables(data))
            {
                if (neighbour.PowerSystem != null || IsCutBySwitch(neighbour.TerrainBlock))
                {
                    continue;
                }
                if (neighbour.BuildComponentPowerCable.NTIdentity.OwnerID != data.BuildComponentPowerCable.NTIdentity.OwnerID
                    && !HasMPConnector(neighbour.TerrainBlock) && !HasMPConnector(data.TerrainBlock))
                {
                    continue;
                }
                neighbour.PowerSystem = powerSystem;
                open.Enqueue(neighbour);
            }
        }
    }

    private static IEnumerable<TerrainBlockPowerCableData> GetNeighbourCables(TerrainBlockPowerCableData data)
    {
        foreach (BuildingManager.DIRECTION_TYPE directionType in DIRECTIONS)
        {
            if (directionType == data.DirectionType)
            {
                continue;
            }
            TerrainBlockPowerCableData sameBlock = GetTerrainBlockPowerCableDataOfEntry(data.TerrainBlock, directionType);
            if (sameBlock != null)
            {
                yield return sameBlock;
            }
        }
        foreach (Vector3Int offset in NEIGHBOURS6)
        {
            TerrainBlock neighbourBlock = TF.GetTerrainBlockAtIndex(data.TerrainBlock.TerrainBlockIndex + offset);
            if (neighbourBlock == null)
            {
                continue;
            }
            foreach (BuildingManager.DIRECTION_TYPE directionType in DIRECTIONS)
            {
                TerrainBlockPowerCableData neighbour = GetTerrainBlockPowerCableDataOfEntry(neighbourBlock, directionType);
                if (neighbour != null)
                {
                    yield return neighbour;
                }
            }
        }
    }

    /// <summary>
    /// Cables on the block of an open switch carry no power.
    /// </summary>
    private bool IsCutBySwitch(TerrainBlock terrainBlock)
    {
        foreach (BuildComponentPowerSwitch powerSwitch in powerSwitches)
        {
            if (BMF.IsBCDestroyed(powerSwitch) || powerSwitch.IsSwitchOn)
            {
                continue;
            }
            if (powerSwitch.TerrainBlock == terrainBlock || TF.TerrainBlockBottomBlock(powerSwitch.TerrainBlock) == terrainBlock)
            {
                return true;
            }
        }
        return false;
    }

    private bool HasMPConnector(TerrainBlock terrainBlock)
    {
        foreach (BuildComponentPowerCableMPConnector connector in powerCableMPConnectors)
        {
            if (!BMF.IsBCDestroyed(connector) && (connector.TerrainBlock == terrainBlock || TF.TerrainBlockBottomBlock(connector.TerrainBlock) == terrainBlock))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Every component with a power module (generator, battery or consumer).
    /// </summary>
    private static IEnumerable<BuildComponent> GetPoweredComponents()
    {
        foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
        {
            if (BMF.IsBCDestroyed(buildComponent))
            {
                continue;
            }
            BCM bcm = buildComponent.BCM;
            if (bcm.BCMPowerGeneratorController != null || bcm.BCMPowerBatteryController != null || bcm.BCMPowerConsumerController != null)
            {
                yield return buildComponent;
            }
        }
    }

    /// <summary>
    /// A component joins the system of a cable on one of its blocks or lying on top of the block
    /// under it.
    /// </summary>
    private static PowerSystem FindPowerSystemOfComponent(BuildComponent buildComponent)
    {
        List<TerrainBlock> blocks = new List<TerrainBlock>(buildComponent.TerrainBlockBuildResultInfo.TerrainBlocksAffected);
        if (buildComponent.TerrainBlock != null && !blocks.Contains(buildComponent.TerrainBlock))
        {
            blocks.Add(buildComponent.TerrainBlock);
        }
        foreach (TerrainBlock terrainBlock in blocks)
        {
            foreach (BuildingManager.DIRECTION_TYPE directionType in DIRECTIONS)
            {
                TerrainBlockPowerCableData data = GetTerrainBlockPowerCableDataOfEntry(terrainBlock, directionType);
                if (data != null && data.PowerSystem != null)
                {
                    return data.PowerSystem;
                }
            }
            TerrainBlockPowerCableData below = GetTerrainBlockPowerCableDataOfEntry(TF.TerrainBlockBottomBlock(terrainBlock), BuildingManager.DIRECTION_TYPE.TOP);
            if (below != null && below.PowerSystem != null)
            {
                return below.PowerSystem;
            }
        }
        return null;
    }

    /// <summary>
    /// Gives the generators' output to the consumers of each system; batteries store what is left
    /// over deltaTime and cover what is missing. Consumers are powered when the demand is met, and
    /// the system counts as overloaded when it has supply but not enough. Components whose power
    /// changed are told (OnBCMPowerChangeAction).
    /// </summary>
    private void UpdatePowerFlows(float deltaTime)
    {
        long timeStamp = NTTimeManager.NTTimeGame;
        foreach (PowerSystem powerSystem in PowerSystems)
        {
            float producing = 0f;
            float required = 0f;
            float batteryUnits = 0f;
            bool hasSupply = false;
            foreach (BuildComponent buildComponent in powerSystem.BuildComponents)
            {
                BCM bcm = buildComponent.BCM;
                if (bcm.BCMPowerGeneratorController != null)
                {
                    hasSupply = true;
                    if (bcm.BCMPowerGeneratorController.IsOn)
                    {
                        producing += bcm.BCMPowerGeneratorController.ProducingUnits;
                    }
                }
                if (bcm.BCMPowerBatteryController != null)
                {
                    hasSupply = true;
                    batteryUnits += bcm.BCMPowerBatteryController.CurrentUnits;
                }
                if (bcm.BCMPowerConsumerController != null && bcm.BCMPowerConsumerController.IsOnCurrent())
                {
                    required += bcm.BCMPowerConsumerController.RequiredUnits;
                }
            }
            powerSystem.ProducingUnits = producing;
            powerSystem.RequiredUnits = required;

            float balance = (producing - required) * deltaTime;
            bool isPowered = producing >= required || batteryUnits + balance >= 0f && batteryUnits > 0f;
            if (NTSettings.IsServer())
            {
                // the server's state of the system (on: its demand is met), sent to the clients
                powerSystem.IsOn = isPowered;
            }
            isPowered &= powerSystem.IsOn;
            powerSystem.IsOverPowered = hasSupply && !isPowered;
            ChargeBatteries(powerSystem, isPowered ? balance : 0f);

            foreach (BuildComponent buildComponent in powerSystem.BuildComponents)
            {
                BCM bcm = buildComponent.BCM;
                bool isChanged = false;
                if (bcm.BCMPowerConsumerController != null && bcm.BCMPowerConsumerController.IsPowered != isPowered)
                {
                    bcm.BCMPowerConsumerController.IsPowered = isPowered;
                    isChanged = true;
                }
                if (bcm.IsOverPowered() != powerSystem.IsOverPowered)
                {
                    bcm.SetOverPowered(powerSystem.IsOverPowered, timeStamp);
                }
                else if (isChanged)
                {
                    buildComponent.OnBCMPowerChangeAction(timeStamp);
                }
            }
        }
    }

    /// <summary>
    /// Spreads a surplus (positive) or a draw (negative) over the system's batteries in turn.
    /// </summary>
    private static void ChargeBatteries(PowerSystem powerSystem, float units)
    {
        foreach (BuildComponent buildComponent in powerSystem.BuildComponents)
        {
            BCMPowerBatteryController battery = buildComponent.BCM.BCMPowerBatteryController;
            if (battery == null || units == 0f)
            {
                continue;
            }
            float before = battery.CurrentUnits;
            battery.CurrentUnits = Mathf.Clamp(battery.CurrentUnits + units, 0f, battery.MaxUnits);
            units -= battery.CurrentUnits - before;
        }
    }

    #endregion Systems

    #region HighLight

    /// <summary>
    /// Top bar button: switches the highlight of all power cables on or off.
    /// </summary>
    public void ResetHighLightedFrom()
    {
        IS_BUILDPOWER_SYSTEM_HIGHLIGHTED = !IS_BUILDPOWER_SYSTEM_HIGHLIGHTED;
        ApplyHighLight();
    }

    /// <summary>
    /// Switches the cable highlight off.
    /// </summary>
    public void ResetHighLighted()
    {
        IS_BUILDPOWER_SYSTEM_HIGHLIGHTED = false;
        ApplyHighLight();
    }

    private void ApplyHighLight()
    {
        bool isHighLight = IS_BUILDPOWER_SYSTEM_HIGHLIGHTED || isHighLightPowerCable;
        foreach (TerrainBlockPowerCableData data in terrainBlockPowerCableDatas.Values)
        {
            if (data.BuildComponentPowerCable.MeshRendererHighLight != null)
            {
                data.BuildComponentPowerCable.MeshRendererHighLight.enabled = isHighLight;
            }
        }
    }

    #endregion HighLight

    /// <summary>
    /// Debug command: every system with its cables, components, output and demand.
    /// </summary>
    public void PrintAllPowerSystems()
    {
        Log.Writeln("PowerSystems: " + PowerSystems.Count);
        foreach (PowerSystem powerSystem in PowerSystems)
        {
            Log.Writeln("PowerSystem " + powerSystem.ID + " on: " + powerSystem.IsOn + " cables: " + powerSystem.BuildComponentPowerCables.Count
                + " components: " + powerSystem.BuildComponents.Count + " producing: " + powerSystem.ProducingUnits
                + " required: " + powerSystem.RequiredUnits + " overpowered: " + powerSystem.IsOverPowered);
        }
    }
}
