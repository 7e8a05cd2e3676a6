/*
 * Formats a byte count with the largest fitting unit, up to TB. For example, 1536 with one decimal
 * gives 1.5KB, and anything below 1024 stays in B.
 */
using System;

namespace BusinessEntity.Helper
{
    public static class FileSizeUnitConverter
    {
        static readonly string[] units = { "B", "KB", "MB", "GB", "TB" };

        public static string GetAutoSizeString(double size, int decimals)
        {
            int i = 0;
            while (size >= 1024 && i < units.Length - 1)
            {
                size /= 1024;
                i++;
            }
            return Math.Round(size, decimals) + units[i];
        }
    }
}
