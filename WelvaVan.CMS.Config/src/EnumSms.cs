/*
 * Holds the SMS template kinds numbered 1 to 6 and a set of numeric result codes in info.
 */
namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// Summary description for EnumSms.
	/// </summary>
	public class EnumSms
	{
		public EnumSms()
		{
		}

        public enum SmsTemplantType
        {
            /// <summary>
            /// 确认短信
            /// </summary>
            确认短信 = 1,
            /// <summary>
            /// 满房短信
            /// </summary>
            满房短信 = 2,
            /// <summary>
            /// 紧急联系短信
            /// </summary>
            紧急联系短信 = 3,
            /// <summary>
            /// 担保确认短信
            /// </summary>
            担保确认短信 = 4,
            /// <summary>
            /// 担保取消短信
            /// </summary>
            担保取消短信 = 5,
            /// <summary>
            /// 普通短信
            /// </summary>
            普通 = 6,
        }

        /// <summary>
        /// Several info members share values: 1, 11, 12 and 13 each have two names. Members that
        /// share a value compare equal. Converting a returned code back to a name with ToString or
        /// Enum.GetName therefore yields only one of them, and which one is not guaranteed.
        /// </summary>
        public enum info
        {
            登录成功 = 0,
            数据包正确 = 1,
            接收成功 = 1,
            此用户不存在 = 2,
            用户密码错误 = 3,
            非法格式数据包 = 4,
            /// <summary>
            /// Declaration order is not numeric order: codes 12 to 15 sit among the lower ones, and
            /// Enum.GetValues returns members sorted by value rather than by this listing.
            /// </summary>
            再发送数据包 = 12,
            非法目标号码 = 5,
            Login数据包格式错误 = 13,
            连接超时 = 6,
            连接请求次数太多 = 14,
            信息内容长度太长 = 7,
            非法发送方号码 = 8,
            短信发送量太大 = 15,
            非法申请发送时间 = 9,
            非法短信业务类型 = 10,
            此用户未开通 = 11,
            请联系集团系统管理开通 = 11,
            你还未登录或者会话已过期 = 12,
            请先登录 = 13
        }
	}
}
