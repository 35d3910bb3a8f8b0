/*
 * Inserts, updates, deletes and reads rows of the T_Adlist table for MT_Adlist objects by building
 * SQL text and running it through SqlHelper with the SQLConnString setting. Add and Update write
 * only the model fields that are not null. Text fields go in single quotes with each apostrophe
 * doubled, while numbers and the start time are inlined as their string form. GetModel turns the
 * first matching row back into a model. The two GetList methods return DataSets filtered and
 * ordered by SQL fragments that the caller supplies.
 */
using System;
using System.Data; 
using System.Data.SqlClient;
using System.Text;
using System.Configuration;
using WelvaVan.CMS.Model;
using System.Collections.Generic;
namespace WelvaVan.CMS.SqlServerTask
{
    /// <summary>
    /// 数据访问类:Adlist
    /// </summary>
    public class ST_Adlist
    {
        /// <summary>
        /// Read once from the SQLConnString application setting and shared by every instance.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];
        #region  
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(MT_Adlist model)
        {
            // strSql1 gathers column names and strSql2 the matching values in the same order, so
            // the nth name lines up with the nth value. strSql joins the two at the end.
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSql1 = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();
            // Each non-null field adds its column and its value, each followed by a comma that is
            // trimmed later. A null field is left out of both lists, so the table supplies that
            // column's value on insert.
            if (model.boardid != null)
            {
                strSql1.Append("boardid,");
                // Non-text fields are inlined unquoted through their default string form, so a
                // boardid of 3 adds the text 3.
                strSql2.Append("" + model.boardid + ",");
            }
            if (model.title != null)
            {
                strSql1.Append("title,");
                // Doubling every apostrophe keeps it inside the SQL string literal, so a title of
                // O'Neil is written as 'O''Neil'.
                strSql2.Append("'" + model.title.Replace("'", "''") + "',");
            }
            if (model.url != null)
            {
                strSql1.Append("url,");
                strSql2.Append("'" + model.url.Replace("'", "''") + "',");
            }
            if (model.picurl != null)
            {
                strSql1.Append("picurl,");
                strSql2.Append("'" + model.picurl.Replace("'", "''") + "',");
            }
            if (model.Readme != null)
            {
                strSql1.Append("Readme,");
                strSql2.Append("'" + model.Readme.Replace("'", "''") + "',");
            }
            if (model.AdCode != null)
            {
                strSql1.Append("AdCode,");
                strSql2.Append("'" + model.AdCode.Replace("'", "''") + "',");
            }
            if (model.height != null)
            {
                strSql1.Append("height,");
                strSql2.Append("" + model.height + ",");
            }
            if (model.width != null)
            {
                strSql1.Append("width,");
                strSql2.Append("" + model.width + ",");
            }
            if (model.topmargin != null)
            {
                strSql1.Append("topmargin,");
                strSql2.Append("" + model.topmargin + ",");
            }
            if (model.sidemargin != null)
            {
                strSql1.Append("sidemargin,");
                strSql2.Append("" + model.sidemargin + ",");
            }
            if (model.startime != null)
            {
                strSql1.Append("startime,");
                // The start time is inlined inside quotes through its default string conversion,
                // so the text follows the current culture's date format.
                strSql2.Append("'" + model.startime + "',");
            }
            if (model.Type != null)
            {
                strSql1.Append("Type,");
                strSql2.Append("" + model.Type + ",");
            }
            if (model.isFlash != null)
            {
                strSql1.Append("isFlash,");
                // isFlash and IsLock, like the other numeric fields, go in without quotes.
                strSql2.Append("" + model.isFlash + ",");
            }
            if (model.IsLock != null)
            {
                strSql1.Append("IsLock,");
                strSql2.Append("" + model.IsLock + ",");
            }
            strSql.Append("insert into T_Adlist(");
            // Remove(Length - 1) drops the trailing comma. If every field is null the builder is
            // empty, Length - 1 is -1 and Remove throws ArgumentOutOfRangeException.
            strSql.Append(strSql1.ToString().Remove(strSql1.Length - 1));
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(strSql2.ToString().Remove(strSql2.Length - 1));
            strSql.Append(")");
            // The affected-row count is discarded, so Add gives the caller no sign of success.
            SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(MT_Adlist model)
        {
            // Builds "column=value," pairs for the non-null fields only, so a null field keeps
            // whatever value is already stored.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update T_Adlist set ");
            if (model.boardid != null)
            {
                strSql.Append("boardid=" + model.boardid + ",");
            }
            if (model.title != null)
            {
                // Text values get the same apostrophe doubling as in Add.
                strSql.Append("title='" + model.title.Replace("'", "''") + "',");
            }
            if (model.url != null)
            {
                strSql.Append("url='" + model.url.Replace("'", "''") + "',");
            }
            if (model.picurl != null)
            {
                strSql.Append("picurl='" + model.picurl.Replace("'", "''") + "',");
            }
            if (model.Readme != null)
            {
                strSql.Append("Readme='" + model.Readme.Replace("'", "''") + "',");
            }
            if (model.AdCode != null)
            {
                strSql.Append("AdCode='" + model.AdCode.Replace("'", "''") + "',");
            }
            if (model.height != null)
            {
                strSql.Append("height=" + model.height + ",");
            }
            if (model.width != null)
            {
                strSql.Append("width=" + model.width + ",");
            }
            if (model.topmargin != null)
            {
                strSql.Append("topmargin=" + model.topmargin + ",");
            }
            if (model.sidemargin != null)
            {
                strSql.Append("sidemargin=" + model.sidemargin + ",");
            }
            if (model.startime != null)
            {
                strSql.Append("startime='" + model.startime + "',");
            }
            if (model.Type != null)
            {
                strSql.Append("type=" + model.Type + ",");
            }
            if (model.isFlash != null)
            {
                strSql.Append("isFlash=" + model.isFlash + ",");
            }
            if (model.IsLock != null)
            {
                strSql.Append("IsLock=" + model.IsLock + ",");
            }
            // Every pair ends with a comma, so the last comma found is the one after the final
            // pair, even when a text value contains commas. With no non-null field there is no
            // comma, n is -1 and Remove throws.
            int n = strSql.ToString().LastIndexOf(",");
            strSql.Remove(n, 1);
            // The id is inlined as written, so an id of 5 ends the statement with where id=5.
            strSql.Append(" where id=" + model.id + "");
            int rowsAffected = SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString());
            // Returns true when at least one row matched model.id and false when none did.
            if (rowsAffected > 0)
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
        public bool Delete(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from T_Adlist ");
            // Returns false rather than throwing when no row has that id.
            strSql.Append(" where id=" + id + "");
            int rowsAffected = SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString());
            if (rowsAffected > 0)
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
        public MT_Adlist GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            // top 1 limits the result to a single row even if several rows share the id.
            strSql.Append("select  top 1  ");
            strSql.Append(" id,boardid,title,url,picurl,Readme,AdCode,height,width,topmargin,sidemargin,startime,type,isFlash,IsLock ");
            strSql.Append(" from T_Adlist ");
            strSql.Append(" where id=" + id + "");
            MT_Adlist model = new MT_Adlist();
            DataSet ds = SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
            // No rows means there is no ad with that id, and the method returns null instead of
            // the empty model.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A DBNull column converts to an empty string. The empty check therefore leaves
                // that field at its default instead of letting int.Parse throw.
                if (ds.Tables[0].Rows[0]["id"].ToString() != "")
                {
                    model.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["boardid"].ToString() != "")
                {
                    model.boardid = int.Parse(ds.Tables[0].Rows[0]["boardid"].ToString());
                }
                // String columns skip that check, so a DBNull text column becomes an empty string
                // rather than null.
                model.title = ds.Tables[0].Rows[0]["title"].ToString();
                model.url = ds.Tables[0].Rows[0]["url"].ToString();
                model.picurl = ds.Tables[0].Rows[0]["picurl"].ToString();
                model.Readme = ds.Tables[0].Rows[0]["Readme"].ToString();
                model.AdCode = ds.Tables[0].Rows[0]["AdCode"].ToString();
                if (ds.Tables[0].Rows[0]["height"].ToString() != "")
                {
                    model.height = int.Parse(ds.Tables[0].Rows[0]["height"].ToString());
                }
                if (ds.Tables[0].Rows[0]["width"].ToString() != "")
                {
                    model.width = int.Parse(ds.Tables[0].Rows[0]["width"].ToString());
                }
                if (ds.Tables[0].Rows[0]["topmargin"].ToString() != "")
                {
                    model.topmargin = int.Parse(ds.Tables[0].Rows[0]["topmargin"].ToString());
                }
                if (ds.Tables[0].Rows[0]["sidemargin"].ToString() != "")
                {
                    model.sidemargin = int.Parse(ds.Tables[0].Rows[0]["sidemargin"].ToString());
                }
                if (ds.Tables[0].Rows[0]["startime"].ToString() != "")
                {
                    // DateTime.Parse reads the column's text back using the current culture.
                    model.startime = DateTime.Parse(ds.Tables[0].Rows[0]["startime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Type"].ToString() != "")
                {
                    model.Type = int.Parse(ds.Tables[0].Rows[0]["Type"].ToString());
                }
                if (ds.Tables[0].Rows[0]["isFlash"].ToString() != "")
                {
                    model.isFlash = int.Parse(ds.Tables[0].Rows[0]["isFlash"].ToString());
                }
                if (ds.Tables[0].Rows[0]["IsLock"].ToString() != "")
                {
                    model.IsLock = int.Parse(ds.Tables[0].Rows[0]["IsLock"].ToString());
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
            // Column values are returned as stored, with DBNull left unconverted.
            strSql.Append("select id,boardid,title,url,picurl,Readme,AdCode,height,width,topmargin,sidemargin,startime,flag,isFlash,IsLock ");
            strSql.Append(" FROM T_Adlist ");
            // strWhere must not be null because Trim is called on it. An empty or blank string
            // returns every row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            // A Top of zero or less leaves out the top clause and returns every matching row.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" id,boardid,title,url,picurl,Readme,AdCode,height,width,topmargin,sidemargin,startime,flag,isFlash,IsLock ");
            strSql.Append(" FROM T_Adlist ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // order by is always added, so filedOrder must name a sort. For example, Top 5,
            // "boardid=2" and "id desc" give select top 5 ... FROM T_Adlist where boardid=2 order
            // by id desc.
            strSql.Append(" order by " + filedOrder);
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
        #endregion
    }
}
