/*
 * Reads and writes articles in t_article for both admin pages and page output. Add returns the new
 * id, which is the key that UpdateFileName, UpdateCheck, UpdateTotalViews, Update and Delete take.
 * The read methods build SQL by appending clauses. GetList and GetListByTop accept a raw condition
 * string, while GetCount and both GetArticle overloads use the shared ClassAndChildren condition,
 * so a class also includes all of its descendant classes. GetNextOrFront finds the neighbouring
 * article by id inside one class.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Configuration;
using WelvaVan.CMS.Model;

namespace WelvaVan.CMS.SqlServerTask
{
    /// <summary>
    /// 数据访问类:st_article (表 t_article)
    /// </summary>
    public class st_article
    {
        public st_article()
        { }

        /// <summary>
        /// Read once, when the class is first used; the indexer gives null if the setting is
        /// missing.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        //栏目本身及其所有子孙栏目的条件, 与 Template.List 分页列表的条件相同
        private const string ClassAndChildren = "(classid=@classid or classid in (SELECT classid FROM t_class WHERE ',' + parentpath + ',' LIKE @path))";

        private static SqlParameter[] ClassParameters(int classid)
        {
            // A fresh array is built on every call, because ADO.NET does not let one SqlParameter
            // belong to two commands' parameter collections.
            return new SqlParameter[] {
                new SqlParameter("@classid", classid),
                new SqlParameter("@path", "%," + classid + ",%")
            };
        }

        #region  BasicMethod
        /// <summary>
        /// 增加一条数据, 返回新文章的id
        /// </summary>
        public int Add(mt_article model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_article(");
            // Values are matched to columns by position, so this list and the values list below
            // must stay in the same order.
            strSql.Append("title,forecolor,classid,classname,catagoryid,catagoryname,author,source,link,keyword,ipaddress,iscomment,ischeck,specialid,ishide,istop,type,totalviews,commenthits,content,showword,ispic,html,flash,commend,head,filename,imgfile,addtime");
            strSql.Append(") values (");
            strSql.Append("@title,@forecolor,@classid,@classname,@catagoryid,@catagoryname,@author,@source,@link,@keyword,@ipaddress,@iscomment,@ischeck,@specialid,@ishide,@istop,@type,@totalviews,@commenthits,@content,@showword,@ispic,@html,@flash,@commend,@head,@filename,@imgfile,@addtime");
            // The trailing select runs in the same batch as the insert, so ExecuteScalar returns
            // the identity value just created.
            strSql.Append(");select @@IDENTITY");
            // addtime takes DateTime.Now instead of a value from the model, so the stored time is
            // the web server's local clock at insert.
            SqlParameter[] parameters = {
                new SqlParameter("@title", (object)model.Title ?? string.Empty),
                new SqlParameter("@forecolor", (object)model.ForeColor ?? string.Empty),
                new SqlParameter("@classid", model.ClassID),
                new SqlParameter("@classname", (object)model.ClassName ?? string.Empty),
                new SqlParameter("@catagoryid", model.CatagoryID),
                new SqlParameter("@catagoryname", (object)model.CatagoryName ?? string.Empty),
                new SqlParameter("@author", (object)model.Author ?? string.Empty),
                new SqlParameter("@source", (object)model.Source ?? string.Empty),
                new SqlParameter("@link", (object)model.Link ?? string.Empty),
                new SqlParameter("@keyword", (object)model.KeyWord ?? string.Empty),
                new SqlParameter("@ipaddress", (object)model.IpAddress ?? string.Empty),
                new SqlParameter("@iscomment", model.IsComment),
                new SqlParameter("@ischeck", model.IsCheck),
                new SqlParameter("@specialid", model.SpecialID),
                new SqlParameter("@ishide", model.IsHide),
                new SqlParameter("@istop", model.IsTop),
                new SqlParameter("@type", model.Type),
                new SqlParameter("@totalviews", model.TotalViews),
                new SqlParameter("@commenthits", model.CommentHits),
                new SqlParameter("@content", (object)model.Content ?? string.Empty),
                new SqlParameter("@showword", model.ShowWord),
                new SqlParameter("@ispic", model.IsPic),
                new SqlParameter("@html", model.Html),
                new SqlParameter("@flash", model.Flash),
                new SqlParameter("@commend", model.Commend),
                new SqlParameter("@head", model.Head),
                new SqlParameter("@filename", (object)model.FileName ?? string.Empty),
                new SqlParameter("@imgfile", (object)model.ImgFile ?? string.Empty),
                new SqlParameter("@addtime", DateTime.Now)
            };
            object obj = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
            // @@IDENTITY comes back as a decimal, so it is converted to get an int id.
            return Convert.ToInt32(obj);
        }

        /// <summary>
        /// 更新一条数据 (点击数、评论数、静态标记与发布时间不变)
        /// </summary>
        public int Update(mt_article model, int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update t_article set ");
            // ispic is also left out of the set list, so it keeps the value written by Add.
            strSql.Append("title=@title,forecolor=@forecolor,classid=@classid,classname=@classname,catagoryid=@catagoryid,catagoryname=@catagoryname,");
            strSql.Append("author=@author,source=@source,link=@link,keyword=@keyword,ipaddress=@ipaddress,iscomment=@iscomment,ischeck=@ischeck,");
            strSql.Append("specialid=@specialid,ishide=@ishide,istop=@istop,type=@type,content=@content,showword=@showword,");
            strSql.Append("flash=@flash,commend=@commend,head=@head,filename=@filename,imgfile=@imgfile");
            // The row is chosen by the id argument, not by any id held on the model.
            strSql.Append(" where id=@id");
            SqlParameter[] parameters = {
                new SqlParameter("@title", (object)model.Title ?? string.Empty),
                new SqlParameter("@forecolor", (object)model.ForeColor ?? string.Empty),
                new SqlParameter("@classid", model.ClassID),
                new SqlParameter("@classname", (object)model.ClassName ?? string.Empty),
                new SqlParameter("@catagoryid", model.CatagoryID),
                new SqlParameter("@catagoryname", (object)model.CatagoryName ?? string.Empty),
                new SqlParameter("@author", (object)model.Author ?? string.Empty),
                new SqlParameter("@source", (object)model.Source ?? string.Empty),
                new SqlParameter("@link", (object)model.Link ?? string.Empty),
                new SqlParameter("@keyword", (object)model.KeyWord ?? string.Empty),
                new SqlParameter("@ipaddress", (object)model.IpAddress ?? string.Empty),
                new SqlParameter("@iscomment", model.IsComment),
                new SqlParameter("@ischeck", model.IsCheck),
                new SqlParameter("@specialid", model.SpecialID),
                new SqlParameter("@ishide", model.IsHide),
                new SqlParameter("@istop", model.IsTop),
                new SqlParameter("@type", model.Type),
                new SqlParameter("@content", (object)model.Content ?? string.Empty),
                new SqlParameter("@showword", model.ShowWord),
                new SqlParameter("@flash", model.Flash),
                new SqlParameter("@commend", model.Commend),
                new SqlParameter("@head", model.Head),
                new SqlParameter("@filename", (object)model.FileName ?? string.Empty),
                new SqlParameter("@imgfile", (object)model.ImgFile ?? string.Empty),
                new SqlParameter("@id", id)
            };
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int id)
        {
            // Removes at most the one row with this id; no other table is touched here.
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "delete t_article where id=@id", new SqlParameter("@id", id));
        }

        /// <summary>
        /// 获得数据列表 (strWhere 不带 where)
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from t_article ");
            // A null strWhere throws here, while an empty or whitespace-only string returns every
            // row.
            if (strWhere.Trim() != "")
            {
                // strWhere is inserted as literal SQL text, so it must be a complete condition
                // without the where keyword.
                strSql.Append(" where " + strWhere);
            }
            // Newest first, on the assumption that ids grow with each insert.
            strSql.Append(" order by id desc");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetListByTop(string strWhere, int top)
        {
            StringBuilder strSql = new StringBuilder();
            // top is an int joined into the text. top 0 returns no rows, and a negative value
            // makes the statement fail.
            strSql.Append("select top " + top + " * from t_article ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by id desc");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
        #endregion  BasicMethod

        #region  ExtensionMethod
        /// <summary>
        /// 栏目(含子孙栏目)下的文章数
        /// </summary>
        public int GetCount(string classid)
        {
            string strSql = "select count(*) from t_article where " + ClassAndChildren;
            // Convert.ToInt32 throws FormatException for non-numeric text and gives 0 for null.
            // With 0, only articles in class 0, or in classes whose parentpath contains 0, are
            // counted.
            object obj = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql, ClassParameters(Convert.ToInt32(classid)));
            if (obj == null || (obj.ToString() == ""))
            {
                return 0;
            }
            return Convert.ToInt32(obj);
        }

        /// <summary>
        /// 保存文章的文件名(静态页路径)
        /// </summary>
        public int UpdateFileName(string id, string filename)
        {
            SqlParameter[] parameters = {
                new SqlParameter("@filename", (object)filename ?? string.Empty),
                new SqlParameter("@id", Convert.ToInt32(id))
            };
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "update t_article set filename=@filename where id=@id", parameters);
        }

        /// <summary>
        /// 点击数加一
        /// </summary>
        public int UpdateTotalViews(string id)
        {
            // SQL Server does the increment inside one update, so the value is never read into
            // this code and written back.
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "update t_article set totalviews=totalviews+1 where id=@id", new SqlParameter("@id", Convert.ToInt32(id)));
        }

        /// <summary>
        /// 修改审核状态 (1 已审核, 0 未审核)
        /// </summary>
        public int UpdateCheck(int id, int ischeck)
        {
            SqlParameter[] parameters = {
                new SqlParameter("@ischeck", ischeck),
                new SqlParameter("@id", id)
            };
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "update t_article set ischeck=@ischeck where id=@id", parameters);
        }

        /// <summary>
        /// 同栏目的上一篇(front)或下一篇(next): id, title, filename, html
        /// </summary>
        public DataSet GetNextOrFront(string id, string type)
        {
            StringBuilder strSql = new StringBuilder();
            // The subquery finds the current article's class. If no article has that id, classid
            // is compared with NULL and the result is empty.
            strSql.Append("select top 1 id,title,filename,html from t_article where classid=(select classid from t_article where id=@id)");
            if (type == "front")
            {
                // The previous article is the largest lower id. For example, with ids 3, 7 and 9
                // in one class, id 7 gives 3 for front and 9 for next.
                strSql.Append(" and id<@id order by id desc");
            }
            else
            {
                // Any type other than front, including null, takes this next branch.
                strSql.Append(" and id>@id order by id");
            }
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString(), new SqlParameter("@id", Convert.ToInt32(id)));
        }

        /// <summary>
        /// ContentPage 文章块标签的文章列表. cid 为 0 或空时取全部栏目; type: new(最新, 默认), hot(点击最多), commend(推荐)
        /// </summary>
        public DataSet GetArticle(string cid, string type, string count)
        {
            StringBuilder strSql = new StringBuilder();
            // The aliases rename columns to the names used by the rows' readers. topclick, tread
            // and intro are filled with the constants 0, 0 and an empty string.
            strSql.Append("select top " + Convert.ToInt32(count) + " id as docid,classid as cid,classname as cname,totalviews as click,imgfile as thumbnail,");
            strSql.Append("0 as topclick,0 as tread,title,forecolor as color,keyword,'' as intro,author as username,");
            // html=1 becomes the text 'true', and any other value, including NULL, becomes
            // 'false'.
            strSql.Append("case when html=1 then 'true' else 'false' end as html,filename as path,imgfile,filename");
            // where 1=1 lets every later filter start with " and " whether or not an earlier
            // filter was added.
            strSql.Append(" from t_article where 1=1");
            int classid = 0;
            // TryParse leaves classid at 0 for null, empty or non-numeric cid, which skips the
            // class filter and includes all classes.
            int.TryParse(cid, out classid);
            if (classid > 0)
            {
                strSql.Append(" and " + ClassAndChildren);
            }
            if (type == "commend")
            {
                strSql.Append(" and commend=1");
            }
            // Only hot sorts by views; every other type sorts newest first by addtime, with id
            // desc breaking ties.
            strSql.Append(type == "hot" ? " order by totalviews desc,id desc" : " order by addtime desc,id desc");
            // The class parameters are sent even when the class filter is absent; SQL Server
            // allows parameters that the statement does not use.
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString(), ClassParameters(classid));
        }

        /// <summary>
        /// 按栏目(含子孙栏目)、专题和标记取文章. 参数为 0 时不作条件; orders: new(最新, 默认), hot(点击最多)
        /// </summary>
        public DataSet GetArticle(int classid, int specialid, int istop, int flash, int commend, int head, string orders, string count)
        {
            StringBuilder strSql = new StringBuilder();
            // count is parsed with Convert.ToInt32, so non-numeric text throws and null gives top
            // 0, which returns no rows.
            strSql.Append("select top " + Convert.ToInt32(count) + " * from t_article where 1=1");
            if (classid > 0)
            {
                strSql.Append(" and " + ClassAndChildren);
            }
            if (specialid > 0)
            {
                strSql.Append(" and specialid=@specialid");
            }
            // Each flag filters only when it is exactly 1, so 0 or any other value adds no
            // condition, and a flag cannot be used to ask for 0.
            if (istop == 1)
            {
                strSql.Append(" and istop=1");
            }
            if (flash == 1)
            {
                strSql.Append(" and flash=1");
            }
            if (commend == 1)
            {
                strSql.Append(" and commend=1");
            }
            if (head == 1)
            {
                strSql.Append(" and head=1");
            }
            strSql.Append(orders == "hot" ? " order by totalviews desc,id desc" : " order by addtime desc,id desc");
            // All three parameters are always sent, whether or not their filters were added. @path
            // is built the same way ClassParameters builds it.
            SqlParameter[] parameters = {
                new SqlParameter("@classid", classid),
                new SqlParameter("@path", "%," + classid + ",%"),
                new SqlParameter("@specialid", specialid)
            };
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }
        #endregion  ExtensionMethod
    }
}
