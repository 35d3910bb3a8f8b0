/*
 * Stores and reads slide entries in the blog_slide table through SqlHelper, using the connection
 * string from the SQLConnString setting. Add and Update send title, link and picture as parameters
 * but write addtime, orderid and id directly into the SQL text. GetModel, GetList and ShowSlide
 * read the rows back, and the list queries sort newest addtime first, then by orderid.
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
	/// 数据访问类:st_Slide 的摘要说明。
	/// </summary>
	public class st_slide
	{
		/// <summary>
		/// Read once from the SQLConnString application setting and shared by every query in this
		/// class.
		/// </summary>
		public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        

		/// <summary>
		/// 增加一条记录
		/// </summary>
		public void Add(WelvaVan.CMS.Model.mblog_slide model)
		{
			
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("insert into blog_slide(");
			strSql.Append("title,linkurl,picurl,addtime,orderid");
			strSql.Append(")");
			strSql.Append(" values (");
			strSql.Append("@title,");
			strSql.Append("@linkurl,");
			strSql.Append("@picurl,");
			// addtime is written in its default string form inside quotes and orderid as bare
			// digits, so the database must accept that date text in the current culture's format.
			strSql.Append("'"+model.addtime+"',");
			strSql.Append(""+model.orderid+"");
			strSql.Append(")");
			SqlParameter[] parms = {
				new SqlParameter("@title", model.title ?? ""),
				new SqlParameter("@linkurl", model.linkurl ?? ""),
				new SqlParameter("@picurl", model.picurl ?? "")
			};
			// The catch only rethrows, so any failure from ExecuteNonQuery reaches the caller with
			// its original stack.
			try
			{
				SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString(),parms);
			}
			catch
			{
				throw;
			}	
		}


		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(WelvaVan.CMS.Model.mblog_slide model)
		{
			
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("update blog_slide set ");
			strSql.Append("title=@title,");
			strSql.Append("linkurl=@linkurl,");
			strSql.Append("picurl=@picurl,");
			strSql.Append("addtime='"+model.addtime+"',");
			strSql.Append("orderid="+model.orderid+"");
			// The row is chosen by model.id, and every listed column is overwritten, including
			// addtime and orderid.
			strSql.Append(" where id="+model.id+"");
			SqlParameter[] parms = {
				new SqlParameter("@title", model.title ?? ""),
				new SqlParameter("@linkurl", model.linkurl ?? ""),
				new SqlParameter("@picurl", model.picurl ?? "")
			};
			try
			{
				SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString(),parms);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete blog_slide ");
			strSql.Append(" where id="+id);
			try
			{
				SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString());
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// 根据幻灯片ID,得到一个对象实体
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public  WelvaVan.CMS.Model.mblog_slide GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * from blog_slide ");
			strSql.Append(" where id="+id);
			WelvaVan.CMS.Model.mblog_slide model=new WelvaVan.CMS.Model.mblog_slide();
			DataSet ds=SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
			// id is set from the argument before the lookup, but the model is returned only when a
			// row exists; otherwise the result is null.
			model.id=id;
			if(ds.Tables[0].Rows.Count>0)
			{
				model.title=ds.Tables[0].Rows[0]["title"].ToString();
				model.linkurl=ds.Tables[0].Rows[0]["linkurl"].ToString();
				model.picurl=ds.Tables[0].Rows[0]["picurl"].ToString();
				// addtime and orderid are parsed only when the column text is non-empty, so a NULL
				// column leaves the model's default value.
				if(ds.Tables[0].Rows[0]["addtime"].ToString()!="")
				{
					model.addtime=DateTime.Parse(ds.Tables[0].Rows[0]["addtime"].ToString());
				}
				if(ds.Tables[0].Rows[0]["orderid"].ToString()!="")
				{
					model.orderid=int.Parse(ds.Tables[0].Rows[0]["orderid"].ToString());
				}
				return model;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 根据查询条件得到幻灯片列表
		/// </summary>
		/// <param name="strWhere"></param>
		/// <returns></returns>
		public  DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * from blog_slide ");
			// strWhere is appended as raw SQL after where; for example, orderid>2 gives select *
			// from blog_slide  where orderid>2 order by addtime desc,orderid. A blank string
			// returns all rows, and null throws because Trim is called on it.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by addtime desc,orderid ");
			return SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
		}

		/// <summary>
		/// 显示图片列表
		/// </summary>
		/// <returns></returns>
		public DataSet ShowSlide(int n)
		{
			StringBuilder strSql=new StringBuilder();
			// An n of 0 returns every slide. Any other value becomes a top n limit, so n = 5
			// returns at most five slides, newest addtime first.
			if (n == 0 )
				strSql.Append("select * from blog_slide order by addtime desc,orderid");
			else
				strSql.Append("select top "+n+" * from blog_slide order by addtime desc,orderid");
			return SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
		}


	}
}
