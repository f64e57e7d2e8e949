using System;

namespace CommUtils
{
     public class NameHelper
    {
        /// <summary>
        /// 使用日期时间命名文件
        /// </summary>
        /// <returns></returns>
        public static string CreateFileNameByDateTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss").Replace("-", "").Replace(" ", "");
        }
        /// <summary>
        ///  使用日期时间命名文件
        /// </summary>
        /// <param name="houzhui">后缀名</param>
        /// <returns></returns>
        public static string CreateFileNameByDateTime(string houzhui)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss").Replace("-", "").Replace(" ", "") + "." + houzhui;
        }
        /// <summary>
        ///  使用GUID编号命名文件 
        /// </summary>
        /// <returns></returns>
        public static string CreateFileNameByGuid()
        {
            return Guid.NewGuid().ToString();
        }
        /// <summary>
        ///  使用GUID编号命名文件 
        /// </summary>
        /// <returns></returns>
        /// <param name="houzhui">后缀名</param>
        public static string CreateFileNameByGuid(string houzhui)
        {
            return Guid.NewGuid().ToString() + "." + houzhui;
        }
        /// <summary>
        /// 截取文件名称
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetFileName(string filePath)
        {
            int indexOf = filePath.LastIndexOf('\\');
            return filePath.Substring(indexOf + 1);
        }
        /// <summary>
        /// 截取文件名称集合
        /// </summary>
        /// <param name="filePath">文件路径集合</param>
        /// <returns></returns>
        public static string[] GetAllFileName(string[] filePaths)
        {
            string[] allfilenames = new string[filePaths.Length];
            for (int i = 0; i < filePaths.Length; i++)
            {
                int indexOf = filePaths[i].LastIndexOf('\\');
                allfilenames[i] = filePaths[i].Substring(indexOf + 1);
            }
            return allfilenames;
        }
    }
}
