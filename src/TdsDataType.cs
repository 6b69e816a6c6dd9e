/*
 * Maps TDS data type IDs to and from their lowercase text names and gives the byte size of one
 * value of each type. The name table lives in static properties that the constructor fills.
 * CheckInstance builds one instance on the first lookup so that FromName has a table to scan,
 * while ByteLength needs no table and can be called at any time.
 */
namespace TDSVerifier
{
  using System.Text;
  using System.Collections.Generic;
  using System.Linq;

  internal sealed class TdsDataType
  {
    static private TdsDataType Instance { get; set; }
    static Dictionary<TdsDataTypeID, string> Names { get; set; }
    static ASCIIEncoding loEncoder { get; set; }

    /// <summary>
    /// Fills the shared static table with one name per type, covering both the scalar and the array
    /// form of each, so a type missing here can never be returned by FromName.
    /// </summary>
    public TdsDataType()
    {
      loEncoder = new ASCIIEncoding();
      Names = new Dictionary<TdsDataTypeID, string>();
      Names.Add(TdsDataTypeID.TdsBoolean, "boolean");
      Names.Add(TdsDataTypeID.TdsBooleanArray, "boolean-array");
      Names.Add(TdsDataTypeID.TdsByte, "byte");
      Names.Add(TdsDataTypeID.TdsByteArray, "byte-array");
      Names.Add(TdsDataTypeID.TdsDouble, "double");
      Names.Add(TdsDataTypeID.TdsDoubleArray, "double-array");
      Names.Add(TdsDataTypeID.TdsInt16, "int16");
      Names.Add(TdsDataTypeID.TdsInt16Array, "int16-array");
      Names.Add(TdsDataTypeID.TdsInt32, "int32");
      Names.Add(TdsDataTypeID.TdsInt32Array, "int32-array");
      Names.Add(TdsDataTypeID.TdsInt64, "int64");
      Names.Add(TdsDataTypeID.TdsInt64Array, "int64-array");
      Names.Add(TdsDataTypeID.TdsSingle, "single");
      Names.Add(TdsDataTypeID.TdsSingleArray, "single-array");
      Names.Add(TdsDataTypeID.TdsString, "string");
      Names.Add(TdsDataTypeID.TdsStringArray, "string-array");
      Names.Add(TdsDataTypeID.TdsTimestamp, "timestamp");
      Names.Add(TdsDataTypeID.TdsTimestampArray, "timestamp-array");
    }

    static private void CheckInstance()
    {
      if (Instance == null)
      {
        Instance = new TdsDataType();
      }
    }

    //Gets TdsDataTypeID from its ASCII representation.

    internal static TdsDataTypeID FromName(
        string Name)
    {
      CheckInstance();
      // Scans the entries in turn and compares them ignoring case, so "INT32" and "int32" both
      // give TdsInt32; a null or unknown name matches no entry and falls through to TdsUndefined.
      foreach (KeyValuePair<TdsDataTypeID, string> Entry in Names)
      {
        if (string.Equals(Entry.Value, Name, System.StringComparison.OrdinalIgnoreCase))
          return Entry.Key;
      }
      return TdsDataTypeID.TdsUndefined;
    }
    /// <summary>
    /// Compares two arrays byte by byte and throws if either one is null. Arrays of different
    /// lengths return false before any element is read, so {1,2} against {1,2,3} is false.
    /// </summary>
    static bool Equal(byte[] Array1, byte[] Array2)
    {
      if (Array1 == null)
        throw new System.ArgumentNullException("Array1");
      if (Array2 == null)
        throw new System.ArgumentNullException("Array2");
      if (Array1.Length != Array2.Length)
        return false;
      for (int i = 0; i != Array1.Length; i++)
      {
        if (Array1[i] != Array2[i])
          return false;
      }

      return true;
    }
    public static int ByteLength(
          TdsDataTypeID DataType
    )
    {
      // Array types report the size of one element, not of the whole array, so int32-array gives 4
      // just as int32 does; a timestamp element takes 12 bytes.
      switch (DataType)
      {
        case TdsDataTypeID.TdsByte:
          return 1;
        case TdsDataTypeID.TdsByteArray:
          return 1;
        case TdsDataTypeID.TdsInt16:
          return 2;
        case TdsDataTypeID.TdsInt16Array:
          return 2;
        case TdsDataTypeID.TdsInt32:
          return 4;
        case TdsDataTypeID.TdsInt32Array:
          return 4;
        case TdsDataTypeID.TdsInt64:
          return 8;
        case TdsDataTypeID.TdsInt64Array:
          return 8;
        case TdsDataTypeID.TdsSingle:
          return 4;
        case TdsDataTypeID.TdsSingleArray:
          return 4;
        case TdsDataTypeID.TdsDouble:
          return 8;
        case TdsDataTypeID.TdsDoubleArray:
          return 8;
        case TdsDataTypeID.TdsTimestamp:
          return 12;
        case TdsDataTypeID.TdsTimestampArray:
          return 12;
        case TdsDataTypeID.TdsBoolean:
          return 1;
        case TdsDataTypeID.TdsBooleanArray:
          return 1;
        // Strings, TdsUndefined and any other ID have no fixed width here, so a result of -1 marks
        // a type whose size this method does not give.
        default:
          return -1;
      }
    }
  }
}
