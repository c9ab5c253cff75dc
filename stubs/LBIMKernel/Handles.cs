// Stand-in for the native LBIM kernel's handles: the code holds the kernel's objects only through pointers
// to these structs. Each struct holds one id into a table of the managed model's objects (ProjectModel.cs);
// the memory behind a pointer is unmanaged and is freed when the project that owns it is released.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LBIMKernel;

namespace LBIMKernel
{
    /// <summary>Hands out one unmanaged handle per model object and maps it back.</summary>
    public static unsafe class Handles
    {
        private static readonly Dictionary<int, object> s_objects = new Dictionary<int, object>();
        private static readonly Dictionary<object, IntPtr> s_pointers = new Dictionary<object, IntPtr>();
        private static readonly Dictionary<object, object> s_owners = new Dictionary<object, object>();
        private static int s_nextId = 1;

        public static T* Of<T>(object model, object owner) where T : unmanaged
        {
            if (model == null)
                return null;
            IntPtr p;
            if (!s_pointers.TryGetValue(model, out p))
            {
                int id = s_nextId++;
                p = Marshal.AllocHGlobal(Math.Max(sizeof(T), sizeof(int)));
                *(int*)p = id;
                s_objects[id] = model;
                s_pointers[model] = p;
                s_owners[model] = owner ?? model;
            }
            return (T*)p;
        }

        public static object Get(int id)
        {
            object model;
            return s_objects.TryGetValue(id, out model) ? model : null;
        }

        /// <summary>Frees owner's handle and every handle owned by it, directly or through another.</summary>
        public static void Release(object owner)
        {
            List<object> freed = new List<object> { owner };
            for (int i = 0; i < freed.Count; i++)
                foreach (KeyValuePair<object, object> kv in s_owners)
                    if (ReferenceEquals(kv.Value, freed[i]) && !freed.Contains(kv.Key))
                        freed.Add(kv.Key);
            foreach (object model in freed)
            {
                IntPtr p;
                if (!s_pointers.TryGetValue(model, out p))
                    continue;
                s_objects.Remove(*(int*)p);
                s_pointers.Remove(model);
                s_owners.Remove(model);
                Marshal.FreeHGlobal(p);
            }
        }
    }

    /// <summary>An opened project file.</summary>
    public class LbimDatabase
    {
        public LbimDatabase(string path, LbimProjectModel model) { Path = path; Model = model; }

        public string Path { get; private set; }
        public LbimProjectModel Model { get; private set; }
    }
}

/// <summary>The kernel's progress bar; the stand-in shows none.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct KnSbInterface
{
}

/// <summary>The kernel's body kinds of a component's geometry; the code only passes the default.</summary>
public enum BodyType
{
}

/// <summary>The kernel's director singleton: the stand-in has no state to set up.</summary>
public unsafe struct IGIDirector
{
    public int Id;

    private static IGIDirector* s_instance;

    public static IGIDirector* GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = (IGIDirector*)Marshal.AllocHGlobal(sizeof(IGIDirector));
            s_instance->Id = 0;
        }
        return s_instance;
    }
}

namespace std
{
    /// <summary>A native std::string (a GUID or a name) held by the kernel.</summary>
    public unsafe struct NativeString
    {
        public int Id;

        public static NativeString* FromString(string value, object owner)
        {
            return Handles.Of<NativeString>(new StringBox(value), owner);
        }

        public string Value { get { StringBox box = Handles.Get(Id) as StringBox; return box == null ? null : box.Value; } }

        private class StringBox
        {
            public StringBox(string value) { Value = value; }
            public string Value;
        }
    }
}

