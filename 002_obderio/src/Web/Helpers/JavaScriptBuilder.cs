using System;
using System.Linq;
using System.Text;

namespace obderio.Web.Helpers
{
    /// <summary>
    /// Builds script text line by line, indenting the lines inside each open block.
    /// </summary>
    public class JavaScriptBuilder
    {
        private readonly StringBuilder m_Script = new StringBuilder();

        /// <summary>
        /// When set, ToString wraps the script in a script element.
        /// </summary>
        public bool WrapInScriptBlock { get; set; } = true;

        /// <summary>
        /// The number of blocks open, one tab of indentation each.
        /// </summary>
        public int IdentationLevel { get; private set; }

        public void AddLine(string line)
        {
            m_Script.Append('\t', IdentationLevel).Append(line).Append('\n');
        }

        /// <summary>
        /// Adds a call statement; the arguments are written as given, e.g. ("NumOnly", "this")
        /// gives "NumOnly(this);".
        /// </summary>
        public void AddStaticMethodCall(string methodName, params object[] methodArgs)
        {
            AddLine(methodName + "(" + string.Join(", ", (methodArgs ?? new object[0]).Select(arg => Convert.ToString(arg))) + ");");
        }

        public void OpenBlock()
        {
            AddLine("{");
            IdentationLevel++;
        }

        public void CloseBlock()
        {
            IdentationLevel--;
            AddLine("}");
        }

        public override string ToString()
        {
            if (!WrapInScriptBlock)
            {
                return m_Script.ToString();
            }
            return "<script type=\"text/javascript\">\n" + m_Script + "</script>";
        }
    }
}
