/*
 * File helpers for the debug tools: recursive directory deletion with one retry after an
 * IOException, and a byte-count formatter that picks a binary unit and prints up to three
 * decimals.
 */
using System.IO;
using System.Threading;

namespace SRF
{
    public static class SRFileUtil
    {
        public static void DeleteDirectory(string path)
        {
            try
            {
                Directory.Delete(path, true);
            }
            catch (IOException)
            {
                // Sleep(0) gives up the rest of the time slice before the single retry; a second
                // IOException goes to the caller.
                Thread.Sleep(0);
                Directory.Delete(path, true);
            }
        }

        public static string GetBytesReadable(long i)
        {
            // Get sign and absolute value
            var sign = (i < 0 ? "-" : "");
            var absolute_i = (i < 0 ? -i : i);
            // Determine the suffix and readable value
            string suffix;
            double readable;

            // Each branch shifts ten bits less than its unit, leaving a value 1024 times too large
            // that the final division turns into a fraction. Example: 1,572,864 is at least
            // 0x100000, so it shifts right 10 to 1536, divides to 1.5 and prints "1.5 MB".
            if (absolute_i >= 0x1000000000000000)
            {
                // Exabyte
                suffix = "EB";
                readable = (absolute_i >> 50);
            }
            else if (absolute_i >= 0x4000000000000)
            {
                // Petabyte
                suffix = "PB";
                readable = (absolute_i >> 40);
            }
            else if (absolute_i >= 0x10000000000)
            {
                // Terabyte
                suffix = "TB";
                readable = (absolute_i >> 30);
            }
            else if (absolute_i >= 0x40000000)
            {
                // Gigabyte
                suffix = "GB";
                readable = (absolute_i >> 20);
            }
            else if (absolute_i >= 0x100000)
            {
                // Megabyte
                suffix = "MB";
                readable = (absolute_i >> 10);
            }
            else if (absolute_i >= 0x400)
            {
                // Kilobyte
                suffix = "KB";
                readable = absolute_i;
            }
            else
            {
                // Below 1024 the original value is printed with its sign, so -5 gives "-5 B".
                return i.ToString("0 B"); // Byte
            }
            
            // Divide by 1024 to get fractional value
            readable = (readable / 1024);
            // Return formatted number with sign and suffix
            return sign + readable.ToString("0.### ") + suffix;
        }
    }
}
