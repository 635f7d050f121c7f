using System;
using System.Xml.Serialization;
using System.Xml;

namespace obderio.Web.Configuration
{
    [XmlRoot(Namespace="")]
    public class Stats
    {
        public SessionStats CurrentThinClientSessionStats
        {
            get { return ThinClientSessionStats; }
        }

        /// <summary>
        /// A write-only counter that only ever raises the recorded peak. Lower or equal counts are
        /// ignored.
        /// </summary>
        public int CurrentThinClientSessionCount 
        { 
            set { ThinClientSessionStats = UpdateClientSessionStats(ThinClientSessionStats, value); } 
        }

        /// <summary>
        /// Converts from the current instance into an object that can be
        /// serialised into its xml node representation.
        /// </summary>
        /// <returns>The xml node representation of the current Stats instance.</returns>
        public static XmlNode Serialize(Stats stats)
        {
            return XmlNodeSerialiser.Serialize(stats.GetType(), stats);
        }

        /// <summary>
        /// Reads a obderio Statistics node, and converts it to a Stats instance
        /// </summary>
        /// <param name="xmlNode">An XmlNode containing a obderio Statistics node</param>
        /// <returns>A Stats instance representing the corresponding look Server statistics</returns>
        public static Stats Deserialize(XmlNode xmlNode)
        {
            Stats stats = (Stats)XmlNodeSerialiser.Deserialize(typeof(Stats), xmlNode);
            return stats;
        }

        /// <summary>
        /// A struct, so updates must be assigned back to the field, as the setter above does.
        /// </summary>
        public struct SessionStats
        {
            public int PeakCount;
            public DateTime PeakDateTime;
        }

        /// <summary>
        /// For thin client sessions.
        /// </summary>
        [XmlElement(ElementName = "Thin")]
        public SessionStats ThinClientSessionStats;

        /// <summary>
        /// The time of a new peak is recorded in UTC.
        /// </summary>
        private SessionStats UpdateClientSessionStats(SessionStats sessionStats_in, int count)
        {
            if (sessionStats_in.PeakCount < count)
            {
                sessionStats_in.PeakCount = count;
                sessionStats_in.PeakDateTime = DateTime.UtcNow;
            }

            return sessionStats_in;
        }
    }
}
