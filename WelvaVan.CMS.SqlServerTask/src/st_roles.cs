/*
 * Reads and writes rows of the blog_Roles table through SqlHelper, building each statement as text
 * and sharing one static connection string. Description always travels as a parameter, while
 * RoleID is written into the SQL as digits. Each write catches exceptions only to rethrow them
 * unchanged, so the original exception and its stack reach the caller.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using WelvaVan.CMS.IDbTask;
using WelvaVan.CMS.Model;
using System.Configuration;
namespace WelvaVan.CMS.SqlServerTask
{
	/// <summary>
	/// 数据访问类:st_roles
	/// </summary>
	public class st_roles
	{
        /// <summary>
        /// Loaded once from the SQLConnString app setting; it is null if that key is missing.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];
 		public st_roles()
		{}
		#region  BasicMethod

		
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(WelvaVan.CMS.Model.mblog_Roles model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into blog_Roles(");
			strSql.Append("Description");
			strSql.Append(")");
			strSql.Append(" values (");
			strSql.Append("@Description");
			strSql.Append(")");
			// A null Description is stored as an empty string, not NULL.
			SqlParameter[] parameters = { new SqlParameter("@Description", (object)model.Description ?? string.Empty) };
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            catch
            {
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(WelvaVan.CMS.Model.mblog_Roles model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update blog_Roles set ");
			strSql.Append("Description=@Description");
			// For RoleID 5 the statement ends with where RoleID=5. If no row matches, nothing is
			// updated and no error is raised.
			strSql.Append(" where RoleID="+model.RoleID+"");
			SqlParameter[] parameters = { new SqlParameter("@Description", (object)model.Description ?? string.Empty) };
			try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            catch
            {
                throw;
            }
            
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
        public void Delete(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete blog_Roles ");
			// No row count is checked, so an unknown ID deletes nothing and raises no error.
			strSql.Append(" where RoleID="+ID+"" );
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
		/// 得到一个对象实体
		/// </summary>
        public WelvaVan.CMS.Model.mblog_Roles GetModel(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * from blog_Roles ");
			strSql.Append(" where RoleID="+ID+"" );
			WelvaVan.CMS.Model.mblog_Roles model=new WelvaVan.CMS.Model.mblog_Roles();
			DataSet ds=SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
            model.RoleID = ID;
            if (ds.Tables[0].Rows.Count > 0)
			{
				
				// A DBNull RoleID gives an empty string here, so the ID passed in as the argument
				// stays in the model.
				if(ds.Tables[0].Rows[0]["RoleID"].ToString()!="")
				{
					model.RoleID=int.Parse(ds.Tables[0].Rows[0]["RoleID"].ToString());
				}
				model.Description=ds.Tables[0].Rows[0]["Description"].ToString();
				return model;
			}
			else
			{
				// When no role has that ID, the result is null.
				return null;
			}
		}


		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * from blog_Roles ");
			// strWhere must not be null because Trim is called on it. Blank text returns all
			// roles, ordered by RoleID.
			if(strWhere.Trim()!="" )
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by RoleID ");
			return SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
