/*
 * Stores photos in t_photo, each linked to an album through albumsid. Add inserts one photo and
 * returns its new id. Photos are removed either one at a time by id through DeletePhoto or all at
 * once for an album through Delete. GetList returns photos newest first, optionally narrowed by a
 * raw condition.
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
    /// 数据访问类:st_photo (表 t_photo, 相册 t_photoAlbums 中的照片)
    /// </summary>
    public class st_photo
    {
        public st_photo()
        { }

        /// <summary>
        /// Read once, when the class is first used; the indexer gives null if the setting is
        /// missing.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        /// <summary>
        /// 增加一张照片, 返回新id
        /// </summary>
        public int Add(mt_photo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_photo(");
            strSql.Append("albumsid,title,content,ipaddress,type,fname,filepath");
            strSql.Append(") values (");
            strSql.Append("@albumsid,@title,@content,@ipaddress,@type,@fname,@filepath");
            // The trailing select returns the identity value created by this insert in the same
            // batch.
            strSql.Append(");select @@IDENTITY");
            SqlParameter[] parameters = {
                new SqlParameter("@albumsid", model.AlbumsID),
                new SqlParameter("@title", (object)model.Title ?? string.Empty),
                new SqlParameter("@content", (object)model.Content ?? string.Empty),
                new SqlParameter("@ipaddress", (object)model.IpAddress ?? string.Empty),
                new SqlParameter("@type", model.type),
                new SqlParameter("@fname", (object)model.fname ?? string.Empty),
                new SqlParameter("@filepath", (object)model.filepath ?? string.Empty)
            };
            // @@IDENTITY comes back as a decimal, so it is converted to get an int id.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters));
        }

        /// <summary>
        /// 删除相册中的所有照片
        /// </summary>
        public int Delete(int albumsid)
        {
            // The argument is an album id, not a photo id, so every photo in that album is removed
            // at once.
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "delete t_photo where albumsid=@albumsid", new SqlParameter("@albumsid", albumsid));
        }

        /// <summary>
        /// 删除一张照片
        /// </summary>
        public int DeletePhoto(int id)
        {
            // Removes at most the one photo with this id.
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "delete t_photo where id=@id", new SqlParameter("@id", id));
        }

        /// <summary>
        /// 获得数据列表 (strWhere 不带 where)
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from t_photo ");
            // A null strWhere throws here, while an empty or whitespace-only string returns every
            // photo.
            if (strWhere.Trim() != "")
            {
                // strWhere is inserted as literal SQL text, such as albumsid=3, without the where
                // keyword.
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by id desc");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
    }
}
