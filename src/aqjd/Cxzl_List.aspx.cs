/*
 * Shows public credit records as one grid, newest first. On the first load, Page_Load opens a
 * DBOperator from the "ConnSCIC" app setting and builds one query. That query unions award,
 * penalty and accident rows from several tables into a common four-column shape, and
 * SparkFunction2.BindPowerDataGrid binds it. SCICDB is opened on every request and closed in
 * Page_Unload, so both handlers must stay wired in InitializeComponent.
 */
namespace aqjd
{
    using BLWebControl;
    using System;
    using System.Configuration;
    using System.Web.UI;

    public class Cxzl_List : Page
    {
        protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
        /// <summary>
        /// Set only on the first load, so it is null during postbacks.
        /// </summary>
        private string primaryQuery;
        /// <summary>
        /// Opened in Page_Load and closed in Page_Unload; it lives for exactly one request.
        /// </summary>
        protected DBOperator SCICDB;
        private string strConn;

        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        public string strPageCode;

        public Cxzl_List()
        {
            this.strPageCode = "GCJSBZ";
        }

        private void Page_Unload(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, to match the unconditional Open in
            // Page_Load.
            this.SCICDB.Close();
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Unlike the other pages, this one reads its connection string straight from
            // appSettings rather than through SparkFunction2.GetConnectionStringByKey.
            strConn = ConfigurationSettings.AppSettings["ConnSCIC"];
            SCICDB = DBOperatorFactory.GetDBOperator(strConn);
            SCICDB.Open();
            if (!this.Page.IsPostBack)
            {
                // Every UNION branch must return the same columns in the same order: Infourl,
                // infotype, info and infodate. Infourl is a detail-page link built from the row
                // id, infotype is a bracketed label, and info is a name joined to a description.
                // Only rows with sfgs_bz = 1 appear. Testing itm_number for NULL splits enterprise
                // records (IsItem=0, joined through prize_enterp or penalty_enterp) from project
                // records (IsItem=1, joined to cxxmjbqkb). For example, project prize 42 yields
                // Pjpy_DetailView.aspx?Prize_ID=42&IsItem=1. Because the branches are combined
                // with UNION, identical rows collapse into one.
                this.primaryQuery = "SELECT * " +
                    "FROM(SELECT 'EntPerson/Cxxm/Page/Pjpy_DetailView.aspx?Prize_ID=' + CAST(pjpyqkb.prize_id AS varchar(20)) + '&IsItem=0' AS Infourl,'[企业荣耀荣誉]' AS infotype" +
                    ",qyjbqkb.enterp_nam + '获得了奖项' + pjpyqkb.cred_nam AS info,pjpyqkb.cred_dat AS infodate FROM pjpyqkb, qyjbqkb, prize_enterp WHERE pjpyqkb.prize_id = prize_enterp.prize_id AND prize_enterp.Enterprise_ID = qyjbqkb.Enterprise_ID AND pjpyqkb.itm_number IS NULL " +
                    "AND pjpyqkb.sfgs_bz = 1 " +
                    " UNION SELECT 'EntPerson/Cxxm/Page/Pjpy_DetailView.aspx?Prize_ID=' + CAST(pjpyqkb.prize_id AS varchar(20)) + '&IsItem=1' AS Infourl, '[项目评奖评优]' AS infotype, " +
                    "cxxmjbqkb.gcmc + '获得了奖项' + pjpyqkb.cred_nam AS info,  pjpyqkb.cred_dat AS infodate FROM pjpyqkb, cxxmjbqkb WHERE pjpyqkb.itm_number = cxxmjbqkb.itm_number AND pjpyqkb.itm_number IS NOT NULL AND  pjpyqkb.sfgs_bz = 1" +
                    " UNION SELECT 'EntPerson/Cxxm/Page/Xzcf_DetailView.aspx?Penalty_ID=' + CAST(xzcfqkb.penalty_id AS varchar(20)) + '&IsItem=0' AS Infourl, '[企业不良记录]' AS infotype, " +
                    "qyjbqkb.enterp_nam + '受到了处罚' + xzcfqkb.cfzl AS info, xzcfqkb.cfrq AS infodate FROM xzcfqkb, qyjbqkb, penalty_enterp WHERE xzcfqkb.penalty_id = penalty_enterp.penalty_id AND penalty_enterp.Enterprise_ID = qyjbqkb.Enterprise_ID AND xzcfqkb.itm_number IS NULL  AND xzcfqkb.sfgs_bz = 1" +
                    " UNION SELECT 'EntPerson/Cxxm/Page/Xzcf_DetailView.aspx?Penalty_ID=' + CAST(xzcfqkb.penalty_id AS varchar(20)) + '&IsItem=1' AS Infourl, '[项目行政处罚]' AS infotype, " +
                    "cxxmjbqkb.gcmc + '受到了处罚' + xzcfqkb.cfzl AS info, xzcfqkb.cfrq AS infodate FROM xzcfqkb,  cxxmjbqkb WHERE xzcfqkb.itm_number = cxxmjbqkb.itm_number AND xzcfqkb.itm_number IS NOT NULL AND xzcfqkb.sfgs_bz = 1  " +
                    " UNION SELECT 'EntPerson/Cxxm/Page/Zlsg_DetailView.aspx?Accident_ID=' + CAST(zlsgqkb.accident_id AS varchar(20)) + '&IsItem=1' AS Infourl, '[项目质量事故]' AS infotype, " +
                    "cxxmjbqkb.gcmc + '发生了质量事故' + zlsgqkb.sgbt AS info, zlsgqkb.sgfsrq AS infodate FROM zlsgqkb, cxxmjbqkb WHERE zlsgqkb.itm_number = cxxmjbqkb.itm_number AND zlsgqkb.itm_number IS NOT NULL AND zlsgqkb.sfgs_bz = 1 " +
                    " UNION SELECT 'EntPerson/Cxxm/Page/Aqsg_DetailView.aspx?Accident_ID=' + CAST(aqsgqkb.accident_id AS varchar(20)) + '&IsItem=1' AS Infourl,  '[项目安全事故]' AS infotype, " +
                    "cxxmjbqkb.gcmc + '发生了安全事故' + aqsgqkb.sgbt AS info, aqsgqkb.sgfsrq AS infodate FROM aqsgqkb, cxxmjbqkb WHERE aqsgqkb.itm_number = cxxmjbqkb.itm_number AND aqsgqkb.itm_number IS NOT NULL AND aqsgqkb.sfgs_bz = 1) AS TempTable " +
                    "ORDER BY infodate DESC";
                // Binding receives the connection string, not the already open SCICDB, and is
                // skipped on postbacks.
                SparkFunction2.BindPowerDataGrid(strConn, primaryQuery, this.MyDataGrid);
            }
        }

        override protected void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Unload += new EventHandler(this.Page_Unload);
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
