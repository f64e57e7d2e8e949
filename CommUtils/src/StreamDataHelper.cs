/*
 * Saves any object to a file as JSON and reads it back with Json.NET. The two methods share no
 * state, so a round trip only works when DataToOBJ is given the same type that was saved.
 */
using System.IO;
using Newtonsoft.Json;

namespace CommUtils
{
   public class StreamDataHelper
    {
        /// <summary>
        /// 对象数据  文件 
        /// </summary>
        /// <param name="o"></param>
        /// <param name="path"></param>
        public static void OBJToData(object o,string path)
        {
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
            FileStream fstream = new FileStream(path, FileMode.Create); //创建文件流存储
            using (StreamWriter writer = new StreamWriter(fstream))
            {
                JsonSerializer js = new JsonSerializer();// 创建序列器  
                // Default serializer settings write no type names, so the concrete type must be
                // supplied again when reading. Closing the writer, also when Serialize throws,
                // flushes and closes the file stream.
                js.Serialize(writer, o);
            }
        }

        /// <summary>
        /// 文件数据  对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        public static T  DataToOBJ<T>(string path)
        {
            if (!System.IO.File.Exists(path))
            {
                // A missing file returns default(T), which is null for reference types, instead of
                // throwing.
                return default(T);
            }
            FileStream fstream = new FileStream(path, FileMode.Open);
            using (StreamReader reader = new StreamReader(fstream))
            {
                JsonSerializer js = new JsonSerializer();// 创建序列反序化  
                return (T)js.Deserialize(reader, typeof(T));
            }
        }
    }
}
