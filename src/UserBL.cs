/*
 * Builds a ledger report from the SQLite Ledger table. GetLedgerReport turns the filter arguments
 * into eight positional parameters and runs one query that puts an opening balance row ahead of
 * the matching transactions. It wraps the filled DataSet, or the failure message, in a
 * GenericResponse.
 */
using System;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

using LORVETRO.GenericBL;

namespace LORVETRO.UserBL
{
    public class User
    {
        public string UserId { get; set; }
        public string GroupId { get; set; }

        /// <summary>
        /// Opening balance at strFromDate, then the user's matching transactions to strToDate with the running balance after each.
        /// </summary>
        public static GenericResponse GetLedgerReport(string strUserID, string strGroupID, string strTransactionTypeID, string strOperationID, double dblAmount, string strFromDate, string strToDate, int intProductID, string strConnString)
        {
            GenericResponse oGenResponse = new GenericResponse();
            try
            {
                // Index i here becomes @p{i} in the query, so the order must match the SQL.
                // Unreadable numbers or dates throw into the catch. Dates are rewritten as
                // yyyy-MM-dd so they compare in order as text with TranDate. The rounded amount is
                // compared with raw Debit+Credit, which the query divides by 100.0 only for
                // display.
                object[] arrValues = { strUserID, strGroupID, Convert.ToInt32(strTransactionTypeID), Convert.ToInt32(strOperationID), (long)Math.Round(dblAmount),
                    DateTime.Parse(strFromDate, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), DateTime.Parse(strToDate, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"), intProductID };
                using (SqliteConnection oConn = new SqliteConnection(strConnString))
                {
                    // The window sum runs over all of the user's rows before any filter, so each
                    // Bal stays the true ledger balance even where filters hide rows. Type 1 keeps
                    // credits and 2 keeps debits. Operation 1, 2 and 3 mean equal to, at least and
                    // at most the amount. A value of 0 turns a filter off.
                    SqliteCommand oCmd = new SqliteCommand("WITH t AS (SELECT *, SUM(Credit-Debit) OVER (ORDER BY TranDate, TranID) AS Bal FROM Ledger WHERE UserID = @p0 AND GroupID = @p1) " +
                        "SELECT 0 AS TranID, '' AS RefNo, 'Opening Balance' AS Description, 0.0 AS Debit, 0.0 AS Credit, IFNULL((SELECT SUM(Credit-Debit) FROM t WHERE TranDate < @p5), 0) / 100.0 AS Balance, @p5 AS TranDate " +
                        "UNION ALL SELECT * FROM (SELECT TranID, RefNo, Description, Debit / 100.0, Credit / 100.0, Bal / 100.0, TranDate FROM t WHERE TranDate BETWEEN @p5 AND @p6 " +
                        "AND (@p7 = 0 OR ProductID = @p7) AND (@p2 = 0 OR @p2 = 1 AND Credit > 0 OR @p2 = 2 AND Debit > 0) " +
                        "AND (@p3 = 0 OR @p3 = 1 AND Debit+Credit = @p4 OR @p3 = 2 AND Debit+Credit >= @p4 OR @p3 = 3 AND Debit+Credit <= @p4) ORDER BY TranDate, TranID)", oConn);
                    for (int i = 0; i < arrValues.Length; i++)
                    {
                        oCmd.Parameters.AddWithValue("@p" + i, arrValues[i]);
                    }
                    DataSet oDS = new DataSet();
                    new SqliteDataAdapter(oCmd).Fill(oDS);
                    oGenResponse.ResponseObject = oDS;
                    oGenResponse.ResponseStatus = true;
                }
            }
            catch (Exception ex)
            {
                // On failure ResponseStatus stays false and ResponseObject stays null.
                oGenResponse.Messages.Add(ex.Message);
                ErrorLog.WriteLog("UserBL/User", "GetLedgerReport", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            return oGenResponse;
        }
    }
}
