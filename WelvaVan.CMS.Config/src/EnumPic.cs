/*
 * Holds three code sets. UpGood and UpCheck list 1 before 0, so their default value 0 is the
 * second member declared.
 */
namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// EnumPic 的摘要说明。
	/// </summary>
	public class EnumPic
	{
		public EnumPic()
		{
		}

        public enum UpPic
        {
            酒店 = 1,
            房间 = 2,
        }

        public enum UpGood
        {
            推荐 = 1,
            不推荐 = 0,
        }

        public enum UpCheck
        {
            审核通过 = 1,
            审核不通过 = 0,
        }
	}
}
