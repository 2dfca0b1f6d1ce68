/*
 * Reads and writes PAYMENT and PAYITEM rows through a caller-supplied DataSet and DBMethods
 * connection holder. The Get methods append a caller's filter to a fixed SELECT and fill a named
 * table. The Save methods copy the static Payment or PayItem fields into a new or matching row,
 * then call the matching Update method. Each Update method first rebuilds insert, update and
 * delete commands on one of two shared adapters, chosen by DBPara.DBType, then runs that adapter
 * over the whole table. Errors are caught, shown in a message box and turned into a false result.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data.SqlClient;
using SolvoRio.Library.DBComponents;


namespace SolvoRio.RENLEDEX.DutyUpload
{
	public class PaymentLib
	{
		DataSet ds = new DataSet();
		/// <summary>
		/// Replaced by each Save and Update call with the caller's DBMethods; the parameter setters
		/// read its MSSQLConnection or AccessConnection, so it must be assigned before SetPayment
		/// or SetPayItem runs.
		/// </summary>
		DBMethods DBConnect = new DBMethods();
		/// <summary>
		/// Both adapters serve PAYMENT and PAYITEM alike; their commands are overwritten on every
		/// Update call, so whichever Set method ran last decides which table they fit.
		/// </summary>
		private OleDbDataAdapter AccessAdapter = new OleDbDataAdapter();
		private System.Data.SqlClient.SqlDataAdapter MSSQLAdapter = new System.Data.SqlClient.SqlDataAdapter();
	
		public DbDataAdapter ad;
		/// <summary>
		/// Builds the PAYMENT select, appends sFilter and lets DBMethods.GetTableRecords fill table
		/// sDSTable of ds; returns that call's result, or false after showing any exception.
		/// </summary>
		public bool GetPaymentRecords(string sDSTable, string sFilter, ref DataSet ds, DBMethods sDBConnect)
    	{
			bool blnGet = false;
			try
			{
				string strSQL = "SELECT EFT_NO, [DATE], AMOUNT, BANK, ACT_DATE, ACT_TIME, " +
                " RECEIVER, FROM_TO, CTRL_CODE, SEND_CTRL, STATUS, SEND_DATE, SEND_TIME, " +
                " S_USERNAME, CTRL_TYPE, REC_TYPE, SIGN_CTRL, F_AGENT, SENDING FROM PAYMENT";
				// The filter is glued straight after "FROM PAYMENT", so it must start with a
				// space, for example " WHERE BANK='X'"; an empty filter selects every row.
				strSQL = strSQL + sFilter;
				blnGet = sDBConnect.GetTableRecords(sDSTable,strSQL,ref ds);
            }
			catch(Exception errMsg)
			{
				// The method name is appended to the message text, not passed as the caption.
				MessageBox.Show(errMsg.Source + "\n" + errMsg.Message + "GetPaymentRecords");
				blnGet = false;
			}
			return (blnGet);
		}
		/// <summary>
		/// Same pattern as GetPaymentRecords for PAYITEM; the selected columns include the
		/// signature and signing fields that SetPayItemParameter binds but SavePayItem never sets.
		/// </summary>
		public bool GetPayItemRecords(string sDSTable, string sFilter, ref DataSet ds, DBMethods sDBConnect)
		{
			bool blnGet = false;
			try
			{
				string strSQL = "SELECT " +
                " JOB_NO, TYPE, CONSIGNEE, CONS_NAME, AMOUNT, REG_NO, " +
                " REG_DATE, EFT_NO, USERNAME, SIGNTURE, SG_STATUS, SG_STATUS, SIGN_DATE, SIGN_TIME, " +
                " CARD_KEYID, SEND_CODE, SEND_CTRL, SEND_DATE, SEND_TIME, " +
                " MSTR_DOCNO, HSE_DOCNO, HSE_DOCNO, F_AGENT, PAY_TYPE, BRANCH FROM PAYITEM";
				// As with payments, sFilter needs its own leading space or keyword, such as "
				// WHERE JOB_NO='J1'".
				strSQL = strSQL + sFilter;
				blnGet = sDBConnect.GetTableRecords(sDSTable,strSQL,ref ds);
			}
			catch(Exception errMsg)
			{
				MessageBox.Show(errMsg.Source + "\n" + errMsg.Message + "GetPayItemRecords");
				blnGet = false;
			}
			return (blnGet);
		}
		/// <summary>
		/// Writes the static Payment fields into table sDStable: lNew true creates a row keyed by
		/// Payment.EFT_No, false edits the first row whose EFT_NO matches. The row is then sent to
		/// the database via UpdatePaymentDB, whose result is returned.
		/// </summary>
		public bool SavePayment(string sDStable, bool lNew, ref DataSet ds, DBMethods sDBConnect)
		{
			bool lSaved = false;
			DataRow DataRow = null;
			// Stored in the field because UpdatePaymentDB and the parameter setters read
			// DBConnect, not the argument.
			DBConnect = sDBConnect;
			try
			{
				if (lNew)
				{
					// NewRow gives a detached row with the table's defaults; only EFT_NO is set
					// here, so columns not assigned below keep those defaults.
					DataRow = ds.Tables[sDStable].NewRow();
					DataRow["EFT_NO"] = Payment.EFT_No;
				}
				else
				{
					// The key is quoted into a filter expression; with EFT_No "1234567" the filter
					// is EFT_NO='1234567'.
					System.Data.DataRow[] drArray = ds.Tables[sDStable].Select("EFT_NO='" + Payment.EFT_No + "'");
					// If nothing matches, DataRow stays null and the first assignment below
					// throws; the catch then shows the error and the method returns false.
					if (drArray.Length > 0)
						DataRow = drArray[0];
				}
				// Only these seven columns are copied; an existing row keeps its loaded values for
				// all the others.
				DataRow["DATE"] = Payment.Date;
				DataRow["AMOUNT"] = Payment.Amount;
				DataRow["BANK"] = Payment.Bank;
				DataRow["ACT_DATE"] = Payment.Act_Date;
				DataRow["RECEIVER"] = Payment.Receiver;
				DataRow["REC_TYPE"] = Payment.Rec_Type;
				DataRow["SENDING"] = Payment.Sending;
				// The row is added only after it is filled, so it enters the table in the Added
				// state and the adapter issues an INSERT; an edited existing row is Modified and
				// gets the UPDATE instead.
				if (lNew == true)
					ds.Tables[sDStable].Rows.Add(DataRow);
				// The adapter writes every pending change in the table, not just this row.
				lSaved = UpdatePaymentDB(sDStable, ref ds, DBConnect);
			}

			catch(Exception errMsg)
			{
				MessageBox.Show(errMsg.Source + "\n" + errMsg.Message, "SaveInvHeader");
				lSaved = false;
			}
			return(lSaved);
		}
		/// <summary>
		/// Saves the static PayItem fields into table sDStable, keyed by the pair JOB_NO and TYPE.
		/// For a new item it first looks for that pair already in the table and, if found, reports
		/// it and stops without writing.
		/// </summary>
		public bool SavePayItem(string sDStable, bool lNew, ref DataSet ds, DBMethods sDBConnect)
		{
			bool lSaved = false;
			DataRow DataRow = null;
			DBConnect = sDBConnect;
			try
			{
				if (lNew)
				{
					// With Job_No "J1" and Decl_Type "01" the filter reads JOB_NO='J1' AND TYPE =
					// '01'; only rows already loaded into the DataSet are checked, not the
					// database.
					System.Data.DataRow[] drArray = ds.Tables[sDStable].Select("JOB_NO='" + PayItem.Job_No + "' AND TYPE = '" + PayItem.Decl_Type + "'");
					if (drArray.Length > 0)
					{
						System.Windows.Forms.MessageBox.Show("Job No : '" + PayItem.Job_No + "' have been uploaded before.", "Upload", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
						// Returns true for a duplicate, so callers see success although nothing
						// was added or written.
						return true;
					}
					// JOB_NO and TYPE are set only for a new row; for an existing row they stay as
					// found, since they are the lookup key.
					DataRow = ds.Tables[sDStable].NewRow();
					DataRow["JOB_NO"] = PayItem.Job_No;
					DataRow["TYPE"] = PayItem.Decl_Type;
				}
				else
				{
					// Without a match DataRow remains null, the next assignment throws and the
					// catch returns false.
					System.Data.DataRow[] drArray = ds.Tables[sDStable].Select("JOB_NO='" + PayItem.Job_No + "' AND TYPE = '" + PayItem.Decl_Type + "'");
					if (drArray.Length > 0)
						DataRow = drArray[0];
				}

				// Only these six columns are copied from PayItem; the other columns keep their
				// loaded values or the table defaults.
				DataRow["CONSIGNEE"] = PayItem.Consignee;
				DataRow["CONS_NAME"] = PayItem.Cons_Name;
				DataRow["AMOUNT"] = PayItem.Amount;
				DataRow["REG_NO"] = PayItem.Reg_No;
				DataRow["REG_DATE"] = PayItem.Reg_Date;
				DataRow["BRANCH"] = PayItem.Branch;
				// Adding after filling leaves the row Added, so the adapter inserts it; an edited
				// row is Modified and updated.
				if (lNew == true)
					ds.Tables[sDStable].Rows.Add(DataRow);
				// Any other pending rows in sDStable are written in the same call.
				lSaved = UpdatePayItemDB(sDStable, ref ds, DBConnect);
			}

			catch(Exception errMsg)
			{
				MessageBox.Show(errMsg.Source + "\n" + errMsg.Message, "SavePayItem");
				lSaved = false;
			}
			return(lSaved);
		}
		/// <summary>
		/// Rebuilds the PAYMENT commands, then lets the adapter for the configured DBType push the
		/// table's pending inserts, updates and deletes. Returns true once that finishes, false
		/// after showing any exception.
		/// </summary>
		public bool UpdatePaymentDB(string TableName, ref DataSet ds, DBMethods sDBConnect)
		{
			bool blnUpdateSuccess = false;
			DBConnect = sDBConnect;
			try
			{
				// Must run before Update, because the shared adapters may still hold PAYITEM
				// commands from an earlier UpdatePayItemDB call.
				SetPayment();
				// For "MYSQL" or any other value no adapter runs, yet the changes below are still
				// accepted and true is returned.
				switch (SolvoRio.Library.DBComponents.DBPara.DBType)
				{
					case "MSSQL":
						MSSQLAdapter.Update(ds, TableName);
						break;
					case "MYSQL":
						break;
					case "ACCESS":
						AccessAdapter.Update(ds, TableName);
						break;
				}
				// Marks every row Unchanged so a later Update does not send them again; on an
				// exception this is skipped and rows keep their pending state.
				ds.Tables[TableName].AcceptChanges();
				blnUpdateSuccess = true;
			}
			catch(Exception errMsg)
			{
				MessageBox.Show(errMsg.Source + "\n" + errMsg.Message, "Update Payment DB");
			}
			return (blnUpdateSuccess);
		}
		/// <summary>
		/// Creates fresh insert, update and delete commands with the PAYMENT texts and assigns them
		/// to the adapter for the current DBType. Each command gets its own full parameter set from
		/// SetPaymentDBParameter; for other DBType values the adapters are left as they were.
		/// </summary>
		private void SetPayment()
		{
			switch (SolvoRio.Library.DBComponents.DBPara.DBType)
			{
				case "MSSQL":
					// A separate command object is needed for each role, since an adapter runs
					// each command with the row values bound through its own parameter collection.
					System.Data.SqlClient.SqlCommand cmdInsertMSSQL = new System.Data.SqlClient.SqlCommand();
					cmdInsertMSSQL.CommandText = PaymentDBSQLCommand.InsertCommand;
					SetPaymentDBParameter(ref cmdInsertMSSQL);
					this.MSSQLAdapter.InsertCommand = cmdInsertMSSQL;

					System.Data.SqlClient.SqlCommand cmdUpdateMSSQL = new System.Data.SqlClient.SqlCommand();
					cmdUpdateMSSQL.CommandText = PaymentDBSQLCommand.UpdateCommand;
					SetPaymentDBParameter(ref cmdUpdateMSSQL);
					this.MSSQLAdapter.UpdateCommand = cmdUpdateMSSQL; 

					System.Data.SqlClient.SqlCommand cmdDeleteMSSQL = new System.Data.SqlClient.SqlCommand();
					cmdDeleteMSSQL.CommandText = PaymentDBSQLCommand.DeleteCommand;
					SetPaymentDBParameter(ref cmdDeleteMSSQL);
					this.MSSQLAdapter.DeleteCommand = cmdDeleteMSSQL;
					break;
				// OleDbCommand binds parameters by position, so SetPaymentDBParameter must add
				// them in the order the placeholders appear in the command text.
				case "ACCESS":
					System.Data.OleDb.OleDbCommand cmdInsertAccess = new System.Data.OleDb.OleDbCommand();
					cmdInsertAccess.CommandText = PaymentDBSQLCommand.InsertCommand;
					SetPaymentDBParameter(ref cmdInsertAccess);
					this.AccessAdapter.InsertCommand = cmdInsertAccess;

					System.Data.OleDb.OleDbCommand cmdUpdateAccess = new System.Data.OleDb.OleDbCommand();
					cmdUpdateAccess.CommandText = PaymentDBSQLCommand.UpdateCommand;
					SetPaymentDBParameter(ref cmdUpdateAccess);
					this.AccessAdapter.UpdateCommand = cmdUpdateAccess;

					System.Data.OleDb.OleDbCommand cmdDeleteAccess = new System.Data.OleDb.OleDbCommand();
					cmdDeleteAccess.CommandText = PaymentDBSQLCommand.DeleteCommand;
					SetPaymentDBParameter(ref cmdDeleteAccess);
					this.AccessAdapter.DeleteCommand = cmdDeleteAccess;
					break;
			}
			return;
		}
		/// <summary>
		/// Binds every PAYMENT column to a SqlParameter whose source column has the same name, so
		/// the adapter fills each value from the row being written.
		/// </summary>
		private void SetPaymentDBParameter(ref System.Data.SqlClient.SqlCommand cmd)
		{
			// Clearing first keeps a reused command from collecting a second set of parameters.
			cmd.Parameters.Clear();
			cmd.Connection = DBConnect.MSSQLConnection;
			cmd.CommandType = CommandType.Text;
			// For a variable-length type such as NVarChar, Size limits what is sent: EFT_NO
			// carries at most 7 characters.
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EFT_NO", SqlDbType.NVarChar, 7, "EFT_NO"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@DATE", SqlDbType.DateTime, 8, "DATE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@AMOUNT", SqlDbType.Decimal, 14, "AMOUNT"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BANK", SqlDbType.NVarChar, 10, "BANK"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ACT_DATE", SqlDbType.DateTime, 8, "ACT_DATE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ACT_TIME", SqlDbType.NVarChar, 14, "ACT_TIME"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RECEIVER", SqlDbType.NVarChar, 10, "RECEIVER"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FROM_TO", SqlDbType.Bit, 5, "FROM_TO"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CTRL_CODE", SqlDbType.NVarChar, 3, "CTRL_CODE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SEND_CTRL", SqlDbType.Bit, 5, "SEND_CTRL"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@STATUS", SqlDbType.NVarChar, 1, "STATUS"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SEND_DATE", SqlDbType.DateTime, 8, "SEND_DATE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SEND_TIME", SqlDbType.NVarChar, 14, "SEND_TIME"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@S_USERNAME", SqlDbType.NVarChar, 8, "S_USERNAME"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CTRL_TYPE", SqlDbType.Bit, 5, "CTRL_TYPE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@REC_TYPE", SqlDbType.NVarChar, 1, "REC_TYPE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SIGN_CTRL", SqlDbType.Bit, 5, "SIGN_CTRL"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@F_AGENT", SqlDbType.NVarChar, 6, "F_AGENT"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SENDING", SqlDbType.Bit, 5, "SENDING"));
			// Uses the same EFT_NO column as @EFT_NO; the UPDATE and DELETE texts use this name in
			// their WHERE clause.
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OriginalEFT_NO", SqlDbType.NVarChar, 7, "EFT_NO"));
		}
		/// <summary>
		/// OLE DB counterpart of the SQL Server version, with the same columns, sizes and order;
		/// the order matters here because OLE DB matches parameters by position.
		/// </summary>
		private void SetPaymentDBParameter(ref System.Data.OleDb.OleDbCommand cmd)
		{
			cmd.Parameters.Clear();
			// Uses the Access connection from DBConnect, which the caller's DBMethods must already
			// hold.
			cmd.Connection = DBConnect.AccessConnection;
			cmd.CommandType = CommandType.Text;
			// This list stays in the order of the PAYMENT insert and update placeholders, with
			// @OriginalEFT_NO last to match the WHERE clause of the update.
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@EFT_NO", OleDbType.Char, 7, "EFT_NO"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@DATE", OleDbType.Date, 8, "DATE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@AMOUNT", OleDbType.Decimal, 14, "AMOUNT"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@BANK", OleDbType.Char, 10, "BANK"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@ACT_DATE", OleDbType.Date, 8, "ACT_DATE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@ACT_TIME", OleDbType.Char, 14, "ACT_TIME"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@RECEIVER", OleDbType.Char, 10, "RECEIVER"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@FROM_TO", OleDbType.Boolean, 5, "FROM_TO"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@CTRL_CODE", OleDbType.Char, 3, "CTRL_CODE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SEND_CTRL", OleDbType.Boolean, 5, "SEND_CTRL"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@STATUS", OleDbType.Char, 1, "STATUS"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SEND_DATE", OleDbType.Date, 8, "SEND_DATE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SEND_TIME", OleDbType.Char, 14, "SEND_TIME"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@S_USERNAME", OleDbType.Char, 8, "S_USERNAME"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@CTRL_TYPE", OleDbType.Boolean, 5, "CTRL_TYPE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@REC_TYPE", OleDbType.Char, 1, "REC_TYPE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SIGN_CTRL", OleDbType.Boolean, 5, "SIGN_CTRL"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@F_AGENT", OleDbType.Char, 6, "F_AGENT"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SENDING", OleDbType.Boolean, 5, "SENDING"));
			// Comes last so that in the update text it lines up with the final placeholder, the
			// WHERE key.
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@OriginalEFT_NO", OleDbType.Char, 7, "EFT_NO"));
		}
		/// <summary>
		/// Same sequence as UpdatePaymentDB, but with the PAYITEM commands on the shared adapters.
		/// </summary>
		public bool UpdatePayItemDB(string TableName, ref DataSet ds, DBMethods sDBConnect)
		{
			bool blnUpdateSuccess = false;
			DBConnect = sDBConnect;
			try
			{
				// Overwrites any PAYMENT commands left on the adapters, so it must run before
				// Update.
				SetPayItem();
				switch (SolvoRio.Library.DBComponents.DBPara.DBType)
				{
					case "MSSQL":
						MSSQLAdapter.Update(ds, TableName);
						break;
					case "MYSQL":
						break;
					case "ACCESS":
						AccessAdapter.Update(ds, TableName);
						break;
				}
				// Skipped on error, so rows that were not written stay pending for the next
				// attempt.
				ds.Tables[TableName].AcceptChanges();
				blnUpdateSuccess = true;
			}
			catch(Exception errMsg)
			{
				MessageBox.Show(errMsg.Source + "\n" + errMsg.Message, "Update Pay Item DB");
			}
			return (blnUpdateSuccess);
		}
		/// <summary>
		/// Mirror of SetPayment that takes the texts from PayItemDBSQLCommand and binds parameters
		/// through SetPayItemParameter.
		/// </summary>
		private void SetPayItem()
		{
			switch (SolvoRio.Library.DBComponents.DBPara.DBType)
			{
				// Each role gets its own command and parameter set, as in SetPayment.
				case "MSSQL":
					System.Data.SqlClient.SqlCommand cmdInsertMSSQL = new System.Data.SqlClient.SqlCommand();
					cmdInsertMSSQL.CommandText = PayItemDBSQLCommand.InsertCommand;
					SetPayItemParameter(ref cmdInsertMSSQL);
					this.MSSQLAdapter.InsertCommand = cmdInsertMSSQL;

					System.Data.SqlClient.SqlCommand cmdUpdateMSSQL = new System.Data.SqlClient.SqlCommand();
					cmdUpdateMSSQL.CommandText = PayItemDBSQLCommand.UpdateCommand;
					SetPayItemParameter(ref cmdUpdateMSSQL);
					this.MSSQLAdapter.UpdateCommand = cmdUpdateMSSQL; 

					System.Data.SqlClient.SqlCommand cmdDeleteMSSQL = new System.Data.SqlClient.SqlCommand();
					cmdDeleteMSSQL.CommandText = PayItemDBSQLCommand.DeleteCommand;
					SetPayItemParameter(ref cmdDeleteMSSQL);
					this.MSSQLAdapter.DeleteCommand = cmdDeleteMSSQL;
					break;
				case "ACCESS":
					System.Data.OleDb.OleDbCommand cmdInsertAccess = new System.Data.OleDb.OleDbCommand();
					cmdInsertAccess.CommandText = PayItemDBSQLCommand.InsertCommand;
					SetPayItemParameter(ref cmdInsertAccess);
					this.AccessAdapter.InsertCommand = cmdInsertAccess;

					System.Data.OleDb.OleDbCommand cmdUpdateAccess = new System.Data.OleDb.OleDbCommand();
					cmdUpdateAccess.CommandText = PayItemDBSQLCommand.UpdateCommand;
					SetPayItemParameter(ref cmdUpdateAccess);
					this.AccessAdapter.UpdateCommand = cmdUpdateAccess;

					System.Data.OleDb.OleDbCommand cmdDeleteAccess = new System.Data.OleDb.OleDbCommand();
					cmdDeleteAccess.CommandText = PayItemDBSQLCommand.DeleteCommand;
					SetPayItemParameter(ref cmdDeleteAccess);
					this.AccessAdapter.DeleteCommand = cmdDeleteAccess;
					break;
			}
			return;
		}
		/// <summary>
		/// Binds the PAYITEM columns by name for SQL Server, including the signature fields that
		/// the save methods leave untouched.
		/// </summary>
		private void SetPayItemParameter(ref System.Data.SqlClient.SqlCommand cmd)
		{
			cmd.Parameters.Clear();
			cmd.Connection = DBConnect.MSSQLConnection;
			cmd.CommandType = CommandType.Text;
			// JOB_NO is sent as at most 12 characters and TYPE as at most 2; together they form
			// the item key.
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@JOB_NO", SqlDbType.NVarChar, 12, "JOB_NO"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TYPE", SqlDbType.NVarChar, 2, "TYPE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CONSIGNEE", SqlDbType.NVarChar, 6, "CONSIGNEE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CONS_NAME", SqlDbType.NVarChar, 35, "CONS_NAME"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@AMOUNT", SqlDbType.Decimal, 14, "AMOUNT"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@REG_NO", SqlDbType.NVarChar, 15, "REG_NO"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@REG_DATE", SqlDbType.DateTime, 8, "REG_DATE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EFT_NO", SqlDbType.NVarChar, 7, "EFT_NO"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@USERNAME", SqlDbType.NVarChar, 8, "USERNAME"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SIGNTURE", SqlDbType.NVarChar, 35, "SIGNTURE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SG_STATUS", SqlDbType.Decimal, 14, "SG_STATUS"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SIGN_DATE", SqlDbType.DateTime, 8, "SIGN_DATE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SIGN_TIME", SqlDbType.NVarChar, 14, "SIGN_TIME"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CARD_KEYID", SqlDbType.NVarChar, 21, "CARD_KEYID"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SEND_CODE", SqlDbType.NVarChar, 17, "SEND_CODE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SEND_CTRL", SqlDbType.Bit, 5, "SEND_CTRL"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SEND_DATE", SqlDbType.DateTime, 8, "SEND_DATE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@SEND_TIME", SqlDbType.NVarChar, 14, "SEND_TIME"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@MSTR_DOCNO", SqlDbType.NVarChar, 15, "MSTR_DOCNO"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@HSE_DOCNO", SqlDbType.NVarChar, 15, "HSE_DOCNO"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@F_AGENT", SqlDbType.NVarChar, 6, "F_AGENT"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@PAY_TYPE", SqlDbType.NVarChar, 10, "PAY_TYPE"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@BRANCH", SqlDbType.NVarChar, 3, "BRANCH"));
			// The two Original parameters repeat the JOB_NO and TYPE columns and are added last,
			// after every data column.
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OriginalJOB_NO", SqlDbType.NVarChar, 12, "JOB_NO"));
			cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@OriginalTYPE", SqlDbType.NVarChar, 2, "TYPE"));
		}
		/// <summary>
		/// OLE DB version with the same columns, sizes and order, since the provider binds
		/// parameters by position.
		/// </summary>
		private void SetPayItemParameter(ref System.Data.OleDb.OleDbCommand cmd)
		{
			cmd.Parameters.Clear();
			cmd.Connection = DBConnect.AccessConnection;
			cmd.CommandType = CommandType.Text;
			// The order here must follow the placeholder order in the PayItemDBSQLCommand texts,
			// or values land in the wrong columns.
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@JOB_NO", OleDbType.Char, 12, "JOB_NO"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@TYPE", OleDbType.Char, 2, "TYPE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@CONSIGNEE", OleDbType.Char, 6, "CONSIGNEE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@CONS_NAME", OleDbType.Char, 35, "CONS_NAME"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@AMOUNT", OleDbType.Decimal, 14, "AMOUNT"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@REG_NO", OleDbType.Char, 15, "REG_NO"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@REG_DATE", OleDbType.Date, 8, "REG_DATE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@EFT_NO", OleDbType.Char, 7, "EFT_NO"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@USERNAME", OleDbType.Char, 8, "USERNAME"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SIGNTURE", OleDbType.Char, 35, "SIGNTURE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SG_STATUS", OleDbType.Decimal, 14, "SG_STATUS"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SIGN_DATE", OleDbType.Date, 8, "SIGN_DATE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SIGN_TIME", OleDbType.Char, 14, "SIGN_TIME"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@CARD_KEYID", OleDbType.Char, 21, "CARD_KEYID"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SEND_CODE", OleDbType.Char, 17, "SEND_CODE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SEND_CTRL", OleDbType.Boolean, 5, "SEND_CTRL"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SEND_DATE", OleDbType.Date, 8, "SEND_DATE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@SEND_TIME", OleDbType.Char, 14, "SEND_TIME"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@MSTR_DOCNO", OleDbType.Char, 15, "MSTR_DOCNO"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@HSE_DOCNO", OleDbType.Char, 15, "HSE_DOCNO"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@F_AGENT", OleDbType.Char, 6, "F_AGENT"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@PAY_TYPE", OleDbType.Char, 10, "PAY_TYPE"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@BRANCH", OleDbType.Char, 3, "BRANCH"));
			// Kept at the end, together with @OriginalTYPE, so they follow all the data
			// parameters.
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@OriginalJOB_NO", OleDbType.Char, 12, "JOB_NO"));
			cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("@OriginalTYPE", OleDbType.Char, 2, "TYPE"));
		}
	}
}
