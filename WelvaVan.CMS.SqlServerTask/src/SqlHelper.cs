/*
 * Static wrappers that run one SQL Server command per call on a new connection. Each Execute
 * method builds a SqlCommand through PrepareCommand, which opens the connection and adds the
 * parameters. The method then runs the command and clears its parameter collection so the same
 * SqlParameter objects can go into another command. ExecuteNonQuery, ExecuteScalar and
 * ExecuteDataset close the connection when their using block ends. ExecuteReader instead ties the
 * connection's lifetime to the reader it returns. MakeInParam and MakeParam build the parameters
 * the callers pass in.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace WelvaVan.CMS.SqlServerTask
{
    /// <summary>
    /// 数据库访问助手类 (SQL Server)
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// 执行命令, 返回受影响的行数
        /// </summary>
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, conn, cmdType, cmdText, commandParameters);
                // Returns -1 for statements that report no row count, such as DDL, or when SET
                // NOCOUNT ON is in effect.
                int val = cmd.ExecuteNonQuery();
                // A SqlParameter can belong to only one collection at a time. Clearing it here
                // lets the caller add the same objects to a later command.
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// 执行命令, 返回第一行第一列
        /// </summary>
        public static object ExecuteScalar(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, conn, cmdType, cmdText, commandParameters);
                // Returns null when no row comes back and DBNull.Value when the first cell is
                // NULL.
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// 执行命令, 返回所有结果集
        /// </summary>
        public static DataSet ExecuteDataset(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, conn, cmdType, cmdText, commandParameters);
                DataSet ds = new DataSet();
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    // Fill loads each result set as Tables[0], Tables[1] and so on, and leaves the
                    // already open connection open for the using block to close.
                    da.Fill(ds);
                }
                cmd.Parameters.Clear();
                return ds;
            }
        }

        /// <summary>
        /// 执行命令, 返回 SqlDataReader; 关闭 reader 时连接随之关闭
        /// </summary>
        public static SqlDataReader ExecuteReader(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            // Not in a using block because the connection must stay open after this returns;
            // CommandBehavior.CloseConnection closes it when the caller closes the reader.
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, conn, cmdType, cmdText, commandParameters);
                SqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return rdr;
            }
            catch
            {
                // No reader exists yet to close the connection, so it is closed here before the
                // exception is rethrown.
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// 执行存储过程, 返回所有结果集; 输出参数的值留在 parms 中
        /// </summary>
        public static DataSet RunProcForSet(string connectionString, string procName, SqlParameter[] parms)
        {
            // parms may be null, in which case PrepareCommand adds no parameters.
            return ExecuteDataset(connectionString, CommandType.StoredProcedure, procName, parms);
        }

        /// <summary>
        /// 生成输入参数
        /// </summary>
        public static SqlParameter MakeInParam(string ParamName, SqlDbType DbType, int Size, object Value)
        {
            return MakeParam(ParamName, DbType, Size, ParameterDirection.Input, Value);
        }

        /// <summary>
        /// 生成参数
        /// </summary>
        public static SqlParameter MakeParam(string ParamName, SqlDbType DbType, int Size, ParameterDirection Direction, object Value)
        {
            // A size of 0 or less uses the constructor without a size, so the provider sizes the
            // parameter from its value. For example, MakeInParam("@id", SqlDbType.Int, 4, 5) gives
            // an input parameter of size 4 with value 5.
            SqlParameter param = Size > 0 ? new SqlParameter(ParamName, DbType, Size) : new SqlParameter(ParamName, DbType);
            param.Direction = Direction;
            param.Value = Value;
            return param;
        }

        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            // Every Execute method passes a new connection, so in practice this always opens it.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.CommandType = cmdType;
            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                {
                    // A C# null on an input or input-output parameter sends no value at all, so it
                    // is changed to DBNull.Value to send SQL NULL. This changes the caller's
                    // parameter object, and output parameters keep null.
                    if (parm.Value == null && (parm.Direction == ParameterDirection.Input || parm.Direction == ParameterDirection.InputOutput))
                        parm.Value = DBNull.Value;
                    // Add throws if parm still belongs to another command's collection; that is
                    // why each Execute method clears Parameters after running.
                    cmd.Parameters.Add(parm);
                }
            }
        }
    }
}
