/*
 * Describes a stored page customization of HTML, JavaScript or transformation type as a server
 * file record. The base constructor splits the server path, and this level adds the type, the
 * number, the change time and whether the file was found. The three subclasses fix the type and
 * pass an empty path, so their FileName is empty and FilePath reads back as the empty string.
 */
using System;

namespace Meldator
{
    public class CPrestoCustomization : CPrestoIfsFile
    {
        public ECustomizationType Type { get; set; }
        public int nCustomization { get; set; }
        public DateTime LastChanged { get; set; }
        public bool IsFileFound { get; set; }

        /// <summary>
        /// bIsFileFound defaults to true; Description is assigned after base() has already run the
        /// FilePath setter on sFilePath.
        /// </summary>
        public CPrestoCustomization(ECustomizationType eType, int nCustomization, string sDescription, string sServer, string sFilePath, bool bIsFileFound = true)
            : base(sServer, sFilePath)
        {
            Type = eType;
            Description = sDescription;
            this.nCustomization = nCustomization;
            IsFileFound = bIsFileFound;
        }

        /// <summary>
        /// Fits the Comparison delegate shape for List.Sort. A null Description on p1 is checked
        /// first and sorts p1 before p2; a null on p2 sorts p2 first. Otherwise the
        /// culture-sensitive String.Compare decides.
        /// </summary>
        protected static int ComparePageByDescription(CPrestoCustomization p1, CPrestoCustomization p2)
        {
            if (p1.Description == null) { return -1; }
            if (p2.Description == null) { return 1; }
            return String.Compare(p1.Description, p2.Description);
        }

        /// <summary>
        /// Orders ascending, oldest first; LastChanged stays default(DateTime) until set, so unset
        /// items sort to the front.
        /// </summary>
        protected static int CompareByLastChanged(CPrestoCustomization p1, CPrestoCustomization p2)
        {
            DateTime t1 = p1.LastChanged;
            DateTime t2 = p2.LastChanged;
            return DateTime.Compare(t1, t2);
        }
    }

    public class CPrestoCustomHtmlPage : CPrestoCustomization
    {
        public string RawScreen { get; set; }
        public int nSize { get; set; }

        public CPrestoCustomHtmlPage(int nPage, string sDescription, string sServer) : base(ECustomizationType.Html, nPage, sDescription, sServer, "")
        {
        }
    }

    public class CPrestoJavascriptPage : CPrestoCustomization
    {
        public CPrestoJavascriptPage(int nPage, string sDescription, string sServer) : base(ECustomizationType.Javascript, nPage, sDescription, sServer, "")
        {
        }
    }

    public class CPrestoTransformationPage : CPrestoCustomization
    {
        public CPrestoTransformationPage(int nPage, string sDescription, string sServer) : base(ECustomizationType.Transformation, nPage, sDescription, sServer, "")
        {
        }
    }
}
