using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;

using Meldator;


namespace Meldator
{
    /// <summary>
    /// Handles a collection of Exodus Connections that is shared between
    /// multiple processes using memory mapped files.
    /// </summary>
    public class CExodusMap : CollectionBase, IDisposable
    {
        #region Class Members

        private bool m_bDisposed;

        private MemoryMappedFile m_pMemMappedFile;
        #endregion

        #region Instantiators

        /// <summary>
        /// Constructor
        /// </summary>
        public CExodusMap()
            : base()
        {
            // Create a shared memory mapped file for the CMapViewer
            // and its instances to look and see if they are connected
            try
            {
                // Attaches to a map another process already made; only a missing map falls into
                // the catch.
                m_pMemMappedFile = MemoryMappedFile.OpenExisting("ExodusDotNet");
            }
            catch (FileNotFoundException)
            {
                // We need the location of the sidecar
                FileInfo pMainFile = new FileInfo(System.Windows.Forms.Application.ExecutablePath);

                // Create the file and have the sidecar create the view
                m_pMemMappedFile = MemoryMappedFile.CreateOrOpen("ExodusDotNet", 1 * 1024 * 1024);
                // The map is created or joined before the sidecar is launched, hidden, from this
                // executable's folder. CreateOrOpen also covers another process creating the map
                // after the failed open. Its 1 MiB must hold the whole XML written by
                // StoreConnections.
                Process.Start(new ProcessStartInfo(pMainFile.Directory.FullName + @"\ExodusDotNet.exe") { CreateNoWindow = true, UseShellExecute = true, WindowStyle = ProcessWindowStyle.Hidden });
            }//try/catch

            // Get anything that is currently in the mapped file
            UpdateConnections();
        }

        /// <summary>
        /// Deconstructor
        /// </summary>
        ~CExodusMap()
        {
            // Finalizer path: the managed map is left alone, since it may already have been
            // finalized.
            Dispose(false);
        }

        #endregion

        #region Methods

        /// <summary>
        /// IDisposable required by MemoryMapped
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool bDisposeManagedResources)
        {
            // Makes repeated Dispose calls harmless.
            if (!m_bDisposed)
            {
                if (bDisposeManagedResources)
                {
                    m_pMemMappedFile.Dispose();
                }
                m_bDisposed = true;
            }
        }

        /// <summary>
        /// Retrieve a CExodusConnection by index
        /// </summary>
        public CExodusConnection this[int nIndex]
        {
            // Reads InnerList directly. The cast holds because OnValidate rejects other types for
            // items added through List.
            get { return (CExodusConnection)InnerList[nIndex]; }
        }

        /// <summary>
        /// Add a CExodusConnection to the collection
        /// </summary>
        public int Add(CExodusConnection pValue)
        {
            // Goes through List so that OnValidate runs.
            return List.Add(pValue);
        }

        /// <summary>
        /// Remove a CExodusConnection from the collection
        /// </summary>
        public void Remove(CExodusConnection pValue)
        {
            if (Contains(pValue))
            {
                List.Remove(pValue);
            }
        }

        /// <summary>
        /// Places the incoming conv or inserts a new one if the old one is not found
        /// </summary>
        public CExodusConnection ReplaceOrAdd(CExodusConnection pNewValue)
        {
            // Returns the replaced connection, or null when the item was appended.
            CExodusConnection pReturnConv = null;

            // IndexOf uses the connection's Equals. A CPrestoConnection matching on name, library
            // and local IP is therefore replaced even when its URL or credentials differ.
            int nIndex = IndexOf(pNewValue);

            if (nIndex == -1)
            {
                // we didn't find it, adding is probably a good idea
                Add(pNewValue);
            }
            else
            {
                // we found it, so let's replace it
                pReturnConv = ReplaceAt(pNewValue, nIndex);
            }

            return pReturnConv;
        }

