/*
 * Builds file names from the current local time or a new GUID, optionally appending an extension
 * after a dot. It also extracts the name part of backslash-separated paths.
 */
using System;

namespace CommUtils
{
    public class NameHelper
    {
        /// <summary>
        /// 不带后缀名
        /// </summary>
        public static string CreateFileNameByDateTime()
        {
            // Formatting and then removing the dashes and the space leaves 14 digits, from year to
            // seconds. Two calls within the same second return the same name.
            return DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss").Replace("-", "").Replace(" ", "");
        }
        public static string CreateFileNameByDateTime(string houzhui)
        {
            // The extension is passed without its dot; "wav" yields the 14 digits followed by
            // ".wav".
            return DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss").Replace("-", "").Replace(" ", "") + "." + houzhui;
        }

        /// <summary>
        /// 不带后缀
        /// </summary>
        public static string CreateFileNameByGuid()
        {
            // The default GUID format gives 36 characters: 32 hex digits in five hyphen-separated
            // groups.
            return Guid.NewGuid().ToString();
        }

        public static string CreateFileNameByGuid(string houzhui)
        {
            return Guid.NewGuid().ToString() + "." + houzhui;
        }


        /// <summary>
        /// 获取目录下的文件名字带后缀
        /// </summary>
        public static string GetFileName(string filePath)
        {
            // With no backslash, LastIndexOf returns -1 and Substring(0) returns the whole string.
            // Forward slashes are not split, so "dir\song.wav" gives "song.wav" but "dir/song.wav"
            // comes back unchanged.
            int x = filePath.LastIndexOf('\\');
            return filePath.Substring(x + 1);
        }

        public static string[] GetAllFileName(string[] filePaths)
        {
            string[] all = new string[filePaths.Length];
            for (int i = 0; i < filePaths.Length; i++)
            {
                // Applies the same backslash rule to each element, and the result keeps the
                // input's length and order.
                int x = filePaths[i].LastIndexOf('\\');
                all[i] = filePaths[i].Substring(x + 1);
            }
            return all;
        }
    }
}
