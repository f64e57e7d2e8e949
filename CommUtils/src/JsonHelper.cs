/*
 * Wraps Newtonsoft.Json's JsonConvert with default settings: objects become compact JSON strings
 * and back. Exceptions from the library are passed on to the caller.
 */
using Newtonsoft.Json;
using System;

namespace CommUtils
{
    /// <summary>
    /// 使用的是 Newtonsoft.Json
    /// </summary>
    public class JsonHelper
    {
        /// <summary>
        /// 转换为JSON字符串
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>JSON字符串</returns>
        public static string ToJson(object obj)
        {
            try
            {
                // Default settings produce no indentation and include properties whose value is
                // null.
                return JsonConvert.SerializeObject(obj);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 把JSON文本转成相应格式
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonString"></param>
        /// <returns></returns>
        public static T ToObject<T>(string jsonString)
        {
            try
            {
                // JSON text "null" yields default(T). Malformed text throws a JsonReaderException,
                // and a null string throws an ArgumentNullException.
                return JsonConvert.DeserializeObject<T>(jsonString);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
