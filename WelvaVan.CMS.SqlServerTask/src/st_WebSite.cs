/*
 * Reads and writes site settings through SqlHelper. Add, Update(model) and GetList work on the
 * t_website table, while GetModel and the single-column getters and setters work on blog_config.
 * The getters take one column through ExecuteScalar with no where clause and return empty text
 * when the helper gives null. The setters write one column with no where clause, so they change
 * every row of blog_config. Most write paths catch SqlException and rethrow a plain Exception that
 * carries only the message. Every call uses the shared static connection string, so instances hold
 * no state.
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
	/// 配置管理，对应的表blog_config
	/// </summary>
	public class st_WebSite
	{
        public st_WebSite()
		{}
        /// <summary>
        /// Read once from the SQLConnString app setting when the type is first used, and shared by
        /// all instances.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];
        #region  BasicMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(WelvaVan.CMS.Model.mt_website model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into t_website(");
			// This names 32 columns; the values appended below are matched by position, so any
			// column added or moved here must be added or moved at the same place in the values
			// list.
			strSql.Append("site_name,site_title,subtitle,site_url,site_domain,site_keyword,site_email,site_copyright,tblogscount,yBlogsCount,AllBlogCount,CommentCount,UserCount,Score_Login,Score_Post,Score_Comment,Score_DelPost,Score_Reg,is_enreg,site_friends,log_count,comment_count,message_count,user_count,reg_text,lockip,is_code_reg,is_code_login,is_code_comment,is_code_addblog,sitecount,ischeck");
			strSql.Append(")");
			strSql.Append(" values (");
			// Text columns use parameters, and each null string is replaced with string.Empty
			// below, so these columns receive empty text instead of no value.
			strSql.Append("@site_name,");
			strSql.Append("@site_title,");
			strSql.Append("@subtitle,");
			strSql.Append("@site_url,");
			strSql.Append("@site_domain,");
			strSql.Append("@site_keyword,");
			strSql.Append("@site_email,");
			strSql.Append("@site_copyright,");
			// Counter, score and flag fields are written into the statement as their ToString
			// text, one per column in the same order as the list above.
			strSql.Append("" + model.tblogscount + ",");
			strSql.Append("" + model.yBlogsCount + ",");
			strSql.Append("" + model.AllBlogCount + ",");
			strSql.Append("" + model.CommentCount + ",");
			strSql.Append("" + model.UserCount + ",");
			strSql.Append("" + model.Score_Login + ",");
			strSql.Append("" + model.Score_Post + ",");
			strSql.Append("" + model.Score_Comment + ",");
			strSql.Append("" + model.Score_DelPost + ",");
			strSql.Append("" + model.Score_Reg + ",");
			strSql.Append("" + model.is_enreg + ",");
			strSql.Append("@site_friends,");
			strSql.Append("" + model.log_count + ",");
			strSql.Append("" + model.comment_count + ",");
			strSql.Append("" + model.message_count + ",");
			strSql.Append("" + model.user_count + ",");
			strSql.Append("@reg_text,");
			strSql.Append("@lockip,");
			strSql.Append("" + model.is_code_reg + ",");
			strSql.Append("" + model.is_code_login + ",");
			strSql.Append("" + model.is_code_comment + ",");
			strSql.Append("" + model.is_code_addblog + ",");
			strSql.Append("" + model.sitecount + ",");
			// ischeck is the last value, so it has no trailing comma; the closing parenthesis
			// follows.
			strSql.Append("" + model.ischeck + "");
			strSql.Append(")");
			// These 11 parameters match the 11 @ placeholders in the values list; SqlClient binds
			// them by name, so their order here does not matter.
			SqlParameter[] parameters = {
				new SqlParameter("@site_name", (object)model.site_name ?? string.Empty),
				new SqlParameter("@site_title", (object)model.site_title ?? string.Empty),
				new SqlParameter("@subtitle", (object)model.subtitle ?? string.Empty),
				new SqlParameter("@site_url", (object)model.site_url ?? string.Empty),
				new SqlParameter("@site_domain", (object)model.site_domain ?? string.Empty),
				new SqlParameter("@site_keyword", (object)model.site_keyword ?? string.Empty),
				new SqlParameter("@site_email", (object)model.site_email ?? string.Empty),
				new SqlParameter("@site_copyright", (object)model.site_copyright ?? string.Empty),
				new SqlParameter("@site_friends", (object)model.site_friends ?? string.Empty),
				new SqlParameter("@reg_text", (object)model.reg_text ?? string.Empty),
				new SqlParameter("@lockip", (object)model.lockip ?? string.Empty)
			};
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            catch (System.Data.SqlClient.SqlException E)
            {
                // The caller receives a plain Exception with the same message; the SqlException
                // type, error number and stack trace are not passed on.
                throw new Exception(E.Message);
            }
           
		}

        /// <summary>
        /// Runs the given text as a complete SQL command with no parameters; it is not limited to
        /// t_website or to updates.
        /// </summary>
        public void Update(string str)
        {
            try
            {
                // A null str throws NullReferenceException here, before anything reaches the
                // database.
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, str.ToString());
            }
            catch (System.Data.SqlClient.SqlException E)
            {
                throw new Exception(E.Message);
            }
        }

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(WelvaVan.CMS.Model.mt_website model)
		{
			StringBuilder strSql=new StringBuilder();
			// Only the seven site text columns are set; subtitle and every counter, score and flag
			// column keep their stored values.
			strSql.Append("update t_website set ");
			strSql.Append("site_name=@site_name,");
			strSql.Append("site_title=@site_title,");
			strSql.Append("site_url=@site_url,");
			strSql.Append("site_domain=@site_domain,");
			strSql.Append("site_keyword=@site_keyword,");
			strSql.Append("site_email=@site_email,");
			strSql.Append("site_copyright=@site_copyright");
			// The row is picked by id, with model.id placed inside single quotes as text.
			strSql.Append(" where id='" + model.id + "'");
			SqlParameter[] parameters = {
				new SqlParameter("@site_name", (object)model.site_name ?? string.Empty),
				new SqlParameter("@site_title", (object)model.site_title ?? string.Empty),
				new SqlParameter("@site_url", (object)model.site_url ?? string.Empty),
				new SqlParameter("@site_domain", (object)model.site_domain ?? string.Empty),
				new SqlParameter("@site_keyword", (object)model.site_keyword ?? string.Empty),
				new SqlParameter("@site_email", (object)model.site_email ?? string.Empty),
				new SqlParameter("@site_copyright", (object)model.site_copyright ?? string.Empty)
			};
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            catch (System.Data.SqlClient.SqlException E)
            {
                throw new Exception(E.Message);
            }
		}
		#endregion  BasicMethod

        #region  ExtensionMethod
        /// <summary>
        /// 得到系统公告
        /// </summary>
        public string ShowPlacard()    
		{
			// There is no where clause, so the value comes from the first row the server returns.
			// A NULL column comes back as DBNull, whose ToString is empty text, so both null cases
			// end in "".
			string strSql="select  site_placard from blog_config ";
			object obj=SqlHelper.ExecuteScalar(sqlConnectionString,CommandType.Text,strSql);
			if(obj==null)
			{
				return "";
			}
			else
			{			
                return obj.ToString();
			}
		}
        /// <summary>
        /// 更新系统公告
        /// </summary>
        public void UpdatePlacard(string placard)    
		{
			// With no where clause, every row of blog_config gets the new text; a null placard is
			// stored as empty text.
			string strSql="update blog_config set site_placard=@site_placard";
            SqlParameter[] parameters = {
                new SqlParameter("@site_placard", (object)placard ?? string.Empty)
            };
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql, parameters);
            }
            catch (System.Data.SqlClient.SqlException E)
            {
                throw new Exception(E.Message);
            }

		}
        /// <summary>
        /// 获取友情链接
        /// </summary>
        public string GetFriend()   
		{
			// Same pattern as ShowPlacard: first row's site_friends, or "" when the helper returns
			// null.
			string strSql="select site_friends from blog_config ";
			object obj=SqlHelper.ExecuteScalar(sqlConnectionString,CommandType.Text,strSql);
			if(obj==null)
			{
				return "";
			}
			else
			{			
                return obj.ToString();
			}
		}
        /// <summary>
        /// 获取版本所有信息
        /// </summary>
        public string GetCopyRight()   
		{
			// Reads site_copyright from the first returned row of blog_config.
			string strSql="select site_copyright from blog_config ";
			object obj=SqlHelper.ExecuteScalar(sqlConnectionString,CommandType.Text,strSql);
			if(obj==null)
			{
				return "";
			}
			else
			{			
                return obj.ToString();
			}
		}
        /// <summary>
        /// Returns the first row's site_title, or "" when the helper returns null.
        /// </summary>
        public string GetSiteTitle()        
		{
			string strSql="select site_title from blog_config ";
			object obj=SqlHelper.ExecuteScalar(sqlConnectionString,CommandType.Text,strSql);
			if(obj==null)
			{
				return "";
			}
			else
			{			
                return obj.ToString();
			}
		}
        /// <summary>
        /// 获取站点名称
        /// </summary>
        public string GetSiteName()     
		{
			// Reads site_name from blog_config the same way as the other single-column getters.
			string strSql="select site_name from blog_config ";
			object obj=SqlHelper.ExecuteScalar(sqlConnectionString,CommandType.Text,strSql);
			if(obj==null)
			{
				return "";
			}
			else
			{			
                return obj.ToString();
			}
		}
        /// <summary>
        /// 更新友情链接
        /// </summary>
        public void UpdateFriend(string friend)     
		{
			// Sets site_friends on every row of blog_config; a null friend becomes empty text.
			string strSql="update blog_config set site_friends=@site_friends";
            SqlParameter[] parameters = {
                new SqlParameter("@site_friends", (object)friend ?? string.Empty)
            };
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql, parameters);
            }
            catch (System.Data.SqlClient.SqlException E)
            {
                throw new Exception(E.Message);
            }

		}
        /// <summary>
        /// 更新IP计数
        /// </summary>
        public void UpdateSiteCount(int count)   
		{
			// count is written into the statement as its integer text, for example 120 gives
			// update blog_config set sitecount=120, applied to every row.
			string strSql="update blog_config set sitecount=" + count + "";
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql);
            }
            catch (System.Data.SqlClient.SqlException E)
            {
                throw new Exception(E.Message);
            }

		}
        /// <summary>
        /// 获取站点URL
        /// </summary>
        public string GetSiteUrl()      
		{
			// Returns the first row's site_url, or "" when the helper returns null.
			string strSql="select site_url from blog_config ";
			object obj=SqlHelper.ExecuteScalar(sqlConnectionString,CommandType.Text,strSql);
			if(obj==null)
			{
				return "";
			}
			else
			{			
                return obj.ToString();
			}
		}
     
        #endregion ExtensionMethod

        #region 管理统计需要用的赋值
        /// <summary>
        /// 得到统计信息
        /// </summary>
        public WelvaVan.CMS.Model.mt_website GetModel()
        {
            StringBuilder strSql = new StringBuilder();
            // All columns of blog_config are loaded, and only the first row is mapped.
            strSql.Append("select * from blog_config ");
            WelvaVan.CMS.Model.mt_website model = new WelvaVan.CMS.Model.mt_website();
            DataSet ds = SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
            // No row gives null. Text columns are copied as their ToString text, so a NULL becomes
            // empty text. Integer columns with empty text are skipped and keep their model
            // defaults, and other text goes through int.Parse. A column name missing from the
            // result throws when it is looked up.
            if (ds.Tables[0].Rows.Count > 0)
            {

              
                model.site_name = ds.Tables[0].Rows[0]["site_name"].ToString();
                model.site_title = ds.Tables[0].Rows[0]["site_title"].ToString();
                model.subtitle = ds.Tables[0].Rows[0]["subtitle"].ToString();
                model.site_url = ds.Tables[0].Rows[0]["site_url"].ToString();
                model.site_domain = ds.Tables[0].Rows[0]["site_domain"].ToString();
                model.site_keyword = ds.Tables[0].Rows[0]["site_keyword"].ToString();
                model.site_email = ds.Tables[0].Rows[0]["site_email"].ToString();
                model.site_copyright = ds.Tables[0].Rows[0]["site_copyright"].ToString();
                if (ds.Tables[0].Rows[0]["tblogscount"].ToString() != "")
                {
                    model.tblogscount =int.Parse( ds.Tables[0].Rows[0]["tblogscount"].ToString());
                }
                if (ds.Tables[0].Rows[0]["yBlogsCount"].ToString() != "")
                {
                    model.yBlogsCount = int.Parse(ds.Tables[0].Rows[0]["yBlogsCount"].ToString());
                }
                if (ds.Tables[0].Rows[0]["AllBlogCount"].ToString() != "")
                {
                    model.AllBlogCount = int.Parse(ds.Tables[0].Rows[0]["AllBlogCount"].ToString());
                }
                if (ds.Tables[0].Rows[0]["CommentCount"].ToString() != "")
                {
                    model.CommentCount = int.Parse(ds.Tables[0].Rows[0]["CommentCount"].ToString());
                }
                if (ds.Tables[0].Rows[0]["UserCount"].ToString() != "")
                {
                    model.UserCount = int.Parse(ds.Tables[0].Rows[0]["UserCount"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Score_Login"].ToString() != "")
                {
                    model.Score_Login = int.Parse(ds.Tables[0].Rows[0]["Score_Login"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Score_Post"].ToString() != "")
                {
                    model.Score_Post = int.Parse(ds.Tables[0].Rows[0]["Score_Post"].ToString());
                }
                // DataTable column lookup falls back to a case-insensitive match, so
                // "Score_comment" finds a Score_Comment column.
                if (ds.Tables[0].Rows[0]["Score_comment"].ToString() != "")
                {
                    model.Score_Comment = int.Parse(ds.Tables[0].Rows[0]["Score_comment"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Score_DelPost"].ToString() != "")
                {
                    model.Score_DelPost = int.Parse(ds.Tables[0].Rows[0]["Score_DelPost"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Score_Reg"].ToString() != "")
                {
                    model.Score_Reg = int.Parse(ds.Tables[0].Rows[0]["Score_Reg"].ToString());
                }
                if (ds.Tables[0].Rows[0]["is_enreg"].ToString() != "")
                {
                    model.is_enreg =int.Parse( ds.Tables[0].Rows[0]["is_enreg"].ToString());
                }
                model.site_friends = ds.Tables[0].Rows[0]["site_friends"].ToString();
                if (ds.Tables[0].Rows[0]["log_count"].ToString() != "")
                {
                    model.log_count = int.Parse(ds.Tables[0].Rows[0]["log_count"].ToString());
                }
                if (ds.Tables[0].Rows[0]["comment_count"].ToString() != "")
                {
                    model.comment_count = int.Parse(ds.Tables[0].Rows[0]["comment_count"].ToString());
                }
                if (ds.Tables[0].Rows[0]["message_count"].ToString() != "")
                {
                    model.message_count =int.Parse( ds.Tables[0].Rows[0]["message_count"].ToString());
                }
                if (ds.Tables[0].Rows[0]["user_count"].ToString() != "")
                {
                    model.user_count = int.Parse(ds.Tables[0].Rows[0]["user_count"].ToString());
                }
                model.reg_text = ds.Tables[0].Rows[0]["reg_text"].ToString();
                model.lockip = ds.Tables[0].Rows[0]["lockip"].ToString();                
                if (ds.Tables[0].Rows[0]["is_code_reg"].ToString() != "")
                {
                    model.is_code_reg = int.Parse(ds.Tables[0].Rows[0]["is_code_reg"].ToString());
                }
                if (ds.Tables[0].Rows[0]["is_code_login"].ToString() != "")
                {
                    model.is_code_login = int.Parse(ds.Tables[0].Rows[0]["is_code_login"].ToString());
                }
                if (ds.Tables[0].Rows[0]["is_code_comment"].ToString() != "")
                {
                    model.is_code_comment = int.Parse(ds.Tables[0].Rows[0]["is_code_comment"].ToString());
                }
                if (ds.Tables[0].Rows[0]["is_code_addblog"].ToString() != "")
                {
                    model.is_code_addblog = int.Parse(ds.Tables[0].Rows[0]["is_code_addblog"].ToString());
                }
                if (ds.Tables[0].Rows[0]["sitecount"].ToString() != "")
                {
                    // ischeck and id are not read here, so they keep their model defaults.
                    model.sitecount = int.Parse(ds.Tables[0].Rows[0]["sitecount"].ToString());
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
            // strWhere is appended verbatim after where, and blank text leaves the clause out;
            // rows are always ordered by id.
            strSql.Append("select * from t_website ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by id ");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }

        #endregion

        #region 扩展方法
        /// <summary>
        /// 更新页面显示数计数
        /// </summary>
        public void UpdateContentNum(string contentnum)
        {
            StringBuilder strSql = new StringBuilder();
            // contentnum is stored as a string parameter on every row of blog_config; null becomes
            // empty text.
            strSql.Append("update blog_config set contentnum=@contentnum");
            SqlParameter[] parameters = {
                new SqlParameter("@contentnum", (object)contentnum ?? string.Empty)
            };
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            catch (System.Data.SqlClient.SqlException E)
            {
                throw new Exception(E.Message);
            }

        }
        /// <summary>
        /// 更新访问数计数
        /// </summary>
        public void UpdateVisitNum(string visitnum)
        {
            StringBuilder strSql = new StringBuilder();
            // visitnum goes in as a string parameter on every row, with null turned into empty
            // text.
            strSql.Append("update blog_config set visitnum=@visitnum");
            SqlParameter[] parameters = {
                new SqlParameter("@visitnum", (object)visitnum ?? string.Empty)
            };
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            catch (System.Data.SqlClient.SqlException E)
            {
                throw new Exception(E.Message);
            }

        }
        /// <summary>
        /// 更新积分管理
        /// </summary>
        public void UpdateScore(string score)
        {
            StringBuilder strSql=new StringBuilder();
            // The whole score setting is stored as one string in scoreset on every row of
            // blog_config.
            strSql.Append("update blog_config set scoreset=@scoreset");
            SqlParameter[] parameters = {
                new SqlParameter("@scoreset", (object)score ?? string.Empty)
            };
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
            }
            catch (System.Data.SqlClient.SqlException E)
            {
                throw new Exception(E.Message);
            }
            
        }
        /// <summary>
        /// 升级用户配置表
        /// </summary>
        public void UpUserCount()
        {
            StringBuilder strSql = new StringBuilder();
            // The increment happens inside the statement, so the current UserCount is never read
            // first; every row of blog_config goes up by one.
            strSql.Append("update blog_config set UserCount=UserCount+1");
            try
            {
                SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString());
            }
            catch (System.Data.SqlClient.SqlException E)
            {
                throw new Exception(E.Message);
            }

        }
        #endregion
    }
}
