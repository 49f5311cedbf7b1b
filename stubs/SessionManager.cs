// Stand-in for the sign-in, which is outside this code: signs each new session in as the user Web.config names.
using System.Configuration;
using System.Web;

using LORVETRO.UserBL;

namespace LORVETRO.GenericBL
{
    public class SessionManager
    {
        public static User GetLoggedinUser
        {
            get
            {
                if (HttpContext.Current.Session["LoggedinUser"] == null)
                {
                    HttpContext.Current.Session["LoggedinUser"] = new User { UserId = ConfigurationManager.AppSettings["LoggedinUserId"], GroupId = ConfigurationManager.AppSettings["LoggedinGroupId"] };
                }
                return (User)HttpContext.Current.Session["LoggedinUser"];
            }
        }
    }
}
