/*
 * Reads and writes the T_COMMENT table through SqlHelper, and every query uses the connection
 * string held in the shared static field. There are two insert paths. Add writes the
 * articleId/content/State column set and returns the new identity. AddR writes the
 * GoodsId/commenttime/commentcont column set with AuditState fixed to '0'. Update later sets
 * AuditState, AuditTime and AuditId on one row, and GetValue lists a goods id's rows whose
 * auditstate equals the configured Auditstate setting. UpdateCommentcount recounts an article's
 * comments into T_article.commenthits, so it belongs after inserts or deletes that change that
 * count.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using WelvaVan.CMS.IDbTask;
using WelvaVan.CMS.Model;
namespace WelvaVan.CMS.SqlServerTask
{
	/// <summary>
	/// 数据访问类:st_Comment 的摘要说明。
	/// </summary>
	public class st_Comment
	{
		/// <summary>
		/// Read from the SQLConnString application setting when the type is first used, and shared
		/// by every method in this class.
		/// </summary>
		public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        /// <summary>
        /// The audit state that GetValue requires of the rows it returns; when the setting is
        /// missing, GetValue sends an empty string in its place.
        /// </summary>
        public static readonly string Auditstate = ConfigurationManager.AppSettings["Auditstate"];

		public st_Comment()
		{}


		/// <summary>
		/// Returns true when at least one T_COMMENT row has this articleId and UserName. A null or
		/// DBNull scalar counts as zero, so the result is then false. Null model fields are sent as
		/// empty strings, so a null username only matches rows whose UserName is the empty string.
		/// </summary>
		public bool Exists(WelvaVan.CMS.Model.mt_comment model)
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from T_COMMENT");
            strSql.Append(" where articleId=@articleid and UserName=@username ");
            SqlParameter[] parms = {
                new SqlParameter("@articleid", model.articleid ?? ""),
                new SqlParameter("@username", model.username ?? "")
            };
            object obj = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql.ToString(), parms);
            int count;
            if (obj == null || obj == DBNull.Value)
            {
                count = 0;
            }
            else
            {
                count = int.Parse(obj.ToString());
            }
            if (count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
		}


		/// <summary>
		/// 增加一条记录
		/// </summary>
		public int Add(WelvaVan.CMS.Model.mt_comment model)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into T_COMMENT(");
            strSql.Append("articleId,UserName,addtime,commentgrade,content,State,audittime,auditid,IpAddress,type");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append("@articleid,");
            strSql.Append("@username,");
            strSql.Append("@addtime,");
            strSql.Append("@commentgrade,");
            strSql.Append("@content,");
            strSql.Append("@state,");
            strSql.Append("@audittime,");
            strSql.Append("@auditid,");
            strSql.Append("@ipaddress,");
            strSql.Append("@type");
			strSql.Append(")");
			// The trailing select @@IDENTITY makes the batch return the identity value generated
			// by the insert, and ExecuteScalar hands that value back.
			strSql.Append(";select @@IDENTITY");
            SqlParameter[] parms = {
                new SqlParameter("@articleid", model.articleid ?? ""),
                new SqlParameter("@username", model.username ?? ""),
                new SqlParameter("@addtime", Convert.ToString(model.addtime) ?? ""),
                new SqlParameter("@commentgrade", model.commentgrade ?? ""),
                new SqlParameter("@content", model.content ?? ""),
                new SqlParameter("@state", model.state ?? ""),
                new SqlParameter("@audittime", Convert.ToString(model.audittime) ?? ""),
                new SqlParameter("@auditid", model.auditid ?? ""),
                new SqlParameter("@ipaddress", model.ipaddress ?? ""),
                new SqlParameter("@type", Convert.ToString(model.type) ?? "")
            };
			object obj = SqlHelper.ExecuteScalar(sqlConnectionString,CommandType.Text,strSql.ToString(),parms);
			// When no scalar comes back, the method returns 1 rather than an id. Otherwise the
			// identity, which arrives as a decimal such as 1234, is converted to the int 1234.
			if (obj == null)
			{
				return 1;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}


        /// <summary>
        /// Inserts a comment into the GoodsId/commenttime/commentcont columns, mapping
        /// model.articleid to GoodsId, addtime to commenttime and content to commentcont.
        /// AuditState is written as the literal '0', so a new row starts in that state until Update
        /// changes it; state, auditid and type from the model are not used here.
        /// </summary>
        public void AddR(WelvaVan.CMS.Model.mt_comment model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into T_COMMENT(");
            strSql.Append("GoodsId,UserName,commenttime, commentgrade, commentcont,IpAddress,AuditState");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append("@articleid,");
            strSql.Append("@username,");
            strSql.Append("@addtime,");
            strSql.Append("@commentgrade,");
            strSql.Append("@content,");
            strSql.Append("@ipaddress,");
            strSql.Append("'0'");
            strSql.Append(")");
            SqlParameter[] parms = {
                new SqlParameter("@articleid", model.articleid ?? ""),
                new SqlParameter("@username", model.username ?? ""),
                new SqlParameter("@addtime", Convert.ToString(model.addtime) ?? ""),
                new SqlParameter("@commentgrade", model.commentgrade ?? ""),
                new SqlParameter("@content", model.content ?? ""),
                new SqlParameter("@ipaddress", model.ipaddress ?? "")
            };
            SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parms);
        }

        /// <summary>
        /// Records an audit decision for one comment: it sets AuditState, stamps AuditTime with the
        /// current time and stores UserName in AuditId for the row whose id matches.
        /// </summary>
        public void Update(string id, string UserName, string AuditState)
        {
            // The audit time is built as text from the local clock, short date plus long time in
            // the current culture's formats, and is placed into the SQL text rather than passed as
            // a parameter.
            string time = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update T_COMMENT set ");
            strSql.Append("AuditState=@AuditState,");
            strSql.Append("AuditTime='" + time + "',");
            strSql.Append("AuditId=@UserName");
            strSql.Append(" where id=@id");
            SqlParameter[] parms = {
                new SqlParameter("@AuditState", AuditState ?? ""),
                new SqlParameter("@UserName", UserName ?? ""),
                new SqlParameter("@id", id ?? "")
            };
            SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parms);
        }


		/// <summary>
		/// 跟新文章评论数统计
		/// </summary>
		/// <param name="id"></param>
		public void UpdateCommentcount(string id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update T_article set ");
			// The same @id serves both as the comments' articleid filter and as the article's own
			// id. commenthits becomes the number of T_Comment rows pointing at that article, for
			// example 3 for three comments, and 0 once none remain.
			strSql.Append("commenthits=(select count(*) from T_Comment where articleid=@id) ");
			strSql.Append(" where  id=@id");
			SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString(),new SqlParameter("@id", id ?? ""));
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
        public void Delete(string id)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("delete T_COMMENT ");
			strSql.Append(" where id=@id ");
			// Removes the comment with this id; an id that matches nothing deletes no rows.
			SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString(),new SqlParameter("@id", id ?? ""));
		}

		/// <summary>
		/// 根据评论ID,得到一个对象实体
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
        public WelvaVan.CMS.Model.mt_comment GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// top 1 limits the result to a single row. The int id is concatenated as its decimal
			// digits, for example where id=42.
			strSql.Append("select  top 1 id,GoodsId,UserName,commenttime,commentgrade, Content, AuditState, AuditTime, AuditId,IpAddress from T_COMMENT ");
			strSql.Append(" where id="+id+" ");
            WelvaVan.CMS.Model.mt_comment model = new WelvaVan.CMS.Model.mt_comment();
			DataSet ds=SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
			if(ds.Tables[0].Rows.Count>0)
			{
                // Only id, articleid (taken from the goodsid column), username and commentgrade
                // are copied into the model, and the other selected columns are not read. When no
                // row matches, null is returned instead.
                if (ds.Tables[0].Rows[0]["id"].ToString() != "")
				{
					model.id=int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
                model.articleid = ds.Tables[0].Rows[0]["goodsid"].ToString();
				model.username=ds.Tables[0].Rows[0]["UserName"].ToString();
				model.commentgrade=ds.Tables[0].Rows[0]["commentgrade"].ToString();
                
				return model;
			}
			else
			{
				return null;
			}
		}

        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append("select b.id,b.goodsid,a.goodsname,b.UserName,b.commenttime,b.commentgrade,b.commentcont,b.IpAddress,b.auditstate ");
            // This is an inner join on goodsid, so a comment whose goods id has no t_goods row is
            // left out of the list.
            strSql.Append(" from t_goods a,T_COMMENT b where a.goodsid = b.goodsid ");

            // strWhere is not a SQL clause here but an audit state value. When it is non-blank,
            // only comments whose auditstate equals it are kept; when it is blank, all comments
            // come back. It must not be null, because Trim is called on it.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and b.auditstate = @auditstate");
            }

            strSql.Append(" order by commenttime DESC");
            // The @auditstate parameter is always supplied, even when the filter clause was not
            // added. The list is ordered newest first by commenttime.
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString(), new SqlParameter("@auditstate", strWhere));
        }

        public DataSet GetReport()
        {
            StringBuilder strSql = new StringBuilder();
            // Returns every column of every comment, with no filter or ordering.
            strSql.Append("select * ");
            strSql.Append(" FROM T_COMMENT ");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }

        public DataSet GetValue(string id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select UserName,commentgrade,commentcont,commenttime ");
            // Keeps only rows for this goods id whose auditstate equals the configured Auditstate,
            // newest commenttime first.
            strSql.Append(" FROM T_COMMENT where goodsid=");
            strSql.Append("@id ");
            strSql.Append("and auditstate = @auditstate");
            strSql.Append(" order by commenttime DESC");
            SqlParameter[] parms = {
                new SqlParameter("@id", id ?? ""),
                new SqlParameter("@auditstate", Auditstate ?? "")
            };
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString(), parms);
        }

    }
}
