/*
 * Stores and reads rows of the T_Special table by building SQL text and running it through
 * SqlHelper, with every method using the connection string read from app settings. Add and Update
 * turn an mT_Special into an insert or update statement, choosing per field whether to write a
 * value, write null or leave the column out. GetModel does the reverse, copying one row back into
 * an mT_Special, while the list methods return a DataSet from caller-supplied filter and order
 * text. String values pass through SqlText before being quoted into the statement.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using WelvaVan.CMS.Model;
using System.Collections.Generic;
using System.Configuration;
namespace WelvaVan.CMS.SqlServerTask
{	
	/// <summary>
	/// 数据访问类:sT_Special
	/// </summary>
	public class sT_Special
	{
		public sT_Special()
		{}
	    /// <summary>
	    /// Read once from the SQLConnString app setting when the class is first used, and shared by
	    /// every instance and call.
	    /// </summary>
	    public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        /// <summary>
        /// Doubles each single quote so the value stays inside one T-SQL string literal, e.g. it's
        /// becomes it''s; null comes back as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(mT_Special model)
        {
            // strSql1 collects column names and strSql2 the matching values, both in the same
            // order, so a column and its value are always appended together.
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSql1 = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();
            if (model.ChannelID != null)
            {
                strSql1.Append("ChannelID,");
                strSql2.Append("" + model.ChannelID + ",");
            }
            if (model.SpecialName != null)
            {
                strSql1.Append("SpecialName,");
                strSql2.Append("'" + SqlText(model.SpecialName) + "',");
            }
            if (model.Topicformat != null)
            {
                strSql1.Append("Topicformat,");
                strSql2.Append("'" + SqlText(model.Topicformat) + "',");
            }
            if (model.Readme != null)
            {
                strSql1.Append("Readme,");
                strSql2.Append("'" + SqlText(model.Readme) + "',");
            }
            // orders is always written, so both lists are never empty and the trailing comma
            // removal below always has a comma to drop.
            if (true)
            {
                strSql1.Append("orders,");
                strSql2.Append("" + model.orders + ",");
            }
            if (model.Reopen != null)
            {
                strSql1.Append("Reopen,");
                strSql2.Append("" + model.Reopen + ",");
            }
            if (model.SpecialDir != null)
            {
                strSql1.Append("SpecialDir,");
                strSql2.Append("'" + SqlText(model.SpecialDir) + "',");
            }
            if (model.ChangeLink != null)
            {
                strSql1.Append("ChangeLink,");
                strSql2.Append("" + model.ChangeLink + ",");
            }
            if (model.SpecialUrl != null)
            {
                strSql1.Append("SpecialUrl,");
                strSql2.Append("'" + SqlText(model.SpecialUrl) + "',");
            }
            if (model.isUpdate != null)
            {
                strSql1.Append("isUpdate,");
                strSql2.Append("" + model.isUpdate + ",");
            }
            if (model.PicUrl != null)
            {
                strSql1.Append("PicUrl,");
                strSql2.Append("'" + SqlText(model.PicUrl) + "',");
            }
            if (model.SpecialTemplate != null)
            {
                strSql1.Append("specialtemplate,");
                strSql2.Append("'" + SqlText(model.SpecialTemplate) + "',");
            }
            strSql.Append("insert into T_Special(");
            // Drops the final comma from each list, e.g. "SpecialName,orders," becomes
            // "SpecialName,orders".
            strSql.Append(strSql1.ToString().Remove(strSql1.Length - 1));
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(strSql2.ToString().Remove(strSql2.Length - 1));
            strSql.Append(")");
            // The second statement returns the identity value of the new row, which ExecuteScalar
            // hands back as the first column of the first row.
            strSql.Append(";select @@IDENTITY");
            object obj = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql.ToString());
            // A null scalar gives 0; otherwise the identity is converted to the returned int ID.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(mT_Special model)
		{
			StringBuilder strSql=new StringBuilder();			
			strSql.Append("update T_Special set ");
			// Some null fields are written as null here, while SpecialName, SpecialDir and
			// SpecialTemplate are left out when null so their stored values stay unchanged.
			if (model.ChannelID!=null)
			{
				strSql.Append("ChannelID="+model.ChannelID+",");
			}
			else
			{
				strSql.Append("ChannelID= null ,");
			}
			if (model.SpecialName!=null)
			{
				strSql.Append("SpecialName='"+SqlText(model.SpecialName)+"',");
			}
			if (model.Topicformat!=null)
			{
				strSql.Append("Topicformat='"+SqlText(model.Topicformat)+"',");
			}
			else
			{
				strSql.Append("Topicformat= null ,");
			}
			if (model.Readme!=null)
			{
				strSql.Append("Readme='"+SqlText(model.Readme)+"',");
			}
			else
			{
				strSql.Append("Readme= null ,");
			}
			if (true)
			{
				strSql.Append("orders="+model.orders+",");
			}
			if (model.Reopen!=null)
			{
				strSql.Append("Reopen="+model.Reopen+",");
			}
			else
			{
				strSql.Append("Reopen= null ,");
			}
			if (model.SpecialDir!=null)
			{
				strSql.Append("SpecialDir='"+SqlText(model.SpecialDir)+"',");
			}
			if (model.ChangeLink!=null)
			{
				strSql.Append("ChangeLink="+model.ChangeLink+",");
			}
			else
			{
				strSql.Append("ChangeLink= null ,");
			}
			if (model.SpecialUrl!=null)
			{
				strSql.Append("SpecialUrl='"+SqlText(model.SpecialUrl)+"',");
			}
			else
			{
				strSql.Append("SpecialUrl= null ,");
			}
			if (model.isUpdate!=null)
			{
				strSql.Append("isUpdate="+model.isUpdate+",");
			}
			else
			{
				strSql.Append("isUpdate= null ,");
			}
			if (model.PicUrl!=null)
			{
				strSql.Append("PicUrl='"+SqlText(model.PicUrl)+"',");
			}
			else
			{
				strSql.Append("PicUrl= null ,");
			}
			if (model.SpecialTemplate!=null)
			{
				strSql.Append("specialtemplate='"+SqlText(model.SpecialTemplate)+"',");
			}
			// Each appended part ends in a comma and orders is always appended, so the last comma
			// is always the trailing one, even when values contain commas.
			int n = strSql.ToString().LastIndexOf(",");
			strSql.Remove(n, 1);
			strSql.Append(" where SpecialID="+ model.SpecialID+"");
			int rows=SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString());
			// True when at least one row matched SpecialID; a missing row gives false rather than
			// an error.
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
		public bool Delete(int SpecialID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from T_Special ");
			strSql.Append(" where SpecialID="+SpecialID+"" );
			int rows=SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString());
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
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string SpecialIDlist )
		{
			// Only parts that parse as int are kept, e.g. "3, 5,x" gives "3,5"; int.TryParse
			// accepts the surrounding spaces and drops x.
			StringBuilder idList = new StringBuilder();
			if (SpecialIDlist != null)
			{
				foreach (string part in SpecialIDlist.Split(','))
				{
					int id;
					if (int.TryParse(part, out id))
					{
						idList.Append(id).Append(",");
					}
				}
			}
			if (idList.Length > 0)
			{
				// Removes the trailing comma left by the loop above.
				idList.Remove(idList.Length - 1, 1);
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from T_Special ");
			strSql.Append(" where SpecialID in ("+idList.ToString() + ")  ");
			int rows=SqlHelper.ExecuteNonQuery(sqlConnectionString,CommandType.Text,strSql.ToString());
			// True when at least one listed row was deleted.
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
		public mT_Special GetModel(int SpecialID)
		{
			
			StringBuilder strSql=new StringBuilder();
            // top 1 limits the result to one row even if SpecialID matched several.
            strSql.Append("select  top 1  ");
			strSql.Append(" SpecialID,ChannelID,SpecialName,Topicformat,Readme,orders,Reopen,SpecialDir,ChangeLink,SpecialUrl,isUpdate,picurl,specialtemplate ");
			strSql.Append(" from T_Special ");
			strSql.Append(" where SpecialID="+SpecialID+"" );
			mT_Special model=new mT_Special();
			DataSet ds=SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
			// No matching row makes the method return null instead of an empty model.
			if(ds.Tables[0].Rows.Count>0)
			{
				// Each column is copied only when its text is not empty, so a database null, whose
				// ToString is empty, leaves the model property at its default.
				if(ds.Tables[0].Rows[0]["SpecialID"]!=null && ds.Tables[0].Rows[0]["SpecialID"].ToString()!="")
				{
					model.SpecialID=int.Parse(ds.Tables[0].Rows[0]["SpecialID"].ToString());
				}
				if(ds.Tables[0].Rows[0]["ChannelID"]!=null && ds.Tables[0].Rows[0]["ChannelID"].ToString()!="")
				{
					model.ChannelID=int.Parse(ds.Tables[0].Rows[0]["ChannelID"].ToString());
				}
				if(ds.Tables[0].Rows[0]["SpecialName"]!=null && ds.Tables[0].Rows[0]["SpecialName"].ToString()!="")
				{
					model.SpecialName=ds.Tables[0].Rows[0]["SpecialName"].ToString();
				}
				if(ds.Tables[0].Rows[0]["Topicformat"]!=null && ds.Tables[0].Rows[0]["Topicformat"].ToString()!="")
				{
					model.Topicformat=ds.Tables[0].Rows[0]["Topicformat"].ToString();
				}
				if(ds.Tables[0].Rows[0]["Readme"]!=null && ds.Tables[0].Rows[0]["Readme"].ToString()!="")
				{
					model.Readme=ds.Tables[0].Rows[0]["Readme"].ToString();
				}
				if(ds.Tables[0].Rows[0]["orders"]!=null && ds.Tables[0].Rows[0]["orders"].ToString()!="")
				{
					model.orders=int.Parse(ds.Tables[0].Rows[0]["orders"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Reopen"]!=null && ds.Tables[0].Rows[0]["Reopen"].ToString()!="")
				{
					model.Reopen=int.Parse(ds.Tables[0].Rows[0]["Reopen"].ToString());
				}
				if(ds.Tables[0].Rows[0]["SpecialDir"]!=null && ds.Tables[0].Rows[0]["SpecialDir"].ToString()!="")
				{
					model.SpecialDir=ds.Tables[0].Rows[0]["SpecialDir"].ToString();
				}
				if(ds.Tables[0].Rows[0]["ChangeLink"]!=null && ds.Tables[0].Rows[0]["ChangeLink"].ToString()!="")
				{
					model.ChangeLink=int.Parse(ds.Tables[0].Rows[0]["ChangeLink"].ToString());
				}
				if(ds.Tables[0].Rows[0]["SpecialUrl"]!=null && ds.Tables[0].Rows[0]["SpecialUrl"].ToString()!="")
				{
					model.SpecialUrl=ds.Tables[0].Rows[0]["SpecialUrl"].ToString();
				}
				if(ds.Tables[0].Rows[0]["isUpdate"]!=null && ds.Tables[0].Rows[0]["isUpdate"].ToString()!="")
				{
					model.isUpdate=int.Parse(ds.Tables[0].Rows[0]["isUpdate"].ToString());
				}
				if (ds.Tables[0].Rows[0]["picurl"] != null && ds.Tables[0].Rows[0]["picurl"].ToString() != "")
				{
					model.PicUrl = ds.Tables[0].Rows[0]["picurl"].ToString();
				}
                if (ds.Tables[0].Rows[0]["specialtemplate"] != null && ds.Tables[0].Rows[0]["specialtemplate"].ToString() != "")
				{
                    model.SpecialTemplate = ds.Tables[0].Rows[0]["specialtemplate"].ToString();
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
			// strWhere is appended as raw SQL and must not be null, since Trim is called on it;
			// this list leaves out picurl and specialtemplate.
			strSql.Append("select SpecialID,ChannelID,SpecialName,Topicformat,Readme,orders,Reopen,SpecialDir,ChangeLink,SpecialUrl,isUpdate ");
			strSql.Append(" FROM T_Special ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of zero or less returns every matching row.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			// Unlike the one-argument overload, this list includes picurl but still not
			// specialtemplate.
			strSql.Append(" SpecialID,ChannelID,SpecialName,Topicformat,Readme,orders,Reopen,SpecialDir,ChangeLink,SpecialUrl,isUpdate,picurl ");
			strSql.Append(" FROM T_Special ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// filedOrder is appended unchecked and always used, so it must hold a valid order-by
			// expression.
			strSql.Append(" order by " + filedOrder);
			return SqlHelper.ExecuteDataset(sqlConnectionString,CommandType.Text,strSql.ToString());
		}

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetInfo(string specialid, string orders, string count)
        {
            int topCount;
            // A count that does not parse leaves topCount at 0, so the query becomes top 0 and
            // returns no rows.
            int.TryParse(count, out topCount);
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select top " + topCount + " * from t_special where 1=1 ");
            // "0" means no ID filter; any other text is parsed, and text that is not a number also
            // becomes 0, giving "specialid=0".
            if (specialid != "0")
            {
                int id;
                int.TryParse(specialid, out id);
                strSql.Append(" and specialid=" + id);
            }
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
	}
}
