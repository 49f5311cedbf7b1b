/*
 * Builds a ledger report page: the user picks transaction type, operation, product, amount and a
 * date range, and the matching rows are fetched from the user business layer and shown in a paged
 * grid. Page_Load prepares display values and hidden fields on every request. The submit button
 * and the grid's page-change event both call GetLegderReport, which converts the inputs and binds
 * the grid to the returned table or to an empty source carrying a message. Row binding then
 * translates header text and blanks zero amounts and the opening balance date. Each handler logs
 * exceptions instead of letting them reach the user.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LORVETRO.GenericBL;
using LORVETRO.UserBL;

namespace LORVETRO.PaymentGateway
{
    public partial class frmLedgerReport : BasePage, System.Web.SessionState.IRequiresSessionState
    {
        #region Variables
        /// <summary>
        /// Cell positions within each grid row, read by the row-binding handler; if the grid's
        /// columns are reordered these must change to match.
        /// </summary>
        private int iTranDescColIndex = 2;
        private int iDebitColIndex = 3;
        private int iCreditColIndex = 4;
        private int iBalanceColIndex = 5;
        private int iTranDateColIndex = 6;
        /// <summary>
        /// Set on every load and, being protected, readable from the page markup.
        /// </summary>
        protected string strCSS = string.Empty;
        protected bool IsMobileRequest;
        protected bool IsTabletRequest;
        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                IsMobileRequest = Utility.IsMobileDevice();
                IsTabletRequest = Utility.IsTabletDevice();
                strCSS = Utility.IncludeCSS("Grid");

                // Today's date in day-month-year order, rewritten on every request, postbacks
                // included.
                hdDateTime.Value = DateTime.Now.ToString("dd-MM-yyyy");

                hidErrMsgTitle.Value = ErrorMessageTitle;
                // The label carries a script call that passes the localized page title to
                // HidePopUpHeader when the page renders.
                lblHidePopUpHdr.Text = "<script language='javascript'>HidePopUpHeader('" + ResourceManager.GetCultureSpecificNames(PageHeaderTitle) + "');</script>";

                // Control attributes are kept in view state, so attaching the key filter on the
                // first request is enough.
                if (!IsPostBack)
                {
                    txtAmount.Attributes.Add("OnKeyPress", "javascript:return Text_NumKeyPressForAmount(event);");
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("PaymentGateway/frmLedgerReport.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // A new search always starts on the first page, whatever page the grid showed
                // before.
                GetLegderReport(0);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("PaymentGateway/frmLedgerReport.aspx", "btnSubmit_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
        }

        #endregion

        #region Functions

        private void GetLegderReport(int intpageindex)
        {
            try
            {
                string strUserID = string.Empty;
                string strGroupID = string.Empty;
                // The user and group sent to the business layer come from the session, not from
                // the form.
                strUserID = SessionManager.GetLoggedinUser.UserId;
                strGroupID = SessionManager.GetLoggedinUser.GroupId;

                string strTransactionTypeID = ddlTransaction.SelectedValue.Trim();
                string strOperationID = ddlAmount.SelectedValue.Trim();
                
                // The product list must hold a numeric value. Any other value throws here, and the
                // error is logged and shown in the grid.
                int intProductID = Convert.ToInt32(ddlProduct.SelectedValue.Trim());

                string strFromDate = "";
                string strToDate = "";
                double dblAmount = 0;
                if (txtAmount.Text.Length > 0)
                {
                    dblAmount = Convert.ToDouble(txtAmount.Text);
                    // Amounts go to the business layer in hundredths, so an entry of 12.5 is
                    // passed as 1250. An empty box leaves 0. Text that is not a number throws, and
                    // the error is logged and shown in the grid.
                    dblAmount = dblAmount * 100;

                }
                // Both dates go through FormatDateTime, so the business layer receives
                // month/day/year text, or the raw text if parsing failed.
                strFromDate = FormatDateTime(dtFromDate.Text.Trim());
                strToDate = FormatDateTime(dtToDate.Text.Trim());

                GenericResponse oGenResponse = LORVETRO.UserBL.User.GetLedgerReport(strUserID, strGroupID, strTransactionTypeID, strOperationID, dblAmount, strFromDate, strToDate, intProductID, GenericConfigManager.PG_CONN_STRING);
                if (oGenResponse.ResponseStatus)
                {
                    // A successful response carries a DataSet, and only its first table is shown.
                    DataSet oDS = (DataSet)oGenResponse.ResponseObject;

                    // The page index is set before DataBind so the grid shows that slice of the
                    // freshly fetched rows; every page change fetches the whole report again.
                    grdLedgerReport.PageIndex = intpageindex;
                    grdLedgerReport.DataSource = oDS.Tables[0];
                    grdLedgerReport.DataBind();
                }
                else
                {
                    // On a failed response the grid is bound to no rows, so it shows the message as
                    // its empty-data text.
                    grdLedgerReport.EmptyDataText = oGenResponse.Messages[0];
                    grdLedgerReport.DataSource = new object[0];
                    grdLedgerReport.DataBind();
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("PaymentGateway/frmLedgerReport.aspx", "GetLegderReport", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
                grdLedgerReport.EmptyDataText = ex.Message;
                grdLedgerReport.DataSource = new object[0];
                grdLedgerReport.DataBind();
            }
        }
        /// <summary>
        /// Convert source String in Formatted Date String.
        /// </summary>
        /// <param name="strDateTime">Source date string in day-month-year order</param>
        /// <returns></returns>
        private string FormatDateTime(string strDateTime)
        {
            string strFormatedDateTime = "";
            try
            {
                strDateTime = strDateTime.Replace("/", "-");
                
                string strDay = "";
                string strMonth = "";
                string strYear = "";

                // Splits on the first and last dash after slashes become dashes. "5/3/2024" gives
                // day "05", month "3" and year "2024". A string with no dash throws, and the catch
                // then passes it on unformatted.
                strDay = strDateTime.Substring(0, strDateTime.IndexOf("-")).PadLeft(2, '0');
                // Month length is the gap between the first and last dash. For "5-3-2024" the
                // dashes are at 1 and 3, so the length is 3 - 2 = 1. With a single dash, as in
                // "5-2024", both positions match, the length is -1 and Substring throws.
                int intMLen = strDateTime.LastIndexOf("-") - (strDateTime.IndexOf("-") + 1);
                // Upper-casing turns a month name such as "mar" into "MAR"; digits pass through
                // unchanged.
                strMonth = strDateTime.Substring((strDateTime.IndexOf("-") + 1), intMLen).ToUpper().Trim();
                strYear = strDateTime.Substring(strDateTime.LastIndexOf("-") + 1);

                // Day and month swap places: "05-03-2024" becomes "03/05/2024".
                strFormatedDateTime = strMonth + "/" + strDay + "/" + strYear;
                


            }
            catch (Exception ex)
            {
                // An empty or malformed date field is passed on unformatted, so the business layer
                // rejects it and the grid shows why.
                strFormatedDateTime = strDateTime;
                ErrorLog.WriteLog("PaymentGateway/frmLedgerReport.aspx", "FormatDateTime", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            return strFormatedDateTime;
        }
        #endregion

        #region Events

        protected void grdLedgerReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            try
            {
                // GetLegderReport sets the same index again after refetching.
                grdLedgerReport.PageIndex = e.NewPageIndex;
                GetLegderReport(e.NewPageIndex);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("PaymentGateway/frmLedgerReport.aspx", "grdLedgerReport_PageIndexChanging", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
        }

        protected void grdLedgerReport_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Header cells arrive with their column titles, which are swapped for
                // culture-specific names.
                if (e.Row.RowType == DataControlRowType.Header)
                {
                    for (int i = 0; i < e.Row.Cells.Count; i++)
                    {
                        e.Row.Cells[i].Text = ResourceManager.GetCultureSpecificNames(e.Row.Cells[i].Text);
                    }
                }

                if(e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Only the row whose description text is exactly "Opening Balance" loses its
                    // date.
                    if (e.Row.Cells[iTranDescColIndex].Text == "Opening Balance")
                        {
                            e.Row.Cells[iTranDateColIndex].Text = string.Empty;
                        }
                    // The cell text must parse as a number. Text that does not parse throws, the
                    // catch logs it, and the credit check for that row is skipped, so the row
                    // renders as it stands.
                    if (Convert.ToDouble(e.Row.Cells[iDebitColIndex].Text) == 0)
                        {
                            e.Row.Cells[iDebitColIndex].Text = string.Empty;
                        }
                    if (Convert.ToDouble(e.Row.Cells[iCreditColIndex].Text) == 0)
                        {
                            e.Row.Cells[iCreditColIndex].Text = string.Empty;
                        }
                }
             
                
                            
            }
            catch (Exception ex)
            {
                // A failure affects only the current row; binding carries on with the rest.
                ErrorLog.WriteLog("PaymentGateway/frmLedgerReport.aspx", "grdLedgerReport_RowDataBound", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
        }

        #endregion
      

    }
}
