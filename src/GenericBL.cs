using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web;

namespace LORVETRO.GenericBL
{
    /// <summary>
    /// Settings read from Web.config.
    /// </summary>
    public class GenericConfigManager
    {
        public static readonly bool EXCEPTION_STACKTRACE_STATUS = Convert.ToBoolean(ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]);
        public static readonly string PG_CONN_STRING = ConfigurationManager.AppSettings["PG_CONN_STRING"];
    }

    /// <summary>
    /// What a business layer call returns: its status, its result, or why it failed.
    /// </summary>
    public class GenericResponse
    {
        public bool ResponseStatus { get; set; }
        public object ResponseObject { get; set; }
        public List<string> Messages = new List<string>();
    }

    public class Utility
    {
        public static bool IsMobileDevice()
        {
            return HttpContext.Current.Request.Browser.IsMobileDevice || (HttpContext.Current.Request.UserAgent ?? "").Contains("Mobi");
        }
        public static bool IsTabletDevice()
        {
            string strAgent = HttpContext.Current.Request.UserAgent ?? "";
            return strAgent.Contains("iPad") || (strAgent.Contains("Android") && !strAgent.Contains("Mobi"));
        }
        /// <summary>
        /// Link tag of the stylesheet css/strName.css.
        /// </summary>
        public static string IncludeCSS(string strName)
        {
            return "<link rel=\"stylesheet\" href=\"css/" + strName + ".css\" />";
        }
    }

    public class ResourceManager
    {
        /// <summary>
        /// Text of strName for the user's UI culture from App_GlobalResources/Ledger.resx, else strName itself.
        /// </summary>
        public static string GetCultureSpecificNames(string strName)
        {
            return (HttpContext.GetGlobalResourceObject("Ledger", strName) as string) ?? strName;
        }
    }

    public class ErrorLog
    {
        /// <summary>
        /// Appends a dated line to App_Data/ErrorLog.txt, with the stack trace when blnStackTrace is on.
        /// </summary>
        public static void WriteLog(string strPage, string strMethod, bool blnStackTrace, Exception ex)
        {
            File.AppendAllText(HttpRuntime.AppDomainAppPath + "App_Data/ErrorLog.txt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strPage + " " + strMethod + ": " + ex.Message + (blnStackTrace ? Environment.NewLine + ex.StackTrace : "") + Environment.NewLine);
        }
    }
}
