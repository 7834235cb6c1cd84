/*
 * Static helpers that each run one SQL statement. Every call takes a new connection from Open,
 * built from the "Connection" app setting, and its using block disposes that connection before
 * returning, so no connection outlives a call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace DBUtility
{
    /// <summary>
    /// 数据访问基础类: the static helper the bbs data classes call, on the "Connection" setting.
    /// </summary>
    public static class DBAccess
    {
        internal static SqlConnection Open()
        {
            SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["Connection"]);
            conn.Open();
            return conn;
        }

        public static int GetMaxID(string fieldName, string tableName)
        {
            // max+1 gives the next number, so a highest value of 41 returns 42. On an empty table
            // max is NULL, GetSingle returns null, and the result is 1.
            object obj = GetSingle("select max(" + fieldName + ")+1 from " + tableName);
            return obj == null ? 1 : Convert.ToInt32(obj);
        }

        public static bool Exists(string strSql)
        {
            object obj = GetSingle(strSql);
            return obj != null && Convert.ToInt32(obj) != 0;
        }

        public static object GetSingle(string SQLString)
        {
            using (SqlConnection conn = Open())
            {
                object obj = new SqlCommand(SQLString, conn).ExecuteScalar();
                // DBNull is folded into null, so callers test a single value.
                return (obj == null || obj == DBNull.Value) ? null : obj;
            }
        }

        public static int ExecuteSql(string SQLString)
        {
            using (SqlConnection conn = Open())
            {
                return new SqlCommand(SQLString, conn).ExecuteNonQuery();
            }
        }

        public static DataSet Query(string SQLString)
        {
            using (SqlConnection conn = Open())
            {
                DataSet ds = new DataSet();
                // The filled table is named "ds".
                new SqlDataAdapter(SQLString, conn).Fill(ds, "ds");
                return ds;
            }
        }
    }
}
