using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GuardxCsLib
{
    public static class StringHelper
    {
        /// <summary>
        /// Keeps the first of entries that differ only in case, in their order.
        /// </summary>
        public static List<string> RemoveDuplicates(List<string> list)
        {
            return list.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        public static bool IsMail(string address)
        {
            return Regex.IsMatch(address.Trim(), @"^[-!#$%&'*+/0-9=?^_a-zäöüß{|}~](\.?[-!#$%&'*+/0-9=?^_a-zäöüß{|}~])*@[a-zäöüß](-?[a-zäöüß0-9])*(\.[a-zäöüß](-?[a-zäöüß0-9])*)+$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Shortens a path in its middle to at most maxLength characters, keeping its start and its
        /// end: "C:\Users\...\file.exe".
        /// </summary>
        public static string MidTrimPath(string path, int maxLength)
        {
            if (path.Length <= maxLength)
            {
                return path;
            }
            int head = (maxLength - 3) / 2;
            return path.Substring(0, head) + "..." + path.Substring(path.Length - (maxLength - 3 - head));
        }

        /// <summary>
        /// A folder becomes the exclusion of everything in it: "D:\data" gives "D:\data\*".
        /// </summary>
        public static string FixExclusionDirectory(string directory)
        {
            return directory.TrimEnd('\\', '/') + "\\*";
        }
    }
}
