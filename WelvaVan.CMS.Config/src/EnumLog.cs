/*
 * Defines two code sets for log entries. LogMode has two values, and LogType numbers fifteen
 * record categories from 1 to 15 without gaps.
 */
namespace WelvaVan.CMS.Config
{
	public class EnumLog
	{
		public EnumLog()
		{
		}

        public enum LogMode
        {
            系统 = 1,
            手工 = 2,
        }

        public enum LogType
        {
            订单 = 1,
            酒店 = 2,
            子订单 = 3,
            房型 = 4,
            房价 = 5,
            短信 = 6,
            传真 = 7,
            邮件 = 8,
            担保 = 9,
            酒店促销活动 = 10,
            房型促销活动 = 11,
            房态 = 12,
            投拆 = 13,
            客户 = 14,
            BDC接口 = 15,
        }
	}
}
