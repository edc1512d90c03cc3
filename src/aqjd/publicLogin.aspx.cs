/*
 * Back-office login page. A login click checks both fields with DataFormat.CheckSafeRequest,
 * hashes the password with DataFormat.ToMD5 and looks up a UserInfo row matching the name and
 * hash. A found user is then checked for expiry (UserEndTime) and review status (UserVerify). Only
 * a reviewed, unexpired user gets LoginName stored in the session and is sent to the manage
 * center. Page_Load sends a user who is already signed in and not a guest straight there.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BLWebControl;
using SkySword.Web.UI;

namespace aqjd
{
    /// <summary>
    /// 登陆界面
    /// </summary>
    public class publicLogin : System.Web.UI.Page
    {
        protected Button Btn_Cancel;
        protected Button Btn_Login;
        protected Button Btn_Register;
        protected TextBox TbPass;
        protected Label lb_project;
        protected TextBox TbUserName;

        public publicLogin()
        {
        }

        private void Btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.Response.Redirect("~/");
        }

        private void Btn_Login_Click(object sender, System.EventArgs e)
        {
            {

                // 首先确认是否为合法字符串
                if (DataFormat.CheckSafeRequest(this.TbUserName.Text) == false || DataFormat.CheckSafeRequest(this.TbPass.Text) == false)
                {
                    DataFormat.GotoSafePage(this.Page);
                    // Response.End stops processing, so no query runs for rejected input.
                    this.Response.End();
                }

                string usrname = this.TbUserName.Text;
                // The lookup compares hashes, so UserInfo.Password must hold the same ToMD5 form
                // of each password.
                string pwd = DataFormat.ToMD5(this.TbPass.Text);
                string strConn = SparkFunction2.GetConnectionStringByKey("ConnCMS");
                DBOperator webplatDB = DBOperatorFactory.GetDBOperator(strConn);
                webplatDB.Open();


                string sql = "SELECT * FROM UserInfo "
                   + "WHERE LoginName = '" + usrname.Replace("'", "''") + "' "
                   + "AND Password = '" + pwd + "'"
                    ;

                DataSet ds = webplatDB.ExeSqlForDataSet(sql, "UserInfo");
                // Closed before the rows are read; the DataSet keeps its data after the connection
                // closes.
                webplatDB.Close();

                // An unknown name and a wrong password produce the same message.
                if (ds.Tables[0].Rows.Count == 0)
                    this.Response.Write("<Script>alert('用户不存在或密码错误！请核实后重新登录！');</Script>");
                else
                {
                    string sLoginName = ds.Tables["UserInfo"].Rows[0]["LoginName"].ToString();
                    string sLoginID = ds.Tables["UserInfo"].Rows[0]["LoginID"].ToString();
                    string UserVerify = ds.Tables["UserInfo"].Rows[0]["UserVerify"].ToString();
                    string UserType = ds.Tables["UserInfo"].Rows[0]["UserType"].ToString();
                    // Parsed with DateTime.Parse under the current culture; an empty or malformed
                    // value throws.
                    string UserEndTime = ds.Tables["UserInfo"].Rows[0]["UserEndTime"].ToString();
                    // Expiry is tested before review status, so an expired account sees the expiry
                    // message even if it is unreviewed; an end time equal to now already counts as
                    // expired.
                    if (DateTime.Parse(UserEndTime) <= System.DateTime.Now)
                        this.Response.Write("<Script>alert('您的会员资格已经到期，请到交易中心办理续费手续！');</Script>");
                    else if (UserVerify == "通过审核")
                    {
                        // LoginName is the session key that Page_Load here and the logout link in
                        // PageTop read.
                        System.Web.HttpContext.Current.Session.Add("LoginName", sLoginName);
                        // Reloads the PageTop frame only when the opener window's body id is
                        // 'Index', so the top bar picks up the new user.
                        string strScript = "<script>if (opener.document != null && opener.document.body.id == 'Index') opener.document.frames.PageTop.location='PageTop.aspx';</script>";
                        this.Response.Write(strScript);
                        this.Response.Write("<script>location='../ManageCenter/ManageCenter.aspx';</script>");
                        // Ends the response so nothing is written after the redirect script.
                        this.Response.End();
                    }
                    else
                        this.Response.Write("<Script>alert('您还没有通过审核，暂时不允许登录！');</Script>");
                }
            }

        }

        private void Btn_Register_Click(object sender, System.EventArgs e)
        {
            this.Response.Redirect("EntPerson/QyAndRy/Page/QyAndRyZc.aspx");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.lb_project.Text = "网站后台管理系统";
            // Hidden on every load, although its click handler stays wired.
            this.Btn_Register.Visible = false;
            if (!IsPostBack)
            {
                string name = SparkFunction2.CheckNullToEmpty(Session["LoginName"]).ToUpper();
                // CheckNullToEmpty combined with ToUpper makes the guest test ignore case, and a
                // missing session value counts as signed out.
                if (name.Equals(null) || name.Equals("") || name.Equals("GUEST"))
                {
                    return;
                }

                this.Response.Redirect("../ManageCenter/ManageCenter.aspx");
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Btn_Login.Click += new System.EventHandler(this.Btn_Login_Click);
            this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            this.Btn_Register.Click += new System.EventHandler(this.Btn_Register_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
