// Stand-in for the maker's SolvoRio.StandardFormTable library (not in the repository): the table names and
// the Cargo Declaration System settings (one OtherPara row per application key) that the screens read.
using System.Data;

namespace SolvoRio.StandardFormTable
{
	/// <summary>
	/// A value type: the screens copy it and overwrite CDS_MainPath in one copy only.
	/// </summary>
	public struct FieldName_CDSPath
	{
		public string CDS_Type;
		public string CDS_ServerName;
		public string CDS_MainPath;
		public string CDS_UserName;
		public string CDS_Password;
		public string CDS_DOSPath1;
		public string CDS_DOSPath2;
	}

	public class TableName
	{
		public static string OtherPara = "OtherPara";
	}

	public class EFTTableName
	{
		public static string PayItem = "PAYITEM";
	}

	public class CargoDeclareSetting
	{
		/// <summary>
		/// Reads the first OtherPara row of ds that matches Filter; a missing row or DBNull reads as "".
		/// </summary>
		public FieldName_CDSPath GetFieldName_CDSPath(ref DataSet ds, string Filter)
		{
			DataRow[] dr = ds.Tables[TableName.OtherPara].Select(Filter);
			DataRow Row = dr.Length > 0 ? dr[0] : null;
			FieldName_CDSPath CDS_FieldName = new FieldName_CDSPath();
			CDS_FieldName.CDS_Type = Value(Row, "CDS_Type");
			CDS_FieldName.CDS_ServerName = Value(Row, "CDS_ServerName");
			CDS_FieldName.CDS_MainPath = Value(Row, "CDS_MainPath");
			CDS_FieldName.CDS_UserName = Value(Row, "CDS_UserName");
			CDS_FieldName.CDS_Password = Value(Row, "CDS_Password");
			CDS_FieldName.CDS_DOSPath1 = Value(Row, "CDS_DOSPath1");
			CDS_FieldName.CDS_DOSPath2 = Value(Row, "CDS_DOSPath2");
			return CDS_FieldName;
		}

		private static string Value(DataRow Row, string Column)
		{
			return Row == null ? "" : Row[Column].ToString();
		}
	}
}
