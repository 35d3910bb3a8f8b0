/*
 * Stores polls in t_vote, keeping each poll's options and running counts as single delimited
 * strings. Add inserts a poll. Update overwrites only its count string, so the caller works out
 * the new counts and this class does no arithmetic. GetList returns polls newest first and also
 * returns each id under the name voteid.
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
    /// 数据访问类:st_vote (表 t_vote; 选项 vote 与票数 votenum 均以 "|" 分隔)
    /// </summary>
    public class st_vote
    {
        public st_vote()
        { }

        /// <summary>
        /// Read once, when the class is first used; the indexer gives null if the setting is
        /// missing.
        /// </summary>
        public static readonly string sqlConnectionString = ConfigurationManager.AppSettings["SQLConnString"];

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(t_vote model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_vote(");
            strSql.Append("votetitle,vote,votenum,votetype,flag");
            strSql.Append(") values (");
            strSql.Append("@votetitle,@vote,@votenum,@votetype,@flag");
            strSql.Append(")");
            SqlParameter[] parameters = {
                new SqlParameter("@votetitle", (object)model.votetitle ?? string.Empty),
                new SqlParameter("@vote", (object)model.vote ?? string.Empty),
                new SqlParameter("@votenum", (object)model.votenum ?? string.Empty),
                new SqlParameter("@votetype", model.votetype),
                new SqlParameter("@flag", model.flag)
            };
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 保存投票结果
        /// </summary>
        public int Update(string voteid, string votenum)
        {
            // Convert.ToInt32 throws for non-numeric voteid and gives 0 for null, which updates
            // only a row whose id is 0.
            SqlParameter[] parameters = {
                new SqlParameter("@votenum", (object)votenum ?? string.Empty),
                new SqlParameter("@id", Convert.ToInt32(voteid))
            };
            // The whole votenum string is replaced, so the caller must send every count, for
            // example 3|6|0 rather than only the one count that changed.
            return SqlHelper.ExecuteNonQuery(sqlConnectionString, CommandType.Text, "update t_vote set votenum=@votenum where id=@id", parameters);
        }

        /// <summary>
        /// 获得数据列表, 最新的投票在前; id 另以 voteid 列返回
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // The id value appears twice in each row, once as id and once as voteid.
            strSql.Append("select *,id as voteid from t_vote ");
            // A null strWhere throws here, while an empty or whitespace-only string returns every
            // poll.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by id desc");
            return SqlHelper.ExecuteDataset(sqlConnectionString, CommandType.Text, strSql.ToString());
        }
    }
}
