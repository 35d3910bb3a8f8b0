/*
 * Manages notices in the T_Placard table through SqlHelper using the mt_placard model. Add and
 * Update pass Title, Content and AddTime as parameters, with null values replaced by empty text,
 * and Update and Delete pick the row by ID. GetModel maps one row back into a model, while GetList
 * and ShowSystemPlacard return DataSets with the highest ID first. GetPlacardCount returns the row
 * count as text. Every call uses the shared static connection string.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using WelvaVan.CMS.Model;
using System.Configuration;
namespace WelvaVan.CMS.SqlServerTask


{
	/// <summary>
	/// 数据访问类:st_placard
	/// </summary>
	public class st_placard
	{
		public st_placard()
		{}
        #region BasicMethod


        /// <summary>
        /// Read once from the SQLConnString app setting and shared by every instance.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(WelvaVan.CMS.Model.mt_placard model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into T_Placard(");
            strSql.Append("title,Content,AddTime");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append("@Title,");
            strSql.Append("@Content,");
            strSql.Append("@AddTime");
            strSql.Append(")");
            // Each null field is replaced with string.Empty, so every parameter carries a value;
            // AddTime is passed as whatever the model holds.
            SqlParameter[] parameters = {
                new SqlParameter("@Title", (object)model.Title ?? string.Empty),
                new SqlParameter("@Content", (object)model.Content ?? string.Empty),
                new SqlParameter("@AddTime", (object)model.AddTime ?? string.Empty)
            };
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            catch
            { throw; }
          
           
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(WelvaVan.CMS.Model.mt_placard model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update T_Placard set ");
            strSql.Append("Title=@Title,");
            strSql.Append("Content=@Content,");
            strSql.Append("AddTime=@AddTime");
            // model.ID is written into the statement as its text and selects the row; the three
            // columns are overwritten even when the model holds empty values.
            strSql.Append(" where ID=" + model.ID + "");
            SqlParameter[] parameters = {
                new SqlParameter("@Title", (object)model.Title ?? string.Empty),
                new SqlParameter("@Content", (object)model.Content ?? string.Empty),
                new SqlParameter("@AddTime", (object)model.AddTime ?? string.Empty)
            };
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            catch
            { throw; }
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int placardID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete T_Placard ");
            // placardID is written into the statement as its integer text; when no row has that
            // id, nothing happens and no error is raised.
            strSql.Append(" where id=" + placardID);
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString());
            }
            catch
            { throw; }
           
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public WelvaVan.CMS.Model.mt_placard GetModel(int placardID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from T_Placard ");
            strSql.Append(" where id=" + placardID);
            WelvaVan.CMS.Model.mt_placard model = new WelvaVan.CMS.Model.mt_placard();
            DataSet ds = SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
            // ID is set before the row check, but it is only returned when a row exists; no match
            // gives null.
            model.ID = placardID;
            if (ds.Tables[0].Rows.Count > 0)
            {               
                model.Title = ds.Tables[0].Rows[0]["Title"].ToString();
                model.Content = ds.Tables[0].Rows[0]["Content"].ToString();

                // AddTime is copied only when it has text, so a NULL AddTime leaves the model
                // default.
                if (ds.Tables[0].Rows[0]["AddTime"].ToString() != "")
                {
                    model.AddTime = ds.Tables[0].Rows[0]["AddTime"].ToString();
                }
                return model;
            }
            else
            {

                return null;
            }
        }
       
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from T_Placard ");
            // strWhere is inserted verbatim; blank text lists every notice, highest ID first.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by ID desc");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }       
        #endregion  BasicMethod

        #region  ExtensionMethod

        /// <summary>
        /// 显示系统公告
        /// </summary>
        public System.Data.DataSet ShowSystemPlacard(int count)
        {
            StringBuilder strSql = new StringBuilder();
            // count sets the row limit, so count = 5 returns the five notices with the highest
            // IDs, and count = 0 returns an empty table.
            strSql.Append("select top " + count.ToString() + " * from T_Placard ");            
            strSql.Append(" order by ID desc ");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }

        public string GetPlacardCount()
        {
            StringBuilder strSql = new StringBuilder();
            // count(*) always returns exactly one row, so the scalar holds the number, and
            // ToString turns it into digits such as "12".
            strSql.Append("select count(*)  from T_Placard");
            string placardcount = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql.ToString()).ToString();
            // Empty text maps to "0", so callers get digits in that case too.
            if (placardcount == string.Empty)
                return "0";
            else
                return placardcount;
        }
        #endregion  ExtensionMethod
    }
}
