// Stand-in for the ExodusDotNet sidecar that 005's CExodusMap starts beside its exe when the shared
// connection map "ExodusDotNet" does not exist yet. It creates the map's view: it opens the map by
// that name and, when nothing is stored in it yet, writes the empty map that CExodusMap reads
// (under the mutex CExodusMap takes), then exits. The real sidecar's keeping of the map for the
// IDE's later processes is not rebuilt: under Mono a named map is seen only inside the process
// that opened it.
using System;
using System.IO.MemoryMappedFiles;
using System.Threading;
using System.Xml;

namespace ExodusDotNet
{
	public class Program
	{
		public static int Main(string[] args)
		{
			using (MemoryMappedFile pMap = MemoryMappedFile.CreateOrOpen("ExodusDotNet", 1 * 1024 * 1024))
			using (Mutex pAccess = new Mutex(false, "Local\\ExodusDotNetMutex"))
			{
				pAccess.WaitOne();
				try
				{
					using (MemoryMappedViewStream pViewStream = pMap.CreateViewStream())
					{
						if (pViewStream.ReadByte() == 0)
						{
							pViewStream.Position = 0;
							using (XmlWriter pWriter = XmlWriter.Create(pViewStream))
							{
								pWriter.WriteStartElement("ExodusMap");
								pWriter.WriteEndElement();
							}
						}
					}
				}
				finally
				{
					pAccess.ReleaseMutex();
				}
			}
			return 0;
		}
	}
}
