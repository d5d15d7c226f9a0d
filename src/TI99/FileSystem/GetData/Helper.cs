/*
 * Replaces the codes 0x1F, 0x7F and 0x00 in a name with 'ø'; null or empty input gives an empty
 * string.
 */
using System;

namespace Web99.TI99.FileSystem.GetData
{
    public static class Helper
    {
        public static string FilterTiNameCharacters(string str)
        {
            if (!String.IsNullOrEmpty(str))
            {
                return str
                    .Replace('\x1F', 'ø')
                    .Replace('\x7f', 'ø')
                    .Replace('\x0', 'ø');
            }
            return "";
        }
    }
}
