using System;

namespace Insight_Import_Tool
{
    /// <summary>
    /// PS_ colour values occupy the low four bits of an attribute word; the remaining constants are
    /// single flag bits above them.
    /// </summary>
    class InsightConstants
    {
        public static byte PS_BLACK = 0;
        public static byte PS_BLUE = 1;
        public static byte PS_GREEN = 2;
        public static byte PS_CYAN = 3;
        public static byte PS_RED = 4;
        public static byte PS_MAGENTA = 5;
        public static byte PS_YELLOW = 6;
        public static byte PS_WHITE = 7;
        public static ushort PS_ATTRIBUTE = 0x0010;
        public static ushort PS_DISPLAY = 0x0020;
        public static ushort PS_PROTECTED = 0x0040;
        public static ushort PS_COLSEPS = 0x0080;
        public static ushort PS_INTENSE = 0x0100;
        public static ushort PS_REVERSE = 0x0200;
        public static ushort PS_UNDERLINE = 0x0400;
        public static ushort PS_BLINKING = 0x0800;
        public static ushort PS_DBCS = 0x1000;
        public static ushort PS_RESERVED1 = 0x2000;
        public static ushort PS_NULLBYTE = 0x4000;
        public static ushort PS_NODATA = 0x8000;

        /// <summary>
        /// Every cell starts protected and displayed. Attribute bytes choose colour and
        /// highlighting, while other bytes take the colour of the attribute in effect.
        /// </summary>
        public static ushort GetAttribute(byte data, ushort storedAttribute)
        {
            ushort result = 0;
            result |= PS_PROTECTED;
            result |= PS_DISPLAY;

            // For bytes Util.IsAttributeByte accepts, the value picks a fixed colour and highlight
            // set, with no reference to storedAttribute.
            if (Util.IsAttributeByte(data))
            {
                switch (data)
                {
                    case 0x20:
                        {
                            result |= PS_GREEN;
                            break;
                        }
                    case 0x21:
                        {
                            result |= PS_GREEN;
                            result |= PS_REVERSE;
                            break;
                        }
                    case 0x22:
                        {
                            result |= PS_WHITE;
                            break;
                        }
                    case 0x23:
                        {
                            result |= PS_WHITE;
                            result |= PS_REVERSE;
                            break;
                        }
                    case 0x24:
                        {
                            result |= PS_GREEN;
                            result |= PS_UNDERLINE;
                            break;
                        }
                    case 0x25:
                        {
                            result |= PS_GREEN;
                            result |= PS_UNDERLINE;
                            result |= PS_REVERSE;
                            break;
                        }
                    case 0x26:
                        {
                            result |= PS_WHITE;
                            result |= PS_UNDERLINE;
                            break;
                        }
                    case 0x28:
                        {
                            result |= PS_RED;
                            break;
                        }
                    case 0x29:
                        {
                            result |= PS_RED;
                            result |= PS_REVERSE;
                            break;
                        }
                    case 0x2A:
                        {
                            result |= PS_RED;
                            result |= PS_BLINKING;
                            break;
                        }
                    case 0x2B:
                        {
                            result |= PS_RED;
                            result |= PS_REVERSE;
                            result |= PS_BLINKING;
                            break;
                        }
                    case 0x2C:
                        {
                            result |= PS_RED;
                            result |= PS_UNDERLINE;
                            break;
                        }
                    case 0x2D:
                        {
                            result |= PS_RED;
                            result |= PS_UNDERLINE;
                            result |= PS_REVERSE;
                            break;
                        }
                    case 0x2E:
                        {
                            result |= PS_RED;
                            result |= PS_UNDERLINE;
                            result |= PS_BLINKING;
                            break;
                        }
                    case 0x30:
                        {
                            result |= PS_CYAN;
                            result |= PS_COLSEPS;
                            break;
                        }
                    case 0x31:
                        {
                            result |= PS_CYAN;
                            result |= PS_COLSEPS;
                            result |= PS_REVERSE;
                            break;
                        }
                    case 0x32:
                        {
                            result |= PS_YELLOW;
                            result |= PS_COLSEPS;
                            break;
                        }
                    case 0x33:
                        {
                            result |= PS_YELLOW;
                            result |= PS_COLSEPS;
                            result |= PS_REVERSE;
                            break;
                        }
                    case 0x34:
                        {
                            result |= PS_CYAN;
                            result |= PS_UNDERLINE;
                            break;
                        }
                    case 0x35:
                        {
                            result |= PS_CYAN;
                            result |= PS_UNDERLINE;
                            result |= PS_REVERSE;
                            break;
                        }
                    case 0x36:
                        {
                            result |= PS_YELLOW;
                            result |= PS_UNDERLINE;
                            break;
                        }
                    case 0x38:
                        {
                            result |= PS_MAGENTA;
                            break;
                        }
                    case 0x39:
                        {
                            result |= PS_MAGENTA;
                            result |= PS_REVERSE;
                            break;
                        }
                    case 0x3A:
                        {
                            result |= PS_BLUE;
                            break;
                        }
                    case 0x3B:
                        {
                            result |= PS_BLUE;
                            result |= PS_REVERSE;
                            break;
                        }
                    case 0x3C:
                        {
                            result |= PS_MAGENTA;
                            result |= PS_UNDERLINE;
                            break;
                        }
                    case 0x3D:
                        {
                            result |= PS_MAGENTA;
                            result |= PS_UNDERLINE;
                            result |= PS_REVERSE;
                            break;
                        }
                    case 0x3E:
                        {
                            result |= PS_BLUE;
                            result |= PS_UNDERLINE;
                            break;
                        }
                    // These four values leave the cell undisplayed with no colour bits, so the
                    // field that follows is hidden.
                    case 0x27:
                    case 0x2F:
                    case 0x37:
                    case 0x3F:
                        {
                            result &= (ushort)~PS_DISPLAY;
                            break;
                        }
                    // Any other attribute byte falls back to green with no highlighting.
                    default:
                        {
                            result |= PS_GREEN;
                            break;
                        }
                }
            }
            else
            {
                // The low four bits of storedAttribute are the colour of the field in force; when
                // they are zero the cell is green.
                if ((storedAttribute & 0x000F) != 0)
                {
                    result |= (ushort)(storedAttribute & 0x000F);
                }
                else if ((result & 0x000F) == 0)
                {
                    result |= PS_GREEN;
                }

                // A zero storedAttribute means no field is in force and leaves the cell displayed.
                // A nonzero one without PS_DISPLAY hides the cell and clears its colour.
                if (storedAttribute != 0 && ((storedAttribute & PS_DISPLAY) == 0))
                {
                    result &= (ushort)~PS_DISPLAY;
                    result &= 0xFFF0;
                }
            }

            return result;
        }

