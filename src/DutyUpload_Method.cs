/*
 * Builds the SQL that lists registered declarations with duty due that are not yet uploaded or
 * paid. The table layout follows the store kind in SysKey ("CDWIN", "CESMK" or "CDDOS") and the
 * declaration type ("CD1", "CD2", "CD9" or "ALL"). CheckTables and CheckAllType confirm through
 * CheckTableExists that the response tables named in Response are there. Declaration codes come in
 * two forms: "CD1", "CD2" and "CD9" in response rows, and "K1", "K2" and "K9" in the built
 * DECL_TYPE column. UpdateResponse maps the K form back to the CD form. Branch supplies the branch
 * value placed into the query text. Errors show message boxes and give false or empty results.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using SolvoRio.StandardFormTable;

namespace SolvoRio.RENLEDEX.DutyUpload
{
	public class DutyUpload_Method
	{
		public DbDataAdapter ad;

		#region public class
		/// <summary>
		/// Builds the pending-duty query for the active store. CDWIN keeps one table per type,
		/// CESMK keeps one shared RESPONSE table, and CDDOS uses the RESHDRK header tables. sFilter
		/// is appended raw after the WHERE clause, so it must begin with " AND ...". In CDDOS
		/// queries it comes before ORDER BY.
		/// </summary>
		public bool GetSMKRecords(string sDSTable, string sFilter, ref DataSet ds, string sDeclType)
		{
			bool bResult = false;
			try
			{
				string strSQL = "";
                string sType = "";
                string sTable = "";
                // Turns the CD form into the K label and the per-type table from Response, so
                // "CD2" gives "K2" and RESPONSEK2. "ALL" leaves both empty; they are only read by
                // the single-type branches.
                if (sDeclType.Equals("CD1"))
                {
                    sType = "K1";
                    sTable = Response.TableName1;
                }
                else if (sDeclType.Equals("CD2"))
                {
                    sType = "K2";
                    sTable = Response.TableName2;
                }
                else if (sDeclType.Equals("CD9"))
                {
                    sType = "K9";
                    sTable = Response.TableName3;
                }
				switch (SysKey)
				{
                    // CDWIN keeps a response table per type, joined to JOBFILE. A row is pending
                    // when REGISTED is nonzero, its branch matches, STATUS contains "20", UPLOAD
                    // is 0, DUTY_AMT is above zero, and JOBFILE's SMK_TYPE matches the type digit.
                    // SQL Substring(R.STATUS,1,2) keeps the first two characters of STATUS.
                    case ("CDWIN"):
                        switch (sDeclType)
                        {
                            case ("ALL"):
                                // Three selects joined by UNION, which needs the same column count
                                // and order in each part and drops duplicate rows. sFilter is
                                // appended to each part, so one filter text restricts all three
                                // types.
                                strSQL = "SELECT R.JOB_NO, 'K1' AS DECL_TYPE, "
                                    + "R.AA_REGNO, R.AA_DATE, R.AA_TIME, R.DUTY_AMT, R.UPLOAD,Substring(R.STATUS,1,2) as STATUS, J.O_TRADER, J.L_TRADER "
                                    + "FROM RESPONSEK1 R "
                                     + " INNER JOIN JOBFILE J ON J.JOB_NO=R.JOB_NO "
                                     + " WHERE (R.REGISTED <> 0) AND (R.BRANCH = '" + Branch + "') AND (R.STATUS LIKE '%20%') AND (R.UPLOAD = 0) AND (R.DUTY_AMT > 0) AND (R.DECL_TYPE = 'CD1') AND (J.SMK_TYPE ='1')" + sFilter
                                     + " UNION "
                                     + "SELECT R.JOB_NO, 'K2' AS DECL_TYPE, "
                                     + "R.AA_REGNO, R.AA_DATE, R.AA_TIME, R.DUTY_AMT, R.UPLOAD,Substring(R.STATUS,1,2) as STATUS, J.O_TRADER, J.L_TRADER "
                                     + "FROM RESPONSEK2 R "
                                      + " INNER JOIN JOBFILE J ON J.JOB_NO=R.JOB_NO "
                                      + " WHERE (R.REGISTED <> 0) AND (R.BRANCH = '" + Branch + "') AND (R.STATUS LIKE '%20%') AND (R.UPLOAD = 0) AND (R.DUTY_AMT > 0) AND (R.DECL_TYPE = 'CD2') AND (J.SMK_TYPE ='2')" + sFilter
                                     + " UNION "
                                     + "SELECT R.JOB_NO, 'K9' AS DECL_TYPE, "
                                     + "R.AA_REGNO, R.AA_DATE, R.AA_TIME, R.DUTY_AMT, R.UPLOAD,Substring(R.STATUS,1,2) as STATUS, J.O_TRADER, J.L_TRADER "
                                     + "FROM RESPONSEK9 R "
                                      + " INNER JOIN JOBFILE J ON J.JOB_NO=R.JOB_NO "
                                      + " WHERE (R.REGISTED <> 0) AND (R.BRANCH = '" + Branch + "') AND (R.STATUS LIKE '%20%') AND (R.UPLOAD = 0) AND (R.DUTY_AMT > 0) AND (R.DECL_TYPE = 'CD9') AND (J.SMK_TYPE ='9')" + sFilter;
                                break;
                            default:
                                // sDeclType.Substring(2) keeps everything from index 2, so "CD1"
                                // compares SMK_TYPE with "1". A type shorter than two characters
                                // throws here and is caught below.
                                strSQL = "SELECT R.JOB_NO, '" + sType + "' AS DECL_TYPE, "
                                    + "R.AA_REGNO, R.AA_DATE, Substring(R.STATUS,1,2) as STATUS, R.AA_TIME, R.DUTY_AMT, R.UPLOAD, J.O_TRADER, J.L_TRADER "
                                    + "FROM " + sTable + " R "
                                    + " INNER JOIN JOBFILE J ON J.JOB_NO=R.JOB_NO "
                                    + " WHERE (R.REGISTED <> 0) AND (R.BRANCH = '" + Branch + "') AND (R.STATUS LIKE '%20%') AND (R.UPLOAD = 0) AND (R.DUTY_AMT > 0) AND (R.DECL_TYPE = '" + sDeclType.Trim() + "') AND J.SMK_TYPE = '" + sDeclType.Substring(2) + "' " + sFilter;
                                break;
                        }
						break;
                    case ("CESMK"):
                        if (sDeclType.Equals("ALL"))
                        {
                            // CESMK stores every type in one RESPONSE table. The SQL
                            // Substring(R.DECL_TYPE,3,1) is 1-based, so for "CD9" it yields "9" to
                            // compare with SMK_TYPE. Jobs whose SMK_TYPE is NULL are accepted as
                            // well.
                            strSQL = "SELECT R.JOB_NO, R.DECL_TYPE, "
                                + "R.AA_REGNO, R.AA_DATE, R.AA_TIME, R.DUTY_AMT, R.UPLOAD, Substring(R.STATUS,1,2) as STATUS, J.O_TRADER, J.L_TRADER "
                                + "FROM RESPONSE R "
                                + " INNER JOIN JOBFILE J ON J.JOB_NO=R.JOB_NO "
                                + " WHERE (R.REGISTED <> 0) AND (R.BRANCH = '" + Branch + "') AND (R.STATUS LIKE '%20%') AND (R.UPLOAD = 0) AND (R.DUTY_AMT > 0) AND (R.DECL_TYPE IN ('CD1','CD2','CD9')) AND (J.SMK_TYPE = Substring(R.DECL_TYPE,3,1) OR J.SMK_TYPE IS NULL) "
                                + sFilter;						
                        }
                        else
                        {
                            // Same filter as above for one type only, with the stored DECL_TYPE
                            // replaced by the K label.
                            strSQL = "SELECT R.JOB_NO, '" + sType + "' AS DECL_TYPE, "
                                + "R.AA_REGNO, R.AA_DATE, R.AA_TIME, R.DUTY_AMT, R.UPLOAD, Substring(R.STATUS,1,2) as STATUS, J.O_TRADER, J.L_TRADER "
                                + "FROM RESPONSE R "
                                + " INNER JOIN JOBFILE J ON J.JOB_NO=R.JOB_NO "
                                + " WHERE (R.REGISTED <> 0) AND (R.BRANCH = '" + Branch + "') AND (R.STATUS LIKE '%20%') AND (R.UPLOAD = 0) AND (R.DUTY_AMT > 0) AND (R.DECL_TYPE = '" + sDeclType.Trim() + "') AND (J.SMK_TYPE = '" + sDeclType.Substring(2) + "' OR J.SMK_TYPE IS NULL) "
                                + sFilter;
                        }
                        break;
                    // CDDOS reads the RESHDRK header tables and takes the traders from the C1, C2
                    // or C9 detail tables, renamed to O_TRADER and L_TRADER. A job is pending when
                    // PAYMENT is 0 or NULL and its per-type response table has a RES_CODE
                    // containing "20". "ALL" builds no query for this store.
                    case ("CDDOS"):
                        switch (sDeclType)
                        {
                            case ("ALL"):
                                break;
                            case ("CD1"):
                                // The K1 response table names its job column JOBNO, while the K2
                                // and K9 tables use JOB_NO. sFilter sits before ORDER BY, so
                                // results come newest AA_DATE first.
                                strSQL = "SELECT R.JOB_NO, 'K1' AS DECL_TYPE, "
                                    + "R.AA_REGNO, R.AA_DATE, R.AA_TIME, R.DUTY_AMT, R.PAYMENT, C.OVERSEA_T as O_TRADER, C.LOCAL_T AS L_TRADER "
                                    + "FROM RESHDRK1 R "
                                     + "INNER JOIN (SELECT JOB_NO, OVERSEA_T, LOCAL_T FROM C1DTLS) C ON R.JOB_NO=C.JOB_NO "
                                     + " WHERE R.REGISTED <> 0 AND (R.PAYMENT = 0 or R.PAYMENT is null) "
                                     + "AND R.JOB_NO IN (SELECT JOBNO FROM RESPSTT WHERE RES_CODE LIKE '%20%') "
                                     + sFilter + " ORDER BY AA_DATE DESC ";
                                break;
                            case ("CD2"):
                                strSQL = "SELECT R.JOB_NO, 'K2' AS DECL_TYPE, "
                                    + "R.AA_REGNO, R.AA_DATE, R.AA_TIME, R.DUTY_AMT, R.PAYMENT, C.OVERSEA_T AS O_TRADER, C.LOCAL_T AS L_TRADER "
                                    + "FROM RESHDRK2 R "
                                     + "INNER JOIN (SELECT JOB_NO, OVERSEA_T, LOCAL_T FROM C2DTLS) C ON R.JOB_NO=C.JOB_NO "
                                     + " WHERE R.REGISTED <> 0 AND (R.PAYMENT = 0 or R.PAYMENT is null) "
                                     + "and R.JOB_NO IN (SELECT JOB_NO FROM RESTRXK2 WHERE RES_CODE LIKE '%20%') "
                                     + sFilter + " ORDER BY AA_DATE DESC ";
                                break;
                            case ("CD9"):
                                strSQL = "SELECT R.JOB_NO, 'K9' AS DECL_TYPE, "
                                    + "R.AA_REGNO, R.AA_DATE, R.AA_TIME, R.DUTY_AMT, R.PAYMENT, C.OVERSEA_T as O_TRADER, C.LOCAL_T AS L_TRADER "
                                    + "FROM RESHDRK9 R "
                                     + "INNER JOIN (SELECT JOB_NO, OVERSEA_T, LOCAL_T FROM C9DTLS) C ON R.JOB_NO=C.JOB_NO "
                                     + " WHERE R.REGISTED <> 0 AND (R.PAYMENT = 0 or R.PAYMENT is null) AND R.JOB_NO IN (SELECT JOB_NO FROM RK9TRX WHERE RES_CODE LIKE '%20%') "
                                     + sFilter + " ORDER BY AA_DATE DESC ";
                                break;
                        }
						break;
				}
			}
            catch (Exception ex)
			{
				// A short declaration type that makes Substring throw also ends up here.
				MessageBox.Show(ex.Source + "\n" + ex.Message + "GetSMKRecords");			
				bResult =false;
			}
            return bResult;
		}
		public string GetConsigneeName (string sJobNo , string sDeclType, ref DataSet ds)
		{
			string ConsigneeName = "";
			
			string mSQL = " Select NAME from JOBTRD where Sub_Job = '00' and BRANCH ='" + Branch + "'" +
				          " AND CATEGORY = '2'  AND JOB_NO = '" + sJobNo + "' AND SMK_TYPE ='" + sDeclType + "' ";
			
			return ConsigneeName;
			
		}
		public bool CheckTableExists(string TableName)
		{
			bool bResult = false;

			string strSQL = "";
			return bResult;
		}
		/// <summary>
		/// Under CDWIN, a single type checks its own table, and any other value (including "ALL")
		/// checks all three through CheckAllType. CESMK checks only the shared RESPONSE table,
		/// whatever the type, and CDDOS passes without a check. A missing table shows a message
		/// naming it and returns false. An unrecognised SysKey matches no case and returns false.
		/// </summary>
		public bool CheckTables(string DeclType)
		{
			bool bResult = false;
			try
			{
				switch (SysKey)
				{
                    case ("CDWIN"):
                        switch (DeclType)
                        {
                            case ("CD1"):
                                if (CheckTableExists(RENLEDEX.DutyUpload.Response.TableName1)) bResult = true;
                                else
                                {
                                    MessageBox.Show(RENLEDEX.DutyUpload.Response.TableName1 + " not exists.", "Checking Table");
                                    bResult = false;
                                }
                                break;
                            case ("CD2"):
                                if (CheckTableExists(RENLEDEX.DutyUpload.Response.TableName2)) bResult = true;
                                else
                                {
                                    MessageBox.Show(RENLEDEX.DutyUpload.Response.TableName2 + " not exists.", "Checking Table");
                                    bResult = false;
                                }
                                break;
                            case ("CD9"):
                                if (CheckTableExists(RENLEDEX.DutyUpload.Response.TableName3)) bResult = true;
                                else
                                {
                                    MessageBox.Show(RENLEDEX.DutyUpload.Response.TableName3 + " not exists.", "Checking Table");
                                    bResult = false;
                                }
                                break;
                            default:
                                bResult = CheckAllType(RENLEDEX.DutyUpload.Response.TableName1, RENLEDEX.DutyUpload.Response.TableName2, RENLEDEX.DutyUpload.Response.TableName3);
                                break;
                        }
                        break;
					case("CESMK"):
                        if (CheckTableExists(RENLEDEX.DutyUpload.Response.TableName)) bResult = true;
						else
						{
                            MessageBox.Show(RENLEDEX.DutyUpload.Response.TableName + " not exists.", "Checking Table");
							bResult = false;
						}
						break;
					case("CDDOS"):
						bResult = true;
						break;
				}
			}
			
			catch(Exception e)
			{
				// The stack trace goes into the message so the failing call can be found from the
				// dialog alone.
				MessageBox.Show("Error in CheckTables " + e.Message + e.StackTrace);
				bResult = false;
			}
			return bResult;
		}
        /// <summary>
        /// Tables are checked in order and the check stops at the first missing one, so only that
        /// table is reported. If Table2 is missing, Table3 is never checked. Returns true only when
        /// all three exist.
        /// </summary>
        private bool CheckAllType(string Table1, string Table2, string Table3)
        {
            bool bResult = false;
            if (CheckTableExists(Table1))
            {
                if (CheckTableExists(Table2))
                {
                    if (CheckTableExists(Table3))
                        bResult = true;
                    else
                        MessageBox.Show(Table3 + " not exists.", "Checking Table");
                }
                else
                    MessageBox.Show(Table2 + " not exists.", "Checking Table");
            }
            else
                MessageBox.Show(Table1 + " not exists.", "Checking Table");

            return bResult;
        }

		public bool UpdateResponse(string JobNo, string DeclType)
		{
			bool bResult = false;
            string TableName ="";
            string sDeclType = "";

            // Maps the K label back to its per-type table and CD code: "K9" gives RESPONSEK9 and
            // "CD9".
            switch (DeclType)
            {
                case "K1":
                    TableName = "RESPONSEK1";
                    sDeclType = "CD1";
                    break;
                case "K2":
                    TableName = "RESPONSEK2";
                    sDeclType = "CD2";
                    break;
                case "K9":
                    TableName = "RESPONSEK9";
                    sDeclType = "CD9";
                    break;
            }

            // Stores other than CDWIN keep every type in the single RESPONSE table.
            if (!SysKey.Equals("CDWIN")) TableName = "RESPONSE";
            try 
            {
            }
            catch(Exception e) 
            {
                MessageBox.Show(e.Source + "\n" + e.Message + "UpdateResponse");
                bResult = false;
            }
			return bResult;

		}
		
		/// <summary>
		/// The store kind that each switch in this class compares with "CDWIN", "CESMK" or "CDDOS".
		/// </summary>
		public string SysKey
		{
			get{ return("CD1"); }
		}
		/// <summary>
		/// Inserted verbatim between quotes in each query's branch filter, including any trailing
		/// space.
		/// </summary>
		public string Branch
		{
			get{ return("HQ "); }
		}

		#endregion

		private DataSet ds = new DataSet();
	}
}
