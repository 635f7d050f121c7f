namespace Meldator
{
    /// <summary>
    /// A named region of the screen (row, column, width and height) whose content identifies a
    /// page. The grid shows its properties in the order declared, the name first.
    /// </summary>
    public class Identifier
    {
        public string sName { get; set; }
        public int nStartRow { get; set; }
        public int nStartColumn { get; set; }
        public int nWidth { get; set; }
        public int nHeight { get; set; }
        public string sContent { get; set; }

        /// <summary>
        /// Set for an identifier the server has not stored yet.
        /// </summary>
        public bool bNew { get; set; }

        public Identifier()
        {
            sName = string.Empty;
            sContent = string.Empty;
            bNew = false;
        }

        /// <summary>
        /// Takes the position, size and content of another identifier; the name and the new flag
        /// stay as they are.
        /// </summary>
        public void Update(Identifier Ident)
        {
            nStartRow = Ident.nStartRow;
            nStartColumn = Ident.nStartColumn;
            nWidth = Ident.nWidth;
            nHeight = Ident.nHeight;
            sContent = Ident.sContent;
        }
    }
}
