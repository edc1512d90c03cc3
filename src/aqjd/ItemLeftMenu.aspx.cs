/*
 * Renders the left-hand submenu for the section named by the "DO" request value. Page_Load opens a
 * CMS DBOperator into webplatDB and finds the SiteLeftMenu node whose TypeCode equals DO. It binds
 * that node's children to DataList_LeftMenu and shows the node's own name in Label1, then sets
 * each item's link from a second copy of the same query. Page_Unload closes the operator.
 */
namespace aqjd
{
    using BLWebControl;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 左菜单
    /// </summary>
    public class ItemLeftMenu : Page
    {
        public ItemLeftMenu()
        {
        }
        /// <summary>
        /// Returns the first row's value of SelFieldName as text, or "" when there is no dataset,
        /// no table or no row. Callers must quote WhereFieldValue themselves, as Page_Load does.
        /// </summary>
        private string GetFieldValue(string SelFieldName, string WhereFieldName, string WhereFieldValue, string TableName)
        {
            string sqlstr = "select " + SelFieldName + " from " + TableName + " where " + WhereFieldName + "='" + WhereFieldValue + "'";
            DataSet ds = this.webplatDB.ExeSqlForDataSet(sqlstr, "temp");
            if ((ds == null) || (ds.Tables.Count == 0) || (ds.Tables[0].Rows.Count == 0))
            {
                return "";
            }
            return ds.Tables["temp"].Rows[0][SelFieldName].ToString();
        }

        private void Page_Load(object sender, EventArgs e)
        {

            this.connWebPlat = SparkFunction2.GetConnectionStringByKey("ConnCMS");
            this.webplatDB = DBOperatorFactory.GetDBOperator(this.connWebPlat);
            this.webplatDB.Open();

            this.DoCode = Request["DO"];
            // Missing, empty, "CXZL" and "CXZLMORE" codes show no menu. Because null is excluded
            // here, DoCode is non-null wherever HasLeftMenu is true.
            if (this.DoCode == "" || this.DoCode == null || DoCode == "CXZL" || this.DoCode == "CXZLMORE")
            {
                this.HasLeftMenu = false;
            }
            else
            {
                this.HasLeftMenu = true;
            }
            if (this.HasLeftMenu)
            {
                // Yields "" when no node has this TypeCode, so the child query then searches for
                // ParentId = ''.
                string strParentId = this.GetFieldValue("nodeID", "TypeCode", this.DoCode.Replace("'", "''"), "SiteLeftMenu");
                // Children of the DO node, excluding any whose TypeCode is DO itself, ordered by
                // NodeId.
                string strExeSql = string.Format("select * from SiteLeftMenu where ParentId = '"+strParentId+"' and Typecode <> '{0}'  order by NodeId", this.DoCode.Replace("'", "''"));
                this.DataList_LeftMenu.DataSource = SparkFunction2.CreateDataSource(strExeSql, this.webplatDB);
                this.DataList_LeftMenu.DataBind();
                this.Label1.Text = GetFieldValue("NodeName", "NodeId", strParentId, "SiteLeftMenu");
                // The query is run a second time so that item i can be paired with row i. This
                // depends on both runs returning the same rows in the same NodeId order.
                DataSet oDataSet = this.webplatDB.ExeSqlForDataSet(strExeSql, "Data");
                for (int i = 0; i < this.DataList_LeftMenu.Items.Count; i++)
                {
                    HyperLink hl = (HyperLink)this.DataList_LeftMenu.Items[i].FindControl("HyperLink1");
                    hl.Text = oDataSet.Tables["Data"].Rows[i]["NodeName"].ToString();
                    // Each stored Address gets a "../" prefix, so menu/a.aspx becomes
                    // ../menu/a.aspx.
                    hl.NavigateUrl = "../" + oDataSet.Tables["Data"].Rows[i]["Address"].ToString();
                    string target = oDataSet.Tables["Data"].Rows[i]["Target"].ToString();
                    hl.Target = target;
                }

            }
        }

        private void Page_Unload(object sender, EventArgs e)
        {
            // Runs on every request, matching the unconditional Open in Page_Load.
            this.webplatDB.Close();
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Unload += new EventHandler(this.Page_Unload);
            this.Load += new EventHandler(this.Page_Load);
        }

        private string connWebPlat;
        protected DataList DataList_LeftMenu;
        private string DoCode;
        protected bool HasLeftMenu;
        protected Label Label1;
        private DBOperator webplatDB;
    }
}
