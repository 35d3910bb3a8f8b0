/*
 * Holds payment-related code sets: Type with two values, SendType numbered 1 to 6 and payType
 * numbered 1 to 3, inside an otherwise empty class.
 */
using System;

namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// EnumPay 的摘要说明。
	/// </summary>
	public class EnumPay
	{
		public EnumPay()
		{
		}
        /// <summary>
        /// Inside EnumPay this name hides System.Type, so code within this class that needs the
        /// reflection type must write System.Type.
        /// </summary>
        public enum Type
        {
            IVR=1,//自动IVR
            手工=2,
        }

        public enum SendType
        {
            支付=1,
            预授权=2,
            预授权扣款=3,
            预授权取消=4,
            退款=5,
            IVR自动预授权=6,
        }

        /// <summary>
        /// Differs from Type only in the case of its first letter; C# treats them as distinct, so
        /// references must match case exactly.
        /// </summary>
        public enum payType
        {
            /// <summary>
            ///  提交到支付平台
            /// </summary>
            提交到支付平台 = 1, 
            /// <summary>
            /// 支付平台到前台URL页面
            /// </summary>
            支付平台到前台URL = 2,
            /// <summary>
            /// 支付平台到后台URL页面
            /// </summary>
            支付平台到后台URL = 3,
        }
        
	}
}
