/*
 * Shared page helpers. Connection strings come from appSettings, and DataGrids and drop-down lists
 * are filled through a DBOperator. Search boxes are turned into " and ..." fragments for appending
 * to a where clause. The session's LoginName becomes the viewer name, and stored line breaks
 * become <br>.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BLWebControl
{
	public class SparkFunction2
	{
		public static string GetConnectionStringByKey(string key)
		{
			return ConfigurationManager.AppSettings[key];
		}

		public static DataView CreateDataSource(string sql, DBOperator db)
		{
			return db.ExeSqlForDataSet(sql, "Data").Tables[0].DefaultView;
		}

		public static void BindPowerDataGrid(string connString, string sql, DataGrid grid)
		{
			DBOperator db = DBOperatorFactory.GetDBOperator(connString);
			db.Open();
			grid.DataSource = CreateDataSource(sql, db);
			grid.DataBind();
			db.Close();
		}

		/// <summary>
		/// 第一列为显示文本，第二列为值；首项为空（全部）
		/// </summary>
		public static void LoadDropDownListItems(string sql, DropDownList list, DBOperator db)
		{
			list.Items.Clear();
			list.Items.Add(new ListItem("", ""));
			// Column 0 gives the text and column 1 the value, so the query must return at least
			// two columns.
			foreach (DataRow row in db.ExeSqlForDataSet(sql, "Data").Tables[0].Rows)
				list.Items.Add(new ListItem(row[0].ToString(), row[1].ToString()));
		}

		/// <summary>
		/// 由 PlaceHolder 中的 TB_字段名 文本框生成查询条件
		/// </summary>
		public static string GetSearchClause(PlaceHolder holder)
		{
			string clause = "";
			foreach (Control c in holder.Controls)
			{
				TextBox tb = c as TextBox;
				// Only boxes whose ID starts with TB_ and whose text is not blank count, and the
				// ID after TB_ names the column. For example, TB_info_biaoti holding O'Neil gives
				// " and info_biaoti like '%O''Neil%'".
				if (tb != null && tb.ID != null && tb.ID.StartsWith("TB_") && tb.Text.Trim() != "")
					clause += " and " + tb.ID.Substring(3) + " like '%" + tb.Text.Trim().Replace("'", "''") + "%'";
			}
			return clause;
		}

		/// <summary>
		/// 日期范围条件，只取已填的一端
		/// </summary>
		public static string GetSearchClause(string field, TextBox from, TextBox to)
		{
			string clause = "";
			if (from.Text.Trim() != "")
				clause += " and " + field + " >= '" + from.Text.Trim().Replace("'", "''") + "'";
			if (to.Text.Trim() != "")
				clause += " and " + field + " <= '" + to.Text.Trim().Replace("'", "''") + " 23:59:59'";
			return clause;
		}

		public static string CheckNullToEmpty(object value)
		{
			return value == null ? "" : value.ToString();
		}

		public static string CheckSessionForUserName(HttpSessionState session, HttpResponse response)
		{
			string name = CheckNullToEmpty(session["LoginName"]);
			// A missing or empty LoginName gives GUEST.
			return name == "" ? "GUEST" : name;
		}

		/// <summary>
		/// 存储的文本换行转为页面换行
		/// </summary>
		public static string FormatString(string text)
		{
			// \r\n is replaced first, so a Windows line break yields one <br>, not two.
			return text.Replace("\r\n", "<br>").Replace("\n", "<br>");
		}
	}
}
