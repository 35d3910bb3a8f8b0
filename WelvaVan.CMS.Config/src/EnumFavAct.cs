namespace WelvaVan.CMS.Config
{
	/// <summary>
	///优惠活动
	/// </summary>
	public class EnumFavAct
	{
		public EnumFavAct()
		{
		}

        /// <summary>
        /// Starts at 1, so a zero-initialised field holds no named type.
        /// </summary>
        public enum FavActType
        {
            /// <summary>
            ///  运费减免
            /// </summary>
            运费减免 = 1, 
            /// <summary>
            /// 商品单价折扣 
            /// </summary>
            商品单价折扣 = 2,
        }

        /// <summary>
        /// Runs 1 to 4 without gaps; keep the numbers stable when adding members.
        /// </summary>
        public enum ActRang
        {
            /// <summary>
            /// 全部商品
            /// </summary>
            全部商品 = 1,
            /// <summary>
            /// 按分类
            /// </summary>
            按分类 = 2,
            /// <summary>
            /// 按品牌
            /// </summary>
            按品牌 = 3,
            /// <summary>
            /// 按商品
            /// </summary>
            按商品 = 4,   
        }
	}
}
