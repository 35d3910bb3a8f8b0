/*
 * Reads and writes rows of the blog_Permissions table through SqlHelper, building each statement
 * as text. All methods share the one static connection string. Description goes in as a parameter,
 * while the integer keys are written into the SQL as digits. Database errors from the writes reach
 * callers as a plain Exception that carries only the message.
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
	/// 数据访问类:st_Permissions
	/// </summary>
	public class st_Permissions
	{
        /// <summary>
        /// Read once from the SQLConnString app setting when the type is first used; it is null if
        /// that key is missing.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];
        public st_Permissions()
		{}
		#region  BasicMethod

		
		/// <summary>
		/// 增加一条数据
		/// </summary>
        public void Add(WelvaVan.CMS.Model.mblog_Permissions model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into blog_Permissions(");
			strSql.Append("Description,CategoryID");
			strSql.Append(")");
			strSql.Append(" values (");
			strSql.Append("@Description,");
			// CategoryID is an int, so it is written as digits; for CategoryID 3 the text ends
			// with values (@Description,3).
			strSql.Append(""+model.CategoryID+"");
			strSql.Append(")");
			// A null Description is sent as an empty string, so this method never stores NULL in
			// that column.
			SqlParameter[] parameters = { new SqlParameter("@Description", (object)model.Description ?? string.Empty) };
			try 
			{
				SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString(),parameters);
			}
            catch (System.Data.SqlClient.SqlException E)
			{
				// Callers get a plain Exception holding only the message, not the SqlException
				// with its error number.
				throw new Exception(E.Message);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public void Update(WelvaVan.CMS.Model.mblog_Permissions model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update blog_Permissions set ");
			strSql.Append("Description=@Description,");
			strSql.Append("CategoryID="+model.CategoryID+"");
			// No row count is checked, so an unknown PermissionID updates nothing and raises no
			// error.
			strSql.Append(" where PermissionID="+model.PermissionID+"");
			SqlParameter[] parameters = { new SqlParameter("@Description", (object)model.Description ?? string.Empty) };
			try 
			{
				SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString(),parameters);
			}
            catch (System.Data.SqlClient.SqlException E)
			{
              
				throw new Exception(E.Message);
			}
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
        public void Delete(int PermissionID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete blog_Permissions ");
			strSql.Append(" where PermissionID="+PermissionID+"" );
			try 
			{
				SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString());
			}
            catch (System.Data.SqlClient.SqlException E)
			{
				throw new Exception(E.Message);
			}
		}
		

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public WelvaVan.CMS.Model.mblog_Permissions GetModel(int PermissionID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * from blog_Permissions ");
			strSql.Append(" where PermissionID="+PermissionID+"" );
            WelvaVan.CMS.Model.mblog_Permissions model = new WelvaVan.CMS.Model.mblog_Permissions();
			DataSet ds=SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
			model.PermissionID = PermissionID;
            if (ds.Tables[0].Rows.Count > 0)
			{
				
				model.Description=ds.Tables[0].Rows[0]["Description"].ToString();
				// A NULL column comes back as DBNull, whose ToString gives an empty string, so
				// CategoryID then keeps the model's default.
				if(ds.Tables[0].Rows[0]["CategoryID"].ToString()!="")
				{
					model.CategoryID=int.Parse(ds.Tables[0].Rows[0]["CategoryID"].ToString());
				}
				return model;
			}
			else
			{
				// When no row matches, the result is null rather than an empty model.
				return null;
			}
		}


		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * from blog_Permissions ");
			// strWhere must not be null because Trim is called on it. Blank text returns every
			// row; other text follows WHERE unchanged, as in CategoryID=2.
			if(strWhere.Trim()!="" )
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by PermissionID ");
			return SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
