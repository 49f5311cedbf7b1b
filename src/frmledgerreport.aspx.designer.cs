using System.Web.UI.WebControls;

namespace LORVETRO.PaymentGateway
{
    public partial class frmLedgerReport
    {
        protected HiddenField hdDateTime, hidErrMsgTitle;
        protected Label lblHidePopUpHdr;
        protected TextBox txtAmount, dtFromDate, dtToDate;
        protected DropDownList ddlTransaction, ddlAmount, ddlProduct;
        protected GridView grdLedgerReport;
    }
}
