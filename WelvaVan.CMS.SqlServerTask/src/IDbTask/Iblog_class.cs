using System;
using System.Data;

namespace WelvaVan.CMS.IDbTask
{
    /// <summary>
    /// 栏目数据访问接口（由 SqlServerTask.st_class 实现）
    /// </summary>
    public interface Iblog_class
    {
        /// <summary>
        /// 在下拉框绑定的类别信息
        /// </summary>
        DataTable BindClassToDropList(int ChannelID);
    }
}
