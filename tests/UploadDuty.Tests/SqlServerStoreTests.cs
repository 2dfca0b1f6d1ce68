using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SolvoRio.Library.DBComponents;
using SolvoRio.RENLEDEX.DutyUpload;
using SolvoRio.StandardFormTable;
using Xunit;

namespace UploadDuty.Tests
{
	/// <summary>
	/// The Upload screen on the CDS and SMKC stores, and the EFT database on MSSQL, through Mono's SqlClient and
	/// the SQL Server stand-in.
	/// </summary>
	public class SqlServerStoreTests
	{
		[Fact]
		public void CdsStore_ListsAndSavesEveryRow()
		{
			Sample Run = new Sample("MSSQL");
			Form Screen = Run.Open<DutyUploadList>("CDS");
			Assert.Equal(new[] {
				"K1 C1001 MAPLE HOLDINGS LT31 MAWB-C1001 HAWB-C1001",
				"K1 C1002 NUTMEG SUPPLY LT32 MAWB-C1002 HAWB-C1002",
				"K1 C1003 OAK RETAIL LT33 MAWB-C1003 HAWB-C1003",
				"K2 C2001 PLUM EXPORTS LT41 BOOK-C2001 BOOK2-C2001",
				"K9 C9001 QUARTZ TRANSIT LT51" }, Sample.Listed(Screen, Sample.Merged));

			// Checking the select-all box ticks every listed row, so the save covers all five,
			// C9001 included.
			Sample.Find<CheckEdit>(Screen, "TxtSelect_Payment").Checked = true;
			Run.Answer(() => Sample.Find<SimpleButton>(Screen, "btnSave").PerformClick());

			// Only C1003 raises a message; the asserts below still find it once in PAYITEM and
			// flagged in its store.
			Assert.Equal("Upload|Job No : 'C1003' have been uploaded before.", Run.Messages.Single());
			DBMethods Eft = new DBMethods();
			Eft.OpenDBConnection("SystemDB");
			DataSet ds = new DataSet();
			// The read goes through PaymentLib over SystemDB, so it takes the MSSQL path rather
			// than the SQLite file.
			Assert.True(new PaymentLib().GetPayItemRecords("PAYITEM", " WHERE JOB_NO LIKE 'C%' ORDER BY JOB_NO", ref ds, Eft));
			DataRow[] Stored = ds.Tables["PAYITEM"].Select();
			Assert.Equal(new[] { "C1001", "C1002", "C1003", "C2001", "C9001" }, Stored.Select(r => r["JOB_NO"].ToString()));
			// AMOUNT must be a double here, while the Access test expects a decimal, because
			// Assert.Equal compares the boxed types too.
			Assert.Equal(new object[] { "K1", "LT31", "MAPLE HOLDINGS", 2100.75, "R-C1001", new DateTime(2026, 12, 1) },
				new[] { "TYPE", "CONSIGNEE", "CONS_NAME", "AMOUNT", "REG_NO", "REG_DATE" }.Select(c => Stored[0][c]));
			// Each declaration type has its own header table: K1 rows in CD1_RespHDR, K2 in CD2
			// and K9 in CD9.
			Assert.Equal(new object[] { true, true, true, true }, new[] { "CD1_RespHDR WHERE JOB_NO = 'C1001'", "CD1_RespHDR WHERE JOB_NO = 'C1003'",
				"CD2_RespHDR WHERE JOB_NO = 'C2001'", "CD9_RespHDR WHERE JOB_NO = 'C9001'" }.Select(t => Sample.Query("data/CDS.db", "SELECT PAYMENT FROM " + t).Rows[0][0]));
			// A new screen lists nothing, so flagged rows stay out when the list is rebuilt.
			Assert.Empty(Sample.Listed(Run.Open<DutyUploadList>("CDS"), "JOB_NO"));
		}

