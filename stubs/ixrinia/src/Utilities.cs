// Stand-in for the session engine (ixrinia.*) that obderio runs on: plain helpers of its Utilities namespace.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace ixrinia.Utilities
{
    /// <summary>An RGB colour, written and read as #RRGGBB or as an OLE colour (&amp;H00BBGGRR / 0x00BBGGRR).</summary>
    public class LookColor
    {
        public static readonly LookColor Transparent = new LookColor(0, 0, 0) { IsTransparent = true };

        public LookColor() { }

        public LookColor(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }

        public LookColor(string value)
        {
            LookColor parsed;
            if (TryParse(value, out parsed))
            {
                R = parsed.R;
                G = parsed.G;
                B = parsed.B;
                IsTransparent = parsed.IsTransparent;
            }
        }

        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }
        public bool IsTransparent { get; private set; }

        public static bool TryParse(string value, out LookColor color)
        {
            color = null;
            if (string.IsNullOrWhiteSpace(value))
                return false;
            string text = value.Trim();
            if (string.Equals(text, "transparent", StringComparison.OrdinalIgnoreCase))
            {
                color = Transparent;
                return true;
            }
            int number;
            if (text.StartsWith("#"))
            {
                if (text.Length != 7 || !int.TryParse(text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out number))
                    return false;
                color = new LookColor((byte)(number >> 16), (byte)(number >> 8), (byte)number);
                return true;
            }
            string hex = null;
            if (text.StartsWith("&H", StringComparison.OrdinalIgnoreCase) || text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                hex = text.Substring(2).TrimEnd('&');
            if (hex != null ? int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out number)
                            : int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                color = new LookColor((byte)number, (byte)(number >> 8), (byte)(number >> 16));
                return true;
            }
            return false;
        }

        public string ToHtmlColorString()
        {
            return IsTransparent ? "transparent" : string.Format("#{0:X2}{1:X2}{2:X2}", R, G, B);
        }

        public override bool Equals(object obj)
        {
            var other = obj as LookColor;
            return other != null && other.R == R && other.G == G && other.B == B && other.IsTransparent == IsTransparent;
        }

        public override int GetHashCode()
        {
            return (R << 16) | (G << 8) | B | (IsTransparent ? 1 << 24 : 0);
        }

        public override string ToString()
        {
            return ToHtmlColorString();
        }
    }

    public static class LookColorExtensions
    {
        /// <summary>The OLE colour form (&amp;H00BBGGRR) that the LookColor(string) constructor reads back.</summary>
        public static string ToHexString(this LookColor color)
        {
            if (color == null)
                return string.Empty;
            return string.Format("&H00{0:X2}{1:X2}{2:X2}", color.B, color.G, color.R);
        }

        public static bool IsNotNull(this object value)
        {
            return value != null;
        }
    }

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
                action(item);
        }
    }

    public static class StringExtensions
    {
        /// <summary>Calls the action when the string holds something (an event or buddy name is set).</summary>
        public static void CallActionWhenNotEmpty(this string value, Action action)
        {
            if (!string.IsNullOrEmpty(value))
                action();
        }

        /// <summary>Turns a date picture (dd/mm/yyyy, mm for month) into a .NET format string.</summary>
        public static string ConvertToDotNetFormatString(this string format)
        {
            if (string.IsNullOrEmpty(format))
                return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            return format.Replace("mm", "MM").Replace("DD", "dd").Replace("YY", "yy");
        }
    }

    public static class NameValueCollectionExtensions
    {
        public static bool TryGetBoolean(this NameValueCollection collection, string name, out bool value)
        {
            value = false;
            string text = collection?[name];
            return text != null && bool.TryParse(text.Trim(), out value);
        }
    }

    public interface ICommonUserConfiguration
    {
        string SignonUsername { get; set; }
        string SignonPassword { get; set; }
    }

    public struct Credentials
    {
        public Credentials(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; }
        public string Password { get; }
    }

    public interface ICredentialsProvider
    {
        bool GetCommonCredentials(string description, out Credentials credentials);
        bool GetCredentials(string description, out Credentials credentials);
        Task<Credentials?> GetCommonCredentialsAsync(string description, CancellationToken cancellationToken);
        Task<Credentials?> GetCredentialsAsync(string description, CancellationToken cancellationToken);
    }

    public interface IDisposed : IDisposable
    {
        bool Disposed { get; }
    }

    /// <summary>Debug switches and the trace writer.</summary>
    public static class DebugSingleton
    {
        public static bool DebugCommsApi { get; set; }
        public static bool DebugDataStream { get; set; }
        public static bool DebugFieldTable { get; set; }
        public static bool DebugLayout { get; set; }
        public static bool DebugOpenAccess { get; set; }
        public static bool DebugPrintDataStream { get; set; }
        public static bool DebugRecognition { get; set; }
        public static bool DebugRules { get; set; }
        public static bool DebugTrace { get; set; }
        public static bool DebugTransactionPlayer { get; set; }

        public static string Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
            return message;
        }

        public static string Trace(string format, object arg0)
        {
            return Trace(Format(format, arg0));
        }

        public static string Trace(string format, object arg0, object arg1)
        {
            return Trace(Format(format, arg0, arg1));
        }

        /// <summary>A text that is no format (braces of a message) is written as it is, followed by the arguments.</summary>
        private static string Format(string format, params object[] args)
        {
            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                return format + " " + string.Join(" ", args);
            }
        }
    }

    /// <summary>The data folder that relative file names are taken from.</summary>
    public static class DataPathResolver
    {
        public static string BasePath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        public static string RelativeToAbsolute(string path)
        {
            if (string.IsNullOrEmpty(path) || System.IO.Path.IsPathRooted(path))
                return path;
            return System.IO.Path.Combine(BasePath, path);
        }
    }

    /// <summary>Paths of the application folder.</summary>
    public static class AppPathResolver
    {
        public static string BasePath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        public static string AbsoluteToRelative(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            string root = BasePath.TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? path.Substring(root.Length) : path;
        }
    }

    public static class DBCS
    {
        /// <summary>True for a double-byte character of an East Asian code page.</summary>
        public static bool IsDBCSCharacter(int ccsid, char character)
        {
            return character >= '\u1100' && (character <= '\u115F' || (character >= '\u2E80' && character <= '\uA4CF') || (character >= '\uAC00' && character <= '\uD7A3') || (character >= '\uF900' && character <= '\uFAFF') || (character >= '\uFF00' && character <= '\uFF60') || (character >= '\uFFE0' && character <= '\uFFE6'));
        }
    }

    public static class StringHelper
    {
        private const char ShiftOut = '\u000E';
        private const char ShiftIn = '\u000F';

        public static string StripDbcsShiftChars(string value)
        {
            return value?.Replace(ShiftOut.ToString(), string.Empty).Replace(ShiftIn.ToString(), string.Empty);
        }
    }

    public static class Validate
    {
        public static bool IsUrl(string value)
        {
            Uri uri;
            return Uri.TryCreate(value, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeFtp || uri.Scheme == Uri.UriSchemeMailto);
        }
    }

    /// <summary>The settings registry handed to the licence factory: no system registry on this machine.</summary>
    public class Registry
    {
    }

    /// <summary>The product update check. No update service is reached from here: it reports no update.</summary>
    public class ProductUpdateHelper
    {
        public Task<ProductUpdate> CheckForUpdatesAsync(string productName, string currentVersion)
        {
            return Task.FromResult<ProductUpdate>(null);
        }
    }

    public class ProductUpdate
    {
    }
}