        public CExodusConnection ReplaceAt(CExodusConnection pNewValue, int nIndex)
        {
            CExodusConnection pReturnConv = null;

            // An out-of-range index appends instead of throwing, and null is returned.
            if (nIndex >= 0 && nIndex < Count)
            {
                pReturnConv = List[nIndex] as CExodusConnection;
                List[nIndex] = pNewValue;
            }
            else
            {
                //invalid index thrown, just add the connection
                Add(pNewValue);
            }

            return pReturnConv;
        }

        /// <summary>
        /// Does the collection contain the connection?
        /// </summary>
        public bool Contains(CExodusConnection pValue)
        {
            return List.Contains(pValue);
        }

        /// <summary>
        /// Return the index of a connection
        /// </summary>
        public int IndexOf(CExodusConnection pValue)
        {
            return List.IndexOf(pValue);
        }

        /// <summary>
        /// Do things before manipulating the collection?  Make sure incoming items are 
        /// the correct type.
        /// </summary>
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is CExodusConnection))
            {
                throw new ArgumentException("The CConnectionsInMemory collection only supports items of type CExodusConnection");
            }
        }


        /// <summary>
        /// Update the CExodusMap with the memory mapped file.
        /// </summary>
        public void UpdateConnections()
        {
            // Create mutex so no-one else touches the memory mapped file during the next read
            Mutex pAccess = new Mutex(false, "Local\\ExodusDotNetMutex");

            try
            {
                // The "Local\" prefix scopes the mutex to the current session, so only processes
                // in that session wait on each other here. WaitOne blocks without a timeout.
                pAccess.WaitOne();

                // Whatever we have now, let's throw away in favor of the file
                Clear();

                // Read all of the connections in the memory mapped file
                using (MemoryMappedViewStream pViewStream = m_pMemMappedFile.CreateViewStream())
                {
                    // The collection was cleared first, so after an XmlException it holds only the
                    // entries read before the error, or none.
                    try
                    {
                        using (XmlReader pReader = XmlReader.Create(pViewStream))
                        {
                            // Advance past the memory mapped element
                            pReader.ReadStartElement();

                            // Get all of the exodus connections
                            XmlSerializer pRead = new XmlSerializer(typeof(CExodusConnection));
                            // ReadStartElement above skipped the root element, whatever its name.
                            while (pRead.CanDeserialize(pReader))
                            {
                                CExodusConnection pConn = pRead.Deserialize(pReader) as CExodusConnection;
                                // Entries that are equal by Equals collapse to the last one read.
                                ReplaceOrAdd(pConn);
                            }



                            // Advance past the element we just read
                            pReader.ReadEndElement();
                        }
                    }
                    catch (XmlException)
                    {
                        // The file is probably not initialized yet or corrupted, but let's
                        // just not worry about it...
                    }//try/catch
                }//using pViewStream
            }
            finally
            {
                pAccess.ReleaseMutex();
                pAccess.Close();
            }
        }


        /// <summary>
        /// Store the current contents of the CExodusMap into the memory mapped file.
        /// </summary>
        public void StoreConnections()
        {
            // Create mutex so no-one else touches the memory mapped file during the next write
            Mutex pAccess = new Mutex(false, "Local\\ExodusDotNetMutex");

            try
            {
                // Writing starts at the beginning of the view, under the same session mutex as
                // UpdateConnections.
                pAccess.WaitOne();

                // Write all of the connections to the memory mapped file
                using (MemoryMappedViewStream pViewStream = m_pMemMappedFile.CreateViewStream())
                {
                    using (XmlWriter pWriter = XmlWriter.Create(pViewStream))
                    {
                        pWriter.WriteStartElement("ExodusMap");

                        // Write all of the exodus connections
                        foreach (CExodusConnection pConn in this.List)
                        {
                            // Each item is serialized as CExodusConnection, the same type
                            // UpdateConnections deserializes.
                            XmlSerializer pWrite = new XmlSerializer(typeof(CExodusConnection));
                            pWrite.Serialize(pWriter, pConn);
                        }

                        pWriter.WriteEndElement();
                    }
                }
            }
            finally
            {
                // Released even when serialization throws, so other processes are not left
                // waiting.
                pAccess.ReleaseMutex();
                pAccess.Close();
            }
        }

        #endregion


    }
}
