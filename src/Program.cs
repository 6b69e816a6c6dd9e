/*
 * Command-line checker that opens one existing file, runs a TdsValidator over it and prints
 * whether the file is valid, returning exit code 0 for valid and 1 for invalid. The same file also
 * holds the enums and name tables for TDS data types and units. TdsDataTypes and Units each map
 * IDs to text names and look them up by name without regard to case. Main turns an
 * InvalidDataException from the validator's Read into the invalid result, and lets any other
 * exception escape.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.CommandLine;
using System.CommandLine.Invocation;

namespace TDSVerifier
{
    /// <summary>
    /// Numbering starts at 1, so default(Comparison), which is 0, matches no named member.
    /// </summary>
    internal enum Comparison
    {
        LessThan = 1,
        LessThanOrEqualTo = 2,
        EqualTo = 3,
        GreaterThanOrEqualTo = 4,
        GreaterThan = 5,
    }

    /// <summary>
    /// Backed by byte and numbered from 1, so a zero byte is not a named mode.
    /// </summary>
    internal enum CompactionMode : byte
    {
        StaticCompaction = 1,
        Vibratory = 2,
        Oscillation = 3,
    }

    internal enum GpsQuality : byte
    {
        Gps = 1,
        DifferentialGps = 2,
        PrecisePositioningSystem = 3,
        RealTimeKinetic = 4,
        FloatRealTimeKinetic = 5
    }

    internal enum MachineDirection : byte
    {
        Forward = 1,
        Reverse = 2,
        Stationary = 3,
    }

    /// <summary>
    /// Invalid is 0, so a new or default PositionID reads as Invalid.
    /// </summary>
    internal enum PositionID
    {
        Invalid,
        FileHeadersSection,
        LookupTablesSection,
        DataHeadersSection,
        DataSourceSection,
        LogDataSection,
        DataBlock,
    }

    /// <summary>
    /// TdsUndefined is 0 and has no text name in TdsDataTypes; FromName returns it when no name
    /// matches.
    /// </summary>
    internal enum TdsDataTypeID
    {
        TdsUndefined,
        TdsByte,
        TdsByteArray,
        TdsInt16,
        TdsInt16Array,
        TdsInt32,
        TdsInt32Array,
        TdsInt64,
        TdsInt64Array,
        TdsSingle,
        TdsSingleArray,
        TdsDouble,
        TdsDoubleArray,
        TdsString,
        TdsStringArray,
        TdsTimestamp,
        TdsTimestampArray,
        TdsBoolean,
        TdsBooleanArray,
    }

    /// <summary>
    /// Undefined (0) is the fallback from Units.FromName and has no text name, while None is a real
    /// unit named "none".
    /// </summary>
    internal enum UnitID
    {
        Undefined,
        None,
        InternationalFeet,
        Meters,
        Celsius,
        Fahrenheit,
        SurveyFeet,
        Inches,
        MetersPerSecond,
        MetersPerMinute,
        FeetPerMinute,
        KilometersPerHour,
        MilesPerHour,
        Millimeters,
    }

    /// <summary>
    /// Mutable holder of one read result; the string names start empty instead of null.
    /// </summary>
    internal sealed class TdsReadInfo
    {
        public PositionID   PositionID { get; set;}
        public short        BlockID { get; set;}
        public UnitID       UnitID { get; set;}
        public TdsDataTypeID DataTypeID { get; set;}
        public int          DataByteLength { get; set;}
        public int          ArrayLength { get; set;}
        public string       PositionName { get; set;} = "";
        public string       BlockName { get; set;} = "";
        public string       UnitName { get; set;} = "";
        public string       DataTypeName { get; set;} = "";
        public TdsReadInfo()
        {
        }
    }

    internal sealed class TdsDataTypes
    {
        /// <summary>
        /// Filled once in the constructor and read only by FromName.
        /// </summary>
        private Dictionary<TdsDataTypeID, string> Names { get; }
        
        public TdsDataTypes() 
        {
            Names = new Dictionary<TdsDataTypeID, string>();

            Names.Add(TdsDataTypeID.TdsBoolean,        "boolean");
            Names.Add(TdsDataTypeID.TdsBooleanArray,   "boolean-array");
            Names.Add(TdsDataTypeID.TdsByte,           "byte");
            Names.Add(TdsDataTypeID.TdsByteArray,      "byte-array");
            Names.Add(TdsDataTypeID.TdsDouble,         "double");
            Names.Add(TdsDataTypeID.TdsDoubleArray,    "double-array");
            Names.Add(TdsDataTypeID.TdsInt16,          "int16");
            Names.Add(TdsDataTypeID.TdsInt16Array,     "int16-array");
            Names.Add(TdsDataTypeID.TdsInt32,          "int32");
            Names.Add(TdsDataTypeID.TdsInt32Array,     "int32-array");
            Names.Add(TdsDataTypeID.TdsInt64,          "int64");
            Names.Add(TdsDataTypeID.TdsInt64Array,     "int64-array");
            Names.Add(TdsDataTypeID.TdsSingle,         "single");
            Names.Add(TdsDataTypeID.TdsSingleArray,    "single-array");
            Names.Add(TdsDataTypeID.TdsString,         "string");
            Names.Add(TdsDataTypeID.TdsStringArray,    "string-array");
            Names.Add(TdsDataTypeID.TdsTimestamp,      "timestamp");
            Names.Add(TdsDataTypeID.TdsTimestampArray, "timestamp-array");
        }

        /// <summary>
        /// Scans the entries in order with an ordinal, case-insensitive match, so "Int32-Array"
        /// gives TdsInt32Array. An unknown name, an empty name or null gives TdsUndefined.
        /// </summary>
        internal TdsDataTypeID FromName(string Name)
        {
            foreach (KeyValuePair<TdsDataTypeID, string> kvp in Names)
            {
                if (string.Equals(kvp.Value, Name, StringComparison.OrdinalIgnoreCase))
                {
                    return kvp.Key;
                }
            }
            return TdsDataTypeID.TdsUndefined;
        }

    }

    internal sealed class Units
    {
        /// <summary>
        /// Unit codes hold letters, underscores and slashes, so a lookup has to match the whole
        /// code, such as "M/MIN".
        /// </summary>
        private Dictionary<UnitID, string> Names { get; }

        internal Units() 
        {
            Names = new Dictionary<UnitID, string>();

            Names.Add(UnitID.None,              "none");
            Names.Add(UnitID.InternationalFeet, "FT_I");
            Names.Add(UnitID.Meters,            "M");
            Names.Add(UnitID.Celsius,           "CEL");
            Names.Add(UnitID.Fahrenheit,        "DEGF");
            Names.Add(UnitID.Inches,            "IN_I");
            Names.Add(UnitID.SurveyFeet,        "FT_US");
            Names.Add(UnitID.Millimeters,       "MM");
            Names.Add(UnitID.MetersPerSecond,   "M/S");
            Names.Add(UnitID.MetersPerMinute,   "M/MIN");
            Names.Add(UnitID.FeetPerMinute,     "FT_I/MIN");
            Names.Add(UnitID.KilometersPerHour, "KM/HR");
            Names.Add(UnitID.MilesPerHour,      "MI_I/HR");
        }

        /// <summary>
        /// Works like TdsDataTypes.FromName: "km/hr" matches "KM/HR" and gives KilometersPerHour,
        /// and no match gives UnitID.Undefined.
        /// </summary>
        internal UnitID FromName(string Name)
        {
            foreach (KeyValuePair<UnitID, string> kvp in Names)
            {
                if (string.Equals(kvp.Value, Name, StringComparison.OrdinalIgnoreCase))
                {
                    return kvp.Key;
                }
            }
            return UnitID.Undefined;
        }
    }

    internal interface ITDSValidator
    {
        void Read();
    }

    internal static class Program
    {
        public static int Main(string[] args)
        {
            // AcceptExistingOnly makes parsing reject a path with no existing file, so the action
            // only runs for a file that exists.
            Argument<FileInfo> FileArgument = new Argument<FileInfo>("file").AcceptExistingOnly();
            RootCommand Command = new RootCommand("Says whether a TDS file is well formed.") { FileArgument };
            // The integer the action returns becomes the exit code that Invoke passes back.
            Command.SetAction(Result =>
            {
                FileInfo File = Result.GetValue(FileArgument);
                try
                {
                    // The using block closes the stream even when Read throws.
                    using (FileStream Input = File.OpenRead())
                    {
                        new TdsValidator(Input, Console.Out).Read();
                    }
                }
                catch (InvalidDataException Error)
                {
                    // Only InvalidDataException counts as an invalid file. Any other exception,
                    // such as an I/O error, leaves the action uncaught.
                    Console.WriteLine($"{File.Name}: invalid: {Error.Message}");
                    return 1;
                }
                // Reached only when Read returns without throwing.
                Console.WriteLine($"{File.Name}: valid");
                return 0;
            });
            // Returns the action's 0 or 1, or System.CommandLine's own error code when parsing
            // fails, for example when the file does not exist.
            return Command.Parse(args).Invoke();
        }
    }
}
