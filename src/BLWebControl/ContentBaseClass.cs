/*
 * Base page for content pages. It exposes the InfoType and LevelCode request values and runs
 * single-value lookups and grid binding against the connection string under the ConnCMS app
 * setting. UserName stays unset until GetUserRight copies the viewer name from the session.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLWebControl;

namespace BLContent
{
	/// <summary>
	/// 内容页基类
	/// </summary>
	public class ContentBaseClass : Page
	{
		protected string UserName;

		public string InfoType
		{
			get { return Request["InfoType"]; }
		}

		public string RequestLevelCode
		{
			get { return SparkFunction2.CheckNullToEmpty(Request["LevelCode"]); }
		}

		/// <summary>
		/// 取当前浏览者
		/// </summary>
		public void GetUserRight()
		{
			UserName = SparkFunction2.CheckSessionForUserName(Session, Response);
		}

		public string GetFieldValue(string selFieldName, string whereFieldName, string whereFieldValue, string tableName)
		{
			// Field and table names go into the SQL text as given; only the compared value is
			// sent, as the @value parameter.
			SqlCommand cmd = new SqlCommand("select " + selFieldName + " from " + tableName + " where " + whereFieldName + " = @value");
			cmd.Parameters.AddWithValue("@value", (object)whereFieldValue ?? DBNull.Value);
			DBOperator db = DBOperatorFactory.GetDBOperator(SparkFunction2.GetConnectionStringByKey("ConnCMS"));
			db.Open();
			DataTable table = db.ExeSqlForDataSet(cmd, "temp").Tables[0];
			db.Close();
			// No matching row gives "", and a NULL field also gives "", because DBNull.ToString is
			// empty.
			return table.Rows.Count == 0 ? "" : table.Rows[0][0].ToString();
		}

		public void BindPowerDataGrid(string sql, DataGrid grid)
		{
			SparkFunction2.BindPowerDataGrid(SparkFunction2.GetConnectionStringByKey("ConnCMS"), sql, grid);
		}
	}
}
