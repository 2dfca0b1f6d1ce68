/*
 * Opens one database connection whose kind is picked by a type code: "1", "4" and "5" use
 * SqlClient, "2" uses the Jet OLE DB provider, and "3" uses the same provider with dBASE IV
 * tables. OpenDBF_Connection has to run first, because it stores the code in DB_Type and every
 * later method switches on that code. OpenTable loads a query into a named table of a caller's
 * DataSet, GetConsigneeName builds a lookup on top of it, and ExecuteNonQuery runs statements that
 * return no rows. UpdateResponse writes changed PAYMENT flags from "dsRegister" back inside an OLE
 * DB transaction. Errors become message boxes or ErrMsg text, with false or empty results.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

using SolvoRio.Library.DBComponents;
using SolvoRio.StandardFormTable;

namespace SolvoRio.RENLEDEX.DutyUpload
{
	/// <summary>
	/// Commands, adapters and transactions are fields that each call reassigns, so settings made by
	/// one call replace those from the call before it.
	/// </summary>
	public class CDS_Method
	{
		#region private class

		/// <summary>
		/// Starts with an empty ConnectionString. CloseDBFConnection uses that to skip a connection
		/// that was never configured.
		/// </summary>
		private OleDbConnection OleDbCon = new OleDbConnection();
		private OleDbCommand OlecmdSelect = new OleDbCommand();
        private OleDbCommand OlecmdUpdate = new OleDbCommand();
		/// <summary>
		/// One adapter for both directions: OpenTable sets its SelectCommand and setRespCmd sets
		/// its UpdateCommand.
		/// </summary>
		private OleDbDataAdapter OleCDS_DBAdapter = new OleDbDataAdapter();
		/// <summary>
		/// Set by UpdateResponse and copied onto the update command by setRespCmdParameter.
		/// </summary>
		private OleDbTransaction OleDbTrans;

        /// <summary>
        /// The SqlClient counterparts, used only for type codes "1", "4" and "5".
        /// </summary>
        private SqlConnection SqlDbCon = new SqlConnection();
		private SqlCommand SqlcmdSelect = new SqlCommand();
        private SqlCommand SqlcmdUpdate = new SqlCommand();
		private SqlDataAdapter SqlCDS_DBAdapter = new SqlDataAdapter();
		private SqlTransaction SqlDbTrans;

		private DataSet CDSDataset = new DataSet();
		private string DbfPath ="";
		/// <summary>
		/// Overwritten by each caught error in the update path and not cleared on success.
		/// </summary>
		private string ErrMsg ="";
		/// <summary>
		/// Chosen by setRespCmd from the declaration type and kept between calls.
		/// </summary>
		private string TableName="";
		/// <summary>
		/// Empty until OpenDBF_Connection runs. With an empty or unrecognised code, no case matches
		/// in any switch of this class.
		/// </summary>
		private string DB_Type = "";

		#endregion

		#region public class
		/// <summary>
		/// For SQL codes the connection string carries server, catalog (CDS_MainPath), user and
		/// password. For code "2", CDS_MainPath is the data source itself. For "3", the dBASE IV
		/// property makes CDS_MainPath the location of the tables.
		/// </summary>
		public bool OpenDBF_Connection(FieldName_CDSPath CDS_FieldName)
		{
			string fConnStr ="";
			DB_Type = CDS_FieldName.CDS_Type;
			try 
			{
                switch (DB_Type)
                {
                    case "1":
                    case "4":
                    case "5":
                        fConnStr = "Data Source=" + CDS_FieldName.CDS_ServerName + ";Initial Catalog=" + CDS_FieldName.CDS_MainPath +
                            ";Persist Security Info=True;User ID=" + CDS_FieldName.CDS_UserName + ";Password=" + CDS_FieldName.CDS_Password;

                        // Each open builds a new connection object and stores it in the field.
                        SqlDbCon = new SqlConnection();
                        SqlDbCon.ConnectionString = fConnStr;
                        SqlDbCon.Open();
                        break;
                    case "2":
                        fConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CDS_FieldName.CDS_MainPath + ";User ID=;Password=";
                        OleDbCon = new OleDbConnection();
                        OleDbCon.ConnectionString = fConnStr;
                        OleDbCon.Open();
                        break;
                    case "3":
                        fConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CDS_FieldName.CDS_MainPath + ";Extended Properties=dBASE IV;User ID=;Password=";
                        OleDbCon = new OleDbConnection();
                        OleDbCon.ConnectionString = fConnStr;
                        OleDbCon.Open();
                        break;
                }
				return(true);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Source + "\n" + e.Message , "Open DBF Table");
				// Closes whatever is still open after the failure, including a connection of the
				// other kind left over from an earlier call.
				CloseDBFConnection();
				return(false);
			}
		}
		public void CloseDBFConnection()
		{
			// The object is closed only if it was configured and is still open, so calling this
			// twice, or before any open, is harmless.
			if (OleDbCon.ConnectionString !="")
				if (OleDbCon.State == ConnectionState.Open)OleDbCon.Close();
			if (SqlDbCon.ConnectionString !="")
				if (SqlDbCon.State == ConnectionState.Open)SqlDbCon.Close();
		}
		/// <summary>
		/// Fill adds rows to an existing table instead of replacing them, so an existing table is
		/// cleared first. Without that, a reload would mix old rows with new ones. Failures show a
		/// message and return false.
		/// </summary>
		public bool OpenTable(string DBTableName, string mSQL, ref DataSet CDSDataset )
		{
			bool bResult = false;

			try
			{
			
				// Clear the table created already so as to relect the update result.
				if (! CDSDataset.Tables.Contains(DBTableName))
					CDSDataset.Tables.Add( DBTableName );
				else
					CDSDataset.Tables[DBTableName].Clear();

                switch (DB_Type)
                {
                    case "1":
                    case "4":
                    case "5":
                        // Command text, type and connection are set again on every call, because
                        // ExecuteNonQuery reuses the same command.
                        SqlcmdSelect.CommandText = mSQL;
                        SqlcmdSelect.CommandType = CommandType.Text;
                        SqlcmdSelect.Connection = SqlDbCon;

                        SqlCDS_DBAdapter.SelectCommand = SqlcmdSelect;
                        SqlCDS_DBAdapter.Fill(CDSDataset, DBTableName);
                        break;
                    case "2":
                        OlecmdSelect.CommandText = mSQL;
                        OlecmdSelect.CommandType = CommandType.Text;
                        OlecmdSelect.Connection = OleDbCon;

                        OleCDS_DBAdapter.SelectCommand = OlecmdSelect;
                        OleCDS_DBAdapter.Fill(CDSDataset, DBTableName);
                        break;
                    case "3":
                        OlecmdSelect.CommandText = mSQL;
                        OlecmdSelect.CommandType = CommandType.Text;
                        OlecmdSelect.Connection = OleDbCon;

                        OleCDS_DBAdapter.SelectCommand = OlecmdSelect;
                        OleCDS_DBAdapter.Fill(CDSDataset, DBTableName);
                        break;
                }
                bResult = true;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message + "\n Fail to load records " , "Load CDS Table");
				bResult = false;
			}
			return bResult;
		}

        /// <summary>
        /// DeclType picks the RESHDRK table. ds must hold a "dsRegister" table whose modified rows
        /// carry PAYMENT and JOB_NO columns.
        /// </summary>
        public bool UpdateResponse(string DeclType, ref DataSet ds)
        {
            bool bResult = false;
            // Only a transaction begun by this call is rolled back.
            OleDbTrans = null;

            try
            {
                switch (DB_Type)
                {
                    case "1":
                    case "4":
                    case "5":
                        break;
                    case "2":
                        // The transaction must begin before setRespCmd. setRespCmdParameter copies
                        // OleDbTrans onto the update command, and the reverse order would give the
                        // command the previous or a null transaction.
                        OleDbTrans = OleDbCon.BeginTransaction();
                        setRespCmd(DeclType);

                        // Only an UpdateCommand is set, so Update can send modified rows only: one
                        // UPDATE per row, matched by JOB_NO. An added or deleted row makes Update
                        // throw, which reaches the rollback below.
                        OleCDS_DBAdapter.Update(ds, "dsRegister");

                        OleDbTrans.Commit();
                        // After disposal the field still refers to this transaction until the next
                        // call resets it to null.
                        OleDbTrans.Dispose();
                        break;
                    case "3":
                        OleDbTrans = OleDbCon.BeginTransaction();
                        setRespCmd(DeclType);

                        OleCDS_DBAdapter.Update(ds, "dsRegister");

                        OleDbTrans.Commit();
                        OleDbTrans.Dispose();
                        break;
                }
                bResult = true;
            }
            catch (Exception e)
            {
                // The error is stored rather than shown, so callers read ErrMsg when this returns
                // false.
                ErrMsg = e.Source + "\n" + e.Message;
                switch (DB_Type)
                {
                    case "1":
                    case "4":
                    case "5":
                        break;
                    case "2":
                        // The rollback runs only if BeginTransaction succeeded in this call.
                        if (OleDbTrans != null) OleDbTrans.Rollback();
                        break;
                    case "3":
                        if (OleDbTrans != null) OleDbTrans.Rollback();
                        break;
                }
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Maps "K1", "K2" and "K9" to their RESHDRK table. Any other value keeps whatever
        /// TableName the field already holds.
        /// </summary>
        private void setRespCmd(string DeclType)
        {
            try
            {
                switch (DeclType)
                {
                    case "K1":
                        TableName = "RESHDRK1";
                        break;
                    case "K2":
                        TableName = "RESHDRK2";
                        break;
                    case "K9":
                        TableName = "RESHDRK9";
                        break;
                }
                // OLE DB binds parameters by position, not by name. The order they are added in
                // setRespCmdParameter (PAYMENT, then JOB_NO) must match the order of the markers
                // in this text.
                OlecmdUpdate.CommandText = "UPDATE " + TableName + " SET PAYMENT =@PAYMENT WHERE JOB_NO =@JOB_NO ";

                setRespCmdParameter(ref OlecmdUpdate);
                OleCDS_DBAdapter.UpdateCommand = OlecmdUpdate;
            }
            catch (Exception e)
            {
                ErrMsg = e.Source + "\n" + e.Message;
            }
        }

        private void setRespCmdParameter(ref OleDbCommand cmd)
        {
            try
            {
                // The parameters are cleared first so that repeated calls don't pile up duplicate
                // parameters on the shared command.
                cmd.Parameters.Clear();
                // The source column names bind each parameter to its row's column during Update. A
                // row with JOB_NO "A1" and PAYMENT true sets PAYMENT to true where JOB_NO is "A1".
                cmd.Parameters.Add(new OleDbParameter("@PAYMENT", OleDbType.Boolean, 1, "PAYMENT"));
                cmd.Parameters.Add(new OleDbParameter("@JOB_NO", OleDbType.VarChar, 10, "JOB_NO"));
                cmd.CommandType = CommandType.Text;
                cmd.Connection = OleDbCon;
                cmd.Transaction = OleDbTrans;
            }
            catch (Exception e)
            {
                ErrMsg = e.Source + "\n" + e.Message;
            }
        }

		/// <summary>
		/// Picks the C1, C2 or C9 trader table from the declaration type and reads NAME for the job
		/// where TYPE is '2'. The result goes through OpenTable into ds under the table's own name.
		/// Returns the first row's NAME, or "" when nothing is found or loading fails.
		/// </summary>
		public string GetConsigneeName (string sJobNo , string sDeclType, ref DataSet ds)
		{
			string ConsigneeName = "";

            string TableName = "";
            switch (sDeclType)
            {
                case "K1":
                    TableName = "C1TRADER";
                    break;
                case "K2":
                    TableName = "C2TRADER";
                    break;
                case "K9":
                    TableName = "C9TRADER";
                    break;
            }

			// Single quotes in the job number are doubled, so O'NEIL is sent as 'O''NEIL'. A null
			// job number becomes an empty string.
			string mSQL = " Select NAME from " + TableName + " where JOB_NO = '" + (sJobNo ?? "").Replace("'", "''") + "' AND TYPE = '2' ";

			try
			{
				if(OpenTable(TableName, mSQL, ref ds ))
				{
					if(ds.Tables.Contains(TableName))
					{
						// Select with no filter returns all rows in no set order; when several
						// rows match, whichever comes first is used.
						DataRow [] dr = ds.Tables[TableName].Select();
						if( dr.Length > 0 ) 
							ConsigneeName = dr[0]["NAME"].ToString();
					}
				}   
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Source + "\n" + e.Message + "GetTrdName" );
			}
			return ConsigneeName;
		}
        /// <summary>
        /// Runs SQL through the same command field that OpenTable uses for selects. It attaches no
        /// transaction. Failures show an error box and return false.
        /// </summary>
        public bool ExecuteNonQuery(string sqlString)
        {
            bool bResult = false;

            try
            {
                switch(DB_Type)
                {
                    case "1":
                    case "4":
                    case "5":
                        SqlcmdSelect.CommandText = sqlString;
                        SqlcmdSelect.CommandType = CommandType.Text;
                        SqlcmdSelect.Connection = SqlDbCon;
                        SqlcmdSelect.ExecuteNonQuery();
                        break;
                    case "2":
                        OlecmdSelect.CommandText = sqlString;
                        OlecmdSelect.CommandType = CommandType.Text;
                        OlecmdSelect.Connection = OleDbCon;
                        OlecmdSelect.ExecuteNonQuery();
                        break;
                    case "3":
                        OlecmdSelect.CommandText = sqlString;
                        OlecmdSelect.CommandType = CommandType.Text;
                        OlecmdSelect.Connection = OleDbCon;
                        OlecmdSelect.ExecuteNonQuery();
                        break;
	            }
                bResult = true;
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Source + "\n" + e.Message, "ExecuteNonQuery", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return bResult;
        }
		#endregion

	}
}
