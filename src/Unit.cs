namespace TDSVerifier
{
  using System.Text;
  using System.Collections.Generic;

  /// <summary>
  /// Turns unit names into UnitID values, ignoring letter case. The table is built once, on first
  /// lookup.
  /// </summary>
  internal sealed class Unit
  {
    static private Unit Instance { get; set; }
    static Dictionary<UnitID, string> ByteArrays { get; set; }
    static ASCIIEncoding loEncoder { get; set; }
    private Unit()
    {
      loEncoder = new ASCIIEncoding();
      Unit.ByteArrays = new Dictionary<UnitID, string>();
      ByteArrays.Add(UnitID.None, "none");
      ByteArrays.Add(UnitID.InternationalFeet, "FT_I");
      ByteArrays.Add(UnitID.Meters, "M");
      ByteArrays.Add(UnitID.Celsius, "CEL");
      ByteArrays.Add(UnitID.Fahrenheit, "DEGF");
      ByteArrays.Add(UnitID.Inches, "IN_I");
      ByteArrays.Add(UnitID.SurveyFeet, "FT_US");
      ByteArrays.Add(UnitID.Millimeters, "MM");
      ByteArrays.Add(UnitID.MetersPerSecond, "M/S");
      ByteArrays.Add(UnitID.MetersPerMinute, "M/MIN");
      ByteArrays.Add(UnitID.FeetPerMinute, "FT_I/MIN");
      ByteArrays.Add(UnitID.KilometersPerHour, "KM/HR");
      ByteArrays.Add(UnitID.MilesPerHour, "MI_I/HR");
    }

    static private void CheckInstance()
    {
        if (Instance == null)
        {
            Instance = new Unit();
        }
    }

    /// <summary>
    /// Unknown, empty or null names give Undefined. "m/s" and "M/S" both give MetersPerSecond.
    /// </summary>
    internal static UnitID FromByteArray(string Bytes)
    {
      CheckInstance();
      foreach (KeyValuePair<UnitID, string> IDArray in ByteArrays)
      {
        if (string.Equals(IDArray.Value, Bytes, System.StringComparison.OrdinalIgnoreCase))
          return IDArray.Key;
      }
      return UnitID.Undefined;
    }
  }
}