namespace ixrinia.Utilities
{
    public enum VirtualKey
    {
        None, Return, Tab, BackTab, Escape, Attn, SysReq, Help, Print, Clear, PageUp, PageDown, FieldExit, Reset,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15, F16, F17, F18, F19, F20, F21, F22, F23, F24,
        PA1, PA2, PA3
    }

    /// <summary>Reads key descriptions such as {ENTER}, {F3} or {PGDN}.</summary>
    public static class VirtualKeyDescriptions
    {
        private static readonly Dictionary<string, VirtualKey> s_Names = new Dictionary<string, VirtualKey>(StringComparer.OrdinalIgnoreCase)
        {
            ["ENTER"] = VirtualKey.Return, ["RETURN"] = VirtualKey.Return, ["TAB"] = VirtualKey.Tab, ["BACKTAB"] = VirtualKey.BackTab,
            ["ESC"] = VirtualKey.Escape, ["ESCAPE"] = VirtualKey.Escape, ["ATTN"] = VirtualKey.Attn, ["SYSREQ"] = VirtualKey.SysReq,
            ["HELP"] = VirtualKey.Help, ["PRINT"] = VirtualKey.Print, ["CLEAR"] = VirtualKey.Clear, ["RESET"] = VirtualKey.Reset,
            ["PGUP"] = VirtualKey.PageUp, ["PAGEUP"] = VirtualKey.PageUp, ["ROLLDOWN"] = VirtualKey.PageUp, ["PREV"] = VirtualKey.PageUp,
            ["PGDN"] = VirtualKey.PageDown, ["PAGEDOWN"] = VirtualKey.PageDown, ["ROLLUP"] = VirtualKey.PageDown, ["NEXT"] = VirtualKey.PageDown,
            ["FIELDEXIT"] = VirtualKey.FieldExit, ["PA1"] = VirtualKey.PA1, ["PA2"] = VirtualKey.PA2, ["PA3"] = VirtualKey.PA3,
        };

        public static VirtualKey Parse(string description)
        {
            string name = (description ?? string.Empty).Trim().TrimStart('{').TrimEnd('}').Trim();
            VirtualKey key;
            if (s_Names.TryGetValue(name, out key))
                return key;
            int number;
            if (name.Length > 1 && (name[0] == 'F' || name[0] == 'f') && int.TryParse(name.Substring(1), out number) && number >= 1 && number <= 24)
                return VirtualKey.F1 + (number - 1);
            throw new FormatException("Unknown key '" + description + "'.");
        }

        /// <summary>Splits a key string ("abc{ENTER}") into its keys; plain characters come back as null keys with their text.</summary>
        public static IEnumerable<KeyValuePair<VirtualKey, string>> Split(string keys)
        {
            keys = keys ?? string.Empty;
            int i = 0;
            while (i < keys.Length)
            {
                int close;
                if (keys[i] == '{' && (close = keys.IndexOf('}', i)) > i)
                {
                    yield return new KeyValuePair<VirtualKey, string>(Parse(keys.Substring(i, close - i + 1)), null);
                    i = close + 1;
                }
                else
                {
                    yield return new KeyValuePair<VirtualKey, string>(VirtualKey.None, keys[i].ToString());
                    i++;
                }
            }
        }
    }
}
