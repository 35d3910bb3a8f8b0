/*
 * Groups numeric code sets used for feedback and complaint records: FBdegree, Feedbacktype,
 * CustType, CustSatisfy, ReplyInfo, ProductType, HandleId, TrackClass, HandleResult and SubType.
 * The container class has no members of its own. Each nested enum starts at 1, so a stored 0
 * matches no named member.
 */
namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// 投拆类型
	/// </summary>
	public class EnumComplaints
	{
		public EnumComplaints()
		{
		}

        /// <summary>
        /// Six consecutive codes, 1 through 6, with no gaps.
        /// </summary>
        public enum FBdegree
        {
            表扬 = 1,
            意见建议 = 2,
            一般投诉 = 3,
            升级投诉 = 4,
            紧急投诉 = 5,
            重大投诉 = 6,
        }

        public enum Feedbacktype
        {
            客户来电反馈 = 1,
            客人网上反馈 = 2,
            客户来函反馈 = 3,
            客户上门反馈 = 4,
            区域经理邮件反馈 = 5,
            回访客户反馈=6,
        }

        public enum CustType
        {
            公众 = 1,
            政企 = 2,
            集团 = 3,
        }

        /// <summary>
        /// Codes 1 to 5 follow declaration order, so numeric comparisons between members follow the
        /// order listed here.
        /// </summary>
        public enum CustSatisfy
        {
            很不满意 = 1,
            客人作罢 = 2,
            接受 = 3,
            满意 = 4,
            很满意 = 5,
        }

        public enum ReplyInfo
        {
            话务员服务质量投诉 = 1,
            酒店服务质量投诉 = 2,
            酒店价格类投诉 = 3,
            订单操作类投诉 = 4,
            支付类投诉 = 5,
            酒店信息类投诉 = 6,
            酒店房态信息类投诉 = 7,
            其他类=8,
        }

        public enum ProductType
        {
            酒店 = 1,
            其他 = 2,
        }

        public enum HandleId
        {
            处理中 = 1,
            调查完成 = 2,
            处理完成 = 3,
            暂缓处理 = 4,
        }

        /// <summary>
        /// Eight consecutive codes, 1 through 8.
        /// </summary>
        public enum TrackClass
        {
            调查意见 = 1,
            客人意见 = 2,
            备注 = 3,
            回复客户 = 4,
            待回复 = 5,
            责任部门意见 = 6,
            处理结果 = 7,
            改进意见 = 8,
        }


        public enum HandleResult
        {
            沟通 = 1,
            道歉 = 2,
            赔偿 = 3,
        }

        public enum SubType
        {
            追踪信息 = 1,
            处理日志 = 2,
        }
	}
}
