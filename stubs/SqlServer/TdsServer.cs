// Stand-in SQL Server (no SQL Server can run here): a small TDS 7.4 listener on 127.0.0.1 that hands each
// statement to SQLite (Mono.Data.Sqlite); the catalog of the login is the file <data dir>/<catalog>.db.
// It answers pre-login (no encryption), login, SQL batches and RPC sp_executesql, with no authentication.
// T-SQL it translates: LEFT(x, n) -> substr(x, 1, n), and 'false'/'true' compared with a bit column -> 0/1.
// Usage: mono SqlServer.exe <port> <data dir>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	public class TdsServer
	{
		private TcpListener Listener;
		private string DataDir;

		public TdsServer(int Port, string DataDir)
		{
			Listener = new TcpListener(IPAddress.Loopback, Port);
			this.DataDir = DataDir;
		}

		public static void Main(string[] args)
		{
			new TdsServer(int.Parse(args[0]), args[1]).Start();
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			Listener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient Client = Listener.AcceptTcpClient();
						new Thread(() => Serve(Client)) { IsBackground = true }.Start();
					}
				}
				catch (SocketException) { }
				catch (ObjectDisposedException) { }
			}) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			Listener.Stop();
		}

		#region session
		private void Serve(TcpClient Client)
		{
			SqliteConnection Db = null;
			try
			{
				NetworkStream Stream = Client.GetStream();
				byte Type;
				byte[] Message;
				while ((Message = Read(Stream, out Type)) != null)
				{
					MemoryStream Reply = new MemoryStream();
					BinaryWriter w = new BinaryWriter(Reply);
					switch (Type)
					{
						case 0x12:	// pre-login: version 14, encryption not supported, no instance, no MARS
							w.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 14, 0, 0, 0, 0, 0, 2, 0, 0 });
							break;
						case 0x10:
							Db = Login(Message, w);
							break;
						case 0x01:
							int Skip = BitConverter.ToInt32(Message, 0);
							Run(Db, Encoding.Unicode.GetString(Message, Skip, Message.Length - Skip), new List<SqliteParameter>(), w, false);
							break;
						case 0x03:
							Rpc(Db, Message, w);
							break;
						default:
							Done(w, 0xFD, 0x20, 0, 0);
							break;
					}
					Send(Stream, Reply.ToArray());
				}
			}
			catch (Exception) { }
			finally
			{
				if (Db != null)
					Db.Dispose();
				Client.Close();
			}
		}

		private static byte[] Read(Stream Stream, out byte Type)
		{
			MemoryStream Message = new MemoryStream();
			byte[] Header = new byte[8];
			do
			{
				if (!Fill(Stream, Header))
				{
					Type = 0;
					return null;
				}
				byte[] Body = new byte[(Header[2] << 8 | Header[3]) - 8];
				if (!Fill(Stream, Body))
				{
					Type = 0;
					return null;
				}
				Message.Write(Body, 0, Body.Length);
				Type = Header[0];
			}
			while ((Header[1] & 1) == 0);
			return Message.ToArray();
		}

		private static bool Fill(Stream Stream, byte[] Buffer)
		{
			for (int Count = 0, n; Count < Buffer.Length; Count += n)
				if ((n = Stream.Read(Buffer, Count, Buffer.Length - Count)) <= 0)
					return false;
			return true;
		}

		// Replies are tabular-result messages in packets of at most 4096 bytes.
		private static void Send(Stream Stream, byte[] Data)
		{
			int Offset = 0;
			for (byte Id = 1; ; Id++)
			{
				int Length = Math.Min(4088, Data.Length - Offset);
				bool Last = Offset + Length == Data.Length;
				byte[] Packet = new byte[Length + 8];
				Packet[0] = 0x04;
				Packet[1] = (byte)(Last ? 1 : 0);
				Packet[2] = (byte)((Length + 8) >> 8);
				Packet[3] = (byte)(Length + 8);
				Packet[6] = Id;
				Array.Copy(Data, Offset, Packet, 8, Length);
				Stream.Write(Packet, 0, Packet.Length);
				Offset += Length;
				if (Last)
					return;
			}
		}

		/// <summary>
		/// Any login name and password is accepted and only the catalog is read, while SQL Server
		/// checks the credentials; a missing catalog file fails the login.
		/// </summary>
		private SqliteConnection Login(byte[] Message, BinaryWriter w)
		{
			string Catalog = Encoding.Unicode.GetString(Message, BitConverter.ToUInt16(Message, 68), BitConverter.ToUInt16(Message, 70) * 2);
			try
			{
				SqliteConnection Db = new SqliteConnection("Data Source=" + Path.Combine(DataDir, Catalog + ".db") + ";FailIfMissing=True");
				Db.Open();
				Token(w, 0xE3, Concat(new byte[] { 1 }, BVarChar(Catalog), BVarChar("master")));
				Token(w, 0xE3, new byte[] { 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 });	// collation Latin1 CI AS
				Token(w, 0xE3, Concat(new byte[] { 4 }, BVarChar("4096"), BVarChar("4096")));
				Token(w, 0xAD, Concat(new byte[] { 1, 0x74, 0, 0, 4 }, BVarChar("SQLite stand-in"), new byte[] { 14, 0, 0, 0 }));
				Done(w, 0xFD, 0, 0, 0);
				return Db;
			}
			catch (Exception e)
			{
				Error(w, "Cannot open database \"" + Catalog + "\" requested by the login. " + e.Message);
				Done(w, 0xFD, 2, 0, 0);
				return null;
			}
		}
		#endregion

		#region statements
		// sp_executesql: the statement, the parameter declarations, then the parameters by name.
		private static void Rpc(SqliteConnection Db, byte[] m, BinaryWriter w)
		{
			// The procedure name or ID is skipped, so every RPC request runs as sp_executesql,
			// whereas SQL Server calls the named procedure; statement and declarations are taken
			// from the first two parameters by position.
			int p = BitConverter.ToInt32(m, 0);
			int NameLength = BitConverter.ToUInt16(m, p);
			p += NameLength == 0xFFFF ? 4 : 2 + NameLength * 2;
			p += 2;
			List<SqliteParameter> Parameters = new List<SqliteParameter>();
			while (p < m.Length)
			{
				string Name = Encoding.Unicode.GetString(m, p + 1, m[p] * 2);
				p += 2 + m[p] * 2;
				Parameters.Add(new SqliteParameter(Name, Value(m, ref p)));
			}
			string Sql = Parameters.Count > 0 ? Parameters[0].Value.ToString() : "";
			Run(Db, Sql, Parameters.GetRange(Math.Min(2, Parameters.Count), Math.Max(0, Parameters.Count - 2)), w, true);
		}

		private static object Value(byte[] m, ref int p)
		{
			byte Type = m[p++];
			switch (Type)
			{
				case 0x26:	// INTN
				case 0x68:	// BITN
				case 0x6D:	// FLTN
				case 0x6F:	// DATETIMN
				{
					int Length = m[p + 1], At = p + 2;
					p += 2 + Length;
					if (Length == 0)
						return DBNull.Value;
					if (Type == 0x68)
						return m[At] != 0;
					if (Type == 0x6D)
						return Length == 4 ? BitConverter.ToSingle(m, At) : BitConverter.ToDouble(m, At);
					if (Type == 0x6F)
						return Length == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, At)).AddMinutes(BitConverter.ToUInt16(m, At + 2))
							: new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, At)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, At + 4) * 10 / 3.0));
					return Length == 1 ? m[At] : Length == 2 ? BitConverter.ToInt16(m, At) : Length == 4 ? BitConverter.ToInt32(m, At) : BitConverter.ToInt64(m, At);
				}
				case 0x6A:	// DECIMALN
				case 0x6C:	// NUMERICN
				{
					int Scale = m[p + 2], Length = m[p + 3], At = p + 4;
					p += 4 + Length;
					if (Length == 0)
						return DBNull.Value;
					decimal Number = 0;
					for (int i = Length - 1; i > 0; i--)
						Number = Number * 256 + m[At + i];
					for (int i = 0; i < Scale; i++)
						Number /= 10;
					return m[At] == 1 ? Number : -Number;
				}
				default:	// NVARCHAR, NCHAR, VARCHAR, CHAR: max length, collation, then the value or PLP chunks
				{
					bool Unicode = Type == 0xE7 || Type == 0xEF;
					int Max = BitConverter.ToUInt16(m, p);
					p += 7;
					MemoryStream Text = new MemoryStream();
					if (Max == 0xFFFF)
					{
						bool Null = BitConverter.ToInt64(m, p) == -1;
						p += 8;
						if (Null)
							return DBNull.Value;
						for (int Chunk; (Chunk = BitConverter.ToInt32(m, p)) > 0; p += 4 + Chunk)
							Text.Write(m, p + 4, Chunk);
						p += 4;
					}
					else
					{
						int Length = BitConverter.ToUInt16(m, p);
						p += 2;
						if (Length == 0xFFFF)
							return DBNull.Value;
						Text.Write(m, p, Length);
						p += Length;
					}
					return (Unicode ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetString(Text.ToArray());
				}
			}
		}

		private static void Run(SqliteConnection Db, string Sql, List<SqliteParameter> Parameters, BinaryWriter w, bool InProc)
		{
			// Only these two rewrites are made; any other T-SQL is handed to SQLite as written.
			Sql = Regex.Replace(Sql, @"\bLEFT\s*\(([^(),]+),\s*(\d+)\s*\)", "substr($1, 1, $2)", RegexOptions.IgnoreCase);
			Sql = Regex.Replace(Sql, @"=\s*'(true|false)'", Bit => Bit.Groups[1].Value.ToLower() == "true" ? "= 1" : "= 0", RegexOptions.IgnoreCase);
			try
			{
				using (SqliteCommand Command = Db.CreateCommand())
				{
					Command.CommandText = Sql;
					Command.Parameters.AddRange(Parameters.ToArray());
					using (SqliteDataReader Reader = Command.ExecuteReader())
					{
						long Count = 0;
						bool Select = Reader.FieldCount > 0;
						if (Select)
							Count = Rows(Reader, w);
						while (Reader.Read()) { }
						if (!Select)
							Count = Math.Max(0, Reader.RecordsAffected);
						Done(w, InProc ? (byte)0xFF : (byte)0xFD, (ushort)(InProc ? 0x11 : 0x10), (ushort)(Select ? 0xC1 : 0xC3), Count);
					}
				}
			}
			catch (Exception e)
			{
				Error(w, e.Message);
				Done(w, InProc ? (byte)0xFF : (byte)0xFD, (ushort)(InProc ? 3 : 2), 0, 0);
			}
			if (InProc)
			{
				w.Write((byte)0x79);
				w.Write(0);
				Done(w, 0xFE, 0, 0, 0);
			}
		}

		// COLMETADATA then one ROW token a row: bool -> BITN, integer -> INTN(8), number -> FLTN(8),
		// DateTime -> DATETIMN(8), anything else -> NVARCHAR(4000).
		private static long Rows(SqliteDataReader Reader, BinaryWriter w)
		{
			int n = Reader.FieldCount;
			byte[] Types = new byte[n];
			w.Write((byte)0x81);
			w.Write((ushort)n);
			for (int i = 0; i < n; i++)
			{
				Type t = Reader.GetFieldType(i);
				// Columns are typed from SQLite's field types, so decimals travel as float and
				// every other type goes as NVARCHAR(4000) cut to 4000 characters, where SQL Server
				// sends the declared column type.
				Types[i] = t == typeof(bool) ? (byte)0x68 : t == typeof(long) || t == typeof(int) || t == typeof(short) || t == typeof(byte) ? (byte)0x26
					: t == typeof(double) || t == typeof(float) || t == typeof(decimal) ? (byte)0x6D : t == typeof(DateTime) ? (byte)0x6F : (byte)0xE7;
				w.Write(0);
				w.Write((ushort)1);
				w.Write(Types[i]);
				if (Types[i] == 0xE7)
					w.Write(new byte[] { 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 });
				else
					w.Write((byte)(Types[i] == 0x68 ? 1 : 8));
				w.Write(BVarChar(Reader.GetName(i)));
			}
			long Count = 0;
			for (; Reader.Read(); Count++)
			{
				w.Write((byte)0xD1);
				for (int i = 0; i < n; i++)
				{
					object v = Reader.IsDBNull(i) ? null : Reader.GetValue(i);
					if (Types[i] == 0xE7)
					{
						string s = v == null ? null : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
						if (s != null && s.Length > 4000)
							s = s.Substring(0, 4000);
						w.Write(s == null ? (ushort)0xFFFF : (ushort)(s.Length * 2));
						if (s != null)
							w.Write(Encoding.Unicode.GetBytes(s));
					}
					else if (v == null)
						w.Write((byte)0);
					else if (Types[i] == 0x68)
						w.Write(new byte[] { 1, (byte)(Convert.ToBoolean(v) ? 1 : 0) });
					else
					{
						w.Write((byte)8);
						if (Types[i] == 0x26)
							w.Write(Convert.ToInt64(v));
						else if (Types[i] == 0x6D)
							w.Write(Convert.ToDouble(v));
						else
						{
							DateTime d = (DateTime)v;
							w.Write((int)(d.Date - new DateTime(1900, 1, 1)).TotalDays);
							w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
						}
					}
				}
			}
			return Count;
		}
		#endregion

		#region tokens
		private static void Done(BinaryWriter w, byte Token, ushort Status, ushort Command, long Count)
		{
			w.Write(Token);
			w.Write(Status);
			w.Write(Command);
			w.Write(Count);
		}

		private static void Error(BinaryWriter w, string Message)
		{
			MemoryStream Body = new MemoryStream();
			BinaryWriter e = new BinaryWriter(Body);
			// Every failure is reported as error 50000, severity 16, with SQLite's message instead
			// of SQL Server's own error number and text.
			e.Write(50000);
			e.Write((byte)1);
			e.Write((byte)16);
			e.Write((ushort)Message.Length);
			e.Write(Encoding.Unicode.GetBytes(Message));
			e.Write(BVarChar("SQLite stand-in"));
			e.Write((byte)0);
			e.Write(1);
			Token(w, 0xAA, Body.ToArray());
		}

		private static void Token(BinaryWriter w, byte Token, byte[] Data)
		{
			w.Write(Token);
			w.Write((ushort)Data.Length);
			w.Write(Data);
		}

		private static byte[] BVarChar(string s)
		{
			return Concat(new byte[] { (byte)s.Length }, Encoding.Unicode.GetBytes(s));
		}

		private static byte[] Concat(params byte[][] Parts)
		{
			MemoryStream m = new MemoryStream();
			foreach (byte[] Part in Parts)
				m.Write(Part, 0, Part.Length);
			return m.ToArray();
		}
		#endregion
	}
}
