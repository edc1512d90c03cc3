/*
 * Drives the aqjd pages over HTTP through Site against the shared database. Each test deletes the
 * rows of the tables it uses and inserts its own. It then checks the returned HTML and the 302 to
 * BLSafeCheck.aspx that unsafe input must produce. Some tests also check that five repeated
 * requests leave at most one more database connection open.
 */
using System;
using System.Net;
using Xunit;

/// <summary>
/// The aqjd site's jobs, through the running site with rows that each test inserts.
/// </summary>
public class AqjdTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own Site with an empty
	/// cookie jar and no last page.
	/// </summary>
	readonly Site site = new Site();

	static void AddContent(int id, string type, string typeCode, string title, int status, string date, string text = "")
	{
		// Values follow the Contents column order. The two empty strings and the trailing DBNull
		// fill columns these tests leave blank, and status 1 marks a row as published.
		Site.Insert("Contents", id, type, typeCode, title, "", text, status, "", date, DBNull.Value);
	}

	void AssertSafePage(string url)
	{
		// Site turns off automatic redirects, so the 302 and its Location can be checked here
		// instead of being followed.
		Assert.Equal(HttpStatusCode.Found, site.Response.StatusCode);
		Assert.StartsWith(url + "BLSafeCheck.aspx?url=", site.Response.Headers.Location.OriginalString);
	}

	[Fact]
	public void IndexShowsNewestFourPublishedOfEachType()
	{
		Site.Sql("delete from Contents");
		// Adds five published rows per type, dated day 1 to 5. If each type shows its newest four,
		// rows 5 to 2 appear and row 1 drops out, and the checks below test both ends.
		for (int i = 1; i <= 5; i++)
		{
			AddContent(i, "TZ", "TZ,", "通知" + i, 1, "2026-01-0" + i);
			AddContent(10 + i, "JSB", "JSB,", "技术" + i, 1, "2026-02-0" + i);
		}
		// This notice is newer than every other row but has status 0, so it must stay off the
		// page.
		AddContent(20, "TZ", "TZ,", "草稿通知", 0, "2026-03-01");
		string page = site.Get("aqjd/index.aspx");
		foreach (string title in new[] { "通知5", "通知2", "技术5", "技术2" })
			Assert.Contains(title, page);
		Assert.DoesNotContain("通知1", page);
		Assert.DoesNotContain("技术1", page);
		Assert.DoesNotContain("草稿通知", page);
	}

	[Fact]
	public void ItemFramesThePageOfItsCode()
	{
		string page = site.Get("aqjd/Item.aspx?DO=XWNR");
		Assert.Contains("src=\"ItemLeftMenu.aspx?DO=JDYD\"", page);
		Assert.Contains("src=\"/aqjd/Content/Content_List.Aspx?InfoType=XWNR\"", page);
		page = site.Get("aqjd/Item.aspx?DO=CXZLMORE");
		Assert.Contains("src=\"/aqjd/public/Cxzl_List.aspx\"", page);
		page = site.Post("aqjd/Item.aspx", "KEYWORD", "安全");
		Assert.Contains("Content/Content_List.Aspx?KEYWORD=%e5%ae%89%e5%85%a8", page);
		// A quote with "or" in DO must lead to the safe-check redirect instead of a frame page.
		site.Get("aqjd/Item.aspx?DO=" + Uri.EscapeDataString("x' or '1'='1"));
		AssertSafePage("/aqjd/");
	}

	[Fact]
	public void GsjjItemFramesTheCompanyProfile()
	{
		Assert.Contains("src=\"/aqjd/content/gsjjContent.aspx?text=公司简介\"", site.Get("aqjd/gsjjItem.aspx?do=GSJJ"));
	}

	[Fact]
	public void ItemLeftMenuListsTheChildrenOfTheCode()
	{
		Site.Sql("delete from SiteLeftMenu");
		// Rows 2 and 3 hold 1, the id of the JDYD row, in their second column, which makes them
		// its children on the menu page.
		Site.Insert("SiteLeftMenu", 1, 0, "监督园地", "JDYD", "", "");
		Site.Insert("SiteLeftMenu", 2, 1, "新闻内容", "XWNR", "Item.aspx?DO=XWNR", "_top");
		Site.Insert("SiteLeftMenu", 3, 1, "受监工程", "STJD", "Item.aspx?DO=STJD", "_top");
		string page = site.Get("aqjd/ItemLeftMenu.aspx?DO=JDYD");
		Assert.Contains(">监督园地</span>", page);
		Assert.Contains("href=\"../Item.aspx?DO=XWNR\" target=\"_top\">新闻内容</a>", page);
		Assert.Contains(">受监工程</a>", page);
		Assert.DoesNotContain("<a", site.Get("aqjd/ItemLeftMenu.aspx?DO=CXZLMORE"));
	}

	[Fact]
	public void PageTopListsTheMainMenuForAGuest()
	{
		Site.Sql("delete from SiteLeftMenu");
		Site.Insert("SiteLeftMenu", 10, 0, "导航菜单", "DHCD", "", "");
		Site.Insert("SiteLeftMenu", 11, 10, "首页", "SY", "index.aspx", "main");
		Site.Insert("SiteLeftMenu", 12, 10, "下载", "XZ", "bgxz.aspx", "main");
		string page = site.Get("aqjd/PageTop.aspx");
		Assert.Contains("href=\"index.aspx\" target=\"main\">首页</a>", page);
		Assert.Contains(">下载</a>", page);
		// Nothing has logged in on this client, so the page must not show 注销.
		Assert.DoesNotContain("注销", page);
		Assert.Contains("<form action=\"Item.aspx\" method=\"post\" target=\"_top\">\n<input name=\"KEYWORD\"", page);
		Site.AssertClosesItsConnection(() => site.Get("aqjd/PageTop.aspx"));
	}

	[Fact]
	public void LoginRefusesWrongPasswordUnsafeNameAndEndedMembership()
	{
		Site.Sql("delete from UserInfo");
		// The stored password is the ToMD5 hash of "secret", and the last column is a past date.
		// So the right password reaches the expired-membership message instead of logging in.
		Site.Insert("UserInfo", 1, "old", BLWebControl.DataFormat.ToMD5("secret"), "通过审核", "企业", "2020-01-01");
		Assert.DoesNotContain("Btn_Register", site.Get("aqjd/publicLogin.aspx"));
		Assert.Contains("用户不存在或密码错误", site.Post("aqjd/publicLogin.aspx", "TbUserName", "old", "TbPass", "wrong", "Btn_Login", "登录"));
		Assert.Contains("会员资格已经到期", site.Post("aqjd/publicLogin.aspx", "TbUserName", "old", "TbPass", "secret", "Btn_Login", "登录"));
		Site.AssertClosesItsConnection(() => site.Post("aqjd/publicLogin.aspx", "TbUserName", "old", "TbPass", "wrong", "Btn_Login", "登录"));
		site.Post("aqjd/publicLogin.aspx", "TbUserName", "old' --", "TbPass", "x", "Btn_Login", "登录");
		AssertSafePage("/aqjd/");
		// Reloads the form because Post copies hidden fields from the last page read, which after
		// the redirect is not the login form.
		site.Get("aqjd/publicLogin.aspx");
		site.Post("aqjd/publicLogin.aspx", "TbUserName", "", "TbPass", "", "Btn_Cancel", "取消");
		Assert.Equal("/aqjd/", site.Response.Headers.Location.OriginalString);
	}

	[Fact]
	public void SafeCheckWritesOneLogRow()
	{
		Site.Sql("delete from DBLog");
		site.Get("aqjd/BLSafeCheck.aspx?url=" + Uri.EscapeDataString("/aqjd/Item.aspx?DO=x'"));
		using (var conn = new System.Data.SqlClient.SqlConnection(Site.Conn))
		{
			conn.Open();
			var reader = new System.Data.SqlClient.SqlCommand("select IP, LogType, Title, Content from DBLog", conn).ExecuteReader();
			Assert.True(reader.Read());
			// The single row holds the caller's IP, fixed type and title texts, and the decoded
			// url query value.
			Assert.Equal("127.0.0.1|可能存在攻击行为|非法字符串|/aqjd/Item.aspx?DO=x'", string.Join("|", reader[0], reader[1], reader[2], reader[3]));
			Assert.False(reader.Read());
		}
		Site.AssertClosesItsConnection(() => site.Get("aqjd/BLSafeCheck.aspx?url=x"));
	}

	[Fact]
	public void CxzlListShowsPublicRecordsNewestFirst()
	{
		foreach (string table in new[] { "qyjbqkb", "cxxmjbqkb", "pjpyqkb", "prize_enterp", "xzcfqkb", "penalty_enterp", "zlsgqkb", "aqsgqkb" })
			Site.Sql("delete from " + table);
		Site.Insert("qyjbqkb", 1, "甲公司");
		Site.Insert("cxxmjbqkb", "X1", "乙工程");
		Site.Insert("pjpyqkb", 7, "优质奖", "2026-01-05", DBNull.Value, 1);
		Site.Insert("prize_enterp", 7, 1);
		Site.Insert("aqsgqkb", 8, "坍塌", "2026-03-01", "X1", 1);
		// Its last column is 0, against 1 for the prize and the accident, which keeps this record
		// off the public list.
		Site.Insert("zlsgqkb", 9, "渗漏", "2026-04-01", "X1", 0);
		string page = site.Get("aqjd/Cxzl_List.aspx");
		// The accident is dated later than the prize, so finding it first shows newest-first
		// order; the index checks also prove both lines are present.
		int accident = page.IndexOf("乙工程发生了安全事故坍塌"), prize = page.IndexOf("甲公司获得了奖项优质奖");
		Assert.True(accident > 0 && prize > accident, page);
		Assert.Contains("EntPerson/Cxxm/Page/Pjpy_DetailView.aspx?Prize_ID=7&amp;IsItem=0", page);
		Assert.DoesNotContain("渗漏", page);
	}

	[Fact]
	public void BgxzListsFiltersAndSearchesFiles()
	{
		Site.Sql("delete from MSS_UploadFiles");
		Site.Sql("delete from d_infotype");
		Site.Insert("d_infotype", 1, "D1", "质监站", "下载中心");
		Site.Insert("d_infotype", 2, "D2", "安监站", "下载中心");
		Site.Insert("MSS_UploadFiles", "报建表", "a1.doc", "D1");
		Site.Insert("MSS_UploadFiles", "验收表", "b2.doc", "D2");
		string page = site.Get("aqjd/bgxz.aspx");
		Assert.Contains("href=\"/UploadFiles/a1.doc\"", page);
		Assert.Contains("href=\"/UploadFiles/b2.doc\"", page);
		Assert.Contains("<option value=\"D2\">安监站</option>", page);
		Site.AssertClosesItsConnection(() => site.Get("aqjd/bgxz.aspx"));
		page = site.Get("aqjd/bgxz.aspx?type=D2");
		Assert.DoesNotContain("报建表", page);
		Assert.Contains("验收表", page);
		// A name search with DL_SSDW empty finds 报建表 of D1 even though the URL says type=D2, so a
		// posted search drops the query-string type. IB_Shearch.x and .y are how an image button
		// reports its click.
		page = site.Post("aqjd/bgxz.aspx?type=D2", "TB_FileName", "报建", "DL_SSDW", "", "IB_Shearch.x", "1", "IB_Shearch.y", "1");
		Assert.Contains("报建表", page);
		Assert.DoesNotContain("验收表", page);
		site.Post("aqjd/bgxz.aspx", "TB_FileName", "x'; drop table t", "DL_SSDW", "", "IB_Shearch.x", "1", "IB_Shearch.y", "1");
		AssertSafePage("/aqjd/");
	}

	[Fact]
	public void ItemTextShowsNewestPublishedContentOfTheTitle()
	{
		Site.Sql("delete from Contents");
		AddContent(1, "AQ", "BZHGL,", "安全行为主要内容", 1, "2026-01-01", "旧内容");
		AddContent(2, "AQ", "BZHGL,", "安全行为主要内容", 1, "2026-02-01", "新内容\n第二行");
		// The newest row is unpublished, so the body shows the later of the two published rows,
		// with its newline turned into <br>.
		AddContent(3, "AQ", "BZHGL,", "安全行为主要内容", 0, "2026-03-01", "草稿");
		Assert.Contains("<body>新内容<br>第二行</body>", site.Get("aqjd/WebUI/itemtext.aspx"));
		Site.AssertClosesItsConnection(() => site.Get("aqjd/WebUI/itemtext.aspx"));
		// A title with no published row gives a prompt in place of content.
		Assert.Contains("请在后台“安全监督要点”中添加相应的内容。", site.Get("aqjd/WebUI/itemtext.aspx?text=" + Uri.EscapeDataString("其他")));
	}
}
