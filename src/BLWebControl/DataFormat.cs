/*
 * Helpers that refuse SQL-like request text, redirect a refused request to the application's
 * BLSafeCheck.aspx with the raw URL encoded in its url value, and hash text with MD5.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;

namespace BLWebControl
{
	public class DataFormat
	{
		/// <summary>
		/// Keywords count only as whole words, and case is ignored, so "SELECT name" fails while
		/// "Selection" passes.
		/// </summary>
		private static readonly Regex unsafeText = new Regex(
			@"'|--|/\*|;|\b(select|insert|update|delete|drop|exec|execute|union|truncate|declare|alter|create)\b",
			RegexOptions.IgnoreCase);

		/// <summary>
		/// 是否为安全的请求字符串（无 SQL 注入）
		/// </summary>
		public static bool CheckSafeRequest(string text)
		{
			return text == null || !unsafeText.IsMatch(text);
		}

		/// <summary>
		/// 转到本站的安全检查页，记下被拒的请求
		/// </summary>
		public static void GotoSafePage(Page page)
		{
			page.Response.Redirect(SCICFunction.GetVirtualPath() + "BLSafeCheck.aspx?url=" + HttpUtility.UrlEncode(page.Request.RawUrl));
		}

		public static string ToMD5(string text)
		{
			byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
			// Removing the dashes leaves 32 uppercase hex digits.
			return BitConverter.ToString(hash).Replace("-", "");
		}
	}

	public class SCICFunction
	{
		public static string GetVirtualPath()
		{
			string path = HttpContext.Current.Request.ApplicationPath;
			return path.EndsWith("/") ? path : path + "/";
		}
	}
}
