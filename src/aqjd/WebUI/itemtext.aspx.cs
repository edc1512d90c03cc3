/*
 * Shows the body of the newest published content item in the BZHGL type code whose title matches
 * the "text" request value, with a default title when that value is absent. BindText must run
 * before BindData, because BindData reads the _type it sets. The formatted body, or a fallback
 * message, is left in the public field neiRong.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace aqjd.WebUI
{
	/// <summary>
	/// itemtext 的摘要说明。
	/// </summary>
	public class itemtext : System.Web.UI.Page
	{
		private string _type = "";
		public string neiRong = "";
		private void Page_Load(object sender, System.EventArgs e)
		{
			BindText();
			BindData();
		}

		public void BindText()
		{
			if(Request["text"] == null || Request["text"] == "")
				_type = "安全行为主要内容";
			else
			{
				// A supplied title must pass DataFormat.CheckSafeRequest. On failure the request
				// goes to GotoSafePage and Response.End stops the page, so BindData never runs.
				_type = Request["text"];
				if(BLWebControl.DataFormat.CheckSafeRequest(_type) == false)
				{
					BLWebControl.DataFormat.GotoSafePage(this.Page);
					this.Response.End();
				}

			}
		}
		private void BindData()
		{
			BLWebControl.DBOperator db = Globals.CreateOperator();
			// top 1 combined with the descending order on info_fabushijian picks the most recently
			// published match.
			string sql = "select top 1 * from contents where info_status=1 and info_biaoti='" + _type.Replace("'", "''") + "'";
			// Matches any Info_TypeCode containing "BZHGL," anywhere, for example "AQ,BZHGL,".
			sql += string.Format(" and Info_TypeCode like '%{0},%'", "BZHGL");
			sql += " order by info_fabushijian desc";
			DataSet ds = db.ExeSqlForDataSet(sql,"contents");
			// Closing before the row checks is fine, since a filled DataSet holds its data after
			// the connection closes.
			db.Close();
			// No dataset, no table or no row all lead to the same fallback text.
			if(ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				neiRong = "请在后台“安全监督要点”中添加相应的内容。" ;
			else
				neiRong=BLWebControl.SparkFunction2.FormatString(ds.Tables[0].Rows[0]["info_neirong"].ToString());
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
