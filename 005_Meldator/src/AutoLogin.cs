namespace Meldator
{
    /// <summary>
    /// An auto login: the program, menu and library started on sign-on, and the URL that opens it.
    /// </summary>
    public class AutoLogin
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Program { get; set; }
        public string Menu { get; set; }
        public string Library { get; set; }
        public string Url { get; set; }

        public AutoLogin()
        {
            Id = 0;
            Description = string.Empty;
            Program = string.Empty;
            Menu = string.Empty;
            Library = string.Empty;
            Url = string.Empty;
        }
    }

    /// <summary>
    /// One entry of the auto login list.
    /// </summary>
    public class AutoLoginLink
    {
        public int Id { get; set; }
        public string Description { get; set; }

        public AutoLoginLink(int nId, string sDescription)
        {
            Id = nId;
            Description = sDescription;
        }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>
    /// A page on which an auto login ends.
    /// </summary>
    public class AutoLoginExitPoint
    {
        public int AutoLoginId { get; set; }
        public CPageID Page { get; set; }
        public string Description { get; set; }
        public int ExitPoint { get; set; }

        public AutoLoginExitPoint(int nAutoLogin, CPageID Page, string sDescription, int nExitPoint)
        {
            AutoLoginId = nAutoLogin;
            this.Page = Page;
            Description = sDescription;
            ExitPoint = nExitPoint;
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
