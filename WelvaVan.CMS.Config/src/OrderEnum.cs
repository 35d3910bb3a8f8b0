namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// Every enum here starts at 1, so a zero-initialised field matches no member. OrderStatus runs
	/// 1 to 7, PayStatus 1 to 3, PayType 1 to 5, OrderType 1 to 3, LogRecordType 1 to 2. ShipStatus
	/// jumps from 7 to 99 for 物流失败, so do not treat its range as contiguous.
	/// </summary>
	public class OrderEnum
	{
		/// <summary>
		/// Has no state; the nested enums need no instance.
		/// </summary>
		public OrderEnum()
		{
		}

        /// <summary>
        /// 订单状态:订单状态
        /// </summary>
        public enum OrderStatus
        {
            /// <summary>
            /// 未确认
            /// </summary>
            未确认 = 1,
            /// <summary>
            /// 已确认
            /// </summary>
            已确认 = 2,
            /// <summary>
            /// 取消
            /// </summary>
            取消 = 3,
            /// <summary>
            /// 作废
            /// </summary>
            作废 = 4,
            /// <summary>
            /// 退货申请中
            /// </summary>
            退货申请中 = 5,
            /// <summary>
            /// 退货
            /// </summary>
            退货 = 6,
            /// <summary>
            /// 交易成功
            /// </summary>
            交易成功 = 7
        }

        /// <summary>
        /// 支付状态:支付状态
        /// </summary>
        public enum PayStatus
        {
            /// <summary>
            /// 未付款
            /// </summary>
            未付款 = 1,
            /// <summary>
            /// 等待买家支付
            /// </summary>
            等待买家支付 = 2,
            /// <summary>
            /// 已付款
            /// </summary>
            已付款 = 3
        }

        /// <summary>
        /// 支付方式：支付方式
        /// </summary>
        public enum PayType
        {
            /// <summary>
            /// 网上支付
            /// </summary>
            网上支付 = 1,
            /// <summary>
            /// 货到付款
            /// </summary>
            货到付款 = 2,
            /// <summary>
            /// 目录卡支付
            /// </summary>
            目录卡支付 = 3,
            /// <summary>
            /// 商旅卡积分支付
            /// </summary>
            商旅卡积分支付 = 4,
            /// <summary>
            /// E家卡积分支付
            /// </summary>
            E家卡积分支付 = 5
        }

        /// <summary>
        /// 发货状态：发货状态
        /// </summary>
        public enum ShipStatus
        {
            /// <summary>
            /// 未发货
            /// </summary>
            未发货 = 1,
            /// <summary>
            /// 等待卖家发货
            /// </summary>
            等待卖家发货 = 2,
            /// <summary>
            /// 备货中
            /// </summary>
            备货中 = 3,
            /// <summary>
            /// 通知配送
            /// </summary>
            通知配送 = 4,
            /// <summary>
            /// 已发货
            /// </summary>
            已发货 = 5,
            /// <summary>
            /// 已签收
            /// </summary>
            已签收 = 6,
            /// <summary>
            /// 收到退货
            /// </summary>
            收到退货 = 7,
            /// <summary>
            /// 物流失败
            /// </summary>
            物流失败 = 99
        }

        /// <summary>
        /// 订单类型：1手工单 2正常单 3担保单
        /// </summary>
        public enum OrderType
        {
            /// <summary>
            /// 手工单
            /// </summary>
            手工单 = 1,
            /// <summary>
            /// 正常单
            /// </summary>
            正常单 = 2,
            /// <summary>
            /// 担保单
            /// </summary>
            担保单 = 3
        }


        /// <summary>
        /// 订单来源
        /// </summary>

        public enum OrderFrom
        {
            /// <summary>
            /// Runs 1 to 4 without gaps; append new sources after 4.
            /// </summary>
            座席预订 = 1,
            网上预订 = 2,
            手机预订 = 3,
            WAP预定 = 4
        }

        /// <summary>
        /// 记录类型:记录类型
        /// </summary>
        public enum LogRecordType
        {
            /// <summary>
            /// 普通日志
            /// </summary>
            普通日志 = 1,
            /// <summary>
            /// 回访记录
            /// </summary>
            回访记录 = 2
        }

        /// <summary>
        /// Numbered 1 to 4; casting any other int yields an unnamed value rather than an error.
        /// </summary>
        public enum ComfirmType
        {
            短信=1,
            传真=2,
            电话=3,
            mail=4

        }
        
        /// <summary>
        /// Runs 1 to 3; comparisons use the numbers, so keep this order.
        /// </summary>
        public enum OrderLevel
        {
            一般=1,
            紧急=2,
            非常紧急=3

        }
	}
}
