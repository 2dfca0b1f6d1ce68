/*
 * Holds the current payment as static fields shared by the whole process, so any later SavePayment
 * call writes whatever was last set here. SavePayment keys on EFT_No and copies Date, Amount,
 * Bank, Act_Date, Receiver, Rec_Type and Sending.
 */
using System;
namespace SolvoRio.RENLEDEX.DutyUpload{
[Serializable]
	public class Payment
	{
		public static string TableName = "PAYMENT";
		public static string EFT_No = "";
		public static DateTime Date;
		public static Double Amount = 0;
		public static string Bank = "";
		public static DateTime Act_Date;
		public static string Act_Time = "";
		public static string Receiver = "";
		public static bool From_To = false;
		public static string Ctrl_Code = "";
		public static bool Send_Ctrl = false;
		public static string Status = "";
		public static DateTime Send_Date;
		public static string Send_Time = "";
		public static string S_Username = "";
		public static bool Ctrl_Type = false;
		public static string Rec_Type = "";
		public static bool Sign_Ctrl = false;
		public static string F_Agent = "";
		public static bool Sending = false;
	}
}
