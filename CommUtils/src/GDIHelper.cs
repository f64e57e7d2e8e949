/*
 * Draws two kinds of bitmaps with System.Drawing. The first is a square avatar showing a name's
 * first character in white on a background color derived from the name. The second is an 80×40
 * captcha of four characters with noise lines and dots, whose text is returned through an out
 * parameter. The avatar text uses an embedded font that FontHelper loads. The ASP.NET overload
 * writes the captcha to the response as PNG.
 */
using System;
using System.Linq;
using System.Text;

namespace CommUtils
{
    /// <summary>
    /// 验证码、首字母字符串图片
    /// </summary>
    public class GDIHelper
    {
        /// <summary>
        /// 获取首字母根颜色
        /// 使用UTF8编码
        /// </summary>
        /// <param name="name">名字字符串</param>
        /// <returns>RGB颜色</returns>
        public static string GetNameColor(string name)
        {
            if (string.IsNullOrEmpty(name) || !(name.Length > 0))
                throw new Exception("name不能为空");
            string codes = "";
            foreach (char item in name)
            {
                // Joins the decimal code of each UTF-16 character. "Tom" gives 84, 111 and 109,
                // which become "84111109".
                codes += Convert.ToUInt16(item).ToString();
            }

            if (codes.Length < 4)
            {
                // Names whose digits total fewer than four get a random 100–999 appended. For "A",
                // "65" becomes, say, "65237", so the color for very short names changes between
                // calls.
                codes += new Random().Next(100, 1000).ToString();
            }
            // Takes the second to fourth digits as a three-digit short hex color. "84111109" gives
            // "#411", which ColorTranslator reads as RGB 0x44, 0x11, 0x11. Only decimal digits
            // ever appear, so the string is always valid hex.
            return "#" + codes.Substring(1, 3);
        }

        /// <summary>
        /// 获取首字母图片
        /// </summary>
        /// <param name="name">首字母</param>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        /// <returns></returns>
        public static System.Drawing.Bitmap GetNameImage(string name, int width=132, int height=132)
        {
            string bgColor = GetNameColor(name);
            // Only the first UTF-16 character is drawn on the avatar.
            string namePart = name.Substring(0, 1);
            System.Drawing.Bitmap img = new System.Drawing.Bitmap(width, height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img);
            System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.ColorTranslator.FromHtml(bgColor));
            g.FillRectangle(brush, 0, 0, width, height);//设置填充区域为指定的矩形
            //获取PrivateFontCollection实例对象
            var fontHelper = new FontHelper();
            // The family is looked up by name in the shared collection that the new FontHelper has
            // just filled from the embedded resources.
            var pfc = fontHelper.GetPrivateFontCollection();
            //获取艺术字体
            var font = pfc.Families.FirstOrDefault(a => a.Name == "叶根友圆趣卡通体");
            //使用艺术字体创建该Font对象
            System.Drawing.Font f = new System.Drawing.Font(font, 50);
            //计算字体显示的大小
            System.Drawing.SizeF size = g.MeasureString(namePart, f);
            //绘制文本字符串
            g.DrawString(namePart, f, System.Drawing.Brushes.White, new System.Drawing.PointF((img.Width - size.Width) / 2, (img.Height - size.Height) / 2));
            // The text is centered by offsetting half the spare space. At width 132, a glyph 50
            // wide starts at x = 41.
            g.Dispose();
            brush.Dispose();
            f.Dispose();
            return img;
        }
        /// <summary>
        /// 获取首字母img并保存本地文件地址
        /// </summary>
        /// <param name="name">首字母</param>
        /// <param name="targetFile">要保存的本地文件名称（加后缀）</param>
        /// <returns></returns>
        public static System.Drawing.Bitmap SaveNameImage(string name, string targetFile, int width=132, int height=132)
        {
            var img = GetNameImage(name, width, height);
            // The image is saved as JPEG whatever extension targetFile has.
            img.Save(targetFile, System.Drawing.Imaging.ImageFormat.Jpeg);
            return img;
        }
        #region 生成验证码
        /// <summary>
        /// 返回指定Bitmap,同时返回验证码
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        public static System.Drawing.Bitmap GetCode(out string Code)
        {
            //图片的宽度  
            int iWidth = 80;
            //图片的高度  
            int iHeight = 40;


            //生成验证码字符串  
            string strValidateCode = string.Empty;
            // Holds 36 symbols at indices 0 to 35: letters first, then digits.
            string[] str = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "1", "2", "3", "4", "5", "6", "7", "8", "9", "0" };//A~Z 1-9          
            // Captcha characters come from the cryptographic generator. The lines, fonts, colors
            // and dots below use System.Random.
            using (var ro = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                for (int i = 0; i < 4; i++)
                {
                    strValidateCode += str[NextSecure(ro, 0, str.Length)];
                }
            }

