/*
 * Static helpers that hand out opened DBOperator instances and resolve connection strings by
 * configuration key, with "ConnCMS" as the default key. GetInfoText shows the expected pattern:
 * create an operator, run one query, then close it. Whoever calls either CreateOperator overload
 * owns the returned open operator and must Close it.
 */
namespace aqjd
{
    using BLWebControl;
    using System;

    public class Globals
    {
        public Globals()
        {
        }

        /// <summary>
        /// 根据分类代码取分类名称
        /// </summary>
        /// <param name="sType"></param>
        /// <returns></returns>
        public static string GetInfoText(string sType)
        {
            DBOperator dbo = Globals.CreateOperator();
            // A null type code becomes an empty string, and single quotes are doubled so they stay
            // inside the literal; for example, a'b is sent as a''b.
            string sql = string.Format("select typename from d_infotype where infotype='{0}'", (sType ?? "").Replace("'", "''"));
            string ret = dbo.ExeSqlForString(sql);
            dbo.Close();
            return ret;
        }

        /// <summary>
        /// Opens against the "ConnCMS" connection; the caller must close the returned operator.
        /// </summary>
        public static DBOperator CreateOperator()
        {
            try
            {
                DBOperator webplatDB = DBOperatorFactory.GetDBOperator(GetCMSConnection());
                webplatDB.Open();
                return webplatDB;
            }
            catch (Exception error)
            {
                // Any failure in lookup or Open is rethrown as a plain Exception whose message is
                // the full ToString of the original, stack trace included. The original is not
                // attached as InnerException.
                throw new Exception(error.ToString());
            }
        }

        /// <summary>
        /// 指定连接
        /// </summary>
        /// <param name="sConnKey"></param>
        /// <returns></returns>
        public static DBOperator CreateOperator(string sConnKey)
        {
            try
            {
                // sConnKey is a configuration key, not a connection string; it is resolved through
                // GetConnectionStr.
                DBOperator webplatDB = DBOperatorFactory.GetDBOperator(GetConnectionStr(sConnKey)); //将连接字符串传递给DBOperator
                webplatDB.Open();
                return webplatDB;
            }
            catch (Exception error)
            {
                throw new Exception(error.ToString());
            }
        }

        public static string GetCMSConnection()
        {
            return GetConnectionStr("ConnCMS");
        }

        /// <summary>
        /// All connection-string lookups in this class go through this method.
        /// </summary>
        public static string GetConnectionStr(string sKey)
        {
            return SparkFunction2.GetConnectionStringByKey(sKey);
        }
    }
}
