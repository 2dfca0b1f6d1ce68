using System;
using System.Configuration;
using System.Windows.Forms;

using SolvoRio.RENLEDEX.ApplInfo;

namespace SolvoRio.RENLEDEX.DutyUpload
{
	/// <summary>
	/// The start: UploadDuty.exe [ApplID [Upload10]]. The application key comes from the first argument, else
	/// from App.config; "Upload10" opens Upload10List instead of the Upload screen.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			bool ltrue = false;
			GlobalParameter.ApplID = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["ApplID"];

			Form frmUpload = args.Length > 1 && args[1] == "Upload10" ? (Form)new Upload10List(ref ltrue, "ALL") : new DutyUploadList(ref ltrue, "ALL");
			if (ltrue)
				Application.Run(frmUpload);
		}
	}
}
