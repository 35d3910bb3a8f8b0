/*
 * Runs paging, counting and ad-hoc queries against SQL Server through SqlHelper, and every call
 * uses one connection string read from the SQLConnString application setting. The first
 * GetListPage asks the GetRecordFromPage procedure for a page. When the caller passes a zero row
 * count, it also requests a total and writes it back into the ref argument. The second GetListPage
 * calls P_page and copies that procedure's two output parameters back into its ref arguments. The
 * remaining methods hand SQL text or a procedure name straight to SqlHelper and return its DataSet
 * or scalar.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace WelvaVan.CMS.SqlServerTask
{
	/// <summary>
    /// 通用数据访问层
	/// </summary>
	public class sCommon
	{
        /// <summary>
        /// Read once, when the type is first used, and shared by every instance; a missing
        /// SQLConnString setting leaves it null.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        public DataSet GetListPage(string tblName, string OrderfldName, string DisfldName, bool OrderType, string strWhere, ref int RowsNum, int PageSize, int PageIndex)
        {
            // Sent as @StatfldName on every call, and callers have no way to change it.
            string StatfldName = " 1 ";
            bool IsCount;
            // A zero RowsNum means the caller does not know the total yet, so IsCount asks the
            // procedure for it. Any other value, such as 37, turns counting off and is returned
            // unchanged.
            if (RowsNum == 0)
            {
                IsCount = true;
            }
            else
            {
                IsCount = false;
            }
            SqlParameter[] parameters = {					
					SqlHelper.MakeInParam("@tblName", SqlDbType.VarChar, 255, tblName),
					SqlHelper.MakeInParam("@fldName", SqlDbType.VarChar, 255, DisfldName),
					SqlHelper.MakeInParam("@OrderfldName", SqlDbType.VarChar, 255, OrderfldName),
					SqlHelper.MakeInParam("@StatfldName", SqlDbType.VarChar, 255, StatfldName),
					SqlHelper.MakeInParam("@PageSize", SqlDbType.Int, 4, PageSize),
					SqlHelper.MakeInParam("@PageIndex",SqlDbType.Int, 4, PageIndex),
					SqlHelper.MakeInParam("@IsCount", SqlDbType.Bit, 1, IsCount),
					SqlHelper.MakeInParam("@OrderType", SqlDbType.Bit, 1, OrderType),
					SqlHelper.MakeInParam("@strWhere",SqlDbType.VarChar,1000,strWhere)};
            DataSet tempds = SqlHelper.RunProcForSet(sqlConnectionString, "GetRecordFromPage", parameters);
            // The second table is read only in the counting case, where the total sits in the
            // first column of its first row. A call with RowsNum 0 therefore leaves RowsNum
            // holding that total, for example 120.
            if (RowsNum == 0)
                RowsNum = Convert.ToInt32(tempds.Tables[1].DefaultView[0][0].ToString());
            return tempds;

        }
        /// <summary>
        /// 获取记录个数
        /// </summary>
        public int GetRecordCount(string tblName, string ID, string strWhere)
        {
            //构建SQL查询语句
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The where keyword is always added, so strWhere must hold a condition. For example,
            // tblName "T_Adlist", ID "id" and strWhere "IsLock=0" give select count(id) from
            // T_Adlist where IsLock=0.
            strSql.Append("select count(" + ID.ToString() + ") from " + tblName + " where " + strWhere);

            return Convert.ToInt32(SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql.ToString()));
        }
        /// <summary>
        /// 获得数据集
        /// </summary>
        public DataSet GetSql(string strSql)
        {
            // Runs the text exactly as given and returns the resulting DataSet.
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql);
        }
        /// <summary>
        /// 获取数据返回值
        /// </summary>
        public DataSet RetrunProc(string Proc_Name, SqlParameter[] Para)
        {
            // Runs the named stored procedure with the caller's parameter array and returns the
            // DataSet SqlHelper builds from it.
            return SqlHelper.RunProcForSet(sqlConnectionString, Proc_Name, Para);
        }
        #region 分页
        /// <summary>
        /// 根据主键值索引字段一起进行分页查询。
        /// </summary>
        /// <param name="IndexField">主键字段</param>
        /// <param name="AllFields">查询列表</param>
        /// <param name="TablesAndWhere">查询表名和条件</param>
        /// <param name="OrderFields">排序函数</param>
        /// <param name="PageSize">每页大小</param>
        /// <param name="PageIndex">当前页</param>
        /// <returns>DataSet</returns>
        public DataSet GetListPage(string IndexField, string AllFields, string TablesAndWhere, string OrderFields, int PageSize, int PageIndex, ref int RecordCount, ref int PageCount)
        {
            // The two output parameters must stay at indexes 6 and 7 because their values are read
            // back by position after the call. The RecordCount and PageCount passed in serve only
            // as starting values.
            SqlParameter[] parameters = { 
                    SqlHelper.MakeInParam("@IndexField",SqlDbType.VarChar, 255,IndexField), 
                    SqlHelper.MakeInParam("@AllFields", SqlDbType.VarChar, 1000, AllFields), 
                    SqlHelper.MakeInParam("@TablesAndWhere", SqlDbType.VarChar, 1000,TablesAndWhere), 
                    SqlHelper.MakeInParam("@OrderFields",SqlDbType.VarChar, 255, OrderFields), 
                    SqlHelper.MakeInParam("@PageSize", SqlDbType.Int, 4, PageSize), 
                    SqlHelper.MakeInParam("@PageIndex",SqlDbType.Int, 4, PageIndex), 
                    SqlHelper.MakeParam("@RecordCount",SqlDbType.Int, 4,ParameterDirection.Output, RecordCount), 
                    SqlHelper.MakeParam("@PageCount",SqlDbType.Int, 4,ParameterDirection.Output, PageCount) }; 
            DataSet ds = SqlHelper.RunProcForSet(sqlConnectionString, "P_page", parameters);
            // If the procedure leaves either output unset, its value is DBNull and the (int) cast
            // throws InvalidCastException.
            RecordCount = (int)parameters[6].Value;
            PageCount = (int)parameters[7].Value;
            return ds;
        }
        #endregion 
	}
}
