/*
 * Collects numeric codes for hotel data: HotelType, StarStatus, BuildType, ManageState,
 * PP_Priceclearing, PriceClearing, Verify, PaymentType, IfBar, DefrayType, CustType, CardType and
 * BreakfastType. PP_Priceclearing, PriceClearing, Verify, IfBar and BreakfastType use 0 as a named
 * member. In those enums, an unset field already reads as one of the members. The others start at
 * 1.
 */
namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// EnumHotel 的摘要说明。
	/// </summary>
	public class EnumHotel
	{
		public EnumHotel()
		{
		}

        /// <summary>
        /// 酒店类型（1.商务型2.度假型）
        /// </summary>
        public enum HotelType
        {
            商务型 = 1,
            度假型 = 2,
            公寓型 = 3,
            经济型 = 4,
            其他 = 5,
        }

        /// <summary>
        /// 酒店级别（1五星2准五星3四星4准四星5三星6准三星7二星8准二星9一星10经济型11其他）
        /// </summary>
        public enum StarStatus
        {
            /// <summary>
            /// Eleven consecutive codes, 1 through 11.
            /// </summary>
            五星 = 1,
            准五星 = 2,
            四星 = 3,
            准四星 = 4,
            三星 = 5,
            准三星 = 6,
            二星 = 7,
            准二星 = 8,
            一星 = 9,
            经济型 = 10,
            其他 = 11,
        }

        /// <summary>
        /// 酒店区域类型（行政区、商业区、标志性建筑物）
        /// </summary>
        public enum BuildType
        {
            行政区 = 1,
            商业区 = 2,
            周边标志性建筑物 = 3,
        }

        public enum ManageState
        {
            正常 = 1,
            待开通 = 2,
            关闭=3,
        }

        public enum PP_Priceclearing
        {
            /// <summary>
            /// The member declared first is 1 and the second is 0, so default(PP_Priceclearing) is
            /// the second member, not the first.
            /// </summary>
            显示 = 1,
            隐藏 = 0,
        }

        public enum PriceClearing
        {
            /// <summary>
            /// Same layout as PP_Priceclearing: the default value 0 is the second member declared.
            /// </summary>
            显示 = 1,
            隐藏 = 0,
        }

        /// <summary>
        /// 入住审核时间
        /// </summary>
        public enum Verify
        {
            /// <summary>
            /// Verify starts at 0, so an uninitialised value reads as its first member.
            /// </summary>
            日审=0,
            夜审=1,
            日夜审=2,
        }

        public enum PaymentType
        {
            现金 = 1,
            信用卡 = 2,
            支票 = 3,
            其他 = 4,
        }

        public enum IfBar
        {
            /// <summary>
            /// As with the price enums, 1 is listed before 0, so the default is the second member.
            /// </summary>
            签约 = 1,
            未签约 = 0,
        }

        public enum DefrayType
        {
            前台现付 = 1,
            预付 = 2,
        }

        public enum CustType
        {
            内宾 = 1,
            外宾 = 2,
            港澳台 = 3,
        }

        public enum CardType
        {
            银联 = 1,
            维萨 = 2,
            万事达 = 3,
            运通 = 4,
            大来 = 5,
            JCB = 6,
        }

        public enum BreakfastType
        {
            /// <summary>
            /// 0 is a named member here, so the enum default is this first member rather than an
            /// unnamed value.
            /// </summary>
            无早 = 0,
            含早 = 1,
            含双早 = 2,
            含单早 = 3,
        }
    }
}
