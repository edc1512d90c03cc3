/*
 * Unit tests for the BLWebControl helpers that need no running site: SQL-marker detection,
 * search-clause building and MD5 formatting. The assembly attribute turns off parallel runs, so
 * test classes that clear and refill the shared tables never overlap.
 */
using System.Web.UI.WebControls;
using BLWebControl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests
{
	[Fact]
	public void CheckSafeRequestRefusesInjectionAndPassesPlainText()
	{
		foreach (string bad in new[] { "a'b", "x--", "x/*y", "1;2", "SELECT name", "x union all", "drop table t", "exec sp" })
			Assert.False(DataFormat.CheckSafeRequest(bad), bad);
		// Null and empty text pass, and "Selection" passes because keywords only match as whole
		// words.
		foreach (string good in new[] { null, "", "安全行为主要内容", "CXZLMORE", "ENTERP_FJQY", "DEPT_ZTBXH", "PEOPLE_ZCJG", "Selection" })
			Assert.True(DataFormat.CheckSafeRequest(good), good);
	}

	[Fact]
	public void SearchClauseTakesFilledBoxesAndDoublesQuotes()
	{
		PlaceHolder holder = new PlaceHolder();
		holder.Controls.Add(new TextBox { ID = "TB_info_biaoti", Text = "O'Neil" });
		holder.Controls.Add(new TextBox { ID = "TB_info_from", Text = "" });
		Assert.Equal(" and info_biaoti like '%O''Neil%'", SparkFunction2.GetSearchClause(holder));
	}

	[Fact]
	public void DateRangeClauseTakesOnlyFilledEnds()
	{
		TextBox from = new TextBox { Text = "2026-01-01" }, to = new TextBox();
		Assert.Equal(" and d >= '2026-01-01'", SparkFunction2.GetSearchClause("d", from, to));
		to.Text = "2026-02-01";
		// With both ends filled, the lower bound comes first and the upper bound gets the
		// end-of-day time.
		Assert.Equal(" and d >= '2026-01-01' and d <= '2026-02-01 23:59:59'", SparkFunction2.GetSearchClause("d", from, to));
	}

	[Fact]
	public void ToMD5GivesUpperHex()
	{
		Assert.Equal("900150983CD24FB0D6963F7D28E17F72", DataFormat.ToMD5("abc"));
	}
}
