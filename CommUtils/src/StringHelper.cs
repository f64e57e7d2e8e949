/*
 * Formats a progress count against a total as a percentage string.
 */
using System;

namespace CommUtils
{
  public  class StringHelper
    {
        /// <summary>
        /// 1202/6 计算出百分比
        /// </summary>
        /// <param name="总数">1202</param>
        /// <param name="进度数">6</param>
        /// <param name="保留小数位">"0.0%""0.00%"</param>
        /// <returns></returns>
       public static string GetBaifenBi(long 总数,long 进度数,string 保留小数位= "0.00%")
        {
           // The "0.00%" format multiplies by 100, so 6 of 1202 (0.004991…) gives "0.50%".
           // Division is done in double, so a zero total yields Infinity or NaN instead of an
           // exception.
           return (Convert.ToDouble(进度数) / Convert.ToDouble(总数)).ToString(保留小数位);
        }
    }
}
