using System.IO;

namespace TDSVerifier.Tests
{
    /// <summary>
    /// Writes a test file: four empty sections and, in DataSourceSection, BlockCount followed by
    /// one block, block 4 "speed", with DataBytes bytes of data.
    /// </summary>
    internal static class TdsFile
    {
        internal static byte[] Write(string Unit = "KM/HR", string Type = "single-array", int ArrayLength = 3, int DataByteLength = 12, int DataBytes = 12, int BlockCount = 1)
        {
            MemoryStream Stream = new MemoryStream();
            using (BinaryWriter Writer = new BinaryWriter(Stream))
            {
                Writer.Write(0);
                Writer.Write(0);
                Writer.Write(0);
                Writer.Write(BlockCount);
                Writer.Write((short)4);
                Writer.Write("speed");
                Writer.Write(Unit);
                Writer.Write(Type);
                Writer.Write(ArrayLength);
                Writer.Write(DataByteLength);
                Writer.Write(new byte[DataBytes]);
                Writer.Write(0);
            }
            return Stream.ToArray();
        }
    }
}
