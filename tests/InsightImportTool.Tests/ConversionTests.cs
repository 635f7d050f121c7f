using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Insight_Import_Tool.Tests
{
    public class ConversionTests
    {
        private const string T = "2024-01-15T10:00:";

        private static string Screen(int seq, string data, string input, string send)
        {
            return T + seq + "1.000 ================ HTML ================\n"
                + T + seq + "1.010 m_nKey: 5 m_nScrnSeqNbr: " + seq + "\n"
                + T + seq + "1.020 DebugPrintScreenBuffer\n"
                + T + seq + "1.030 [PageBuilder] " + data + "\n"
                + T + seq + "1.040 m_bAdminMode\n"
                + T + seq + "1.050 BuildFieldInputTags\n"
                + (input != null ? T + seq + "1.060 " + input + "\n" : "")
                + T + seq + "1.070 BuildDynamicPage\n"
                + (send != null ? T + seq + "2.000 " + send + "\n" : "")
                + (send != null ? T + seq + "2.010 Field constant added Row: 2 Col: 3\n" : "")
                + T + seq + "2.020 WriteToVT\n";
        }

        private static int Run(out string output, params string[] args)
        {
            string exe = typeof(InsightRecording).Assembly.Location;
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
            };
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Close();
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        [Fact]
        public void LogConvertsToRecordingBesideIt()
        {
            string dir = Path.Combine(Path.GetTempPath(), "insight" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string log = Path.Combine(dir, "session.log");
            File.WriteAllText(log, T + "00.000 Connect ccsid=37\n"
                + Screen(1, "20C1C2C3C4C5C6C7C8C9", "Visible Row: 2 Visible Col: 3 Len: 4", "Row: 2 Col: 3 Aid: 31")
                + Screen(2, "22C1C2C3C4C5C6C7C8C9", null, null)
                + T + "30.000 EXIT Session\n"
                // An indented continuation line at the end leaves the disconnect time as it was.
                + "  Session closed by the host\n");

            string output;
            Assert.Equal(0, Run(out output, log));

            string[] lines = File.ReadAllLines(Path.Combine(dir, "session.nlrecording"));
            Assert.Equal("[2024-01-15 10:00:00.000] <connected ccsid=\"37\"/>", lines.First());
            Assert.Equal("[2024-01-15 10:00:30.000] <disconnected/>", lines.Last());
            Assert.Single(lines, l => l.Contains("screenId=\"5_1\""));
            Assert.Single(lines, l => l.Contains("screenId=\"5_2\""));
            Assert.Single(lines, l => l == "[2024-01-15 10:00:12.010] <used row=\"1\" column=\"2\"/>");
            Assert.Single(lines, l => l == "[2024-01-15 10:00:12.000] <sent cursor=\"12\" aidkey=\"F1\"/>");
            Directory.Delete(dir, true);
        }

        [Fact]
        public void BadArgumentsAndUnreadableLogReturnOne()
        {
            string output;
            Assert.Equal(1, Run(out output));
            Assert.Contains("Usage:", output);
            Assert.Equal(1, Run(out output, "a", "b", "c"));
            Assert.Equal(1, Run(out output, Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log")));
            Assert.Contains("Error processing file", output);
        }

        [Fact]
        public void AttributeBytesPickColourAndFlags()
        {
            ushort baseBits = (ushort)(InsightConstants.PS_PROTECTED | InsightConstants.PS_DISPLAY);
            Assert.Equal(baseBits | InsightConstants.PS_GREEN | InsightConstants.PS_REVERSE, InsightConstants.GetAttribute(0x21, 0));
            Assert.Equal(baseBits | InsightConstants.PS_WHITE, InsightConstants.GetAttribute(0x22, 0));
            // A data byte takes the colour of the field in force; a field without PS_DISPLAY hides it.
            Assert.Equal(baseBits | InsightConstants.PS_WHITE, InsightConstants.GetAttribute(0xC1, 0x0067));
            Assert.Equal(InsightConstants.PS_PROTECTED, InsightConstants.GetAttribute(0xC1, 0x0047));
            Assert.False(Util.IsAttributeByte(0x40));
        }

        [Fact]
        public void ScreenCellsFollowFieldsInputsAndSentCursor()
        {
            InsightScreen screen = new InsightScreen("37");
            screen.AddScreenDataFromLog(T + "01.000 [PageBuilder] 20C1C220C3");
            screen.AddInputFromLog(T + "01.000 Visible Row: 1 Visible Col: 3 Len: 1");
            screen.AddSendFromLog(T + "02.000 Row: 2 Col: 4 Aid: 31");
            string cells = screen.ToString();
            string Cell(int i) => cells.Substring(i * 8, 8);

            // Cell 0 opens a green field, cell 1 is data inside it, cell 3 closes it, cell 4 is outside.
            Assert.Equal("00720080", Cell(0));
            Assert.Equal("80620043", Cell(4));
            // The input range starts on the attribute byte before the field: cells 1 and 2 are unprotected nulls,
            // and both cursors stand on cell 2, the first input cell.
            Assert.Equal("40220041", Cell(1));
            Assert.Equal("40220042", Cell(2));
            Assert.Contains("cursor=\"2\" homeCursor=\"2\"", screen.ToXml());
            Assert.Contains("<sent cursor=\"8\" aidkey=\"F1\"/>", screen.ToXml());
        }
    }
}
