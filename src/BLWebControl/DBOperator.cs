/*
 * Wraps one SqlConnection per instance, which callers get from DBOperatorFactory. Callers call
 * Open, run queries that fill DataSets, read a scalar or write a DBLog row, then call Close.
 * ExeSqlForString and AddToDBLog need the connection already open. ExeSqlForDataSet works either
 * way, since SqlDataAdapter.Fill opens a closed connection itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BLWebControl
{
	/// <summary>
	/// 数据库操作（SQL Server）
	/// </summary>
	public class DBOperator
	{
		private SqlConnection conn;

		public DBOperator(string connString)
		{
			conn = new SqlConnection(connString);
		}

		public void Open()
		{
			// Calling Open on an open connection leaves it as it is, so repeated calls are
			// harmless.
			if (conn.State != ConnectionState.Open)
				conn.Open();
		}

		public void Close()
		{
			conn.Close();
		}

		public DataSet ExeSqlForDataSet(string sql, string tableName)
		{
			return ExeSqlForDataSet(new SqlCommand(sql), tableName);
		}

		/// <summary>
		/// 取第一行第一列的值，没有时为空串
		/// </summary>
		public string ExeSqlForString(string sql)
		{
			object ret = new SqlCommand(sql, conn).ExecuteScalar();
			// No row gives null and a NULL value gives DBNull, so both come back as "".
			return ret == null ? "" : ret.ToString();
		}

		public DataSet ExeSqlForDataSet(SqlCommand cmd, string tableName)
		{
			cmd.Connection = conn;
			DataSet ds = new DataSet();
			new SqlDataAdapter(cmd).Fill(ds, tableName);
			return ds;
		}

		/// <summary>
		/// 写一条日志
		/// </summary>
		public void AddToDBLog(string ip, string logType, string title, string content)
		{
			SqlCommand cmd = new SqlCommand("insert into DBLog (IP, LogType, Title, Content) values (@IP, @LogType, @Title, @Content)", conn);
			cmd.Parameters.AddWithValue("@IP", ip);
			cmd.Parameters.AddWithValue("@LogType", logType);
			cmd.Parameters.AddWithValue("@Title", title);
			// Only Content may be null; it is sent as DBNull.
			cmd.Parameters.AddWithValue("@Content", (object)content ?? DBNull.Value);
			cmd.ExecuteNonQuery();
		}
	}

	public class DBOperatorFactory
	{
		public static DBOperator GetDBOperator(string connString)
		{
			return new DBOperator(connString);
		}
	}
}
