using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

/// <summary>
/// The running sites (start.sh) and their database, through SqlClient.
/// </summary>
public class Site
{
	public static readonly string Conn = System.Configuration.ConfigurationManager.AppSettings["ConnCMS"];

	/// <summary>
	/// Runs one statement with the values as @p0, @p1, ...
	/// </summary>
	public static void Sql(string sql, params object[] values)
	{
		using (SqlConnection conn = new SqlConnection(Conn))
		{
			conn.Open();
			SqlCommand cmd = new SqlCommand(sql, conn);
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, values[i]);
			cmd.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// Inserts one row, the values in the table's column order.
	/// </summary>
	public static void Insert(string table, params object[] values)
	{
		Sql("insert into " + table + " values (" + string.Join(", ", values.Select((v, i) => "@p" + i)) + ")", values);
	}

	/// <summary>
	/// Makes the request five times and checks that the site leaves at most one more connection
	/// to the database open (established server sides of 127.0.0.1:1433 in /proc/net/tcp).
	/// </summary>
	public static void AssertClosesItsConnection(System.Action request)
	{
		System.Func<int> count = () => System.IO.File.ReadLines("/proc/net/tcp").Select(l => l.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
			.Count(f => f[1] == "0100007F:0599" && f[3] == "01");
		int before = count();
		for (int i = 0; i < 5; i++)
			request();
		Xunit.Assert.InRange(count(), 0, before + 1);
	}

	readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
	string lastPage = "";
	public HttpResponseMessage Response;

	public string Get(string path)
	{
		return Read(client.GetAsync("http://127.0.0.1:8080/" + path).Result);
	}

	/// <summary>
	/// Posts the fields (name, value, ...) with the hidden fields of the page read last.
	/// </summary>
	public string Post(string path, params string[] fields)
	{
		Dictionary<string, string> form = Regex.Matches(lastPage, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>()
			.ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		return Read(client.PostAsync("http://127.0.0.1:8080/" + path, new FormUrlEncodedContent(form)).Result);
	}

	string Read(HttpResponseMessage response)
	{
		Response = response;
		return lastPage = response.Content.ReadAsStringAsync().Result;
	}
}
