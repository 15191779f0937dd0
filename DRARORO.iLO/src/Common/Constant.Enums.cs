/*
 * Declares shared enumerations for server and iLO generations, status reporting, Smart Array drive
 * groupings, Redfish special characters and units; they carry values only.
 */
using System.Management.Automation;

namespace DRARORO.iLO.Common
{
    internal enum ServerGeneration
    {
        GEN7 = 7,
        GEN8 = 8,
        GEN9 = 9,
        GEN10 = 10
    };

    /// <summary>
    /// None is 0 so an unset field means no generation; the others equal the generation, so casting
    /// 9 gives Gen9.
    /// </summary>
    public enum ServerGenerationNumber
    {
        None = 0,

        Gen7 = 7,

        Gen8 = 8,

        Gen9 = 9,

        Gen10 = 10
    }

    public enum iLOGenerationNumber
    {
        iLO3 = 3,
        iLO4 = 4,
        iLO5 = 5
    }

    /// <summary>
    /// Unnumbered members count up from General, from Dependency at 1 to DataAvailability at 10.
    /// </summary>
    public enum StatusCategory
    {
        General = 0,
        Dependency,
        FeatureSupportability,
        ParameterSupportability,
        Privilege,
        ParameterDependency,
        ValueSupportability,
        Connectivity,
        URLAvailability,
        ParameterValueDependency,
        DataAvailability,
        // Names the Redfish models use.
        Generic = General,
        NONE = General,
        Authorization = Privilege,
        PERMISSIONERROR = Privilege
    }

    /// <summary>
    /// The numbers don't rank severity: WARNING (3) is above ERROR (2).
    /// </summary>
    public enum StatusType
    {
        OK = 0,
        INFORMATION = 1,
        ERROR = 2,
        WARNING = 3,
    }

    internal enum SmartArrayDrive
    {
        StorageEnclosures = 0,
        LogicalDrives,
        PhysicalDrives,
        UnConfiguredDrives
    };

    internal enum SmartArrayLogicalDiskDrive
    {
        DataDrives = 0,
        TransientDataDrives,
        StandbySpareDrives,
        ActiveSpareDrives
    };

    /// <summary>
    /// Each value is the ASCII code of the named character, so casting Hash to char gives '#'.
    /// </summary>
    public enum RedfishSpecialCharacter
    {
        Tilde = 126,
        BackTick = 96,
        Exmlamation = 33,
        Hash = 35,
        Dollar = 36,
        Percernt = 37,
        Caret = 94,
        Ampersand = 38,
        Asterisk = 42,
        RoundOpeningBracket = 40
    }

    /// <summary>
    /// Custom Unit Of Measurement
    /// </summary>
    internal enum UOM
    {
        // Hard Disk 
        GB = 0,

        // Capacity and Transfer Speed
        MB,

        MHz,

        //Voltage
        v
    }
}
