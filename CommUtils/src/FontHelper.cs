/*
 * Loads TrueType fonts into a static PrivateFontCollection that all FontHelper instances share.
 * Each constructor call adds every embedded ".ttf" resource of this assembly, and the path
 * overload adds files to the same collection. GetFontFamily by path and the static stream overload
 * each build their own collection and return its first family. PrintUnico uses WPF to write each
 * font's character-to-glyph map to the console.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Media;

namespace CommUtils
{
    /// <summary>
    /// 字体库辅助
    /// </summary>
    public class FontHelper
    {
        /// <summary>
        /// The collection is static, so every new FontHelper adds the embedded fonts to it again.
        /// </summary>
        static PrivateFontCollection pfc = new PrivateFontCollection();
        public FontHelper()
        {
            Assembly asmbly = Assembly.GetExecutingAssembly();
            foreach (String res in asmbly.GetManifestResourceNames())
            {
                // Only resources whose name ends in "ttf" after the last dot are loaded, compared
                // case-sensitively.
                if (res.Substring(res.LastIndexOf(".") + 1).Equals("ttf"))
                {
                    Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(res);
                    byte[] byteData = new byte[stream.Length];
                    stream.Read(byteData, 0, (int)stream.Length);
                    stream.Close();
                    //把字体数据传给PrivateFontCollection实例
                    //将托管代码内存块中的指针转换为非托管代码函数需要的指针。这样可以让托管指针来修复或固定内存，从而暂且禁止垃圾回收器移动或销毁被处理的项目。这样非托管代码才能安全地接收该指针
                    // The handle stays pinned: the static collection reads byteData for as long as it lives.
                    GCHandle handle = GCHandle.Alloc(byteData, GCHandleType.Pinned);
                    pfc.AddMemoryFont(handle.AddrOfPinnedObject(), byteData.Length);
                }
            }
        }
        public PrivateFontCollection GetPrivateFontCollection()
        {

            return pfc;
        }

        /// <summary>
        /// The files are added to the shared static collection, so the returned object is the same
        /// one GetPrivateFontCollection() returns.
        /// </summary>
        public PrivateFontCollection GetPrivateFontCollection(string[] 字体文件路径集合)
        {//把字体文件加载到PrivateFontCollection实例对象中
            for(int i=0; i< 字体文件路径集合.Length; i++)
            {
                pfc.AddFontFile(字体文件路径集合[i]);
            }
           
            return pfc;
        }
        /// <summary>
        /// 获取TTF字体实例
        /// </summary>
        /// <param name="TTF字体路径">文件路径</param>
        /// <returns></returns>
        public System.Drawing.FontFamily GetFontFamily(string TTF字体路径)
        {
            var pfc = new System.Drawing.Text.PrivateFontCollection();
            pfc.AddFontFile(TTF字体路径);
            // Families[0] throws when the file adds no font family to the new collection.
            return pfc.Families[0];
        }
        public void PrintUnico(string path)
        {
            ICollection<FontFamily> familys = Fonts.GetFontFamilies(path);
            foreach (FontFamily family in familys)
            {
                ICollection<Typeface> typefaces = family.GetTypefaces();
                foreach (Typeface typeface in typefaces)
                {
                    GlyphTypeface glyphTypeface;
                    if (!typeface.TryGetGlyphTypeface(out glyphTypeface))
                        continue;
                    IDictionary<int, ushort> srcCharMap = glyphTypeface.CharacterToGlyphMap;
                    // Key is a Unicode code point and Value is a glyph index. A line "65:36" would
                    // mean character 'A' maps to glyph 36.
                    foreach (KeyValuePair<int, ushort> pair in srcCharMap)
                    {
                        Console.WriteLine(String.Format("{0}:{1}", pair.Key, pair.Value));
                    }
                }
            }
        }
        #region 字体获取方法
        public static System.Drawing.FontFamily GetFontFamily(Stream stream, out System.Drawing.Text.PrivateFontCollection fontCollection)
        {
            byte[] buffer = null;
            //.NET的IO流读取大数据块时会自动根据缓冲区的大小重复读，直到达到读取的大小，拷贝程序以自动读写完成
            using (MemoryStream ms = new MemoryStream())
            {
                int Length = 0;
                bool moreToRead = false;
                do
                {
                    byte[] buff = new byte[1024];
                    Length = stream.Read(buff, 0, buff.Length);
                    ms.Write(buff, 0, Length);
                    // The loop ends on the first read that returns 0 bytes.
                    moreToRead = stream.CanRead && Length > 0;
                } while (moreToRead);
                buffer = ms.ToArray();
            }

            //gc句柄
            var hs = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                // The pinned GCHandle keeps the buffer at a fixed address for as long as the
                // collection reads it, so it is freed only when loading fails. The collection is
                // handed out through the out parameter so the caller can keep it alive.
                IntPtr intPtr = Marshal.UnsafeAddrOfPinnedArrayElement(buffer, 0);
                fontCollection = new System.Drawing.Text.PrivateFontCollection();
                fontCollection.AddMemoryFont(intPtr, buffer.Length);
                return fontCollection.Families[0];
            }
            catch
            {
                hs.Free();
                throw;
            }
        }
        #endregion
    }
}
