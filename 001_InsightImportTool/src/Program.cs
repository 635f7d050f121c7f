using System;
using System.IO;

namespace Insight_Import_Tool
{
    class Program
    {
        /// <summary>
        /// Takes one or two arguments. Any other count prints usage, waits for Enter and returns 1.
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2) {
                Console.WriteLine("Usage: <input-log-file> [output-recording-file]");
                Console.WriteLine("Press enter to exit...");
                Console.ReadLine();
                return 1;
            }

            InsightRecording recording = null;
            string inputLog = args[0];
            string outputRecording = "";

            if (args.Length > 1) {
                outputRecording = args[1];
            }
            else {
                // By default the output goes beside the input log with the same base name and the
                // ".nlrecording" extension.
                string outDirectory = Path.GetDirectoryName(Path.GetFullPath(inputLog));
                string outFilename = Path.GetFileNameWithoutExtension(inputLog);
                outputRecording = outDirectory + Path.DirectorySeparatorChar + outFilename + ".nlrecording";
            }

            try
            {
                // A parse failure returns 1 before any output file is created.
                recording = new InsightRecording(inputLog);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error processing file");
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                return 1;
            }

            if (null != recording)
            {
                try
                {
                    using (StreamWriter outFile = new StreamWriter(outputRecording))
                    {
                        // ToString throws on an unparsable timestamp. Because it runs inside the
                        // using block, the output file has already been created by then, so it may
                        // be left empty.
                        outFile.Write(recording.ToString());
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error saving recording");
                    Console.WriteLine(ex.Message);
                    Console.WriteLine(ex.StackTrace);
                    return 1;
                }
            }
            
            return 0;
        }
    }
}
