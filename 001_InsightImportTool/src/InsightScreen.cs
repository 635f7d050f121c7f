using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Insight_Import_Tool
{
    /// <summary>
    /// One screen rebuilt from the log. The cursor offsets count row-major from zero, with row*cols
    /// + col.
    /// </summary>
    class InsightScreen
    {
        private int m_rows = 0;
        private int m_cols = 0;
        private InsightCharacter[] m_characters = null;
        private int m_sentCursor = 0;
        private int m_homeCursor = 0;
        private int m_initialCursor = 0;
        private DateTime m_recvDate;
        private DateTime m_sentDate;
        private ushort m_attribute = 0;
        private int m_offset = 0;
        private string m_ccsid = "";

        private List<InsightField> m_fields = new List<InsightField>();
        private string m_sentAid = "";
        private string m_screenId = "";

        public InsightScreen(string ccsid) {
            m_ccsid = ccsid;
        }

        public void AddScreenDataFromLog(string line) {
            // The data is the hex text after "] ", two digits per cell. The first line's length
            // sets the column count, for example 160 hex digits give 80 columns.
            string screenData = line.Substring(line.IndexOf("] ") + 2);
            string dateString = line.Substring(0, line.IndexOf(" "));

            if (null == m_characters) {
                m_recvDate = Convert.ToDateTime(dateString);
                InitializeScreen(screenData.Length / 2);
            }

            for (int i=0; i<screenData.Length; i+=2) {
                byte value = Convert.ToByte(screenData.Substring(i, 2), 16);

                m_characters[m_offset].m_attribute = InsightConstants.GetAttribute(value, m_attribute);

                // An attribute byte opens a field and stores its attribute for the cells that
                // follow. A second attribute byte while a field is open closes it, and m_attribute
                // returns to zero.
                if (Util.IsAttributeByte(value))
                {
                    if (m_attribute != 0)
                    {
                        m_attribute = 0;
                    }
                    else
                    {
                        m_attribute = m_characters[m_offset].m_attribute;
                    }
                    m_characters[m_offset].m_character = value;
                    m_characters[m_offset].m_attribute |= InsightConstants.PS_ATTRIBUTE;
                }
                else
                {
                    m_characters[m_offset].m_character = value;
                    // Cells outside any field are marked PS_NODATA.
                    if (m_attribute == 0)
                    {
                        m_characters[m_offset].m_attribute |= InsightConstants.PS_NODATA;
                    }
                    else
                    {
                        m_characters[m_offset].m_attribute |= m_attribute;
                    }
                }

                // There is no bound check here. Data beyond rows*cols cells makes the array index
                // throw.
                m_offset++;
            }

        }

        /// <summary>
        /// The row count depends on width: 80 or fewer columns give 24 rows, and more than 80 give
        /// 27.
        /// </summary>
        private void InitializeScreen(int cols) {
            m_cols = cols;
            m_rows = 24;
            if (m_cols > 80) {
                m_rows = 27;
            }
            m_characters = Util.InitializeArray<InsightCharacter>(m_rows * m_cols);
        }

        public void SetScreenIdFromLog(string line)
        {
            Regex logParser = new Regex(@"m_nKey: (\d+) m_nScrnSeqNbr: (\d+)", RegexOptions.IgnoreCase);
            Match result = logParser.Match(line);
            if (result.Success) {
                string screenKey = result.Groups[1].Value;
                string screenSeq = result.Groups[2].Value;

                m_screenId = screenKey + "_" + screenSeq;
            }
        }

        public void AddInputFromLog(string line)
        {
            Regex logParser = new Regex(@"Visible Row: (\d+) Visible Col: (\d+) Len: (\d+)", RegexOptions.IgnoreCase);
            Match result = logParser.Match(line);
            if (result.Success) {
                int vrow = int.Parse(result.Groups[1].Value);
                int vcol = int.Parse(result.Groups[2].Value);
                int length = int.Parse(result.Groups[3].Value);
                // Visible Row and Col are one-based, and the extra -1 starts the range one cell
                // early, on the attribute byte before the field. For example row 2, col 10 on 80
                // columns gives 80 + 8 = 88.
                int offset = m_cols * (vrow-1) + vcol - 2;
                // The loop runs length+1 times, from that cell through the last data cell.
                for (int i=0; i<=length; i++) {
                    m_characters[offset + i].m_attribute &= (ushort)~InsightConstants.PS_PROTECTED;
                    m_characters[offset + i].m_attribute |= InsightConstants.PS_NULLBYTE;
                }

                // The last input line parsed sets both cursors.
                m_homeCursor = offset + 1;
                m_initialCursor = offset + 1;
            }
        }

        public void AddSendFromLog(string line) {
            string dateString = line.Substring(0, line.IndexOf(" "));

            Regex logParser = new Regex(@"Row: (\d+) Col: (\d+) Aid: (\S+)", RegexOptions.IgnoreCase);
            Match result = logParser.Match(line);
            if (result.Success) {
                m_sentDate = Convert.ToDateTime(dateString);
                int row = int.Parse(result.Groups[1].Value);
                int col = int.Parse(result.Groups[2].Value);
                string aid = result.Groups[3].Value;

                // This converts a one-based row and column to an offset, for example row 1, col 1
                // gives 0.
                m_sentCursor = m_cols * (row-1) + col - 1;
                m_sentAid = InsightConstants.GetAidName(aid);
            }
        }

        public void AddChangedFieldFromLog(string line) {
            // Lines without a space have no timestamp and are skipped.
            int stampIndex = line.IndexOf(" ");
            if (stampIndex < 0) {
                return;
            }
            string dateString = line.Substring(0, stampIndex);

            Regex logParser = new Regex(@"Field constant added Row: (\d+) Col: (\d+)", RegexOptions.IgnoreCase);
            Match result = logParser.Match(line);
            if (result.Success) {
                DateTime fieldDate = Convert.ToDateTime(dateString);
                // Row and column are stored zero-based.
                int row = int.Parse(result.Groups[1].Value)-1;
                int col = int.Parse(result.Groups[2].Value)-1;

                InsightField field = new InsightField(row, col, fieldDate);
                m_fields.Add(field);
            }
        }

        public override string ToString() {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < m_characters.Length; i++) {
                sb.Append(m_characters[i]);
            }

            return sb.ToString();
        }

        public string ToXml() {
            StringBuilder sb = new StringBuilder();

            sb.Append("[" + m_recvDate.ToString("yyyy-MM-dd HH:mm:ss.fff") + "] ");
            sb.Append("<received");
            sb.Append(" rows=\"" + m_rows + "\"");
            sb.Append(" columns=\"" + m_cols + "\"");
            sb.Append(" ccsid=\"" + m_ccsid + "\"");
            sb.Append(" cursor=\"" + m_initialCursor + "\"");
            sb.Append(" homeCursor=\"" + m_homeCursor + "\"");

            if (m_screenId != string.Empty)
            {
                sb.Append(" screenId=\"" + m_screenId + "\"");
            }

            sb.Append(">");
            sb.Append(this.ToString());
            sb.Append("</received>");

            for (int i=0; i<m_fields.Count; i++)
            {
                sb.AppendLine("");
                sb.Append("[" + m_fields[i].m_date.ToString("yyyy-MM-dd HH:mm:ss.fff") + "] ");
                sb.Append("<used row=\"" + m_fields[i].m_row + "\" " + "column=\"" + m_fields[i].m_col + "\"/>");
            }

            // The sent entry is written only when GetAidName recognised the key.
            if (m_sentAid.Length > 0)
            {
                sb.AppendLine("");
                sb.Append("[" + m_sentDate.ToString("yyyy-MM-dd HH:mm:ss.fff") + "] ");
                sb.Append("<sent" + " cursor=\"" + m_sentCursor + "\"" + " aidkey=\"" + m_sentAid + "\"/>");
            }

            return sb.ToString();
        }
    }
}
