/*
 * Serves a captcha image. Each request makes a four-character code from a cryptographic random
 * source and stores it in Session["CheckCode"], replacing any earlier code, so a later request in
 * the same session can compare against it. The code is then drawn in black on a white bitmap and
 * streamed back as the whole JPEG response.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;

namespace WelvaVan.CMS.Web
{
    public class ValidateCode :  System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //生成并存储在session中的验证码
            string randomString = CreateRandomCode(4);
            Session["CheckCode"] = randomString;
            CreateImage(randomString);
        }
        
        /// <summary>
        /// 创建随机验证码
        /// </summary>
        /// <param name="codeCount">验证码个数</param>
        /// <returns>返回验证码</returns>
        private string CreateRandomCode(int codeCount)
        {
            //验证码只包含英文大写字母和数字，剔除了I、O、V、0、1
            string allChar = "2,3,4,5,6,7,8,9,A,B,C,D,E,F,G,H,J,K,L,M,N,P,Q,R,S,T,U,W,X,Y,Z";
            // Splitting gives 31 one-character strings at indices 0 to 30, which matches the bound
            // passed to NextRandom.
            string[] allCharArray = allChar.Split(',');
            string randomCode = "";
            //记录上次生成的随机数，两次相同则不会使用
            int temp = -1;
            for (int i = 0; i < codeCount; i++)
            {
                //获得一个随机数
                int t = NextRandom(31);
                //当两次的随机数相同时，重新调用方法来获得一个不同的随机数
                if (temp == t)
                {
                    // A repeat of the previous index discards the partial code and starts over, so
                    // no two adjacent characters match, though a character can still recur further
                    // apart; each restart is a fresh recursive call.
                    return CreateRandomCode(codeCount);
                }
                //不相同时，保存当前生成的随机数，保证下次不会与当前生成的相同
                temp = t;
                //将生成的随机数添加至验证码字符串
                randomCode += allCharArray[t];
            }
            return randomCode;
        }

        /// <summary>
        /// 用加密随机数生成器获得 0 到 maxValue-1 之间的随机数
        /// </summary>
        private static int NextRandom(int maxValue)
        {
            // A new generator is created for each call and fills these four bytes.
            byte[] buffer = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(buffer);
            }
            // The four random bytes form an unsigned 32-bit value reduced modulo maxValue, giving
            // 0 to maxValue-1; for example 100 % 31 = 7, which picks "9" from the alphabet.
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
        }

        
        /// <summary>
        /// 创建验证码图片
        /// </summary>
        /// <param name="checkCode">验证码</param>
        private void CreateImage(string checkCode)
        {
            //指定图片大小(宽度由验证码决定)
            int iwidth = (int)(checkCode.Length * 11.5);
            // The width is 11.5 pixels per character, truncated, so four characters give a 46 by
            // 20 bitmap.
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(iwidth, 20);
            Graphics graphic = Graphics.FromImage(image);
            Font font = new System.Drawing.Font("Arial", 10, (FontStyle.Bold));
            //创建画布和画板，指定图片背景色为白色
            Brush newBrush = new SolidBrush(Color.Black);
            // The white fill must come before DrawString, or it would cover the black text drawn
            // at (3,3).
            graphic.FillRectangle(new SolidBrush(Color.White), 0, 0, image.Width, image.Height);
            graphic.DrawString(checkCode, font, newBrush, 3, 3);

            //指定粉笔颜色
            Pen pen = new Pen(Color.FromArgb(0,0,0), 0);
            Random rand = new Random();

            //保存图片的内存区域
            MemoryStream ms = new MemoryStream();
            image.Save(ms, ImageFormat.Jpeg);
            //将图片显示到页面中
            Response.ClearContent();
            // ClearContent drops anything already buffered, so the body is only the JPEG bytes,
            // and Response.End stops the page right after they are written.
            Response.ContentType = "image/Jpeg";
            Response.BinaryWrite(ms.ToArray());
            Response.End();
            //释放对象
            graphic.Dispose();
            image.Dispose();
        }
    }
}