		[Fact]
		public void SmkcStore_ListsAndSavesTheTickedRow()
		{
			Sample Run = new Sample("MSSQL");
			// S2001 has a K9 declaration too, which stays listed when its K2 declaration is saved.
			Sample.Exec("data/SMKC.db", "INSERT INTO JOBTRD VALUES ('HQ', 'S2001', '9', 'K9', 'TIDE EXPORT'); " +
				"INSERT INTO RESPONSE VALUES ('HQ', 'S2001', 'CD9', '20', '961', 33, 0, 'R-S2001-9', '2026-12-04 00:00:00', '13:55')");
			// The two S2001 declarations are listed as separate rows, one per type.
			Form Screen = Run.Open<DutyUploadList>("SMKC");
			Assert.Equal(new[] {
				"K1 S1001 RIVER GOODS LT61 OBL-S1001 HBL-S1001",
				"K1 S1003 STONE WARE LT63 OBL-S1003 HBL-S1003",
				"K2 S2001 TIDE EXPORT LT71 OBL-S2001 HBL-S2001",
				"K9 S2001 TIDE EXPORT LT71 OBL-S2001 HBL-S2001",
				"K9 S9001 UNION TRANSIT LT81 OBL-S9001 HBL-S9001" }, Sample.Listed(Screen, Sample.Merged));

			// Tick clicks the first grid row with job S2001; the asserts below show that this is
			// the K2 declaration.
			Sample.Tick(Screen, "S2001");
			Run.Answer(() => Sample.Find<SimpleButton>(Screen, "btnSave").PerformClick());

			// A save with no earlier upload shows no message box at all.
			Assert.Empty(Run.Messages);
			Assert.Equal("K2 TIDE EXPORT 275.4", string.Join(" ", Sample.Query("data/EFT.db", "SELECT TYPE, CONS_NAME, AMOUNT FROM PAYITEM WHERE JOB_NO = 'S2001'").Rows[0].ItemArray));
			// S1904 was never listed, so its UPLOAD flag comes from the sample data; S2001 carries
			// the new flag.
			Assert.Equal("S1904 S2001", string.Join(" ", Sample.Query("data/SMKC.db", "SELECT JOB_NO FROM RESPONSE WHERE UPLOAD = 1 ORDER BY JOB_NO").Select().Select(r => r[0])));
			// Only the K2 row of S2001 drops out, so rows are flagged per declaration, not per job
			// number.
			Assert.Equal(new[] { "K1 S1001", "K1 S1003", "K9 S2001", "K9 S9001" }, Sample.Listed(Run.Open<DutyUploadList>("SMKC"), "DECL_TYPE", "JOB_NO"));
		}

		[Fact]
		public void FailingStatementOrCatalog_ReachesTheCodeAsAnError()
		{
			Sample Run = new Sample("MSSQL");
			CDS_Method Cds = new CDS_Method();
			FieldName_CDSPath Store = new FieldName_CDSPath { CDS_Type = "4", CDS_ServerName = "127.0.0.1,14330", CDS_MainPath = "CDS", CDS_UserName = "sa", CDS_Password = "" };
			bool bResult = true;
			// The && skips the statement if opening fails; the unknown table must turn into false
			// and exactly one message.
			Run.Answer(() => bResult = Cds.OpenDBF_Connection(Store) && Cds.ExecuteNonQuery("UPDATE NO_SUCH_TABLE SET PAYMENT = 1"));
			Assert.False(bResult);
			// The engine's own error text has to reach the message through SqlClient.
			Assert.Contains("no such table: NO_SUCH_TABLE", Run.Messages.Single());

			// A catalog with no database behind it must fail at open, with SQL Server's wording.
			Store.CDS_MainPath = "NO_SUCH_CATALOG";
			Run.Answer(() => bResult = Cds.OpenDBF_Connection(Store));
			Assert.False(bResult);
			Assert.Contains("Cannot open database \"NO_SUCH_CATALOG\"", Run.Messages.Last());
		}
	}
}
