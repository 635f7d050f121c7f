/*
 * Holds a remote file location as a folder part ending in a forward slash plus a file name. The
 * constructor normalizes the folder's trailing separator, and the path setter splits the joined
 * path back into its parts.
 */
using System.ComponentModel;
using System.IO;

namespace Meldator
{
	public class CRemoteFile { 
		private string m_sPath;
		private string m_sFilename;
		private string m_sFilenameWithoutExtension;

		/// <summary>
		/// Example: ("dir\\", "a.txt") becomes "dir/a.txt", so the path is "dir/", the name "a.txt"
		/// and the name without extension "a". Only the final backslash is changed.
		/// </summary>
		public CRemoteFile( string sPath, string sFileName ) {
			if ( sPath.Substring( sPath.Length - 1 ) == "\\" ) {
				sPath = sPath.Substring( 0, sPath.Length - 1 ) + "/";
			}
			else if ( sPath.Substring( sPath.Length - 1 ) != "/" ) {
				sPath += "/";
			}
			
			RemoteFilePath = Path.Combine( sPath, sFileName );
		}

		public string RemoteFileNameWithoutExt { 
			get { return m_sFilenameWithoutExtension; }
		}

		[Browsable( false )]
		public string RemoteFilePath { 
			get { return m_sPath + m_sFilename; }
			set 
			{
				// With no "/" in the value, nLastSlash is -1 and the folder part becomes the empty
				// string.
				int nLastSlash = value.LastIndexOf( "/" );
				m_sPath = value.Substring( 0, nLastSlash + 1 );
				m_sFilename = Path.GetFileName( value );
				m_sFilenameWithoutExtension = Path.GetFileNameWithoutExtension( value );
			}
		}

		[Browsable(false)]
		public string RemoteFileName { 
			get { return m_sFilename; }
		}

		public override string ToString()
		{
			return RemoteFileName;
		}
	}
}
