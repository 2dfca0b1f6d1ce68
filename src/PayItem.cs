/*
 * Holds one pay item as static fields, so the whole process shares a single current item. Callers
 * fill these before PaymentLib.SavePayItem, which reads Job_No and Decl_Type as the row key and
 * copies a subset of the rest into a PAYITEM row.
 */
using System;
namespace SolvoRio.RENLEDEX.DutyUpload{
[Serializable]
	public class PayItem
	{
		public static string TableName = "PAYITEM";
		public static string Job_No = "";
		public static string Decl_Type = "";
		public static string Consignee = "";
		public static string Cons_Name = "";
		public static Double Amount = 0;
		public static string Reg_No = "";
		public static DateTime Reg_Date;
		public static string EFT_No = "";
		public static string UserName = "";
		public static string Card_KeyID = "";
		public static string Send_Code = "";
		public static bool Send_Ctrl = false;
		public static DateTime Send_Date;
		public static string Send_Time = "";
		public static string Mstr_DocNo = "";
		public static string Hse_DocNo = "";
		public static string F_Agent = "";
		public static string  Pay_Type = "";
		public static string Branch = "";
	}
}
