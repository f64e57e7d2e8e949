using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

namespace CommUtils
{
    public class StreamDataHelper
    {
        /// <summary>
        /// 把一个对象转化为二进制数据存储到文件中
        /// </summary>
        public static void OBJToData(object o, string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            FileStream fs = new FileStream(path, FileMode.Create);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(fs, o);
            fs.Close();
        }
        /// <summary>
        /// 把二进制数据文件为对象
        /// </summary>
        public static T DataToOBJ<T>(string path)
        {
            if (!File.Exists(path))
                return default(T);

            FileStream fs = new FileStream(path, FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            T o = (T)bf.Deserialize(fs);
            fs.Close();
            return o;
        }
    }
}
