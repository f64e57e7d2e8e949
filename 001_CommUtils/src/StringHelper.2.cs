using Ionic.Zlib;
using System;
using System.Security.Cryptography;

namespace CommUtils
{
    public class StringHelper
    {
        /// <summary>
        /// 计算当前进度数占总数的百分比
        /// </summary>
        /// <param name="总数"></param>
        /// <param name="进度数"></param>
        /// <returns></returns>
        public static string GetBaifenBi(long 总数, long 进度数, string 保留小数位 = "0.00%")
        {
            return (Convert.ToDouble(进度数) / Convert.ToDouble(总数)).ToString(保留小数位);
        }
    }
}
