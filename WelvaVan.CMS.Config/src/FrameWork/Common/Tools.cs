using System.Web.Security;

namespace FrameWork.Common
{
    /// <summary>
    /// 常用字符串工具
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// MD5 加密（32 位大写十六进制）
        /// </summary>
        public static string md5(string str)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5");
        }

        /// <summary>
        /// 截取前 n 个字符
        /// </summary>
        public static string ShowWord(string str, int n)
        {
            if (str == null || str.Length <= n)
            {
                return str;
            }
            return str.Substring(0, n);
        }
    }
}
