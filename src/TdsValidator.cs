using System;
using System.IO;
using System.Text;

namespace TDSVerifier
{
    /// <summary>
    /// Walks a TDS file section by section and block by block, writing one line per block, and
    /// throws InvalidDataException at the first fault.
    /// </summary>
    internal sealed class TdsValidator : ITDSValidator
    {
        private Stream Input { get; }
        private TextWriter Output { get; }
        private TdsReadInfo Info { get; } = new TdsReadInfo();

        public TdsValidator(Stream Input, TextWriter Output)
        {
            this.Input = Input;
            this.Output = Output;
        }

        public void Read()
        {
            using (BinaryReader Reader = new BinaryReader(Input, Encoding.ASCII, true))
            {
                try
                {
                    for (PositionID Position = PositionID.FileHeadersSection; Position <= PositionID.LogDataSection; Position++)
                    {
                        ReadSection(Reader, Position);
                    }
                }
                catch (Exception Error) when (Error is EndOfStreamException || Error is FormatException)
                {
                    throw Fault("unexpected end of file");
                }
                if (Input.Position != Input.Length)
                {
                    throw Fault($"{Input.Length - Input.Position} bytes left after the log data section");
                }
            }
        }

        private void ReadSection(BinaryReader Reader, PositionID Position)
        {
            Info.PositionID = Position;
            Info.PositionName = Position.ToString();
            Info.BlockID = 0;
            Info.BlockName = "";
            int BlockCount = Reader.ReadInt32();
            if (BlockCount < 0)
            {
                throw Fault($"negative block count {BlockCount}");
            }
            for (int Block = 0; Block < BlockCount; Block++)
            {
                ReadBlock(Reader);
            }
        }

        private void ReadBlock(BinaryReader Reader)
        {
            Info.BlockID = Reader.ReadInt16();
            Info.BlockName = Reader.ReadString();
            Info.UnitName = Reader.ReadString();
            Info.UnitID = Unit.FromName(Info.UnitName);
            if (Info.UnitID == UnitID.Undefined)
            {
                throw Fault($"unknown unit \"{Info.UnitName}\"");
            }
            Info.DataTypeName = Reader.ReadString();
            Info.DataTypeID = TdsDataType.FromName(Info.DataTypeName);
            if (Info.DataTypeID == TdsDataTypeID.TdsUndefined)
            {
                throw Fault($"unknown data type \"{Info.DataTypeName}\"");
            }
            Info.ArrayLength = Reader.ReadInt32();
            if (Info.ArrayLength < 0)
            {
                throw Fault($"negative array length {Info.ArrayLength}");
            }
            Info.DataByteLength = Reader.ReadInt32();
            if (Info.DataByteLength < 0)
            {
                throw Fault($"negative data byte length {Info.DataByteLength}");
            }
            int ElementLength = TdsDataType.ByteLength(Info.DataTypeID);
            if (ElementLength != -1 && (long)ElementLength * Info.ArrayLength != Info.DataByteLength)
            {
                throw Fault($"data byte length {Info.DataByteLength} is not {ElementLength} x {Info.ArrayLength}");
            }
            if (Input.Length - Input.Position < Info.DataByteLength)
            {
                throw new EndOfStreamException();
            }
            Input.Seek(Info.DataByteLength, SeekOrigin.Current);
            Output.WriteLine($"{Info.PositionName} block {Info.BlockID} {Info.BlockName}: {Info.DataTypeName} x {Info.ArrayLength} ({Info.DataByteLength} bytes), unit {Info.UnitName}");
        }

        private InvalidDataException Fault(string What)
        {
            return new InvalidDataException($"{Info.PositionName} block {Info.BlockID} {Info.BlockName}: {What}");
        }
    }
}
