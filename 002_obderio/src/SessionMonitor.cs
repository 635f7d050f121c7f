/*
 * Counts concurrent thin-client sessions against the limit in the current license. After each add
 * or remove it copies the current count into the configuration provider's `Stats` and writes them
 * out. The counting itself is done by a private nested monitor that guards its counters with a
 * lock and tracks the peak concurrency.
 */
using System;
using ixrinia.License;
using obderio.Web.Configuration;

namespace obderio
{
    public class SessionMonitor : ISessionMonitor
    {
        private readonly EmbeddedSessionMonitor m_SessionMonitor;
        private readonly Stats m_Stats;
        private readonly IConfigurationProvider m_ConfigurationProvider;

        /// <summary>
        /// Static holder for a shared monitor instance; this class never assigns it.
        /// </summary>
        public static ISessionMonitor Current { get; set; }

        /// <summary>
        /// The nested monitor is built first, so a null `licenseProvider` throws before
        /// `configurationProvider` is checked. A provider with null `Stats` is rejected, which
        /// makes `m_Stats` non-null for the object's lifetime.
        /// </summary>
        public SessionMonitor(string strBaseDir, IConfigurationProvider configurationProvider, ILicenseProvider licenseProvider)
        {
            m_SessionMonitor = new EmbeddedSessionMonitor(licenseProvider);
            m_ConfigurationProvider = configurationProvider ?? throw new ArgumentNullException(paramName: nameof(configurationProvider));
            m_Stats = m_ConfigurationProvider.Stats ?? throw new ArgumentException("'Stats' property null.", paramName: nameof(configurationProvider));
        }

        public void AddThinClientSession()
        {
            // Throws `LicenseException` at the limit, in which case the stats are not updated or
            // written.
            m_SessionMonitor.AddThinClientSession();
            if (m_Stats != null)
            {
                m_Stats.CurrentThinClientSessionCount = ThinClientCurrentSessions;
                m_ConfigurationProvider.WriteStats();
            }
        }

        public void RemoveThinClientSession()
        {
            m_SessionMonitor.RemoveThinClientSession();
            if (m_Stats != null)
            {
                m_Stats.CurrentThinClientSessionCount = ThinClientCurrentSessions;
                m_ConfigurationProvider.WriteStats();
            }
        }

        public int ThinClientTotalSessions => m_SessionMonitor.ThinClientTotalSessions;
        public int ThinClientCurrentSessions => m_SessionMonitor.ThinClientCurrentSessions;
        public int ThinClientPeakSessions => m_SessionMonitor.ThinClientPeakSessions;
        /// <summary>
        /// Read from the license on every access, so it follows license changes.
        /// </summary>
        public int ThinClientAllowedSessions => m_SessionMonitor.ThinClientAllowedSessions;

        private class EmbeddedSessionMonitor
        {
            #region Private variables

            int m_ThinClientCurrentSessions;
            int m_ThinClientPeakSessions;

            #endregion

            #region Constructors

            public EmbeddedSessionMonitor(ILicenseProvider licenseProvider)
            {
                LicenseProvider = licenseProvider ?? throw new ArgumentNullException(nameof(licenseProvider));
                m_ThinClientCurrentSessions = 0;
                m_ThinClientPeakSessions = 0;
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// With 5 sessions allowed, a call at 5 current throws, while a call at 4 raises the
            /// count to 5 and lifts the peak to 5 if it was lower. The count is checked and
            /// incremented under one lock, so two concurrent calls cannot both pass at 4.
            /// </summary>
            public void AddThinClientSession()
            {
                lock (m_LockObject)
                {
                    // The license must implement `IServerLocalLicense`, or the cast throws
                    // `InvalidCastException`.
                    var maxThinClientSessions = ((IServerLocalLicense)LicenseProvider.License).ThinClientAllowedSessions;
                    if (m_ThinClientCurrentSessions >= maxThinClientSessions)
                    {
                        throw new LicenseException("Maximum number of concurrent thinclient sessions reached.");
                    }
                    m_ThinClientCurrentSessions++;
                    // Set the peak sessions if the current sessions is higher than it.
                    if (m_ThinClientCurrentSessions > m_ThinClientPeakSessions)
                        m_ThinClientPeakSessions = m_ThinClientCurrentSessions;
                }
            }

            /// <summary>
            /// The count never goes below zero, and the peak is left unchanged, so it keeps the
            /// highest count reached.
            /// </summary>
            public void RemoveThinClientSession()
            {
                lock (m_LockObject)
                {
                    // Only subtract the session if exists for some reason.
                    if (m_ThinClientCurrentSessions > 0) m_ThinClientCurrentSessions--;
                }
            }

            #endregion

            #region Properties

            /// <summary>
            /// Returns the same current count as `ThinClientCurrentSessions`.
            /// </summary>
            public int ThinClientTotalSessions => m_ThinClientCurrentSessions;
            public int ThinClientCurrentSessions => m_ThinClientCurrentSessions;
            public int ThinClientPeakSessions => m_ThinClientPeakSessions;
            public int ThinClientAllowedSessions => ((IServerLocalLicense)LicenseProvider.License).ThinClientAllowedSessions;
            
            #endregion

            #region Private Variables

            ILicenseProvider LicenseProvider { get; }
            private readonly Object m_LockObject = new Object();

            #endregion
        }
    }
}
