using System;
using System.IO;
using Xunit;

namespace TDSVerifier.Tests
{
    public class ProgramTests
    {
        private static (int, string[]) Run(byte[] Bytes)
        {
            string Path = System.IO.Path.GetTempFileName();
            TextWriter Saved = Console.Out;
            StringWriter Output = new StringWriter();
            try
            {
                File.WriteAllBytes(Path, Bytes);
                Console.SetOut(Output);
                int Code = Program.Main(new[] { Path });
                return (Code, Output.ToString().TrimEnd().Split(Environment.NewLine));
            }
            finally
            {
                Console.SetOut(Saved);
                File.Delete(Path);
            }
        }

        [Fact]
        public void MainSaysWhetherTheFileIsWellFormed()
        {
            (int Code, string[] Lines) = Run(File.ReadAllBytes("../../../../../samples/sample.tds"));
            Assert.Equal(0, Code);
            Assert.Contains("DataSourceSection block 4 speed: single-array x 3 (12 bytes), unit KM/HR", Lines);
            Assert.Contains("FileHeadersSection block 1 version: string x 1 (3 bytes), unit none", Lines);
            Assert.EndsWith(": valid", Lines[^1]);

            (Code, Lines) = Run(TdsFile.Write(Unit: "furlong"));
            Assert.Equal(1, Code);
            Assert.Matches(@": invalid: DataSourceSection block 4 speed: unknown unit ""furlong""$", Lines[^1]);
        }
    }
}
