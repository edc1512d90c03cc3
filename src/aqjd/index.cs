/*
 * Fills two grids on the page with the four newest Contents rows having info_status 1. The badt
 * grid gets InfoType TZ and abqc gets InfoType JSB, the same codes Item sends for ZJKB and WJXB.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BLWebControl;

namespace aqjd
{
	public class index : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid badt;
		protected System.Web.UI.WebControls.DataGrid abqc;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			BindGrid();
		
		}

		/// <summary>
		/// Both queries share one operator, closed only after the second bind. Rows are ordered by
		/// info_fabushijian descending, and fewer than four matches simply bind fewer rows.
		/// </summary>
		private void BindGrid()
		{
			DBOperator dbOper = Globals.CreateOperator();
			string sql0 = "SELECT top 4 * FROM Contents WHERE (info_status = 1) AND  (InfoType = 'TZ') order by info_fabushijian  DESC";

			badt.DataSource = SparkFunction2.CreateDataSource(sql0, dbOper);			
			badt.DataBind();


			string sql1 = "SELECT top 4 * FROM Contents WHERE (info_status = 1) AND  (InfoType = 'JSB') order by info_fabushijian  DESC";

			abqc.DataSource = SparkFunction2.CreateDataSource(sql1, dbOper);			
			abqc.DataBind();
			dbOper.Close();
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
