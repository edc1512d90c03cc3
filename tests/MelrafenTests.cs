/*
 * Drives the melrafen pages over HTTP through Site. It checks frame targets, the content list's
 * InfoType, LevelCode and KEYWORD filters, the posted search form, and the redirect for an unsafe
 * keyword.
 */
using System;
using System.Net;
using Xunit;

/// <summary>
/// The melrafen site's jobs, through the running site with rows that each test inserts.
/// </summary>
public class MelrafenTests
{
	readonly Site site = new Site();

	[Fact]
	public void ContentFrameFramesThePageOfItsType()
	{
		Assert.Contains("src=\"cjwt.asp\"", site.Get("melrafen/contentFrmae.aspx?type=cjwt"));
		Assert.Contains("src=\"wsbs.htm\"", site.Get("melrafen/contentFrmae.aspx?type=wsbs"));
	}

	[Fact]
	public void ContentListShowsSearchesAndRefusesUnsafeKeyword()
	{
		Site.Sql("delete from Contents");
		Site.Insert("Contents", 1, "YSGS", "YSGS,", "预售公示一", "开发商甲", "", 1, "A", "2026-01-10", DBNull.Value);
		Site.Insert("Contents", 2, "YSGS", "YSGS,", "预售公示二", "开发商乙", "", 1, "B", "2026-03-10", DBNull.Value);
		Site.Insert("Contents", 3, "YSGS", "YSGS,", "未发布公示", "", "", 0, "A", "2026-03-11", DBNull.Value);
		Site.Insert("Contents", 4, "TZ", "TZ,", "通知公示", "", "", 1, "A", "2026-03-12", DBNull.Value);
		string page = site.Get("melrafen/Content/v_ysgs.aspx?InfoType=YSGS");
		Assert.Contains("预售公示一", page);
		Assert.Contains("预售公示二", page);
		Assert.DoesNotContain("未发布公示", page);
		Assert.DoesNotContain("通知公示", page);
		Assert.DoesNotContain("级别", page);
		page = site.Get("melrafen/Content/v_ysgs.aspx?InfoType=YSGS&LevelCode=B");
		// The text 级别 appears only when a LevelCode is given.
		Assert.Contains("级别", page);
		Assert.Contains("预售公示二", page);
		Assert.DoesNotContain("预售公示一", page);
		// The keyword search finds the TZ row even though InfoType says YSGS, so a keyword
		// replaces the type filter.
		page = site.Get("melrafen/Content/v_ysgs.aspx?InfoType=YSGS&KEYWORD=" + Uri.EscapeDataString("通知"));
		Assert.Contains("通知公示", page);
		Assert.DoesNotContain("预售公示一", page);
		// Reloads the plain list so the post carries that page's hidden fields instead of those of
		// the keyword page.
		site.Get("melrafen/Content/v_ysgs.aspx?InfoType=YSGS");
		// Row 2 is dated on the end date itself and still shows, so the range end is inclusive.
		// Row 1 falls before the start, and the TZ row fails the 预售 title filter.
		page = site.Post("melrafen/Content/v_ysgs.aspx?InfoType=YSGS", "TB_info_biaoti", "预售", "TB_info_from", "", "TB_News_DateB", "2026-03-01", "TB_News_DateE", "2026-03-10", "IB_Submit.x", "1", "IB_Submit.y", "1");
		Assert.Contains("预售公示二", page);
		Assert.DoesNotContain("预售公示一", page);
		Assert.DoesNotContain("通知公示", page);
		site.Get("melrafen/Content/v_ysgs.aspx?InfoType=YSGS&KEYWORD=" + Uri.EscapeDataString("x' union select"));
		Assert.Equal(HttpStatusCode.Found, site.Response.StatusCode);
		Assert.StartsWith("/melrafen/BLSafeCheck.aspx?url=", site.Response.Headers.Location.OriginalString);
		// Following the Location shows the safe-check page, which tells the visitor the request
		// has been recorded.
		Assert.Contains("已被记录", site.Get(site.Response.Headers.Location.OriginalString.Substring(1)));
	}
}
