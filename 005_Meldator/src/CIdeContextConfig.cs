/*
 * Names one IDE context and holds its docked window configurations. Public fields are serialized
 * directly: a context name element, then one DockedWindowConfiguration element per list entry,
 * with no wrapper element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Meldator
{
    /// <summary>
    /// A helper class for the docked window configurations
    /// </summary>
    public class CIdeContextConfig : IEquatable<CIdeContextConfig>
    {
        [XmlElement("ContextName")]
        public String m_sName;

        [XmlElement("DockedWindowConfiguration")]
        public List<CDockedWinConfig> m_WindowConfigs;

        public CIdeContextConfig(String sName)
        {
            m_sName = sName;
            m_WindowConfigs = new List<CDockedWinConfig>();
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor. The list starts empty, not null.
        /// </summary>
        public CIdeContextConfig()
        {
            m_sName = "";
            m_WindowConfigs = new List<CDockedWinConfig>();
        }

        /// <summary>
        /// Only names are compared, so two contexts with different window lists are equal. The
        /// argument must not be null.
        /// </summary>
        public bool Equals(CIdeContextConfig other)
        {
            if (m_sName == other.m_sName)
            {
                return true;
            }

            return false;
        }
    }
}