namespace LBIM.Product
{
    /// <summary>Component type codes; the code casts raw numbers (the factory's codes) to it.</summary>
    public enum ELBIMComponentType
    {
        // The export's (001) codes: the architectural ones are the codes the import (003) maps; the MEP ones
        // are the stand-in's own, distinct numbers.
        ELBIMComponentType_Architectural_Column = 700,
        ELBIMComponentType_Architectural_SteelColumn = 710,
        ELBIMComponentType_Architectural_Beam = 900,
        ELBIMComponentType_Architectural_SteelBeam = 910,
        LBIM_COMPONENT_ARC_WALL = 800,
        ELBIMComponentType_Architectural_Slab = 1000,
        ELBIMComponentType_Architectural_SteelSlab = 1006,
        ELBIMComponentType_Architectural_Roof = 1003,
        LBIM_COMPONENT_ARC_FOUNDATION = 200,
        LBIM_COMPONENT_ARC_HOLE = 306,
        ELBIMComponentType_Architectural_Hole = 307,
        LBIM_COMPONENT_ARC_DOOR = 1800,
        LBIM_COMPONENT_ARC_WINDOW = 1801,
        LBIM_COMPONENT_UNKNOWN = 0,
        // The category mappers' own kinds: railings and fittings take the import's codes; the finishes the
        // stand-in's choice among the import's geometry codes (1100-1103).
        LBIM_COMPONENT_ARC_RAILING = 1601,
        LBIM_COMPONENT_MEP_FITTING = 3100,
        LBIM_COMPONENT_ARC_FLOORFINISH = 1100,
        LBIM_COMPONENT_ARC_CEILINGFINISH = 1101,
        LBIM_COMPONENT_ARC_WALLFINISH = 1102,
        LBIM_COMPONENT_ARC_WALLINSULATION = 1103,
        CT_ELEC_BRIDGET = 2600,
        CT_ELEC_COMBINED_BRIDGET = 2601,
        CT_ELEC_Conduit = 2602,
        CT_ELEC_FIRE_LINE = 2603,
        CT_ELEC_LIGHT_LINE = 2604,
        CT_ELEC_OTHER_LINE = 2605,
        CT_ELEC_POWER_LINE = 2606,
        CT_ELEC_SCUTCHEON = 2607,
        CT_FP_Foam_Pipe = 2608,
        CT_FP_Gas_Pipe = 2609,
        CT_HVAC_CDWS_Pipe = 2610,
        CT_HVAC_CHR_Pipe = 2611,
        CT_HVAC_CHS_Pipe = 2612,
        CT_HVAC_CON_Pipe = 2613,
        CT_HVAC_HWR_Pipe = 2614,
        CT_HVAC_HWS_Pipe = 2615,
        CT_HVAC_Other_Pipe = 2616,
        CT_PLUMBING_CW_Pipe = 2617,
        CT_PLUMBING_DoDrPipe = 2618,
        CT_PLUMBING_FP_Pipe = 2619,
        CT_PLUMBING_HW_Pipe = 2620,
        CT_PLUMBING_Other_Pipe = 2621,
        CT_PLUMBING_RainPipe = 2622,
        CT_PLUMBING_RecyPipe = 2623,
        CT_PLUMBING_SP_Pipe = 2624,
        CT_PLUMBING_WasPipe = 2625,
        CT_WEAK_Conduit = 2626,
        CT_WEAK_WIRE = 2627,
        MEP_DUCT_ARMOR = 2806,
        MEP_DUCT_FLEX = 2807,
        MEP_DUCT_FLEX_EXHAUST = 2808,
        MEP_DUCT_FLEX_NEW = 2809,
        MEP_DUCT_FLEX_RETURN = 2810,
        MEP_DUCT_FLEX_SENT = 2811,
        MEP_DUCT_SOFT = 2812,
        ECT_ElectricalEquipmentElectricalEquipment = 3000,
        ECT_ElectricalEquipmentLightingDevice = 3001,
        ECT_ElectricalEquipmentPowerDistributionBox = 3002,
        ECT_ElectricalEquipmentPowerDistributionCabinet = 3003,
        ECT_ElectricalEquipmentPowerDistributionPanel = 3004,
        ECT_ElectricalEquipmentSAwakeningInstrument = 3005,
        ECT_ElectricalEquipmentTransformEquipment = 3006,
        ECT_HabitatFactorTypeHabitatFactorOther = 3007,
        ECT_LBBuildComponentTypeMotorBase = 3008,
        ECT_LBBuildComponentTypeOther = 3009,
        ECT_LBEnvironmentTypeHydrant = 3010,
        ECT_LBEnvironmentTypeHydrantBox = 3011,
        ECT_LBMechanicalTypeAccessControlSystem = 3012,
        ECT_LBMechanicalTypeAlert = 3013,
        ECT_MEPComponentTypeOther = 3014,
        ECT_MEPTypeElectricalComponentOther = 3015,
        ECT_MEPTypeJunctionBox = 3016,
        ECT_MEPTypeMotor = 3017,
        ECT_MEPTypeOutlet = 3018,
        ECT_MEPTypeSwitch = 3019,
        eELBIMBldMEPFM_DFT_DA_Cap = 4000,
        eELBIMBldMEPFM_DFT_DA_DHB = 4001,
        eELBIMBldMEPFM_DFT_DA_DM_Flange = 4002,
        eELBIMBldMEPFM_DFT_DA_DM_Valve = 4003,
        eELBIMBldMEPFM_DFT_DA_Fitler = 4004,
        eELBIMBldMEPFM_DFT_DA_Sound_Attenu = 4005,
        eELBIMBldMEPFM_DPEI_SG_Bathtub = 4006,
        eELBIMBldMEPFM_DPEI_SG_Closestool = 4007,
        eELBIMBldMEPFM_DPEI_SG_Facewash = 4008,
        eELBIMBldMEPFM_DPEI_SG_Shower = 4009,
        eELBIMBldMEPFM_DPEI_SG_Urinal = 4010,
        eELBIMBldMEPFM_DPEI_SystemSets_Other = 4011,
        eELBIMBldMEPFM_DPTING_DA_AA_CWMouth = 4012,
        eELBIMBldMEPFM_DPTING_DA_AA_OtherGPPS = 4013,
        eELBIMBldMEPFM_DPTING_DA_AA_Sprinkler = 4014,
        eELBIMBldMEPFM_DPTING_DA_AA_Water_Mouth = 4015,
        eELBIMBldMEPFM_DPTING_DA_DM_Flange = 4016,
        eELBIMBldMEPFM_DPTING_DA_DM_Valve = 4017,
        eELBIMBldMEPFM_DPTING_Other = 4018,
        eELBIMBldMEPFM_DT_Auxiliary_Equipment = 4019,
        eELBIMBldMEPFM_DT_Exhaust = 4020,
        eELBIMBldMEPFM_DT_New_Air = 4021,
        eELBIMBldMEPFM_DT_Other = 4022,
        eELBIMBldMEPFM_DT_Pump = 4023,
        eELBIMBldMEPFM_DT_Return = 4024,
        eELBIMBldMEPFM_DT_Smoke_Exhaust = 4025,
        eELBIMBldMEPFM_DT_Supply = 4026,
        eELBIMBldMEPFM_DT_WT_Other = 4027,
        eELBIMBldMEPFM_EP_Lamps_Other = 4028,
        eELBIMBldMEPFM_EP_Lamps_Other_Bulk = 4029,
        eELBIMBldMEPFM_EP_Lamps_Wallp = 4030,
        eELBIMBldMEPFM_FPS_FA_AA_Fire_Extinguisher = 4031,
        eELBIMBldMEPFM_FPS_FA_AA_Gas_Cylinder = 4032,
        eELBIMBldMEPFM_FPS_FA_AA_Gas_Fire_Detect = 4033,
        eELBIMBldMEPFM_FPS_FA_AA_Indoor_Hydrant = 4034,
        eELBIMBldMEPFM_FPS_FA_AA_Indoor_Hydrant_Fire_Box = 4035,
        eELBIMBldMEPFM_FPS_FA_AA_OtherFirefighting = 4036,
        eELBIMBldMEPFM_FPS_FA_AA_Pressure_Tank = 4037,
        eELBIMBldMEPFM_FPS_FA_SystemSets_Other = 4038,
        eELBIMBldMEPFM_HVAC_Air_Conditioning = 4039,
        eELBIMBldMEPFM_HVAC_Blender = 4040,
        eELBIMBldMEPFM_HVAC_Boiler = 4041,
        eELBIMBldMEPFM_HVAC_Cooling_Tower = 4042,
        eELBIMBldMEPFM_HVAC_Dust_Removal = 4043,
        eELBIMBldMEPFM_HVAC_Fan_Coil_Unit = 4044,
        eELBIMBldMEPFM_HVAC_Heat_Pump = 4045,
        eELBIMBldMEPFM_HVAC_Hydroradiator = 4046,
        eELBIMBldMEPFM_HVAC_Other = 4047,
        eELBIMBldMEPFM_HVAC_Other_Fan = 4048,
        eELBIMBldMEPFM_HVAC_Warm_Air_Conveyor = 4049,
        eELBIMBldMEPFM_HVAC_Water_Chiller = 4050,
    }

