namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// EnumGoods 的摘要说明。
	/// </summary>
	public class EnumGoods
	{
		public EnumGoods()
		{
		}
        /// <summary>
        /// Starts at 0, so a zero-initialised field reads as 金额.
        /// </summary>
        public enum GoodBalanceType
        {
            /// <summary>
            /// 金额
            /// </summary>
            金额 = 0,
            /// <summary>
            /// 百分比
            /// </summary>
            百分比 = 1,
        }
	}
}
