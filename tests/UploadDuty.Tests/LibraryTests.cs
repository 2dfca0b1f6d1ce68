/*
 * Tests the start of Upload10List and the PaymentLib and CDS_Method calls against sample data,
 * each test beginning with new Sample for one database type, and the payment tests running once
 * for "ACCESS" and once for "MSSQL". Writes are checked by reading them back, either through the
 * same library method or with Sample.Query on a data file. Some calls are wrapped in Run.Answer,
 * and the payment tests end by asserting that Run.Messages stayed empty.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SolvoRio.Library.DBComponents;
using SolvoRio.RENLEDEX.DutyUpload;
using SolvoRio.StandardFormTable;
using Xunit;

namespace UploadDuty.Tests
{
	/// <summary>
	/// Upload10List, and the library calls that the Upload screen does not make.
	/// </summary>
	public class LibraryTests
	{
		[Fact]
		public void Start_OpensUpload10List_ListingK1JobsWithTheirStatusCodes()
		{
			new Sample("ACCESS");
			string[] Listed = null;
			// Program.Main blocks in Application.Run until its form closes, so a Windows Forms
			// timer, ticking every 100 ms on the same thread, reads the open Upload10List and then
			// closes every open form so that Main can return.
			Timer Reader = new Timer { Interval = 100 };
			Reader.Tick += delegate
			{
				foreach (Form Screen in Application.OpenForms.Cast<Form>().ToList())
				{
					if (Screen is Upload10List)
						Listed = Sample.Listed(Screen, "DECL_TYPE", "JOB_NO", "NAME", "MFT_NO", "MFT_NO1", "STATUS_CODE");
					Screen.Close();
				}
			};
			Reader.Start();
			// If the screen's constructor leaves its ref flag false, Main returns without running
			// it, and Listed stays null.
			Program.Main(new[] { "DOS", "Upload10" });
			Reader.Dispose();
			Assert.Equal(new[] { "K1 D1010 ROWAN AGENT MBL-D1010 HBL-D1010 10", "K1 D1011 SAGE AGENT MBL-D1011 HBL-D1011 00" }, Listed);
		}

		[Theory]
		[InlineData("ACCESS")]
		[InlineData("MSSQL")]
		public void SavePayment_ThenGetPaymentRecords_ReturnsIt_ThenUpdatesAndDeletesIt(string Eft)
		{
			Sample Run = new Sample(Eft);
			DBMethods Db = new DBMethods();
			Assert.True(Db.OpenDBConnection("SystemDB"));
			PaymentLib Lib = new PaymentLib();
			// The same ds is reused, and Rows[0] is deleted later as the saved payment, so the
			// PAYMENT table is expected to start empty.
			DataSet ds = new DataSet();
			Assert.True(Lib.GetPaymentRecords("PAYMENT", "", ref ds, Db));
			Payment.EFT_No = "E000001";
			Payment.Date = new DateTime(2026, 12, 10);
			Payment.Amount = 1570.25;
			Payment.Bank = "HSBC";
			Payment.Act_Date = new DateTime(2026, 12, 11, 9, 30, 0);
			Payment.Receiver = "CUSTOMS";
			Payment.Rec_Type = "D";
			Payment.Sending = true;
			Assert.True(Lib.SavePayment("PAYMENT", true, ref ds, Db));

			DataSet Stored = new DataSet();
			Assert.True(Lib.GetPaymentRecords("PAYMENT", " WHERE EFT_NO = 'E000001'", ref Stored, Db));
			DataRow Row = Stored.Tables["PAYMENT"].Rows.Cast<DataRow>().Single();
			// AMOUNT is converted to double before the compare because the two providers may
			// return different numeric types; 1570.25 is exact in binary, so equality holds.
			Assert.Equal(new object[] { new DateTime(2026, 12, 10), 1570.25, "HSBC", new DateTime(2026, 12, 11, 9, 30, 0), "CUSTOMS", "D", true, DBNull.Value },
				new[] { "DATE", "AMOUNT", "BANK", "ACT_DATE", "RECEIVER", "REC_TYPE", "SENDING", "STATUS" }.Select(c => c == "AMOUNT" ? Convert.ToDouble(Row[c]) : Row[c]));

			Payment.Amount = 99.5;
			bool bResult = false;
			// The first save passed true and this one passes false; the read-back expects AMOUNT
			// 99.5 while BANK and RECEIVER keep their first values.
			Run.Answer(() => bResult = Lib.SavePayment("PAYMENT", false, ref ds, Db));
			Assert.True(bResult);
			Assert.True(Lib.GetPaymentRecords("PAYMENT", " WHERE EFT_NO = 'E000001'", ref Stored, Db));
			Assert.Equal("99.5 HSBC CUSTOMS", string.Join(" ", new[] { "AMOUNT", "BANK", "RECEIVER" }.Select(c => Convert.ToString(Stored.Tables["PAYMENT"].Rows[0][c]))));

			ds.Tables["PAYMENT"].Rows[0].Delete();
			Run.Answer(() => bResult = Lib.UpdatePaymentDB("PAYMENT", ref ds, Db));
			Assert.True(bResult);
			Assert.True(Lib.GetPaymentRecords("PAYMENT", "", ref Stored, Db));
			Assert.Empty(Stored.Tables["PAYMENT"].Rows);
			Assert.Empty(Run.Messages);
		}

		[Theory]
		[InlineData("ACCESS")]
		[InlineData("MSSQL")]
		public void SavePayItem_UpdatesAndDeletesAnItemWithATwelveCharacterJobNo(string Eft)
		{
			Sample Run = new Sample(Eft);
			DBMethods Db = new DBMethods();
			Assert.True(Db.OpenDBConnection("SystemDB"));
			PaymentLib Lib = new PaymentLib();
			DataSet ds = new DataSet();
			Assert.True(Lib.GetPayItemRecords("PAYITEM", "", ref ds, Db));
			PayItem.Job_No = "JOB-00000012";
			PayItem.Decl_Type = "K1";
			PayItem.Consignee = "LT01";
			PayItem.Cons_Name = "ALPHA TRADING";
			PayItem.Amount = 10;
			PayItem.Reg_No = "R-12";
			PayItem.Reg_Date = new DateTime(2026, 12, 1);
			PayItem.Branch = "HQ";
			Assert.True(Lib.SavePayItem("PAYITEM", true, ref ds, Db));

			PayItem.Cons_Name = "ALPHA TRADING LTD";
			bool bResult = false;
			Run.Answer(() => bResult = Lib.SavePayItem("PAYITEM", false, ref ds, Db));
			Assert.True(bResult);
			Assert.Equal("K1 LT01 ALPHA TRADING LTD R-12 HQ", string.Join(" ", Sample.Query("data/EFT.db", "SELECT TYPE, CONSIGNEE, CONS_NAME, REG_NO, BRANCH FROM PAYITEM WHERE JOB_NO = 'JOB-00000012'").Rows[0].ItemArray));

			ds.Tables["PAYITEM"].Select("JOB_NO = 'JOB-00000012'")[0].Delete();
			Run.Answer(() => bResult = Lib.UpdatePayItemDB("PAYITEM", ref ds, Db));
			Assert.True(bResult);
			// COUNT(*) comes back as a long, and Assert.Equal on boxed values also compares types,
			// hence 4L; the sample must hold four items besides the one added and deleted here.
			Assert.Equal(4L, Sample.Query("data/EFT.db", "SELECT COUNT(*) FROM PAYITEM").Rows[0][0]);
			Assert.Empty(Run.Messages);
		}

		[Fact]
		public void UpdateResponse_WritesPaymentOfModifiedRowsOrNothing()
		{
			new Sample("ACCESS");
			CDS_Method Cds = K1Folder();
			DataSet ds = new DataSet();
			Assert.True(Cds.OpenTable("dsRegister", "Select JOB_NO, PAYMENT from RESHDRK1 order by JOB_NO", ref ds));
			DataTable Register = ds.Tables["dsRegister"];
			Register.Rows[0]["PAYMENT"] = true;
			Assert.True(Cds.UpdateResponse("K1", ref ds));

			// A row that the store lacks rolls the whole update back.
			Register.Rows[1]["PAYMENT"] = true;
			// AcceptChanges makes D1999 look like an unchanged stored row, so the next edit turns
			// it into a modified row that UpdateResponse tries to write, although the store has no
			// D1999.
			Register.Rows.Add("D1999", false).AcceptChanges();
			Register.Rows[Register.Rows.Count - 1]["PAYMENT"] = true;
			Assert.False(Cds.UpdateResponse("K1", ref ds));
			Assert.Equal("D1001 D1904", string.Join(" ", Sample.Query("data/K1/dbase.db", "SELECT JOB_NO FROM RESHDRK1 WHERE PAYMENT = 1 ORDER BY JOB_NO").Select().Select(r => r[0])));
		}

		[Fact]
		public void GetConsigneeName_ReadsTheTypeTwoTraderName()
		{
			Sample Run = new Sample("ACCESS");
			CDS_Method Cds = K1Folder();
			DataSet ds = new DataSet();
			Assert.Equal("ORCHID TEXTILES", Cds.GetConsigneeName("D1001", "K1", ref ds));
			string Unknown = null;
			// No K5 data matches, so the call is expected to return an empty string rather than
			// throw.
			Run.Answer(() => Unknown = Cds.GetConsigneeName("D1001", "K5", ref ds));
			Assert.Equal("", Unknown);
		}

		private static CDS_Method K1Folder()
		{
			CDS_Method Cds = new CDS_Method();
			Cds.OpenDBF_Connection(new FieldName_CDSPath { CDS_Type = "3", CDS_MainPath = "data/K1" });
			return Cds;
		}
	}
}
