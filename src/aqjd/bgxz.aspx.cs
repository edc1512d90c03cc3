/*
 * Lists uploaded files from MSS_UploadFiles, with a filename search and a category drop-down.
 * Page_Load opens a CMS DBOperator that lives only for that handler and points the grid's fourth
 * column at the upload path plus each row's NewFileName. On the first load it filters by the
 * "type" request value, fills DL_SSDW from d_infotype, binds the grid and preselects the type. The
 * search button rebuilds the query from the text box and the drop-down.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SkySword.Web.UI;
using System.Configuration;
using BLWebControl;

namespace aqjd
{
	/// <summary>
	/// bgxz 的摘要说明。
	/// </summary>
	public class bgxz : System.Web.UI.Page
	{

		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
		private DBOperator WebPlatDB;
		public string primaryQuery;
		protected ImageButton IB_Shearch;
		protected DropDownList DL_SSDW;
		protected TextBox TB_FileName;
		public string strConn;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string sUploadPath = ConfigurationSettings.AppSettings["UploadPath"];
			strConn = SparkFunction2.GetConnectionStringByKey("ConnCMS");
			WebPlatDB = DBOperatorFactory.GetDBOperator(strConn);
			WebPlatDB.Open();

			(this.MyDataGrid.Columns[3] as HyperLinkColumn).DataNavigateUrlField = "NewFileName";
			(this.MyDataGrid.Columns[3] as HyperLinkColumn).DataNavigateUrlFormatString = sUploadPath + "{0}";
			// "where 1=1" lets every filter be appended uniformly as " and ...".
			string bindString = "select MSS_UploadFiles. * from MSS_UploadFiles where 1=1 ";
			// This clause is only bound on the first load, when the box is normally empty;
			// postback searches build their own query in IB_Shearch_Click.
			if( TB_FileName.Text.Length>0) bindString += " and MSS_UploadFiles.FileName like '%"+TB_FileName.Text.Replace("'", "''")+"%'";
			string strExeSql;
			if(!this.Page.IsPostBack)
			{
				string tempStr = Request["type"];
				if (tempStr != null && tempStr != "")
					bindString = bindString + " and MSS_UploadFiles.DeptCode like '%"+tempStr.Replace("'", "''")+"%'";
				strExeSql="select typename,infotype from d_infotype where parentname='下载中心' order by infotypeid";
				SparkFunction2.LoadDropDownListItems(strExeSql,this.DL_SSDW,this.WebPlatDB);
				SparkFunction2.BindPowerDataGrid(this.strConn,bindString,this.MyDataGrid);
				// Set after the list is filled so the value can match one of its items.
				DL_SSDW.SelectedValue = tempStr;
			}
			// Closed before IB_Shearch_Click runs, which is why that handler binds with strConn
			// rather than WebPlatDB.
			WebPlatDB.Close();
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
			this.IB_Shearch.Click += new System.Web.UI.ImageClickEventHandler(this.IB_Shearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void IB_Shearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Search text that fails CheckSafeRequest goes to GotoSafePage, and Response.End stops
			// the page there.
			if (DataFormat.CheckSafeRequest(TB_FileName.Text)==false)
			{
				DataFormat.GotoSafePage(this.Page);
				this.Response.End();
			}
			else
			{string strExeSql = "select MSS_UploadFiles.* from MSS_UploadFiles where 1=1 ";

				if( TB_FileName.Text.Length>0) strExeSql += " and MSS_UploadFiles.FileName like '%"+TB_FileName.Text.Replace("'", "''")+"%'";
				// An empty selection adds no category filter; otherwise DeptCode must contain the
				// selected value.
				if( DL_SSDW.SelectedValue!="") strExeSql += " and MSS_UploadFiles.DeptCode like '%"+DL_SSDW.SelectedValue.Replace("'", "''")+"%'";

				SparkFunction2.BindPowerDataGrid(this.strConn,strExeSql,this.MyDataGrid);
			}
		}
	}
}
