/*
 * Stores admin accounts in t_admin and checks their credentials. Add writes a full row including
 * the password. Update changes every other column by id, and SetPassword changes only the password
 * by username, so the password is written only through Add or SetPassword. ExistsUser and TestPwd
 * count matching rows instead of reading them, and TestPwd returns true when nothing matches. Null
 * strings are sent as empty strings, so these methods never pass NULL for a text column.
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
    /// 数据访问类:st_admin (表 t_admin)
    /// </summary>
    public class st_admin
    {
        public st_admin()
        { }

        /// <summary>
        /// Read once, when the class is first used; the indexer gives null if the setting is
        /// missing.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        #region  BasicMethod
        /// <summary>
        /// 用户名是否已存在
        /// </summary>
        public bool ExistsUser(string username)
        {
            // A null username is sent as an empty string, so the check then asks whether an
            // account with an empty name exists.
            object obj = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, "select count(1) from t_admin where username=@username", new SqlParameter("@username", (object)username ?? string.Empty));
            // count(1) returns one row, so obj holds a number. Any count above zero gives true;
            // for example, 2 when a name is stored twice.
            return Convert.ToInt32(obj) > 0;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(mt_admin model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_admin(");
            strSql.Append("username,password,lastloginip,lastlogintime,logintimes,depart,roleid");
            strSql.Append(") values (");
            strSql.Append("@username,@password,@lastloginip,@lastlogintime,@logintimes,@depart,@roleid");
            strSql.Append(")");
            SqlParameter[] parameters = {
                new SqlParameter("@username", (object)model.username ?? string.Empty),
                new SqlParameter("@password", (object)model.password ?? string.Empty),
                new SqlParameter("@lastloginip", (object)model.lastloginip ?? string.Empty),
                new SqlParameter("@lastlogintime", model.lastlogintime),
                new SqlParameter("@logintimes", model.logintimes),
                new SqlParameter("@depart", (object)model.depart ?? string.Empty),
                new SqlParameter("@roleid", model.roleid)
            };
            // The statement has no trailing select, so the value returned comes from
            // ExecuteNonQuery and is not the new row's id.
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 更新一条数据 (密码不在此修改, 见 SetPassword)
        /// </summary>
        public int Update(mt_admin model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update t_admin set ");
            strSql.Append("username=@username,lastloginip=@lastloginip,lastlogintime=@lastlogintime,logintimes=@logintimes,depart=@depart,roleid=@roleid");
            // Rows are matched on model.id, so a model whose id has no row changes nothing, even
            // if username matches an existing account.
            strSql.Append(" where id=@id");
            SqlParameter[] parameters = {
                new SqlParameter("@username", (object)model.username ?? string.Empty),
                new SqlParameter("@lastloginip", (object)model.lastloginip ?? string.Empty),
                new SqlParameter("@lastlogintime", model.lastlogintime),
                new SqlParameter("@logintimes", model.logintimes),
                new SqlParameter("@depart", (object)model.depart ?? string.Empty),
                new SqlParameter("@roleid", model.roleid),
                new SqlParameter("@id", model.id)
            };
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int id)
        {
            // T-SQL accepts delete without the optional from keyword.
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "delete t_admin where id=@id", new SqlParameter("@id", id));
        }

        /// <summary>
        /// 获得数据列表 (strWhere 不带 where)
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from t_admin ");
            // A null strWhere throws here, while an empty or whitespace-only string returns every
            // row.
            if (strWhere.Trim() != "")
            {
                // strWhere is inserted as literal SQL text, so it must be a complete condition
                // such as roleid=1, without the where keyword.
                strSql.Append(" where " + strWhere);
            }
            // Rows come back in ascending id order.
            strSql.Append(" order by id");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
        #endregion  BasicMethod

        #region  ExtensionMethod
        /// <summary>
        /// 设置密码 (password 按原样保存)
        /// </summary>
        public int SetPassword(string username, string password)
        {
            SqlParameter[] parameters = {
                new SqlParameter("@password", (object)password ?? string.Empty),
                new SqlParameter("@username", (object)username ?? string.Empty)
            };
            // Matching is on username, so every row with that name receives the new password.
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "update t_admin set password=@password where username=@username", parameters);
        }

        /// <summary>
        /// 核对原密码: 用户名与密码(md5)不相符时返回 true, 相符时返回 false
        /// </summary>
        public bool TestPwd(string username, string password)
        {
            SqlParameter[] parameters = {
                new SqlParameter("@username", (object)username ?? string.Empty),
                new SqlParameter("@password", (object)password ?? string.Empty)
            };
            // The stored text is compared directly, so the password must be passed here in the
            // same form that SetPassword or Add stored it.
            object obj = SqlHelper.ExecuteScalar(sqlConnectionString, CommandType.Text, "select count(1) from t_admin where username=@username and password=@password", parameters);
            // Zero matching rows gives true. For example, the right name with a wrong password
            // counts 0 and returns true; the right pair counts 1 and returns false.
            return Convert.ToInt32(obj) == 0;
        }
        #endregion  ExtensionMethod
    }
}
