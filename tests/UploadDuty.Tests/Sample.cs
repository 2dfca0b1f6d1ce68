using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Mono.Data.Sqlite;
using SolvoRio.RENLEDEX.ApplInfo;
using SqlServerStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UploadDuty.Tests
{
	/// <summary>
	/// A new folder for each test, holding the sample stores of stubs/data and the EFT database of db/EFT.sql,
	/// with the SQL Server stand-in on the port that the sample OtherPara rows name.
	/// </summary>
	public class Sample
	{
		private static string Top = FindTop(AppDomain.CurrentDomain.BaseDirectory);
		private static TdsServer Server;
		public static readonly string[] Merged = { "DECL_TYPE", "JOB_NO", "NAME", "L_TRADER", "MFT_NO", "MFT_NO1" };
		public List<string> Messages = new List<string>();

		private static Sample Current;

		static Sample()
		{
			// An exception that an event handler lets out is kept as a message, not shown in Mono's dialog.
			Application.ThreadException += (Sender, e) => Current.Messages.Add("Exception|" + e.Exception);
		}

		public Sample(string Eft)
		{
			Current = this;
			foreach (Form Left in Application.OpenForms.Cast<Form>().ToList())
				Left.Dispose();
			Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "uploadduty-" + Guid.NewGuid().ToString("N"))).FullName;
			foreach (string k in new[] { "1", "2", "9" })
			{
				Directory.CreateDirectory("data/K" + k);
				Script("data/K" + k + "/dbase.db", "stubs/data/dbase_k" + k + ".sql");
			}
			Script("data/EFT.db", "db/EFT.sql", "stubs/data/eft.sql");
			Script("data/ACCESS.db", "stubs/data/access.sql");
			Script("data/CDS.db", "stubs/data/cds.sql");
			Script("data/SMKC.db", "stubs/data/smkc.sql");
			if (Server == null)
			{
				Server = new TdsServer(14330, "data");
				Server.Start();
			}
			SqlConnection.ClearAllPools();

			ConnectionStringSettings SystemDB = ConfigurationManager.ConnectionStrings["SystemDB"];
			typeof(ConfigurationElement).GetField("readOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SystemDB, false);
			SystemDB.ProviderName = Eft;
			SystemDB.ConnectionString = Eft == "MSSQL" ? "Data Source=127.0.0.1,14330;Initial Catalog=EFT;User ID=sa;Password="
				: "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=data/EFT.db";
		}

		private static string FindTop(string Dir)
		{
			return File.Exists(Path.Combine(Dir, "db/EFT.sql")) ? Dir : FindTop(Path.GetDirectoryName(Dir.TrimEnd('/')));
		}

		public static void Script(string Db, params string[] Files)
		{
			foreach (string File in Files)
				Exec(Db, System.IO.File.ReadAllText(Path.Combine(Top, File)));
		}

		public static void Exec(string Db, string Sql)
		{
			using (SqliteConnection Connection = new SqliteConnection("Data Source=" + Db))
			{
				Connection.Open();
				new SqliteCommand(Sql, Connection).ExecuteNonQuery();
			}
		}

		public static DataTable Query(string Db, string Sql)
		{
			DataTable Table = new DataTable();
			using (SqliteConnection Connection = new SqliteConnection("Data Source=" + Db))
				new SqliteDataAdapter(Sql, Connection).Fill(Table);
			return Table;
		}

		/// <summary>
		/// Runs Act, closing each message box that it shows and keeping "caption|text" in Messages.
		/// </summary>
		public void Answer(Action Act)
		{
			Timer Closer = new Timer { Interval = 50 };
			Closer.Tick += delegate
			{
				foreach (Form Box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
				{
					Messages.Add(Box.Text + "|" + Box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Box));
					Box.Close();
				}
			};
			Closer.Start();
			try
			{
				Act();
			}
			finally
			{
				Closer.Dispose();
			}
		}

		/// <summary>
		/// Opens the screen as the start does: null when the constructor reports failure.
		/// </summary>
		public T Open<T>(string ApplID) where T : Form
		{
			GlobalParameter.ApplID = ApplID;
			object[] Args = { false, "ALL" };
			T Screen = null;
			Answer(() =>
			{
				Screen = (T)Activator.CreateInstance(typeof(T), Args);
				if ((bool)Args[0])
					Screen.Show();
			});
			return (bool)Args[0] ? Screen : null;
		}

		public static C Find<C>(Form Screen, string Name) where C : Control
		{
			return (C)Screen.Controls.Find(Name, true)[0];
		}

		public static DataTable Grid(Form Screen)
		{
			return (DataTable)Find<GridControl>(Screen, "gridCDSRecordListing").DataSource;
		}

		/// <summary>
		/// Clicks the Select check box of the job's row, as the window system hands on a click.
		/// </summary>
		public static void Tick(Form Screen, string JobNo)
		{
			GridControl Grid = Find<GridControl>(Screen, "gridCDSRecordListing");
			DataGridViewRow Row = Grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["JOB_NO"].Value.ToString() == JobNo);
			Rectangle Cell = Grid.GetCellDisplayRectangle(Grid.Columns["Select"].Index, Row.Index, false);
			MouseEventArgs Click = new MouseEventArgs(MouseButtons.Left, 1, Cell.X + Cell.Width / 2, Cell.Y + Cell.Height / 2, 0);
			foreach (string Handler in new[] { "OnMouseDown", "OnClick", "OnMouseClick", "OnMouseUp" })
				typeof(Control).GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Grid, new object[] { Click });
		}

		/// <summary>
		/// The rows that the grid lists, one "DECL_TYPE JOB_NO ..." line each, sorted.
		/// </summary>
		public static string[] Listed(Form Screen, params string[] Columns)
		{
			return Grid(Screen).Select().Select(r => string.Join(" ", Columns.Select(c => r[c].ToString().Trim())).Trim()).OrderBy(s => s).ToArray();
		}
	}
}
