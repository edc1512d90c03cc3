/*
 * Lists published content (info_status '1') from the table or view named by the "View" request
 * value, falling back to contents. On the first load, Page_Load filters by base.InfoType and by
 * the requested level, or searches titles by a keyword. The submit button rebinds using the search
 * controls in PlaceHolder1 and a publish-date range. Both paths bind through the inherited
 * BindPowerDataGrid.
 */
namespace melrafen.Content
{
	using BLContent;
	using BLWebControl;
	using System;
	using System.Text.RegularExpressions;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	public class v_ysgs : ContentBaseClass
	{
		protected CheckBox CheckBox_Verify;
		protected CompareValidator Comparevalidator1;
		protected CompareValidator Comparevalidator3;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected ImageButton IB_Submit;
		protected string infoType;
		protected string infoView;
		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
		protected System.Web.UI.HtmlControls.HtmlForm news;
		protected PlaceHolder PlaceHolder1;

		protected TextBox TB_info_biaoti;
		protected TextBox TB_info_from;
		protected TextBox TB_News_DateB;
		protected TextBox TB_News_DateE;

		private void IB_Submit_Click(object sender, ImageClickEventArgs e)
		{
			// The type filter is added only for a non-empty InfoType, unlike the first-load query,
			// which always adds it.
			var sSqlWhere = "select ContentID,info_biaoti,info_fabushijian,info_status,info_level from " + this.infoView + " where info_status='1' ";
			if (base.InfoType != "")
				sSqlWhere += string.Concat(" and info_typecode like '%", (base.InfoType ?? "").Replace("'", "''"), "%'");
			// Clauses built from PlaceHolder1's controls come first, followed by the
			// info_fabushijian range taken from the two date boxes.
			sSqlWhere = sSqlWhere + SparkFunction2.GetSearchClause(this.PlaceHolder1) + SparkFunction2.GetSearchClause("info_fabushijian", this.TB_News_DateB, this.TB_News_DateE);
			this.BindPowerDataGrid(sSqlWhere, this.MyDataGrid);
		}

		private void Page_Load(object sender, EventArgs e)
		{
			base.GetUserRight();
			this.infoType = this.GetFieldValue("InfoType", "InfoType", base.InfoType, "info_roleRights");
			this.infoView = base.Request["View"];
			// Only letters, digits, underscores and dots are accepted. For example, "dbo.v_news"
			// is kept, while "a b" or a missing value falls back to contents.
			if (this.infoView == null || this.infoView == "" || !Regex.IsMatch(this.infoView, @"^[\w.]+$"))
				this.infoView = "contents";
			if (!this.Page.IsPostBack)
			{
				// A keyword that fails CheckSafeRequest goes to GotoSafePage, and Response.End
				// stops the page.
				if (DataFormat.CheckSafeRequest(this.Request.QueryString["KEYWORD"]) == false)
				{
					DataFormat.GotoSafePage(this.Page);
					this.Response.End();
				}
				string KeyWord = SparkFunction2.CheckNullToEmpty(this.Request.QueryString["KEYWORD"]);
				// With an empty InfoType, the pattern becomes '%%', which matches every non-null
				// type code.
				string strExeSql = string.Concat("select ContentID,info_biaoti,info_fabushijian,info_jiezhishijian,info_status,info_level from ", this.infoView,
					" where info_status='1'  and info_typecode like '%", (base.InfoType ?? "").Replace("'", "''"), "%'");
				if (base.RequestLevelCode != string.Empty)
					strExeSql = strExeSql + " and info_level = '" + (base.RequestLevelCode ?? "").Replace("'", "''") + "'";
				// A keyword replaces the whole query: titles are then searched across all types
				// and levels, and all columns are selected.
				if (KeyWord != string.Empty)
					strExeSql = string.Concat("select * from ", this.infoView, " where info_status='1' and info_biaoti like '%", KeyWord.Replace("'", "''"), "%'");
				// The first grid column is shown only when a level code was requested.
				this.MyDataGrid.Columns[0].Visible = false;
				if (base.RequestLevelCode != string.Empty)
					this.MyDataGrid.Columns[0].Visible = true;
				this.BindPowerDataGrid(strExeSql, this.MyDataGrid);
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.IB_Submit.Click += new ImageClickEventHandler(this.IB_Submit_Click);
			this.Load += new EventHandler(this.Page_Load);
		}
		#endregion
	}
}
