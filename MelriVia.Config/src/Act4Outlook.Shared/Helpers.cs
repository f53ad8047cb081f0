/*
 * Turns arbitrary text into a file name by removing invalid characters, falling back to a new GUID
 * string when nothing is left, and capping the length.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Act4Outlook.Shared
{
    public static class Helpers
    {
        public static String MakeValidFileName(String name)
        {
            String invalidChars = Regex.Escape(new String(Path.GetInvalidFileNameChars()));
            // The first alternative drops a trailing run of dots with any invalid characters
            // before it, and the second drops every run of invalid characters, e.g. "a?b.."
            // becomes "ab".
            String invalidRegStr = String.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);

            if (string.IsNullOrEmpty(name))
            {
                return Guid.NewGuid().ToString();
            }

            string t = Regex.Replace(name, invalidRegStr, "");
            if (t.Length == 0)
            {
                return Guid.NewGuid().ToString();
            }

            // A 70-character result is cut to 63 characters, while a 64-character one stays whole.
            if (t.Length > 64)
            {
                t = t.Substring(0, 63);
            }

            return t;
        }
    }
}