    public struct CLBIMComponentElement
    {
        public int Id;

        public LbimComponent Data { get { return (LbimComponent)Handles.Get(Id); } }
    }

    public struct CLBIMTemplateComponent
    {
        public int Id;

        public LbimTemplate Data { get { return (LbimTemplate)Handles.Get(Id); } }
    }

    public struct ILBIMHandleFloorSetting
    {
        public struct SLBIMFloorSetting
        {
            public int Id;

            public LbimFloor Data { get { return (LbimFloor)Handles.Get(Id); } }
        }
    }
}

namespace RENLEVO.Product
{
    /// <summary>Component type codes as 001's and 003's opening code names them; 1802 is the stand-in's choice among the opening codes 1800-1811.</summary>
    public enum ELBIMComponentType
    {
        WindowForDoor = 1802,
    }
}

namespace LBIM.Interface
{
    using LBIM.Product;

    /// <summary>The opened model: floors, grids, types, templates and components.</summary>
    public unsafe struct ILBIMProjectObject
    {
        public int Id;

        public LbimProjectModel Model { get { return (LbimProjectModel)Handles.Get(Id); } }

        private object Owner { get { return Model; } }

        public ILBIMHandleFloorSetting.SLBIMFloorSetting* GetFloor(string floorId)
        {
            return Handles.Of<ILBIMHandleFloorSetting.SLBIMFloorSetting>(Model.Floors.Find(f => f.Id == floorId), Owner);
        }