        /// <summary>
        /// logAid is a hex string such as "F1". Unknown values yield an empty name, and the caller
        /// then writes no sent entry. A non-hex string throws.
        /// </summary>
        public static string GetAidName(string logAid)
        {
            byte inAid = Convert.ToByte(logAid, 16);
            switch (inAid)
            {
                case 0x31: //F1
                case 0x32:
                case 0x33:
                case 0x34:
                case 0x35:
                case 0x36:
                case 0x37:
                case 0x38:
                case 0x39:
                case 0x3A:
                case 0x3B:
                case 0x3C:
                {
                    // For example 0x31 - 0x30 gives F1 and 0x3C gives F12.
                    return "F" + (inAid - 0x30);
                }
                case 0xB1: //F13
                case 0xB2:
                case 0xB3:
                case 0xB4:
                case 0xB5:
                case 0xB6:
                case 0xB7:
                case 0xB8:
                case 0xB9:
                case 0xBA:
                case 0xBB:
                case 0xBC:
                    {
                        // For example 0xB1 - 0xA4 = 13 gives F13 and 0xBC gives F24.
                        return "F" + (inAid - 0xA4);
                    }
                case 0xBD:
                {
                    return "Clear";
                }
                case 0xF1:
                    {
                        return "Enter";
                    }
                case 0xF3:
                    {
                        return "Help";
                    }
                case 0xF4:
                    {
                        return "Page Up";
                    }
                case 0xF5:
                    {
                        return "Page Down";
                    }
                case 0xF6:
                    {
                        return "Print";
                    }
                case 0xF8:
                    {
                        return "Record Backspace";
                    }
                default: return "";
            }
        }
    }
}
