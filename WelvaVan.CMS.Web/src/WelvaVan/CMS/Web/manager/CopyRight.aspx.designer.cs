using System.Data.SqlClient;
using WelvaVan.CMS.Config;
namespace manager
{
public partial class CopyRight 
    {
 
    #region Web 窗体设计器生成的代码



    #endregion
 }
}
