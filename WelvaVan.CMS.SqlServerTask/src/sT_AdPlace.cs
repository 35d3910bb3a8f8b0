/*
 * Runs SQL against the T_AdPlace table through SqlHelper and maps rows to and from mT_AdPlace. Add
 * and Update build their statements one field at a time and include only the model fields that are
 * not null. String fields go through named parameters, while boardid, AdRate, Maxads and useup are
 * written into the SQL text as their ToString values. GetModel reads one row by boardid back into
 * a model, and the two GetList overloads return a DataSet using filter and ordering text from the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using WelvaVan.CMS.Model;
using System.Configuration;
namespace WelvaVan.CMS.SqlServerTask
{
	/// <summary>
	/// 数据访问类:T_AdPlace
	/// </summary>
	public class sT_AdPlace
	{
		public sT_AdPlace()
		{}
		#region  BasicMethod

        /// <summary>
        /// Read once from the SQLConnString app setting when the type is first used, then shared by
        /// every instance and every call.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(WelvaVan.CMS.Model.mT_AdPlace model)
		{
			StringBuilder strSql=new StringBuilder();
			// strSql1 collects the column list and strSql2 the matching value list; each branch
			// appends to both, so the nth column lines up with the nth value.
			StringBuilder strSql1=new StringBuilder();
			StringBuilder strSql2=new StringBuilder();
			List<SqlParameter> parameters = new List<SqlParameter>();
			// A column is added only when its model field is not null, so any column left out of
			// the insert takes whatever the table gives it.
			if (model.boardid != null)
			{
				strSql1.Append("boardid,");
				strSql2.Append(""+model.boardid+",");
			}
			if (model.BoardName != null)
			{
				strSql1.Append("BoardName,");
				strSql2.Append("@BoardName,");
				parameters.Add(new SqlParameter("@BoardName", model.BoardName));
			}
			if (model.Readme != null)
			{
				strSql1.Append("Readme,");
				strSql2.Append("@Readme,");
				parameters.Add(new SqlParameter("@Readme", model.Readme));
			}
			if (model.AdRate != null)
			{
				strSql1.Append("AdRate,");
				strSql2.Append(""+model.AdRate+",");
			}
			if (model.FileName != null)
			{
				strSql1.Append("FileName,");
				strSql2.Append("@FileName,");
				parameters.Add(new SqlParameter("@FileName", model.FileName));
			}
			if (model.Maxads != null)
			{
				strSql1.Append("Maxads,");
				strSql2.Append(""+model.Maxads+",");
			}
			if (model.useup != null)
			{
				strSql1.Append("useup,");
				strSql2.Append(""+model.useup+",");
			}
			// Example: a model with only BoardName = "Top" and AdRate = 3 becomes insert into
			// T_AdPlace(BoardName,AdRate) values (@BoardName,3).
			strSql.Append("insert into T_AdPlace(");
			// Remove drops the trailing comma; if every field was null, the builder is empty,
			// Length-1 is -1 and Remove throws ArgumentOutOfRangeException before any SQL is sent.
			strSql.Append(strSql1.ToString().Remove(strSql1.Length-1));
			strSql.Append(")");
			strSql.Append(" values (");
			strSql.Append(strSql2.ToString().Remove(strSql2.Length-1));
			strSql.Append(")");
			SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters.ToArray());
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(WelvaVan.CMS.Model.mT_AdPlace model)
		{
			StringBuilder strSql=new StringBuilder();
			List<SqlParameter> parameters = new List<SqlParameter>();
			strSql.Append("update T_AdPlace set ");
            // boardid never goes in the set list; it only picks the row in the where clause
            // appended below.
            if (model.BoardName != null)
			{
				strSql.Append("BoardName=@BoardName,");
				parameters.Add(new SqlParameter("@BoardName", model.BoardName));
			}
			if (model.Readme != null)
			{
				strSql.Append("Readme=@Readme,");
				parameters.Add(new SqlParameter("@Readme", model.Readme));
			}
			if (model.AdRate != null)
			{
				strSql.Append("AdRate="+model.AdRate+",");
			}
			if (model.FileName != null)
			{
				strSql.Append("FileName=@FileName,");
				parameters.Add(new SqlParameter("@FileName", model.FileName));
			}
			if (model.Maxads != null)
			{
				strSql.Append("Maxads="+model.Maxads+",");
			}
			if (model.useup != null)
			{
				strSql.Append("useup="+model.useup+",");
			}
            // This strips the comma left by the last assignment; with no field set there is no
            // comma, n is -1 and Remove throws ArgumentOutOfRangeException.
            int n = strSql.ToString().LastIndexOf(",");
            strSql.Remove(n, 1);
            strSql.Append(" where boardid=" + model.boardid + "");
            int rows = SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters.ToArray());
            // true means at least one row had this boardid; false means none matched.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
        public bool Delete(int boardid)
		{			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from T_AdPlace ");
			strSql.Append(" where boardid=@boardid");
            int rows = SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), new SqlParameter("@boardid", boardid));

            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public WelvaVan.CMS.Model.mT_AdPlace GetModel(int boardid)
		{			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1  ");
			strSql.Append(" boardid,BoardName,Readme,AdRate,FileName,Maxads,useup ");
			strSql.Append(" from T_AdPlace ");
			strSql.Append(" where boardid=@boardid");
			WelvaVan.CMS.Model.mT_AdPlace model=new WelvaVan.CMS.Model.mT_AdPlace();
            DataSet ds = SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString(), new SqlParameter("@boardid", boardid));

			// No row gives null. For integer columns, a DBNull value turns into empty text through
			// ToString and is skipped, so that field keeps its model default.
			if(ds.Tables[0].Rows.Count>0)
			{				
				if(ds.Tables[0].Rows[0]["boardid"].ToString()!="")
				{
					model.boardid=int.Parse(ds.Tables[0].Rows[0]["boardid"].ToString());
				}
				model.BoardName=ds.Tables[0].Rows[0]["BoardName"].ToString();
				model.Readme=ds.Tables[0].Rows[0]["Readme"].ToString();
				if(ds.Tables[0].Rows[0]["AdRate"].ToString()!="")
				{
					model.AdRate=int.Parse(ds.Tables[0].Rows[0]["AdRate"].ToString());
				}
				model.FileName=ds.Tables[0].Rows[0]["FileName"].ToString();
				if(ds.Tables[0].Rows[0]["Maxads"].ToString()!="")
				{
					model.Maxads=int.Parse(ds.Tables[0].Rows[0]["Maxads"].ToString());
				}
				if(ds.Tables[0].Rows[0]["useup"].ToString()!="")
				{
					model.useup=int.Parse(ds.Tables[0].Rows[0]["useup"].ToString());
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
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select boardid,BoardName,Readme,AdRate,FileName,Maxads,useup ");
			strSql.Append(" FROM T_AdPlace ");
			// strWhere is inserted as is after where; blank or whitespace text leaves the clause
			// out, and null throws from Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of zero or less leaves out top and returns every matching row; Top = 5 with
			// filedOrder = "boardid" gives select top 5 ... order by boardid.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" boardid,BoardName,Readme,AdRate,FileName,Maxads,useup ");
			strSql.Append(" FROM T_AdPlace ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// order by is always appended, so filedOrder must hold a non-empty ordering
			// expression.
			strSql.Append(" order by " + filedOrder);
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
		}

		#endregion  BasicMethod

	}
}
