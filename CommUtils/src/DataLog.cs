/*
 * Returns the text of a resource embedded in this assembly whose name ends in ".log". Construction
 * first checks who the caller is.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace CommUtils
{
    /// <summary>
    /// 读取日志文件
    /// </summary>
    public class DataLog
    {
        public DataLog()
        {
            // The constructor throws unless the calling assembly's full name contains the given
            // literal.
            var as1 = Assembly.GetCallingAssembly();
            var name = as1.GetName().FullName;
            if (!name.Contains("一点红"))
            {
                throw new Exception("出错了");
            }
        }

        public string GetString()
        {
            string str = "";
            Assembly asmbly = Assembly.GetExecutingAssembly();
            foreach (String res in asmbly.GetManifestResourceNames())
            {
                // Takes the text after the last dot, so "a.b.log" yields "log". The comparison is
                // case-sensitive.
                if (res.Substring(res.LastIndexOf(".") + 1).Equals("log"))
                {
                    Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(res);
                    byte[] byteData = new byte[stream.Length];
                    stream.Read(byteData, 0, (int)stream.Length);
                    stream.Close();
                    // Encoding.Default is the system ANSI code page on .NET Framework. Each
                    // matching resource overwrites str, so the last match wins, and an empty
                    // string is returned when none matches.
                    str = System.Text.Encoding.Default.GetString(byteData);
                }
            }
            return str;
        }

    }
}