            // 返回验证码字符串  
            Code = strValidateCode;

            //颜色列表，用于验证码、噪线、噪点  
            System.Drawing.Color[] color = { System.Drawing.Color.Black, System.Drawing.Color.Red, System.Drawing.Color.Blue, System.Drawing.Color.Green, System.Drawing.Color.Orange, System.Drawing.Color.Brown, System.Drawing.Color.Brown, System.Drawing.Color.DarkBlue };

            //字体列表，用于验证码  
            string[] familyList = new string[] { "Times New Roman", "MS Mincho", "Book Antiqua", "Gungsuh", "PMingLiU", "Impact" };

            //创建画布 
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(iWidth, iHeight);
            System.Drawing.Graphics gCode = System.Drawing.Graphics.FromImage(image);//画布控制  
            gCode.Clear(System.Drawing.Color.White);//画布清空，变成白色  
            //噪线
            System.Random rndNum = new System.Random();
            // Draws ten lines with random endpoints inside the canvas, each in a random color from
            // the list, before the text.
            for (int i = 0; i < 10; i++)
            {
                //出现起始点
                int x1 = rndNum.Next(iWidth);
                int y1 = rndNum.Next(iHeight);
                //出现结束点
                int x2 = rndNum.Next(iWidth);
                int y2 = rndNum.Next(iHeight);
                System.Drawing.Color drawColor = color[rndNum.Next(color.Length)];//确定线的颜色  
                using (var pen = new System.Drawing.Pen(drawColor))
                    gCode.DrawLine(pen, x1, y1, x2, y2);
            }


            //验证码  
            for (int i = 0; i < Code.Length; i++)
            {
                string drawFamily = familyList[rndNum.Next(familyList.Length)];

                System.Drawing.Font drawFont = new System.Drawing.Font(drawFamily, 18);//确定文字的字体，大小  
                System.Drawing.Color drawColor = color[rndNum.Next(color.Length)];//确定字的颜色  
                // Each character gets a random font and color, placed at x = 0, 19, 38 and 57 with
                // y = 8.
                using (var drawBrush = new System.Drawing.SolidBrush(drawColor))
                    gCode.DrawString(Code[i].ToString(), drawFont, drawBrush, i * 19, 8);//将每一个验证码数字写在图像上  
                drawFont.Dispose();
            }

            //噪点  
            for (int i = 0; i < 100; i++)
            {
                // Sets 100 random pixels last, so the dots can cover parts of the text.
                int x = rndNum.Next(image.Width);
                int y = rndNum.Next(image.Height);
                System.Drawing.Color drawColor = color[rndNum.Next(color.Length)];
                image.SetPixel(x, y, drawColor);
            }


            gCode.Dispose();

            return image;
        }

        /// <summary>
        /// 取[min, max)范围内的安全随机数
        /// </summary>
        private static int NextSecure(System.Security.Cryptography.RandomNumberGenerator rng, int min, int max)
        {
            byte[] bytes = new byte[4];
            rng.GetBytes(bytes);
            uint value = BitConverter.ToUInt32(bytes, 0);
            // Maps a random 32-bit value into [min, max). Example: value 100 with min 0 and max 36
            // gives 100 % 36 = 28, which is "3" in the symbol table. max must be greater than min,
            // because equal values make the modulus zero and throw.
            return min + (int)(value % (uint)(max - min));
        }

        /// <summary>
        /// 生成验证码并输出
        /// </summary>
        /// <param name="Response"></param>
        /// <param name="Code"></param>
        public static void GetCode(System.Web.HttpResponseBase Response, out string Code)
        {
            Code = string.Empty;
            // Code is set by the bitmap overload, which replaces the empty initial value.
            var image=GetCode(out Code);
            //输出到客户端  
            Response.ClearContent();
            // Any buffered output is cleared first, so the response body holds only the PNG bytes.
            image.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Png);
            Response.ContentType = "image/png";
            image.Dispose();
        }
        #endregion

    }
}
