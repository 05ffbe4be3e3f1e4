using System;
using System.Diagnostics;
using System.IO;
using System.Web;
using solsarix.Addin.Common.Enums;

namespace solsarix.Addin.Common.Utils
{
    /// <summary>
    /// This class opens solsarix pages, which are directed through Passport.
    /// </summary>
    public class Opener
    {
        /// <summary>
        /// GetPageURL throws until this is set. "/Recruiter/" is appended directly, so it needs no
        /// trailing slash.
        /// </summary>
        static string m_BaseURL = string.Empty;

        /// <summary>
        /// Set this to your base URL.
        /// </summary>
        public static string BaseURL
        {
            get { return m_BaseURL; }
            set { m_BaseURL = value; }
        }

        private static string GetPageURL(int typeid, string action, string refid, string qs)
        {
            // An int with no matching AboutTypes member formats as its number.
            return GetPageURL(((AboutTypes)typeid).ToString(), action, refid, qs);
        }


        private static string GetPageURL(string typename, string action, string refid, string qs)
        {
            if (string.IsNullOrEmpty(BaseURL))
                throw new Exception("Can't open any pages until a BaseURL is set in the Opener.");

            // With BaseURL "B", typename "Candidate", action "view", refid "42" and qs "a=1&b=2"
            // this gives "B/Recruiter/?op1=candidate&op2=view&op3=42&op4=a%3d1%26b%3d2". Only qs
            // is URL-encoded; action and refid go in as given.
            return string.Format("{0}/Recruiter/?op1={1}&op2={2}&op3={3}&op4={4}",
                BaseURL, typename.ToLower(), action, refid,
                HttpUtility.UrlEncode(qs));
        }

        static void OpenDashboard()
        {
            Process.Start(BaseURL);
        }

        /// <summary>
        /// Opens the log file, if it exists given a temp directory
        /// </summary>
        /// <param name="temproot"></param>
        /// <returns></returns>
        public static string OpenLogFile(string temproot)
        {
            // temproot is concatenated directly, so it must end with a path separator. Returns an
            // empty string when the file was opened, otherwise a message for the user.
            if (File.Exists(temproot + "Log.txt"))
                Process.Start(temproot + "Log.txt");
            else
                return "A log file does not exist yet.\r\nThis means " +
                       "there have been no errors or you don't have permission " +
                       "to create a file in the Temp directory you specified.";

            return string.Empty;
        }

        /// <summary>
        /// Opens an solsarix page (i.e., a position/candidate finder page, a resume page, etc)
        /// </summary>
        /// <param name="typename"></param>
        /// <param name="action"></param>
        /// <param name="refid"></param>
        /// <param name="qs"></param>
        public static void OpenSolsarixPage(string typename, string action, string refid, string qs)
        {
            // Process.Start on a URL opens it in the default browser.
            Process.Start(GetPageURL(typename, action, refid, qs));
        }
    }
}
