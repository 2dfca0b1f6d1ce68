/*
 * Exercises the duty upload screen with the EFT database on the Access-style provider, over Access
 * and dBASE stores: opening, listing, selecting, saving and exiting. Each test starts with a new
 * Sample, which rebuilds every store from the stub scripts, so one test's dropped tables, deleted
 * files, triggers or added rows never reach another. Stores are damaged or extended through
 * Sample.Exec before the screen opens. The outcome is read from the grid, from captured message
 * boxes and from the SQLite files behind each store. The ApplID passed to Open (ACC, DOS, CDW)
 * decides which store the screen lists.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using SolvoRio.Library.DBComponents;
using SolvoRio.RENLEDEX.DutyUpload;
using Xunit;

namespace UploadDuty.Tests
{
	/// <summary>
	/// The Upload screen on the Access and dBASE stores, with the EFT database on ACCESS.
	/// </summary>
	public class UploadScreenTests
	{
		[Fact]
		public void Open_FailsWithAMessage_WithoutPayItemOrEftDatabase()
		{
			Sample Run = new Sample("ACCESS");
			// Dropping PAYITEM leaves the EFT file openable, so the screen gets as far as its
			// table check; the constructor then reports failure and Open returns null.
			Sample.Exec("data/EFT.db", "DROP TABLE PAYITEM");
			Assert.Null(Run.Open<DutyUploadList>("ACC"));
			Assert.Contains("Check Table|Table PAYITEM is missing", Run.Messages.Single());

			// With the file deleted, opening fails earlier, at the EFT connection, with a
			// different message; Messages is cleared so Single sees only that one.
			System.IO.File.Delete("data/EFT.db");
			Run.Messages.Clear();
			Assert.Null(Run.Open<DutyUploadList>("ACC"));
			Assert.Equal("Open EFT Connection|Fail to connect to EFT database", Run.Messages.Single());
		}

		[Fact]
		public void AccessStore_ListsPendingDuty()
		{
			Sample Run = new Sample("ACCESS");
			Form Screen = Run.Open<DutyUploadList>("ACC");
			Assert.Equal(new[] {
				"K1 A1001 ALPHA TRADING LT01 OBL-A1001 HBL-A1001",
				"K1 A1002 BETA IMPORTS LT02 OBL-A1002 HBL-A1002",
				"K1 A1003 GAMMA FOODS LT03",
				"K2 A2001 DELTA EXPORTS LT21 BK1-A2001 BK2-A2001",
				"K9 A9001 EPSILON LOGISTICS LT91 OBL-A9001 HBL-A9001" }, Sample.Listed(Screen, Sample.Merged));
			GridControl Grid = Sample.Find<GridControl>(Screen, "gridCDSRecordListing");
			// The grid's own row count matches the five rows read from its data source.
			Assert.Equal(5, Grid.Rows.Count);
			// FormattedValue checks the time as the grid shows it, not the stored value.
			Assert.Equal("14:45", Grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["JOB_NO"].Value.Equals("A2001")).Cells["AA_TIME"].FormattedValue);
			Assert.Empty(Run.Messages);
		}

		[Fact]
		public void Open_ListsNothingOfAStoreWithoutQueriesOrThatCannotBeOpened()
		{
			Sample Run = new Sample("ACCESS");
			// The added OtherPara row has empty trailing fields; the screen must open with an
			// empty grid and no message.
			Sample.Exec("data/EFT.db", "INSERT INTO OtherPara VALUES ('CDW', 'CDW', '1', '127.0.0.1,14330', 'CDS', 'sa', '', '', '')");
			Assert.Empty(Sample.Listed(Run.Open<DutyUploadList>("CDW"), "JOB_NO"));
			Assert.Empty(Run.Messages);

			// With its file gone the ACC store cannot be opened, yet the screen still opens,
			// empty, after one Open DBF Table message.
			System.IO.File.Delete("data/ACCESS.db");
			Assert.Empty(Sample.Listed(Run.Open<DutyUploadList>("ACC"), "JOB_NO"));
			Assert.StartsWith("Open DBF Table|", Run.Messages.Single());
		}

		[Fact]
		public void DbaseStore_ListsPendingDuty()
		{
			Sample Run = new Sample("ACCESS");
			Form Screen = Run.Open<DutyUploadList>("DOS");
			Assert.Equal(new[] {
				"K1 D1001 ORCHID TEXTILES LT11 MBL-D1001 HBL-D1001",
				"K1 D1002 PINE MOTORS LT12 MBL-D1002 HBL-D1002",
				"K1 D1003 QUINCE FOODS LT13 MBL-D1003 HBL-D1003",
				"K2 D2001 SPRUCE EXPORTS LT22 BL-D2001 BL1-D2001",
				"K9 D9001 TEAK TRANSIT LT92" }, Sample.Listed(Screen, Sample.Merged));
			Assert.Empty(Run.Messages);
		}

		[Fact]
		public void SelectAllDuty_TicksAndClearsEveryRowStillListedAfterASave()
		{
			Sample Run = new Sample("ACCESS");
			Form Screen = Run.Open<DutyUploadList>("ACC");
			// Saving A1001 first leaves four rows, so select-all must tick exactly those and not
			// the saved one.
			Sample.Tick(Screen, "A1001");
			Run.Answer(() => Sample.Find<SimpleButton>(Screen, "btnSave").PerformClick());
			CheckEdit SelectAll = Sample.Find<CheckEdit>(Screen, "TxtSelect_Payment");
			SelectAll.Checked = true;
			Assert.Equal(4, Sample.Grid(Screen).Select().Count(r => r["SELECT"].Equals(true)));
			SelectAll.Checked = false;
			// Clearing the box sets SELECT to false on every row, not to DBNull.
			Assert.All(Sample.Grid(Screen).Select(), r => Assert.Equal(false, r["SELECT"]));
			Assert.Empty(Run.Messages);
		}

		[Fact]
		public void Save_AccessStore_StoresTickedRowsOnceAndFlagsThem()
		{
			Sample Run = new Sample("ACCESS");
			Form Screen = Run.Open<DutyUploadList>("ACC");
			Sample.Tick(Screen, "A1001");
			Sample.Tick(Screen, "A1003");
			// A1003 already has a PAYITEM row, so the save warns once for it while A1001 is
			// stored.
			Run.Answer(() => Sample.Find<SimpleButton>(Screen, "btnSave").PerformClick());

			Assert.Equal("Upload|Job No : 'A1003' have been uploaded before.", Run.Messages.Single());
			// Both ticked rows leave the grid, A1003 included despite the warning.
			Assert.Equal(new[] { "K1 A1002", "K2 A2001", "K9 A9001" }, Sample.Listed(Screen, "DECL_TYPE", "JOB_NO"));
			// In order A1001, A1002, A1003: A1001 is flagged, A1002 is untouched, and A1003 keeps
			// 0 yet stays out of the list, also in the new screen below.
			Assert.Equal("1 0 1", string.Join(" ", Sample.Query("data/ACCESS.db", "SELECT UPLOAD FROM ResponseK1 WHERE JOB_NO IN ('A1001', 'A1003', 'A1002') ORDER BY JOB_NO").Select().Select(r => Convert.ToInt32(r[0]))));

			DBMethods Eft = new DBMethods();
			Eft.OpenDBConnection("SystemDB");
			DataSet ds = new DataSet();
			Assert.True(new PaymentLib().GetPayItemRecords("PAYITEM", " WHERE JOB_NO LIKE 'A%' ORDER BY JOB_NO", ref ds, Eft));
			DataRow[] Stored = ds.Tables["PAYITEM"].Select();
			Assert.Equal(new[] { "A1001", "A1003" }, Stored.Select(r => r["JOB_NO"].ToString()));
			// AMOUNT comes back as a decimal on this provider.
			Assert.Equal(new object[] { "K1", "LT01", "ALPHA TRADING", 1250.5m, "R-A1001", new DateTime(2026, 12, 1) },
				new[] { "TYPE", "CONSIGNEE", "CONS_NAME", "AMOUNT", "REG_NO", "REG_DATE" }.Select(c => Stored[0][c]));
			// The earlier A1003 row keeps its own name, so a duplicate is never overwritten.
			Assert.Equal("OLD UPLOAD", Stored[1]["CONS_NAME"]);

			Assert.Equal(new[] { "K1 A1002", "K2 A2001", "K9 A9001" }, Sample.Listed(Run.Open<DutyUploadList>("ACC"), "DECL_TYPE", "JOB_NO"));
		}

		[Fact]
		public void Save_KeepsTheRowListed_WhenItsStoreCannotFlagIt()
		{
			Sample Run = new Sample("ACCESS");
			// The trigger makes every update of ResponseK1 fail, so the save cannot flag A1001.
			Sample.Exec("data/ACCESS.db", "CREATE TRIGGER Locked BEFORE UPDATE ON ResponseK1 BEGIN SELECT RAISE(FAIL, 'ResponseK1 is locked'); END");
			Form Screen = Run.Open<DutyUploadList>("ACC");
			Sample.Tick(Screen, "A1001");
			Run.Answer(() => Sample.Find<SimpleButton>(Screen, "btnSave").PerformClick());

			Assert.Contains("ResponseK1 is locked", Run.Messages.Single());
			// The unflagged row stays in the grid, keeping the list in step with the store.
			Assert.Contains("K1 A1001", Sample.Listed(Screen, "DECL_TYPE", "JOB_NO"));
		}

		[Fact]
		public void Save_DbaseStore_StoresEveryRowAndSetsPayment()
		{
			Sample Run = new Sample("ACCESS");
			Form Screen = Run.Open<DutyUploadList>("DOS");
			// Select-all covers all five dBASE rows across the K1, K2 and K9 files.
			Sample.Find<CheckEdit>(Screen, "TxtSelect_Payment").Checked = true;
			Run.Answer(() => Sample.Find<SimpleButton>(Screen, "btnSave").PerformClick());

			Assert.Equal("Upload|Job No : 'D1003' have been uploaded before.", Run.Messages.Single());
			Assert.Empty(Sample.Listed(Screen, "JOB_NO"));
			Assert.Equal(new[] { "D1001", "D1002", "D1003", "D2001", "D9001" },
				Sample.Query("data/EFT.db", "SELECT JOB_NO FROM PAYITEM WHERE JOB_NO LIKE 'D%' ORDER BY JOB_NO").Select().Select(r => r[0].ToString()));
			// PAYMENT is set in each type's own file: RESHDRK2 under data/K2, RESHDRK9 under
			// data/K9.
			Assert.Equal(true, Sample.Query("data/K2/dbase.db", "SELECT PAYMENT FROM RESHDRK2 WHERE JOB_NO = 'D2001'").Rows[0][0]);
			Assert.Equal(true, Sample.Query("data/K9/dbase.db", "SELECT PAYMENT FROM RESHDRK9 WHERE JOB_NO = 'D9001'").Rows[0][0]);
			Assert.Empty(Sample.Listed(Run.Open<DutyUploadList>("DOS"), "JOB_NO"));
		}

		[Fact]
		public void Exit_ClosesTheScreen()
		{
			Form Screen = new Sample("ACCESS").Open<DutyUploadList>("ACC");
			// PerformClick on Exit alone must leave the form disposed.
			Sample.Find<SimpleButton>(Screen, "btnExit").PerformClick();
			Assert.True(Screen.IsDisposed);
		}
	}
}
