using LORVETRO.GenericBL;

namespace LORVETRO.PaymentGateway
{
    /// <summary>
    /// Base of the gateway's pages: the header title's resource name, which is the page's Title, and the error title.
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        protected string PageHeaderTitle
        {
            get { return Title; }
        }
        protected string ErrorMessageTitle
        {
            get { return ResourceManager.GetCultureSpecificNames("ErrorMessageTitle"); }
        }
    }
}
