/*
 * Chooses the address of the content frame for one request, using the same DO table, safety check
 * and KEYWORD override as Item, but with no menu code. Page_Load runs on Load and vets the
 * upper-cased DO. It maps the code to a fixed address or to a content list filtered by that code,
 * and a non-empty posted KEYWORD then replaces that choice. A DO of exactly GSJJ replaces
 * everything at the end, and the result is left in iframe_url.
 */
using System;
using System.Web;
using System.Web.UI;
using BLWebControl;

namespace aqjd
{
	public class gsjjItem : System.Web.UI.Page
	{
		/// <summary>
		/// Starts empty; each matching step in Page_Load overwrites it, so the last match wins.
		/// </summary>
		public string
			iframe_url;

		/// <summary>
		/// Set from SCICFunction.GetVirtualPath on every load.
		/// </summary>
		protected string
			virtualPath;

		public gsjjItem()
		{
			iframe_url="";
		}

		/// <summary>
		/// For DO=GSJJ the table has no case, so the default first gives
		/// Content_List.Aspx?InfoType=GSJJ, and the final check replaces it. The GSJJ address also
		/// wins over a posted KEYWORD, because it is checked last.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			virtualPath = SCICFunction.GetVirtualPath();

			if (Request["DO"] != null)
			{
				// Upper-casing affects only the table lookup; the GSJJ check at the end compares
				// the raw value.
				string cmdName = Request["DO"].ToUpper();
				// A rejected code leads to GotoSafePage, and Response.End stops the request before
				// the switch.
				if (!DataFormat.CheckSafeRequest(cmdName))
				{
					DataFormat.GotoSafePage(this.Page);
					Response.End();
				}
				switch(cmdName)
				{
					case "SEARCH":
						iframe_url = "Content/Content_Search.Aspx?From=List";
						break;

					case "CXZL":
						iframe_url = "public/Cxzl.htm";
						break;
					case "CXZLMORE":
						iframe_url = "public/Cxzl_List.aspx";
						break;

					case "ENTERP_FJQY":
						iframe_url = "EntPerson/QyAndRy/Page/Qyjbqk_List.aspx?QYTYPE=FJQY&OPERATETYPE=VIEW";
						break;

					case "ENTERP_SZQY":
						iframe_url = "EntPerson/QyAndRy/Page/Qyjbqk_List.aspx?QYTYPE=SZQY&OPERATETYPE=VIEW";
						break;

					case "ENTERP_JLQY":
						iframe_url = "EntPerson/QyAndRy/Page/Qyjbqk_List.aspx?QYTYPE=JLQY&OPERATETYPE=VIEW";
						break;

					case "ENTERP_KCQY":
						iframe_url = "EntPerson/QyAndRy/Page/Qyjbqk_List.aspx?QYTYPE=KCQY&OPERATETYPE=VIEW";
						break;

					case "ENTERP_SJQY":
						iframe_url = "EntPerson/QyAndRy/Page/Qyjbqk_List.aspx?QYTYPE=SJQY&OPERATETYPE=VIEW";
						break;

					case "ENTERP_ZJZX":
						iframe_url = "EntPerson/QyAndRy/Page/Qyjbqk_List.aspx?QYTYPE=ZJZX&OPERATETYPE=VIEW";
						break;

					case "ENTERP_ZBDL":
						iframe_url = "EntPerson/QyAndRy/Page/Qyjbqk_List.aspx?QYTYPE=ZBDL&OPERATETYPE=VIEW";
						break;

					case "ENTERP_JCJG":
						iframe_url = "EntPerson/QyAndRy/Page/Qyjbqk_List.aspx?QYTYPE=JCJG&OPERATETYPE=VIEW";
						break;

					case "ENTERP_FCQY":
						iframe_url = "EntPerson/QyAndRy/Page/Qyjbqk_List.aspx?QYTYPE=FCQY&OPERATETYPE=VIEW";
						break;

					case "ENTERP_YLLH":
						iframe_url = "EntPerson/QyAndRy/Page/Qyjbqk_List.aspx?QYTYPE=YLLH&OPERATETYPE=VIEW";
						break;

					case "PEOPLE_XMJL":
						iframe_url = "EntPerson/QyAndRy/Page/Ryjbqk_List.aspx?RYTYPE=XMJL&OPERATETYPE=VIEW";
						break;

					// This entry passes RYTYPE=DLRY; the other PEOPLE_ entries pass their own
					// suffix.
					case "PEOPLE_ZBDL":
						iframe_url = "EntPerson/QyAndRy/Page/Ryjbqk_List.aspx?RYTYPE=DLRY&OPERATETYPE=VIEW";
						break;

					case "PEOPLE_ZCJL":
						iframe_url = "EntPerson/QyAndRy/Page/Ryjbqk_List.aspx?RYTYPE=ZCJL&OPERATETYPE=VIEW";
						break;

					case "PEOPLE_ZCJG":
						iframe_url = "EntPerson/QyAndRy/Page/Ryjbqk_List.aspx?RYTYPE=ZCJG&OPERATETYPE=VIEW";
						break;

					case "PEOPLE_ZCZJ":
						iframe_url = "EntPerson/QyAndRy/Page/Ryjbqk_List.aspx?RYTYPE=ZCZJ&OPERATETYPE=VIEW";
						break;

					case "PEOPLE_ZCJZ":
						iframe_url = "EntPerson/QyAndRy/Page/Ryjbqk_List.aspx?RYTYPE=ZCJZ&OPERATETYPE=VIEW";
						break;

					case "PEOPLE_JSRY":
						iframe_url = "EntPerson/QyAndRy/Page/Ryjbqk_List.aspx?RYTYPE=JSRY&OPERATETYPE=VIEW";
						break;

					case "PEOPLE_GLRY":
						iframe_url = "EntPerson/QyAndRy/Page/Ryjbqk_List.aspx?RYTYPE=GLRY&OPERATETYPE=VIEW";
						break;

					case "PEOPLE_ZPJL":
						iframe_url = "EntPerson/QyAndRy/Page/Ryjbqk_List.aspx?RYTYPE=ZPJL&OPERATETYPE=VIEW";
						break;

					case "PYPJ":
						iframe_url = "EntPerson/Cxxm/Page/Pjpy_ListView.aspx";
						break;

					case "XZCF":
						iframe_url = "EntPerson/Cxxm/Page/Xzcf_ListView.aspx";
						break;

					case "ZLSG":
						iframe_url = "EntPerson/Cxxm/Page/Zlsg_ListView.aspx";
						break;

					case "AQSG":
						iframe_url = "EntPerson/Cxxm/Page/Aqsg_ListView.aspx";
						break;

					case "QYRY":
						iframe_url = "EntPerson/Cxxm/Page/PjpyQy_ListView.aspx";
						break;

					case "QYBL":
						iframe_url = "EntPerson/Cxxm/Page/XzcfQy_ListView.aspx";
						break;

					case "CXXM":
						iframe_url = "EntPerson/Cxxm/Page/Cxxm_ListView.aspx";
						break;

					case "ZBGG":
						iframe_url = "Project/Proj_Zbgg/Zbgg_List.aspx?MODULECODE=ZBGG";
						break;

					case "ZBXX":
						iframe_url = "Project/Proj_Zbxx/Zbxx_List.aspx?MODULECODE=ZBXX";
						break;

					case "SGXK":
						iframe_url = "EntPerson/Cxxm/Page/Sgxkz_ListView.aspx";
						break;

					case "DEPT_JBGS":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_JBGS";
						break;

					case "DEPT_ZBB":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_ZBB";
						break;

					case "DEPT_JGK":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_JGK";
						break;

					case "DEPT_SZK":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_SZK";
						break;

					case "DEPT_CZK":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_CZK";
						break;

					case "DEPT_LHK":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_LHK";
						break;

					case "DEPT_CQB":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_CQB";
						break;

					case "DEPT_FCK":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_FCK";
						break;

					case "DEPT_TSZX":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_TSZX";
						break;

					case "DEPT_JCDD":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_JCDD";
						break;

					case "DEPT_AJZ":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_AJZ";
						break;

					case "DEPT_RQB":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_RQB";
						break;

					case "DEPT_JSB":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_JSB";
						break;

					case "DEPT_ZJC":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_ZJC";
						break;

					case "DEPT_ZJZ":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_ZJZ";
						break;

					case "DEPT_ZGS":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_ZGS";
						break;

					case "DEPT_SZXH":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_SZXH";
						break;

					case "DEPT_JZYXH":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_JZYXH";
						break;

					case "DEPT_ZSXH":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_ZSXH";
						break;

					case "DEPT_JLXH":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_JLXH";
						break;

					case "DEPT_ZTBXH":
						iframe_url = "OnlineOffice/Dept/DeptInfo.aspx?DeptCode=DEPT_ZTBXH";
						break;
					// An unlisted code becomes a content filter, URL-encoded in the response
					// encoding, so DO=abc gives InfoType=ABC.
					default:
						iframe_url = "Content/Content_List.Aspx?InfoType=" + HttpUtility.UrlEncode(cmdName, Response.ContentEncoding);
						break;
				}
			}

			// Only the posted form counts; a missing or empty KEYWORD leaves the DO choice in
			// place.
			if (Request.Form["KEYWORD"]!="" && Request.Form["KEYWORD"]!=null)
				iframe_url = "Content/Content_List.Aspx?KEYWORD=" + HttpUtility.UrlEncode(Request.Form["KEYWORD"], Response.ContentEncoding);

			// The key lookup ignores case, so this reads DO, but the value must be exactly GSJJ;
			// gsjj stays on the default content list.
			if (Request["do"]=="GSJJ")
				iframe_url="content/gsjjContent.aspx?text=公司简介";
		}

	
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Page_Load is attached to Load only here; without it iframe_url stays empty.
		/// </summary>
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
