/*
 * Checks that aqjd.Globals.GetInfoText turns a d_infotype code into its name and gives "" for an
 * unknown code.
 */
using Xunit;

public class GlobalsTests
{
	[Fact]
	public void GetInfoTextGivesTheTypeName()
	{
		Site.Sql("delete from d_infotype");
		Site.Insert("d_infotype", 1, "TZ", "通知", "");
		Site.Insert("d_infotype", 2, "JSB", "技术部", "");
		Assert.Equal("通知", aqjd.Globals.GetInfoText("TZ"));
		Assert.Equal("技术部", aqjd.Globals.GetInfoText("JSB"));
		Assert.Equal("", aqjd.Globals.GetInfoText("NONE"));
	}
}
