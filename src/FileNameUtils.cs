/*
 * Converts file names between the '/'-separated form sent over the network and a local
 * '\'-separated form, replacing characters not allowed in local names with underscores.
 * toLocalString runs FixedName before splitting, so '\' in a received name becomes '_' and only
 * '/' can separate segments.
 */
using System;
using System.Collections.Generic;

namespace MFiles
{
    class FileNameUtils
    {
        /// <summary>
        /// Input must be non-null; an empty name comes back unchanged. '/' is kept so callers can
        /// still split on it.
        /// </summary>
        public static string FixedName(string filename)
        {
            string name = filename;
            if (name.Length > 0)
            {
                name = name.Replace("?", "_");
                name = name.Replace("*", "_");
                name = name.Replace(":", "_");
                name = name.Replace("\"", "_");
                name = name.Replace("\\", "_");
                name = name.Replace("|", "_");
                name = name.Replace("<", "_");
                name = name.Replace(">", "_");
            }

            return name;
        }

        public static string toNetString(string filename)
        {
            return filename.Replace("\\", "/");
        }

        public static string toLocalString(string filename)
        {
            filename = FileNameUtils.FixedName(filename);
            string[] parts = filename.Split('/');
            List<string> segments = new List<string>();
            foreach (string part in parts)
            {
                // Segments made only of dots and spaces, or empty ones from "//", are dropped:
                // "a/../b" becomes "a\b".
                if (part.Trim('.', ' ').Length == 0)
                    continue;
                segments.Add(part);
            }
            return string.Join("\\", segments.ToArray());
        }
    }
}
