// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException even in new OleDbConnection()),
// compiled into the program so that its types win over System.Data's. It runs over SQLite (Mono.Data.Sqlite):
// for an Access file the Data Source is a SQLite file, for dBASE (Extended Properties=dBASE IV) it is a folder
// holding the SQLite file dbase.db. Parameters are bound by position, as OleDb does, and Jet's LEFT(x, n)
// becomes substr(x, 1, n).
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType { Boolean = 11, Char = 129, Date = 7, Decimal = 14, VarChar = 200 }

	public class OleDbConnection
	{
		internal SqliteConnection Sqlite;

		public string ConnectionString { get; set; } = "";

		public ConnectionState State
		{
			get { return Sqlite == null ? ConnectionState.Closed : Sqlite.State; }
		}

		public void Open()
		{
			DbConnectionStringBuilder Builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
			string File = Builder["Data Source"].ToString();
			object Extended;
			if (Builder.TryGetValue("Extended Properties", out Extended) && Extended.ToString().StartsWith("dBASE", StringComparison.OrdinalIgnoreCase))
				File = Path.Combine(File, "dbase.db");
			Sqlite = new SqliteConnection("Data Source=" + File + ";FailIfMissing=True");
			Sqlite.Open();
		}

		public void Close()
		{
			Sqlite.Close();
		}

		public OleDbTransaction BeginTransaction()
		{
			return new OleDbTransaction { Sqlite = Sqlite.BeginTransaction() };
		}
	}

	public class OleDbTransaction : IDisposable
	{
		internal SqliteTransaction Sqlite;
		public void Commit() { Sqlite.Commit(); }
		public void Rollback() { Sqlite.Rollback(); }
		public void Dispose() { Sqlite.Dispose(); }
	}

	public class OleDbParameter
	{
		public string ParameterName;
		public OleDbType OleDbType;
		public int Size;
		public string SourceColumn;
		public object Value;

		public OleDbParameter(string Name, OleDbType Type, int Size, string SourceColumn)
		{
			ParameterName = Name;
			OleDbType = Type;
			this.Size = Size;
			this.SourceColumn = SourceColumn;
		}
	}

	public class OleDbParameterCollection : List<OleDbParameter> { }

	public class OleDbCommand
	{
		public string CommandText { get; set; }
		public CommandType CommandType { get; set; }
		public OleDbConnection Connection { get; set; }
		public OleDbTransaction Transaction { get; set; }
		public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

		public int ExecuteNonQuery()
		{
			using (SqliteCommand Command = Build())
				return Command.ExecuteNonQuery();
		}

		// Each marker (@name or ?) outside a string literal takes the next parameter, whatever its name.
		internal SqliteCommand Build()
		{
			SqliteCommand Command = Connection.Sqlite.CreateCommand();
			string Text = Regex.Replace(CommandText, @"\bLEFT\s*\(([^(),]+),\s*(\d+)\s*\)", "substr($1, 1, $2)", RegexOptions.IgnoreCase);
			Command.CommandText = Regex.Replace(Text, @"'[^']*'|@\w+|\?", Marker =>
			{
				if (Marker.Value[0] == '\'')
					return Marker.Value;
				Command.Parameters.Add(new SqliteParameter { Value = Parameters[Command.Parameters.Count].Value ?? DBNull.Value });
				return "?";
			});
			if (Transaction != null)
				Command.Transaction = Transaction.Sqlite;
			return Command;
		}
	}

	public class OleDbDataAdapter
	{
		public OleDbCommand SelectCommand { get; set; }
		public OleDbCommand InsertCommand { get; set; }
		public OleDbCommand UpdateCommand { get; set; }
		public OleDbCommand DeleteCommand { get; set; }

		public int Fill(DataSet ds, string TableName)
		{
			using (SqliteCommand Command = SelectCommand.Build())
				return new SqliteDataAdapter(Command).Fill(ds, TableName);
		}

		// Writes the added, modified and deleted rows with the matching command, each parameter taking the
		// value of its SourceColumn (the original value for a deleted row), then accepts the row.
		public int Update(DataSet ds, string TableName)
		{
			DataRow[] Rows = ds.Tables[TableName].Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted);
			foreach (DataRow Row in Rows)
			{
				bool Deleted = Row.RowState == DataRowState.Deleted;
				OleDbCommand Command = Deleted ? DeleteCommand : Row.RowState == DataRowState.Added ? InsertCommand : UpdateCommand;
				foreach (OleDbParameter Parameter in Command.Parameters)
					Parameter.Value = Row[Parameter.SourceColumn, Deleted ? DataRowVersion.Original : DataRowVersion.Current];
				if (Command.ExecuteNonQuery() == 0)
					throw new DBConcurrencyException("Concurrency violation: the command affected 0 of the expected 1 records.");
				Row.AcceptChanges();
			}
			return Rows.Length;
		}
	}
}
