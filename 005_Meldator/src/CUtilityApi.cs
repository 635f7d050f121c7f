using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace Meldator
{
    public static class CUtilityApi
    {
        //------------------------------------------------------------
        // Get Current Meldator Version
        // used as a cache and also to track a housed version
        static string m_sVersion = null;


        /// <summary>
        /// Returns false when either array is null or the lengths differ; otherwise compares every
        /// byte.
        /// </summary>
        public static bool CompareByteArrays(byte[] key1, byte[] key2)
        {
            if (key1 == null || key2 == null || key1.Length != key2.Length)
                return false;
            for (int i = 0; i < key1.Length; i++)
            {
                if (key1[i] != key2[i])
                    return false;
            }
            return true;
        }

        static public string sVersion
        {
            get
            {
                // Read once from the entry executable's product version, then cached.
                if (m_sVersion == null)
                {
                    try
                    {
                        string aName = Assembly.GetEntryAssembly().Location;
                        FileVersionInfo vInfo = FileVersionInfo.GetVersionInfo(aName);
                        Console.WriteLine("Exe: " + aName + "\n File: "
                                                  + vInfo.FileDescription + "\nVersion: "
                                                  + vInfo.ProductVersion);

                        m_sVersion = vInfo.ProductVersion;
                    }
                    catch (FileNotFoundException)
                    {
                        // Used when the entry executable's file cannot be found.
                        m_sVersion = "E.E"; // E.E is what a unit test will get
                    }
                }
                return m_sVersion;
            }
        }

        static public string sVersionShort
        {
            get
            {
                string[] vers = sVersion.Split(new char[] { '.' });
                return vers[0] + "." + vers[1];
            }
        }

        static public string sVersionMedium
        {
            get
            {
                string[] vers = sVersion.Split(new char[] { '.' });
                return vers[0] + "." + vers[1] + " (r" + vers[2] + ")";
            }
        }


        static readonly DateTime UnixEpoch =
            new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        //********************************************************
        // Function   : UnixTimeToDateTime() static member
        // Created    : 11/08/2003
        // Description: Converts  from Unix to Net Datetime .
        // Inputs     : 
        // Returns    : a converted time from Unix to Net.
        //********************************************************
        public static DateTime UnixTimeToDateTime(long nSeconds)
        {
            // Seconds are counted from 1970-01-01 UTC, so 86400 gives 2 January 1970 (UTC).
            return UnixEpoch.AddSeconds(nSeconds);
        }
        //********************************************************
        // Function   : Map bool to Y or N static utilities
        // Created    : 5/17/2010
        // Description: converts bool to a single char representation
        // Inputs     : bool
        // Returns    : Y or N
        //********************************************************
        public static string MapBoolToYorN(bool bMapMe)
        {
            if (bMapMe == true) 
                return "Y";
            return "N";
        }

        //********************************************************
        // Function   : Map bool to 1 or 0 static utilities
        // Created    : 5/17/2010
        // Description: converts bool to a single char representation
        // Inputs     : bool
        // Returns    : 1 or 0
        //********************************************************
        public static string MapBoolTo1or0(bool bMapMe)
        {
            if (bMapMe == true)
                return "1";
            return "0";
        }
        //********************************************************
        // Function   : Map bool to True or False static utilities
        // Created    : 5/17/2010
        // Description: converts bool to a string representation
        // Inputs     : bool
        // Returns    : "true" or "false"
        //********************************************************
        public static string MapBoolToTrueOrFalse(bool bMapMe)
        {
            if (bMapMe == true)
                return "true";
            return "false";
        }

        //********************************************************
        // Function   : CenterForm() static member
        // Created    : 5/11/2003
        // Description: Center a form to its parent.
        //              This is an extension method.
        // Inputs     : 2 forms. 1st form is the child form to center
        //              2nd form is the window to center to.
        // Returns    : returns the 1st form (child) in its new position
        //********************************************************
        public static Form CenterForm(this Form child, Form parent)
        {
            // A null parent leaves the child's position and owner untouched.
            if (parent != null)
            {
                child.Owner = parent;
                child.StartPosition = FormStartPosition.Manual;
                // For example, a parent at (100,100) sized 800x600 and a child sized 400x300 place
                // the child at (300,250).
                child.Location = new Point(parent.Location.X
                    + (parent.Width - child.Width) / 2,
                    parent.Location.Y
                    + (parent.Height - child.Height) / 2);
            }
            return child;
        }

        /// <summary>
        /// Write errors are shown to the user instead of being thrown.
        /// </summary>
        public static void SaveFormSetting(Form form, string path)
        {
            try
            {
                Registry.SetValue(path,"WindowState",form.WindowState,RegistryValueKind.DWord);
                Registry.SetValue(path,"XPosition",form.DesktopLocation.X,RegistryValueKind.DWord);
                Registry.SetValue(path,"YPosition",form.DesktopLocation.Y,RegistryValueKind.DWord);
                Registry.SetValue(path,"Width",form.Size.Width,RegistryValueKind.DWord);
                Registry.SetValue(path,"Height",form.Size.Height,RegistryValueKind.DWord);
                if (form is CElementPropertiesForm)
                {
                    CElementPropertiesForm oPropertiesForm = form as CElementPropertiesForm;
                    Registry.SetValue(path, "LabelColumnWidth", oPropertiesForm.LabelColumnWidth, RegistryValueKind.DWord);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(form,"Error writing registry: "+ex.Message,"Presto");
            }
        }

        public static void RestoreFormSetting(Form form, string path, bool bSize)
        {
            // The presence of XPosition decides whether anything is restored at all.
            if(Registry.GetValue(path,"XPosition",null)!=null)
            {
                LocationAndSize winLoc = new LocationAndSize();
                try   
                {     //get the location fro the registry
                    form.StartPosition = FormStartPosition.Manual;
                    winLoc.xLoc = (int)Registry.GetValue(path, "XPosition", 0);
                    winLoc.yLoc = (int)Registry.GetValue(path, "YPosition", 0);
                    winLoc.state = (FormWindowState)Registry.GetValue(path, "WindowState", FormWindowState.Normal);
                    int nWidth = (int)Registry.GetValue(path, "Width", 0);
                    int nHeight = (int)Registry.GetValue(path, "Height", 0);
                    winLoc.width = nWidth;
                    winLoc.height = nHeight;
                }
                catch (System.Exception)
                {   //The values are not in the registry yet.
                    winLoc.xLoc = 0;
                    winLoc.yLoc = 0;
                    winLoc.width = 0;
                    winLoc.height = 0;
                }
                // Only positive coordinates are applied, so a stored 0 keeps the default start
                // position.
                if (winLoc.xLoc > 0 && winLoc.yLoc > 0)
                    form.SetDesktopLocation(winLoc.xLoc, winLoc.yLoc);
                form.WindowState = winLoc.state;
                // The size is applied only when bSize is set and both stored dimensions are
                // positive.
                if (bSize == true)
                    if (winLoc.width > 0 && winLoc.height > 0)
                        form.Size = new Size(winLoc.width, winLoc.height);
            }
        }
        
        /// <summary>
        /// Uses the first opening tag and the first closing tag. Returns null when either is
        /// missing or the content between them is empty.
        /// </summary>
        public static string GetValueFromTag(string tagName, string source)
        {
            if (source == null) return null;
            //locate open and close tag indexes
            string open = "<" + tagName + ">";
            string close = "</" + tagName + ">";
            int openIndex = source.IndexOf(open);
            int first = openIndex + open.Length;
            int last = source.IndexOf(close);
            //if found, return contents between tags
            if (openIndex >= 0 && last >= 0 && last > first)
            {
                return source.Substring(first, last - first);
            }
            else return null;
        }
        /// <summary>
        /// Accepts only the exact outputs of the MapBool methods; anything else, including null, is
        /// false.
        /// </summary>
        public static bool StringToBool(string sValue)
        {
            if (sValue == "Y" || sValue == "1" || sValue == "true")
            {
                return true;
            }
            return false;
        }
    }
}
