/*
 * Holds code sets for shopper data: UserType, ActivityType, Category, CardType and LoginType. All
 * start at 1 except LoginType.
 */
namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// EnumShopper 的摘要说明。
	/// </summary>
	public class EnumShopper
	{
		public EnumShopper()
		{
		}

        public enum UserType
        {
            个人 = 1,
            百事购商家 = 2,
            门票商家 = 3,
            物流公司 = 4,
            积分商家 = 5,
            号百联盟商家 = 6,
            政企订票签约单位 = 7,
        }

        public enum ActivityType
        {
            卖家促销活动 = 1,
            联盟商家促销活动 = 2,
        }

        public enum Category
        {
            特产 = 1,
            手机 = 2,
            旅行社 = 3,
        }

        /// <summary>
        /// Values run 1 to 8 and then jump to 10; no member has 9, so casting 9 gives an unnamed
        /// enum value.
        /// </summary>
        public enum CardType
        {
            身份证 = 1,
            营业执照 = 2,
            军官证 = 3,
            士兵证 = 4,
            台胞证 = 5,
            临时身份证 = 6,
            户口薄 = 7,
            警官证 = 8,
            护照 = 10
        }

        public enum LoginType
        {
            /// <summary>
            /// LoginType starts at 0, so an unset field reads as its first member.
            /// </summary>
            百事购网站 = 0,
            E家卡 = 1,
            商旅卡 = 2,
            座席 = 3,
            手机 = 4,
            网厅跳转 = 5
        }
	}
}
