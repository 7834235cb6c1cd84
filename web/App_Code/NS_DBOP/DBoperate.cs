using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;

namespace NS_DBOP
{
    /// <summary>
    /// 数据操作类: the data helper the news pages call, on DBAccess's connection.
    /// </summary>
    public class DBoperate
    {
        /// <summary>The first value of the result; values are bound to @p0, @p1...</summary>
        public object ExecuteScalar(string sql, params object[] values)
        {
            using (SqlConnection conn = DBAccess.Open())
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        public int ExecuteUpdate(string sql)
        {
            return DBAccess.ExecuteSql(sql);
        }

        /// <summary>Rows from start on, at most max of them (0: all), in a table named tableName.</summary>
        public DataSet ExecuteQuery(string sql, int start, int max, string tableName)
        {
            using (SqlConnection conn = DBAccess.Open())
            {
                DataSet ds = new DataSet();
                new SqlDataAdapter(sql, conn).Fill(ds, start, max, tableName);
                return ds;
            }
        }
    }
}
