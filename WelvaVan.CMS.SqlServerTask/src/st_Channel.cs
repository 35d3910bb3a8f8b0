/*
 * Inserts, updates, deletes and lists rows of the T_Channel table for mt_Channel objects by
 * building SQL text and running it through SqlHelper with the SQLConnString setting. Add and
 * Update write only the model fields that are not null, quoting text fields with doubled
 * apostrophes and inlining the rest as their string form. Add also returns the identity value the
 * insert produced. Update and Delete run their statements without reporting how many rows changed.
 * The two GetList methods return DataSets shaped by a caller's where fragment, and the second also
 * takes a row limit and an order fragment.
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
    /// 数据访问类:Channel
    /// </summary>
    public class st_Channel
    {
        /// <summary>
        /// Read once from the SQLConnString application setting when the type is first used, and
        /// shared by every instance.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        #region  
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(mt_Channel model)
        {
            // strSql1 collects column names and strSql2 the values in matching order, each entry
            // ending in a comma. strSql assembles the statement once both lists are complete.
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSql1 = new StringBuilder();
            StringBuilder strSql2 = new StringBuilder();
            // A null field is left out of both lists, so the insert lets the table fill that
            // column. A set field adds its name and value together, which keeps the two lists
            // aligned.
            if (model.orders != null)
            {
                strSql1.Append("orders,");
                // Non-text fields go in without quotes as their default string form, so an orders
                // value of 3 adds the text 3.
                strSql2.Append("" + model.orders + ",");
            }
            if (model.ColorModes != null)
            {
                strSql1.Append("ColorModes,");
                strSql2.Append("" + model.ColorModes + ",");
            }
            if (model.FontModes != null)
            {
                strSql1.Append("FontModes,");
                strSql2.Append("" + model.FontModes + ",");
            }
            if (model.ChannelName != null)
            {
                strSql1.Append("ChannelName,");
                // Text fields are wrapped in single quotes with every apostrophe doubled, so a
                // name of It's becomes 'It''s' and stays one literal.
                strSql2.Append("'" + model.ChannelName.Replace("'", "''") + "',");
            }
            if (model.Caption != null)
            {
                strSql1.Append("Caption,");
                strSql2.Append("'" + model.Caption.Replace("'", "''") + "',");
            }
            if (model.ChannelDir != null)
            {
                strSql1.Append("ChannelDir,");
                strSql2.Append("'" + model.ChannelDir.Replace("'", "''") + "',");
            }
            if (model.StopChannel != null)
            {
                strSql1.Append("StopChannel,");
                strSql2.Append("" + model.StopChannel + ",");
            }
            if (model.IsHidden != null)
            {
                strSql1.Append("IsHidden,");
                strSql2.Append("" + model.IsHidden + ",");
            }
            if (model.LinkTarget != null)
            {
                strSql1.Append("LinkTarget,");
                // LinkTarget, like the other fields without Replace, is inlined unquoted.
                strSql2.Append("" + model.LinkTarget + ",");
            }
            if (model.ChannelType != null)
            {
                strSql1.Append("ChannelType,");
                strSql2.Append("" + model.ChannelType + ",");
            }
            if (model.ChannelUrl != null)
            {
                strSql1.Append("ChannelUrl,");
                strSql2.Append("'" + model.ChannelUrl.Replace("'", "''") + "',");
            }
            if (model.modules != null)
            {
                strSql1.Append("modules,");
                strSql2.Append("" + model.modules + ",");
            }
            if (model.ModuleName != null)
            {
                strSql1.Append("ModuleName,");
                strSql2.Append("'" + model.ModuleName.Replace("'", "''") + "',");
            }
            if (model.BindDomain != null)
            {
                strSql1.Append("BindDomain,");
                strSql2.Append("" + model.BindDomain + ",");
            }
            if (model.DomainName != null)
            {
                strSql1.Append("DomainName,");
                strSql2.Append("'" + model.DomainName.Replace("'", "''") + "',");
            }
            if (model.ChannelSkin != null)
            {
                strSql1.Append("ChannelSkin,");
                strSql2.Append("" + model.ChannelSkin + ",");
            }
            if (model.IsCreateHtml != null)
            {
                strSql1.Append("IsCreateHtml,");
                strSql2.Append("" + model.IsCreateHtml + ",");
            }
            if (model.HtmlExtName != null)
            {
                strSql1.Append("HtmlExtName,");
                strSql2.Append("'" + model.HtmlExtName.Replace("'", "''") + "',");
            }
            if (model.StopUpload != null)
            {
                strSql1.Append("StopUpload,");
                strSql2.Append("" + model.StopUpload + ",");
            }
            if (model.MaxFileSize != null)
            {
                strSql1.Append("MaxFileSize,");
                strSql2.Append("" + model.MaxFileSize + ",");
            }
            if (model.UpFileType != null)
            {
                strSql1.Append("UpFileType,");
                strSql2.Append("'" + model.UpFileType.Replace("'", "''") + "',");
            }
            if (model.IsAuditing != null)
            {
                strSql1.Append("IsAuditing,");
                strSql2.Append("" + model.IsAuditing + ",");
            }
            if (model.AppearGrade != null)
            {
                strSql1.Append("AppearGrade,");
                strSql2.Append("" + model.AppearGrade + ",");
            }
            if (model.PostGrade != null)
            {
                strSql1.Append("PostGrade,");
                strSql2.Append("" + model.PostGrade + ",");
            }
            if (model.LeastString != null)
            {
                strSql1.Append("LeastString,");
                // LeastString and MaxString are inlined unquoted like the numeric fields, not
                // quoted like the text ones.
                strSql2.Append("" + model.LeastString + ",");
            }
            if (model.MaxString != null)
            {
                strSql1.Append("MaxString,");
                strSql2.Append("" + model.MaxString + ",");
            }
            if (model.PaginalNum != null)
            {
                strSql1.Append("PaginalNum,");
                strSql2.Append("" + model.PaginalNum + ",");
            }
            if (model.LeastHotHist != null)
            {
                strSql1.Append("LeastHotHist,");
                strSql2.Append("" + model.LeastHotHist + ",");
            }
            if (model.Channel_Setting != null)
            {
                strSql1.Append("Channel_Setting,");
                // Channel_Setting is quoted and escaped like every other text field.
                strSql2.Append("'" + model.Channel_Setting.Replace("'", "''") + "',");
            }
            if (model.ListPageNames != null)
            {
                strSql1.Append("listpagenames,");
                strSql2.Append("'" + model.ListPageNames.Replace("'", "''") + "',");
            }
            if (model.ContentPageNames != null)
            {
                strSql1.Append("contentpagenames,");
                strSql2.Append("'" + model.ContentPageNames.Replace("'", "''") + "',");
            }
            if (model.SpecialPageNames != null)
            {
                strSql1.Append("specialpagenames,");
                strSql2.Append("'" + model.SpecialPageNames.Replace("'", "''") + "',");
            }
            if (model.setEditor != null)
            {
                strSql1.Append("setEditor,");
                strSql2.Append("'" + model.setEditor.Replace("'", "''") + "',");
            }
            // The order of these blocks fixes only the column order in the statement. Moving a
            // block is harmless as long as its two appends stay together.
            if (model.DomainPath != null)
            {
                strSql1.Append("DomainPath,");
                strSql2.Append("'" + model.DomainPath.Replace("'", "''") + "',");
            }
            strSql.Append("insert into T_Channel(");
            // Removing the last character drops the trailing comma. If every field is null both
            // builders are empty, Length - 1 is -1 and Remove throws ArgumentOutOfRangeException.
            strSql.Append(strSql1.ToString().Remove(strSql1.Length - 1));
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(strSql2.ToString().Remove(strSql2.Length - 1));
            strSql.Append(")");
            // The select after the semicolon runs in the same batch, so ExecuteScalar returns
            // @@IDENTITY, the last identity value produced in the session, rather than a row
            // count.
            strSql.Append(";select @@IDENTITY");
            object obj = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql.ToString());
            // A null result yields 1. Any other result is converted to int, so an identity of 42
            // comes back as 42.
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
        /// 更新一条数据
        /// </summary>
        public void Update(mt_Channel model)
        {
            // Each non-null field adds a "column=value," pair with the same quoting as Add, and a
            // null field keeps its stored value.
            StringBuilder strSql = new StringBuilder();
            // The fixed prefix holds no comma, which the trailing-comma search below relies on.
            strSql.Append("update T_Channel set ");
            if (model.orders != null)
            {
                strSql.Append("orders=" + model.orders + ",");
            }
            if (model.ColorModes != null)
            {
                strSql.Append("ColorModes=" + model.ColorModes + ",");
            }
            if (model.FontModes != null)
            {
                strSql.Append("FontModes=" + model.FontModes + ",");
            }
            if (model.ChannelName != null)
            {
                strSql.Append("ChannelName='" + model.ChannelName.Replace("'", "''") + "',");
            }
            if (model.Caption != null)
            {
                strSql.Append("Caption='" + model.Caption.Replace("'", "''") + "',");
            }
            if (model.ChannelDir != null)
            {
                strSql.Append("ChannelDir='" + model.ChannelDir.Replace("'", "''") + "',");
            }
            if (model.StopChannel != null)
            {
                strSql.Append("StopChannel=" + model.StopChannel + ",");
            }
            if (model.IsHidden != null)
            {
                strSql.Append("IsHidden=" + model.IsHidden + ",");
            }
            if (model.LinkTarget != null)
            {
                strSql.Append("LinkTarget=" + model.LinkTarget + ",");
            }
            if (model.ChannelType != null)
            {
                strSql.Append("ChannelType=" + model.ChannelType + ",");
            }
            if (model.ChannelUrl != null)
            {
                // Text fields here use the same apostrophe doubling as in Add.
                strSql.Append("ChannelUrl='" + model.ChannelUrl.Replace("'", "''") + "',");
            }
            if (model.modules != null)
            {
                strSql.Append("modules=" + model.modules + ",");
            }
            if (model.ModuleName != null)
            {
                strSql.Append("ModuleName='" + model.ModuleName.Replace("'", "''") + "',");
            }
            if (model.BindDomain != null)
            {
                strSql.Append("BindDomain=" + model.BindDomain + ",");
            }
            if (model.DomainName != null)
            {
                strSql.Append("DomainName='" + model.DomainName.Replace("'", "''") + "',");
            }
            if (model.ChannelSkin != null)
            {
                strSql.Append("ChannelSkin=" + model.ChannelSkin + ",");
            }
            if (model.IsCreateHtml != null)
            {
                strSql.Append("IsCreateHtml=" + model.IsCreateHtml + ",");
            }
            if (model.HtmlExtName != null)
            {
                strSql.Append("HtmlExtName='" + model.HtmlExtName.Replace("'", "''") + "',");
            }
            if (model.StopUpload != null)
            {
                strSql.Append("StopUpload=" + model.StopUpload + ",");
            }
            if (model.MaxFileSize != null)
            {
                strSql.Append("MaxFileSize=" + model.MaxFileSize + ",");
            }
            if (model.UpFileType != null)
            {
                strSql.Append("UpFileType='" + model.UpFileType.Replace("'", "''") + "',");
            }
            if (model.IsAuditing != null)
            {
                strSql.Append("IsAuditing=" + model.IsAuditing + ",");
            }
            if (model.AppearGrade != null)
            {
                strSql.Append("AppearGrade=" + model.AppearGrade + ",");
            }
            if (model.PostGrade != null)
            {
                strSql.Append("PostGrade=" + model.PostGrade + ",");
            }
            if (model.LeastString != null)
            {
                strSql.Append("LeastString=" + model.LeastString + ",");
            }
            if (model.MaxString != null)
            {
                strSql.Append("MaxString=" + model.MaxString + ",");
            }
            if (model.PaginalNum != null)
            {
                strSql.Append("PaginalNum=" + model.PaginalNum + ",");
            }
            if (model.LeastHotHist != null)
            {
                strSql.Append("LeastHotHist=" + model.LeastHotHist + ",");
            }
            if (model.Channel_Setting != null)
            {
                strSql.Append("Channel_Setting='" + model.Channel_Setting.Replace("'", "''") + "',");
            }
            if (model.ListPageNames != null)
            {
                strSql.Append("ListPageNames='" + model.ListPageNames.Replace("'", "''") + "',");
            }
            if (model.ContentPageNames != null)
            {
                strSql.Append("ContentPageNames='" + model.ContentPageNames.Replace("'", "''") + "',");
            }
            if (model.SpecialPageNames != null)
            {
                strSql.Append("SpecialPageNames='" + model.SpecialPageNames.Replace("'", "''") + "',");
            }
            if (model.setEditor != null)
            {
                strSql.Append("setEditor='" + model.setEditor.Replace("'", "''") + "',");
            }
            if (model.DomainPath != null)
            {
                strSql.Append("DomainPath='" + model.DomainPath.Replace("'", "''") + "',");
            }
            // Every pair ends in a comma, so the last comma found is the one after the final pair,
            // even when a text value contains commas. With no non-null field n is -1 and Remove
            // throws.
            int n = strSql.ToString().LastIndexOf(",");
            strSql.Remove(n, 1);
            // The row is chosen by ChannelID, so a ChannelID of 7 ends the statement with where
            // ChannelID=7.
            strSql.Append(" where ChannelID=" + model.ChannelID + "");
            // The affected-row count is ignored, so the caller cannot tell when no row matched.
            SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int ChannelID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from T_Channel ");
            // The id is inlined as written.
            strSql.Append(" where ChannelID=" + ChannelID + "");
            // As with Update, a missing ChannelID deletes nothing and the caller gets no result
            // either way.
            SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // This column list matches the one in the other GetList, so both methods return tables
            // of the same shape.
            strSql.Append("select ChannelID,orders,ColorModes,FontModes,ChannelName,Caption,ChannelDir,StopChannel,IsHidden,LinkTarget,ChannelType,ChannelUrl,modules,ModuleName,BindDomain,DomainName,ChannelSkin,IsCreateHtml,HtmlExtName,StopUpload,MaxFileSize,UpFileType,IsAuditing,AppearGrade,PostGrade,LeastString,MaxString,PaginalNum,LeastHotHist,Channel_Setting,listpagenames,contentpagenames,specialpagenames,setEditor,domainPath ");
            strSql.Append(" FROM T_Channel ");
            // strWhere must not be null because Trim is called on it. An empty or blank string
            // returns every channel.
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
            // A Top of zero or less leaves out the top clause, so every matching row comes back.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" ChannelID,orders,ColorModes,FontModes,ChannelName,Caption,ChannelDir,StopChannel,IsHidden,LinkTarget,ChannelType,ChannelUrl,modules,ModuleName,BindDomain,DomainName,ChannelSkin,IsCreateHtml,HtmlExtName,StopUpload,MaxFileSize,UpFileType,IsAuditing,AppearGrade,PostGrade,LeastString,MaxString,PaginalNum,LeastHotHist,Channel_Setting,listpagenames,contentpagenames,specialpagenames,setEditor,domainPath ");
            strSql.Append(" FROM T_Channel ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // order by is always appended, so filedOrder must name a sort. With Top 10,
            // "IsHidden=0" and "orders", the statement reads select top 10 ... FROM T_Channel
            // where IsHidden=0 order by orders.
            strSql.Append(" order by " + filedOrder);
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
        #endregion
      
    }
}
