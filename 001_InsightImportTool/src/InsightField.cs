using System;

namespace Insight_Import_Tool
{
    /// <summary>
    /// A field the log reports as used, with zero-based row and column and the time of its log
    /// line.
    /// </summary>
    class InsightField
    {
        public int m_row = 0;
        public int m_col = 0;
        public DateTime m_date;

        public InsightField(int row, int col, DateTime date)
        {
            m_row = row;
            m_col = col;
            m_date = date;
        }
    }
}
