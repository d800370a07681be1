namespace JALRANIX.DALTATRO.Common.API.Enums
{
    /// <summary>
    /// The DALTATRO tools; the older names stand as aliases of equal value.
    /// </summary>
    public enum SoftwareTitles
    {
        None,
        Cobie,
        ModelChecker,
        EquipmentData,
        Spatial,
        SharedParameters,
        EquipmentDataBIM360 = EquipmentData,
        Revit = EquipmentData,
        InformationalModelLinkingSuite = Spatial,
        RoomAndAreaSync = Spatial,
        SPTR = SharedParameters,
        SharedParameterToolRevit = SharedParameters
    }

    /// <summary>
    /// The classification databases shipped with Standardized Data; Undefined/None/Custom mark a
    /// database that is not built in.
    /// </summary>
    public enum BuiltInDatabases
    {
        Undefined,
        Uniclass2015,
        OmniClass,
        UniFormat,
        UniFormatMasterFormat,
        IFC,
        FICM,
        None = Undefined,
        Custom = Undefined,
        UniformatII = UniFormat
    }

    public enum CategoryDisciplines
    {
        ARCHITECTURAL,
        STRUCTURAL,
        ELECTRICAL,
        HVAC,
        PIPING
    }

    public enum ParameterTypes
    {
        Text,
        Integer,
        Number,
        TrueFalse,
        Element,
        Number_Double = Number
    }

    public enum ClassificationValueUseTypes
    {
        Number,
        Description,
        NumberAndDescription,
        String,
        Schedules,
        NumberOnly = Number,
        KeyOnly = Number,
        OnlyKey = Number,
        DescriptionOnly = Description,
        OnlyDescription = Description,
        KeyAndDescription = NumberAndDescription,
        Both = NumberAndDescription
    }
}
