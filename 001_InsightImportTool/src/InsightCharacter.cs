namespace Insight_Import_Tool
{
    /// <summary>
    /// One screen cell: the raw byte from the log and the PS_ attribute bits computed for it.
    /// </summary>
    class InsightCharacter
    {
        public ushort m_character = 0;
        public ushort m_attribute = 0;

        public override string ToString()
        {
            ulong result = 0;
            // The raw byte goes through Util.EBCDIC_ASCII to fill the low 16 bits; the attribute
            // fills the next 16.
            result |= Util.EBCDIC_ASCII[m_character];
            result |= (ulong)m_attribute << 16;
            return string.Format("{0:X8}", result);
        }
    }
}
