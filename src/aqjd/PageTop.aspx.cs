/*
 * Builds the site's top bar: a navigation menu read from SiteLeftMenu and a logout link naming the
 * current user. Page_Load calls GetMainMenu on every request. GetMainMenu opens its own CMS
 * DBOperator, finds the node whose NodeName is the given menu name, binds that node's children to
 * DataList_Menu and closes the operator. On the first load only, the user name comes from the
 * session. The logout click removes LoginName and reloads this page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BLWebControl;


namespace aqjd
{
    /// <summary>
    /// PageTop 的摘要说明。
    /// </summary>
    public class PageTop : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.LinkButton LB_Logout;
        protected System.Web.UI.WebControls.TextBox txtSearch;
        protected System.Web.UI.WebControls.ImageButton IBtn_Search;
        protected System.Web.UI.WebControls.DataList DataList_Menu;

        /// <summary>
        /// Public, and filled only on the first load; it stays null on postbacks.
        /// </summary>
        public string userName;
        /// <summary>
        /// Opened and closed inside GetMainMenu; it is not open outside that call.
        /// </summary>
        private DBOperator webplatDB = null;
        private string connWebPlat = string.Empty;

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
            this.LB_Logout.Click += new System.EventHandler(this.LB_Logout_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void LB_Logout_Click(object sender, System.EventArgs e)
        {
            // Removing LoginName and redirecting back here makes the next load read the session
            // afresh. Response.Redirect also ends the current response.
            Session.Remove("LoginName");
            Response.Redirect("PageTop.aspx");
        }
        /// <summary>
        /// Returns the first row's value of SelFieldName as text, or an empty string when nothing
        /// matches.
        /// </summary>
        private string GetFieldValue(string SelFieldName, string WhereFieldName, string WhereFieldValue, string TableName)
        {
            string sqlstr = "select " + SelFieldName + " from " + TableName + " where " + WhereFieldName + "='" + WhereFieldValue + "'";
            DataSet ds = this.webplatDB.ExeSqlForDataSet(sqlstr, "temp");
            if ((ds == null) || (ds.Tables.Count == 0) || (ds.Tables[0].Rows.Count == 0))
            {
                return string.Empty;
            }
            return ds.Tables["temp"].Rows[0][SelFieldName].ToString();
        }

        /// <summary>
        /// Looks the parent node up by its display name rather than by TypeCode. An unknown name
        /// gives an empty id and therefore an empty menu.
        /// </summary>
        private void GetMainMenu(string sMenuName)
        {
            this.connWebPlat = SparkFunction2.GetConnectionStringByKey("ConnCMS");
            this.webplatDB = DBOperatorFactory.GetDBOperator(this.connWebPlat);
            this.webplatDB.Open();

            string strParentId = this.GetFieldValue("NodeId", "NodeName", sMenuName, "SiteLeftMenu");
            string strExeSql = "select * from SiteLeftMenu where ParentId = '" + strParentId + "' order by NodeId";
            this.DataList_Menu.DataSource = SparkFunction2.CreateDataSource(strExeSql, this.webplatDB);
            this.DataList_Menu.DataBind();

            // A second run of the same query supplies the per-item text and links, pairing item i
            // with row i in NodeId order.
            DataSet oDataSet = this.webplatDB.ExeSqlForDataSet(strExeSql, "Data");
            for (int i = 0; i < this.DataList_Menu.Items.Count; i++)
            {
                HyperLink hl = (HyperLink)this.DataList_Menu.Items[i].FindControl("HyperLink1");
                hl.Text = oDataSet.Tables["Data"].Rows[i]["NodeName"].ToString();
                // Address is used as stored, without the "../" prefix that ItemLeftMenu adds.
                hl.NavigateUrl = oDataSet.Tables["Data"].Rows[i]["Address"].ToString();
                hl.Target = oDataSet.Tables["Data"].Rows[i]["Target"].ToString();
            }
            this.webplatDB.Close();
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Rebuilt on every request, postbacks included, and before any click handler runs,
            // since Load precedes control events.
            GetMainMenu("导航菜单");//动态生成菜单

            if (!this.IsPostBack)
            {
                userName = SparkFunction2.CheckSessionForUserName(Session, Response);
                // The guest comparison ignores case, so "guest" or "Guest" also gets an empty
                // logout link; any other name is shown after the logout label.
                if (userName.ToUpper() == "GUEST")
                    LB_Logout.Text = "";
                else
                    LB_Logout.Text = "注销 " + userName;
            }
        }
    }
}
