/*
 * Keeps keywords in the t_keyword table by building SQL text and running it through SqlHelper with
 * the connection string from app settings. Add, Update and Delete change single rows and return
 * nothing, with database errors passing out unchanged to the caller. GetList returns matching rows
 * as a DataSet, newest KeyID first.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using WelvaVan.CMS.Model;
using System.Configuration;

namespace WelvaVan.CMS.SqlServerTask
{
    /// <summary>
    /// 数据访问类:st_keyword
    /// </summary>
    public class st_keyword
    {
        public st_keyword()
        { }
        /// <summary>
        /// Read once from the SQLConnString app setting and shared by all instances.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        /// <summary>
        /// Doubles single quotes so the keyword stays inside its quoted literal, e.g. it's becomes
        /// it''s.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(mt_keyword model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_keyword(");
            strSql.Append("KeyWord");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append("'" + SqlText(model.KeyWord) + "'");
          
            strSql.Append(")");
            // The catch rethrows the same exception with its stack trace, so failures reach the
            // caller as if there were no try block.
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString());
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(mt_keyword model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update t_keyword set ");
            strSql.Append("keyword='" + SqlText(model.KeyWord) + "'");
            // Only the row whose keyID equals model.KeyId is changed; no match changes nothing and
            // reports nothing.
            strSql.Append(" where keyID=" + model.KeyId + "");
           try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString());
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int keyID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete t_keyword ");
            strSql.Append(" where keyID=" + keyID + "");
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString());
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from t_keyword ");
            // strWhere is appended as raw SQL and must not be null, since Trim is called on it.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // Orders rows by descending KeyID, so the highest IDs come first.
            strSql.Append(" order by KeyID desc");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
    }
}
