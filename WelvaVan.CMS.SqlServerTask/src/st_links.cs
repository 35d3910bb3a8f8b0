/*
 * Maintains the list of site links stored in t_links. Add writes every column, including issys and
 * username. Update changes only title, url, logo, orderid and ispass, selected by id, so issys and
 * username keep the values written by Add. GetList returns rows sorted by orderid, optionally
 * narrowed by a raw condition. Null strings are sent as empty strings rather than NULL.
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
    /// 数据访问类:st_links (友情链接, 表 t_links)
    /// </summary>
    public class st_links
    {
        public st_links()
        { }

        /// <summary>
        /// Read once, when the class is first used; the indexer gives null if the setting is
        /// missing.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(mt_links model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_links(");
            strSql.Append("title,url,logo,orderid,ispass,issys,username");
            strSql.Append(") values (");
            strSql.Append("@title,@url,@logo,@orderid,@ispass,@issys,@username");
            // The statement has no trailing select, so Add does not report the new row's id.
            strSql.Append(")");
            SqlParameter[] parameters = {
                new SqlParameter("@title", (object)model.title ?? string.Empty),
                new SqlParameter("@url", (object)model.url ?? string.Empty),
                new SqlParameter("@logo", (object)model.logo ?? string.Empty),
                new SqlParameter("@orderid", model.orderid),
                new SqlParameter("@ispass", model.ispass),
                new SqlParameter("@issys", model.issys),
                new SqlParameter("@username", (object)model.username ?? string.Empty)
            };
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 更新一条数据 (名称、地址、图标、排序、是否显示)
        /// </summary>
        public int Update(mt_links model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update t_links set ");
            // issys and username are absent from this set list, so changes to them on the model
            // are not saved.
            strSql.Append("title=@title,url=@url,logo=@logo,orderid=@orderid,ispass=@ispass");
            // The row is chosen by model.id; an id with no matching row changes nothing.
            strSql.Append(" where id=@id");
            SqlParameter[] parameters = {
                new SqlParameter("@title", (object)model.title ?? string.Empty),
                new SqlParameter("@url", (object)model.url ?? string.Empty),
                new SqlParameter("@logo", (object)model.logo ?? string.Empty),
                new SqlParameter("@orderid", model.orderid),
                new SqlParameter("@ispass", model.ispass),
                new SqlParameter("@id", model.id)
            };
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int id)
        {
            // Removes at most the one row with this id.
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "delete t_links where id=@id", new SqlParameter("@id", id));
        }

        /// <summary>
        /// 获得数据列表 (strWhere 不带 where)
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from t_links ");
            // A null strWhere throws here, while an empty or whitespace-only string returns every
            // row.
            if (strWhere.Trim() != "")
            {
                // strWhere is inserted as literal SQL text, so it must be a complete condition
                // without the where keyword.
                strSql.Append(" where " + strWhere);
            }
            // id breaks ties between equal orderid values, so links sharing an orderid keep their
            // insert order.
            strSql.Append(" order by orderid,id");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
    }
}
