/*
 * Converts unit text codes to UnitID values through a case-insensitive table that the private
 * constructor builds once, on the first FromName call.
 */
namespace TDSVerifier
{
  using System.Text;
  using System.Collections.Generic;

  internal sealed class Unit
  {
    static private Unit Instance { get; set; }
    static Dictionary<UnitID, string> Names { get; set; }
    static ASCIIEncoding loEncoder { get; set; }
    private Unit()
    {
      loEncoder = new ASCIIEncoding();
      Unit.Names = new Dictionary<UnitID, string>();
      Names.Add(UnitID.None, "none");
      Names.Add(UnitID.InternationalFeet, "FT_I");
      Names.Add(UnitID.Meters, "M");
      Names.Add(UnitID.Celsius, "CEL");
      Names.Add(UnitID.Fahrenheit, "DEGF");
      Names.Add(UnitID.Inches, "IN_I");
      Names.Add(UnitID.SurveyFeet, "FT_US");
      Names.Add(UnitID.Millimeters, "MM");
      Names.Add(UnitID.MetersPerSecond, "M/S");
      Names.Add(UnitID.MetersPerMinute, "M/MIN");
      Names.Add(UnitID.FeetPerMinute, "FT_I/MIN");
      Names.Add(UnitID.KilometersPerHour, "KM/HR");
      Names.Add(UnitID.MilesPerHour, "MI_I/HR");
    }

    static private void CheckInstance()
    {
        if (Instance == null)
        {
            Instance = new Unit();
        }
    }

    /// <summary>
    /// Compares Name with each code ignoring case, so "m/s" gives MetersPerSecond. A null or
    /// unlisted code gives UnitID.Undefined, which is distinct from the listed None entry named
    /// "none".
    /// </summary>
    internal static UnitID FromName(string Name)
    {
      CheckInstance();
      foreach (KeyValuePair<UnitID, string> Entry in Names)
      {
        if (string.Equals(Entry.Value, Name, System.StringComparison.OrdinalIgnoreCase))
          return Entry.Key;
      }
      return UnitID.Undefined;
    }
  }
}
