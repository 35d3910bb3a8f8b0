namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// EnumUser 的摘要说明。
	/// </summary>
	public class EnumUser
	{
		public EnumUser()
		{
		}

		#region 登录状态:用户登录状态设定
		/// <summary>
		/// 用户登录状态:用户登录状态设定
		/// </summary>
		public enum EnumLoginState
		{
			/// <summary>
			/// 登录超时
			/// </summary>
			ErrorTimeOut = 0,
			/// <summary>
			/// 被锁定
			/// </summary>
			ErrorLocked = 1,
			/// <summary>
			/// IP登录限制
			/// </summary>
			ErrorIPLimited = 2,
			/// <summary>
			/// 无权限登录
			/// </summary>
			ErrorNoAuthority = 3,
			/// <summary>
			/// 登录成功
			/// </summary>
			Succeed = 4,
			/// <summary>
			/// 用户名或密码错误
			/// </summary>
			ErrorNameOrPwdError = 5
		}
		#endregion

        #region 角色
        /// <summary>
        /// 用户角色
        /// </summary>
        public enum EnumRoleState
        {
            /// <summary>
            /// Starts at 0, so an unset role reads as Manager.
            /// </summary>
            Manager = 0,
            Service = 1,
            HelpDesk = 2,
            /// <summary>
            /// Lowercase name; Enum.Parse is case-sensitive by default, so match it exactly.
            /// </summary>
            ebooking = 3
        }
        #endregion

        /// <summary>
        /// 用户类型（0集团管理员1省管理员2市管理员3酒店管理员）
        /// </summary>
        public enum EnumUserType
        {
            /// <summary>
            /// Numbers match the 0 to 3 in the summary; an unset value reads as 集团管理员.
            /// </summary>
            集团管理员 = 0,
            省管理员 = 1,
            市管理员 = 2,
            酒店管理员 = 3
        }
	}
}
