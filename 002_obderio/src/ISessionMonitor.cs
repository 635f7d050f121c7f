/*
 * Counts thin-client sessions. Callers report each addition and removal, and the total, allowed,
 * current and peak counts are read back.
 */
namespace obderio
{
    public interface ISessionMonitor
    {
        void AddThinClientSession();
        void RemoveThinClientSession();

        int ThinClientTotalSessions { get; }
        int ThinClientAllowedSessions { get; }
        int ThinClientCurrentSessions { get; }
        int ThinClientPeakSessions { get; }

    }
}
