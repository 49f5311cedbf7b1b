/*
 * Drives the running site over HTTP. Get fetches the page, and Post replays its hidden __ fields
 * with chosen filters, either as a Submit click or as a pager postback. Rows flattens the grid's
 * data rows into a string for the asserts. Each post needs HTML from an earlier response, because
 * the hidden state is scraped from it, which is why the pager test posts twice. The to date is
 * fixed at 31-03-2024.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace LORVETRO.Tests
{
    /// <summary>
    /// The started site's ledger report over the rows of data.sql.
    /// </summary>
    public class LedgerReportTests
    {
        /// <summary>
        /// The site must already be listening at this address.
        /// </summary>
        const string strUrl = "http://127.0.0.1:8080/frmLedgerReport.aspx";
        readonly HttpClient oClient = new HttpClient();

        string Get()
        {
            return oClient.GetStringAsync(strUrl).Result;
        }

        /// <summary>
        /// Posts the filters back to the page in strHtml through Submit, or through the pager with strPage.
        /// </summary>
        string Post(string strHtml, string strFromDate, string strAmount = "", string strType = "0", string strOperation = "0", string strProduct = "0", string strPage = null)
        {
            // This regex expects name, then id, then value in each hidden input's markup.
            var dictForm = Regex.Matches(strHtml, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            dictForm["ddlTransaction"] = strType;
            dictForm["ddlAmount"] = strOperation;
            dictForm["txtAmount"] = strAmount;
            dictForm["ddlProduct"] = strProduct;
            dictForm["dtFromDate"] = strFromDate;
            dictForm["dtToDate"] = "31-03-2024";
            // For a pager post, the grid is named as __EVENTTARGET and strPage, such as Page$2, is
            // sent as __EVENTARGUMENT.
            dictForm[strPage == null ? "btnSubmit" : "__EVENTTARGET"] = strPage == null ? "Submit" : "grdLedgerReport";
            dictForm["__EVENTARGUMENT"] = strPage ?? "";
            return oClient.PostAsync(strUrl, new FormUrlEncodedContent(dictForm)).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// The grid's data rows, their first intCells cells joined by '|'.
        /// </summary>
        static string Rows(string strHtml, int intCells = 7)
        {
            // Header rows use th cells and are skipped. With intCells 1, only the transaction IDs
            // remain, as in "0,3,6,8".
            return string.Join(",", Regex.Matches(strHtml, @"<tr>\s*(?:<td>([^<]*)</td>){" + intCells + "}").Select(m => string.Join("|", m.Groups[1].Captures)));
        }

        [Fact]
        public void PageLoadSetsTitleDateAmountHandlerAndStylesheet()
        {
            string strHtml = Get();
            Assert.Contains("HidePopUpHeader('Ledger Report')", strHtml);
            Assert.Contains("name=\"hdDateTime\" value=\"" + DateTime.Now.ToString("dd-MM-yyyy"), strHtml);
            Assert.Contains("OnKeyPress=\"javascript:return Text_NumKeyPressForAmount(event);", strHtml);
            Assert.Contains("href=\"css/Grid.css\"", strHtml);
        }

        [Fact]
        public void SubmitShowsOpeningBalanceThenRunningBalances()
        {
            string strHtml = Post(Get(), "01-03-2024");
            Assert.Contains(">Transaction ID</th>", strHtml);
            // Each balance adds the credit or subtracts the debit, so 125.00 - 12.30 = 112.70.
            // Rows 7 and 8 fall on page two.
            Assert.Equal("0|&nbsp;|Opening Balance|||75.00|,3|R3|Top-up||50.00|125.00|2024-03-01,4|R4|Bill|12.30||112.70|2024-03-05,"
                + "5|R5|Fee|7.00||105.70|2024-03-10,6|R6|Top-up||20.00|125.70|2024-03-15", Rows(strHtml));
        }

        [Fact]
        public void FiltersNarrowTheRows()
        {
            string strHtml = Post(Get(), "01-03-2024", strType: "1");
            Assert.Equal("0,3,6,8", Rows(strHtml, 1));
            // The credit filter still shows 125.70, the balance of the full ledger.
            Assert.Contains("<td>20.00</td><td>125.70</td>", strHtml);
            Assert.Equal("0,4", Rows(Post(Get(), "01-03-2024", "12.3", strOperation: "1"), 1));
            // Operation 3 means at most 7, which matches 7.00 and 3.00.
            Assert.Equal("0,5,7", Rows(Post(Get(), "01-03-2024", "7", strOperation: "3"), 1));
            Assert.Equal("0,4,7", Rows(Post(Get(), "01-03-2024", strProduct: "2"), 1));
        }

        [Fact]
        public void PagerShowsTheRestOnPageTwo()
        {
            Assert.Equal("7|R7|Bill|3.00||122.70|2024-03-20,8|R8|Top-up||10.00|132.70|2024-03-31", Rows(Post(Post(Get(), "01-03-2024"), "01-03-2024", strPage: "Page$2")));
        }

        [Fact]
        public void FailuresAreLoggedAndShown()
        {
            Assert.Contains("<td colspan=\"7\">Input string", Post(Get(), "01-03-2024", "abc"));
            Assert.Contains("GetLegderReport: Input string", File.ReadAllText(AppContext.BaseDirectory + "../../../../src/App_Data/ErrorLog.txt"));
            Assert.Contains("valid DateTime.</td>", Post(Get(), ""));
            // 31-02-2024 is not a real date, so no data rows remain and only the error shows.
            string strHtml = Post(Post(Get(), "01-03-2024"), "31-02-2024");
            Assert.Equal("", Rows(strHtml));
            Assert.Contains("<td colspan=\"7\">String was not recognized as a valid DateTime.</td>", strHtml);
        }
    }
}
