namespace Meldator {
    /// <summary>
    /// Provides access to a singleton map of connections.
    /// </summary>
    public class ExodusMapManager {
        /// <summary>
        /// Connection map if loaded already (singleton pattern), null otherwise
        /// </summary>
        private static CExodusMap m_ExodusMap;

        /// <summary>
        /// Returns the singleton object for accessing the global exodus map.
        /// </summary>
        public static CExodusMap ExodusMap {
            get {
                // Created on first access and never reset, so every caller shares one map for the
                // life of the process; there is no locking, so first access is expected on a
                // single thread.
                if (m_ExodusMap == null) {
                    m_ExodusMap = new CExodusMap();
                }
                return m_ExodusMap;
            }
        }

        /// <summary>
        /// Removes a connection from the global map by locating the same one by URL.
        /// </summary>
        /// <param name="Connection">Connection to remove</param>
        internal static void Remove(CExodusConnection Connection) {
            // Removal matches by URL, not by reference, so a separately built connection with the
            // same URL removes the stored one.
            ExodusMapManager.ExodusMap.Remove(Connection);
            // Each change is stored immediately, so the store on disk follows every single edit.
            ExodusMapManager.ExodusMap.StoreConnections();
        }

        /// <summary>
        /// Replaces an existing connection to the providedf one by URL, or if it doesn't
        /// exist just adds it to the end of the list.
        /// </summary>
        /// <param name="Copy">Connection to replace/add</param>
        internal static void ReplaceOrAdd(CExodusConnection Copy) {
            ExodusMapManager.ExodusMap.ReplaceOrAdd(Copy);
            ExodusMapManager.ExodusMap.StoreConnections();
        }

        /// <summary>
        /// Locates a specified connection in the global list of connections, based on the URL.
        /// </summary>
        /// <param name="pSpecifiedConnection">Connection object having just the URL set.</param>
        /// <returns>Connection from the map having a matching URL.</returns>
        internal static CExodusConnection Find(CExodusConnection pSpecifiedConnection) {
            // Refreshes the map from its store before searching, so a lookup sees connections
            // saved since the map was first loaded.
            ExodusMapManager.ExodusMap.UpdateConnections();
            int iIndex = ExodusMapManager.ExodusMap.IndexOf(pSpecifiedConnection);
            CExodusConnection ConnectionFound = null;
            // A negative index means no connection with that URL exists, and null is returned.
            if (iIndex >= 0) {  // Found URL in connection list
                ConnectionFound = ExodusMapManager.ExodusMap[iIndex];
            }
            return ConnectionFound;
        }
    }
}
