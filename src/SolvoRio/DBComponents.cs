// Stand-in for the maker's SolvoRio.Library.DBComponents library (not in the repository): only the members
// that the Upload screens and PaymentLib call. The connection comes from App.config; its providerName
// ("MSSQL" or "ACCESS") is DBPara.DBType.
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace SolvoRio.Library.DBComponents
{
	public class DBPara
	{
		public static string DBType = "";
	}

	public class DBMethods
	{
		public SqlConnection MSSQLConnection = new SqlConnection();
		public OleDbConnection AccessConnection = new OleDbConnection();

		#region public class
		/// <summary>
		/// Opens the named connection of App.config and sets DBPara.DBType from its providerName. Any
		/// failure returns false; the caller tells the user.
		/// </summary>
		public bool OpenDBConnection(string ConnectionName)
		{
			bool bResult = false;
			try
			{
				ConnectionStringSettings Setting = ConfigurationManager.ConnectionStrings[ConnectionName];
				DBPara.DBType = Setting.ProviderName;
				switch (DBPara.DBType)
				{
					case "MSSQL":
						MSSQLConnection = new SqlConnection(Setting.ConnectionString);
						MSSQLConnection.Open();
						bResult = true;
						break;
					case "ACCESS":
						AccessConnection = new OleDbConnection();
						AccessConnection.ConnectionString = Setting.ConnectionString;
						AccessConnection.Open();
						bResult = true;
						break;
				}
			}
			catch (Exception)
			{
				bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// Returns false, after a message that names it, at the first table that the database lacks.
		/// </summary>
		public bool CheckDBTable(string[] TableNames)
		{
			foreach (string Table in TableNames)
			{
				try
				{
					Fill("Select * from " + Table + " where 1 = 0", new DataSet(), Table);
				}
				catch (Exception e)
				{
					MessageBox.Show("Table " + Table + " is missing in the EFT database.\n" + e.Message, "Check Table");
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Loads the result of Query into the table of ds, emptied first so that it holds the latest result.
		/// </summary>
		public bool GetTableRecords(string TableName, string Query, ref DataSet ds)
		{
			bool bResult = false;
			try
			{
				if (!ds.Tables.Contains(TableName))
					ds.Tables.Add(TableName);
				else
					ds.Tables[TableName].Clear();

				Fill(Query, ds, TableName);
				bResult = true;
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Source + "\n" + e.Message, "Get Table Records");
			}
			return bResult;
		}
		#endregion

		private void Fill(string Query, DataSet ds, string TableName)
		{
			switch (DBPara.DBType)
			{
				case "MSSQL":
					new SqlDataAdapter(new SqlCommand(Query, MSSQLConnection)).Fill(ds, TableName);
					break;
				case "ACCESS":
					OleDbDataAdapter Adapter = new OleDbDataAdapter();
					Adapter.SelectCommand = new OleDbCommand();
					Adapter.SelectCommand.CommandText = Query;
					Adapter.SelectCommand.Connection = AccessConnection;
					Adapter.Fill(ds, TableName);
					break;
			}
		}
	}
}