        public List<IntPtr> GetComponentsOnFloor(string floorId)
        {
            List<IntPtr> result = new List<IntPtr>();
            foreach (LbimComponent c in Model.ComponentsOnFloor(floorId))
                result.Add((IntPtr)Handles.Of<CLBIMComponentElement>(c, Owner));
            return result;
        }

        public CLBIMTemplateComponent* GetTemplate(CLBIMComponentElement* component)
        {
            return Handles.Of<CLBIMTemplateComponent>(Model.FindTemplate(component->Data.Template), Owner);
        }

        public std.NativeString* GetGuid(CLBIMComponentElement* component)
        {
            return std.NativeString.FromString(component->Data.Guid, Owner);
        }
    }
}

namespace LBIMEXPIMP.Interface
{
    using LBIM.Interface;

    /// <summary>The project database read from / written to a file.</summary>
    public unsafe struct ILBIMRWProjectObject
    {
        public int Id;

        public ILBIMProjectObject* GetProjectObject()
        {
            LbimDatabase db = (LbimDatabase)Handles.Get(Id);
            return Handles.Of<ILBIMProjectObject>(db.Model, db);
        }
    }

    /// <summary>Opens and saves project files.</summary>
    public unsafe struct CLBIMDBManager
    {
        public int Id;

        public static CLBIMDBManager* Create()
        {
            return Handles.Of<CLBIMDBManager>(new object(), null);
        }

        /// <summary>Reads the file; null when it cannot be read.</summary>
        public ILBIMRWProjectObject* OpenProject(string path)
        {
            LbimProjectModel model;
            try
            {
                model = LbimProjectModel.Load(path);
            }
            catch (Exception)
            {
                return null;
            }
            if (model == null)
                return null;
            return Handles.Of<ILBIMRWProjectObject>(new LbimDatabase(path, model), null);
        }

        public bool SaveProject(ILBIMRWProjectObject* project, string path)
        {
            LbimDatabase db = Handles.Get(project->Id) as LbimDatabase;
            if (db == null)
                return false;
            db.Model.Save(path);
            return true;
        }

        public static void ReleaseProject(ILBIMRWProjectObject* project)
        {
            object db = Handles.Get(project->Id);
            if (db != null)
                Handles.Release(db);
        }

        public static void Release(CLBIMDBManager* manager)
        {
            object m = Handles.Get(manager->Id);
            if (m != null)
                Handles.Release(m);
        }
    }
}
