/*
 * Shows a grid of pending K1 cargo-declaration jobs that have unpaid duty, and lets the user tick
 * rows for saving. On load, the form reads a settings table over the EFT connection and picks the
 * row for the current application key. When that row's store type is "3", it opens a DBF
 * connection and fills CDSDataset with three queries. The main result table then gets master/house
 * bill numbers and a status code merged in from the two helper tables, and is bound to the grid.
 * Both connections stay open while the form exists and are closed in Dispose.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SolvoRio.Library.DBComponents;
using SolvoRio.StandardFormTable;
using SolvoRio.RENLEDEX.ApplInfo;
using SolvoRio.Library_Resources;

namespace SolvoRio.RENLEDEX.DutyUpload
{
	public class Upload10List : DevExpress.XtraEditors.XtraForm
	{
		private DevExpress.XtraTab.XtraTabControl tabListing;
		private DevExpress.XtraTab.XtraTabPage CDDutyPayment;
		private DevExpress.XtraGrid.GridControl gridCDSRecordListing;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewCDS;
		private DevExpress.XtraGrid.Columns.GridColumn Select;
		private DevExpress.XtraGrid.Columns.GridColumn JOB_NO;
		private DevExpress.XtraGrid.Columns.GridColumn AA_DATE;
		private DevExpress.XtraGrid.Columns.GridColumn AA_TIME;
		private DevExpress.XtraGrid.Columns.GridColumn DUTY_AMT;
		private DevExpress.XtraGrid.Columns.GridColumn DECL_TYPE;
		private DevExpress.XtraGrid.Columns.GridColumn AA_REGNO;
		private DevExpress.XtraEditors.SimpleButton btnExit;
		private DevExpress.XtraEditors.SimpleButton btnSave;
		private DevExpress.XtraGrid.Columns.GridColumn CODE_STATUS;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn_LocalTrader;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn_MFTNO;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn_MFTNo1;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		
		FieldName_CDSPath CDS_FieldName = new FieldName_CDSPath();
		CargoDeclareSetting CDS_Module = new CargoDeclareSetting();
		System.Data.DataSet EFTDataset = new System.Data.DataSet();
		System.Data.DataSet CDSDataset = new System.Data.DataSet();
		SolvoRio.Library.DBComponents.DBMethods EFTDBConnect = new SolvoRio.Library.DBComponents.DBMethods();
		CDS_Method CDS_Access = new CDS_Method();
		
		bool ltrue = true;
		string m_DeclType = "ALL";
		
		private string CDS_DBTableName = "CDS_DutyTable";

		public Upload10List()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// The ref flag says whether the screen is usable. It is false when the "SystemDB"
		/// connection fails or the pay item table check fails. In those cases InitializeComponent
		/// never runs, so callers should check the flag before showing the form.
		/// </summary>
		public Upload10List(ref bool ltrue, string DeclType)
		{
			if(!EFTDBConnect.OpenDBConnection("SystemDB"))
			{
				System.Windows.Forms.MessageBox.Show("Fail to connect to EFT database", "Open EFT Connection");
				ltrue = false;
			}
			else
			{
				string[] TableArray = {EFTTableName.PayItem};
				if(!EFTDBConnect.CheckDBTable(TableArray))
				{
					ltrue = false;
				}
				else
				{
					InitializeComponent();
					ltrue = true;
				}
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The EFT and store connections opened for this screen close with it.
				if(EFTDBConnect.MSSQLConnection.State == ConnectionState.Open) EFTDBConnect.MSSQLConnection.Close();
				if(EFTDBConnect.AccessConnection.State == ConnectionState.Open) EFTDBConnect.AccessConnection.Close();
				CDS_Access.CloseDBFConnection();
			}
			base.Dispose( disposing );
		}
		private System.ComponentModel.IContainer components = null;
		#region VS Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
			this.tabListing = new DevExpress.XtraTab.XtraTabControl();
			this.CDDutyPayment = new DevExpress.XtraTab.XtraTabPage();
			this.gridCDSRecordListing = new DevExpress.XtraGrid.GridControl();
			this.gridViewCDS = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.Select = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.JOB_NO = new DevExpress.XtraGrid.Columns.GridColumn();
			this.DECL_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn_LocalTrader = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn_MFTNO = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn_MFTNo1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.AA_REGNO = new DevExpress.XtraGrid.Columns.GridColumn();
			this.AA_DATE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.AA_TIME = new DevExpress.XtraGrid.Columns.GridColumn();
			this.DUTY_AMT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.CODE_STATUS = new DevExpress.XtraGrid.Columns.GridColumn();
			this.btnExit = new DevExpress.XtraEditors.SimpleButton();
			this.btnSave = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			((System.ComponentModel.ISupportInitialize)(this.tabListing)).BeginInit();
			this.tabListing.SuspendLayout();
			this.CDDutyPayment.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridCDSRecordListing)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewCDS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabListing
			// 
			this.tabListing.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabListing.Location = new System.Drawing.Point(2, 20);
			this.tabListing.Name = "tabListing";
			this.tabListing.SelectedTabPage = this.CDDutyPayment;
			this.tabListing.Size = new System.Drawing.Size(690, 488);
			this.tabListing.TabIndex = 2;
			this.tabListing.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
																					   this.CDDutyPayment});
			// 
			// CDDutyPayment
			// 
			this.CDDutyPayment.Controls.Add(this.gridCDSRecordListing);
			this.CDDutyPayment.Name = "CDDutyPayment";
			this.CDDutyPayment.Size = new System.Drawing.Size(681, 457);
			this.CDDutyPayment.Text = "Cargo Declare - Pending Job ";
			// 
			// gridCDSRecordListing
			// 
			this.gridCDSRecordListing.Dock = System.Windows.Forms.DockStyle.Fill;
			gridLevelNode1.RelationName = "Level1";
			this.gridCDSRecordListing.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
																											gridLevelNode1});
			this.gridCDSRecordListing.Location = new System.Drawing.Point(0, 0);
			this.gridCDSRecordListing.MainView = this.gridViewCDS;
			this.gridCDSRecordListing.Name = "gridCDSRecordListing";
			this.gridCDSRecordListing.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																														  this.repositoryItemCheckEdit1});
			this.gridCDSRecordListing.Size = new System.Drawing.Size(681, 457);
			this.gridCDSRecordListing.TabIndex = 6;
			this.gridCDSRecordListing.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																												this.gridViewCDS});
			// 
			// gridViewCDS
			// 
			this.gridViewCDS.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																							   this.Select, this.JOB_NO, this.DECL_TYPE, this.gridColumn_LocalTrader, this.gridColumn_MFTNO, this.gridColumn_MFTNo1, this.AA_REGNO, this.AA_DATE, this.AA_TIME, this.DUTY_AMT, this.CODE_STATUS});
			this.gridViewCDS.GridControl = this.gridCDSRecordListing;
			this.gridViewCDS.Name = "gridViewCDS";
			this.gridViewCDS.OptionsView.ShowAutoFilterRow = true;
			this.gridViewCDS.OptionsView.ShowGroupPanel = false;
			// 
			// Select
			// 
			this.Select.Caption = "Select";
			this.Select.ColumnEdit = this.repositoryItemCheckEdit1;
			this.Select.FieldName = "SELECT";
			this.Select.Name = "Select";
			this.Select.Visible = true;
			this.Select.VisibleIndex = 0;
			this.Select.Width = 34;
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AutoHeight = false;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			this.repositoryItemCheckEdit1.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			// 
			// JOB_NO
			// 
			this.JOB_NO.Caption = "Job No";
			this.JOB_NO.FieldName = "JOB_NO";
			this.JOB_NO.Name = "JOB_NO";
			this.JOB_NO.OptionsColumn.AllowEdit = false;
			this.JOB_NO.OptionsColumn.AllowFocus = false;
			this.JOB_NO.OptionsColumn.ReadOnly = true;
			this.JOB_NO.Visible = true;
			this.JOB_NO.VisibleIndex = 2;
			this.JOB_NO.Width = 67;
			// 
			// DECL_TYPE
			// 
			this.DECL_TYPE.Caption = "Type";
			this.DECL_TYPE.FieldName = "DECL_TYPE";
			this.DECL_TYPE.Name = "DECL_TYPE";
			this.DECL_TYPE.OptionsColumn.AllowEdit = false;
			this.DECL_TYPE.OptionsColumn.AllowFocus = false;
			this.DECL_TYPE.Visible = true;
			this.DECL_TYPE.VisibleIndex = 1;
			this.DECL_TYPE.Width = 42;
			// 
			// gridColumn_LocalTrader
			// 
			this.gridColumn_LocalTrader.Caption = "Local Trader";
			this.gridColumn_LocalTrader.FieldName = "NAME";
			this.gridColumn_LocalTrader.Name = "gridColumn_LocalTrader";
			this.gridColumn_LocalTrader.OptionsColumn.AllowEdit = false;
			this.gridColumn_LocalTrader.OptionsColumn.AllowFocus = false;
			this.gridColumn_LocalTrader.Visible = true;
			this.gridColumn_LocalTrader.VisibleIndex = 3;
			this.gridColumn_LocalTrader.Width = 107;
			// 
			// gridColumn_MFTNO
			// 
			this.gridColumn_MFTNO.Caption = "Master BL/AWB";
			this.gridColumn_MFTNO.FieldName = "MFT_NO";
			this.gridColumn_MFTNO.Name = "gridColumn_MFTNO";
			this.gridColumn_MFTNO.OptionsColumn.AllowEdit = false;
			this.gridColumn_MFTNO.OptionsColumn.AllowFocus = false;
			this.gridColumn_MFTNO.Visible = true;
			this.gridColumn_MFTNO.VisibleIndex = 4;
			this.gridColumn_MFTNO.Width = 81;
			// 
			// gridColumn_MFTNo1
			// 
			this.gridColumn_MFTNo1.Caption = "House BL/AWB";
			this.gridColumn_MFTNo1.FieldName = "MFT_NO1";
			this.gridColumn_MFTNo1.Name = "gridColumn_MFTNo1";
			this.gridColumn_MFTNo1.OptionsColumn.AllowEdit = false;
			this.gridColumn_MFTNo1.OptionsColumn.AllowFocus = false;
			this.gridColumn_MFTNo1.Visible = true;
			this.gridColumn_MFTNo1.VisibleIndex = 5;
			this.gridColumn_MFTNo1.Width = 72;
			// 
			// AA_REGNO
			// 
			this.AA_REGNO.Caption = "Registration No.";
			this.AA_REGNO.FieldName = "AA_REGNO";
			this.AA_REGNO.Name = "AA_REGNO";
			this.AA_REGNO.OptionsColumn.AllowEdit = false;
			this.AA_REGNO.OptionsColumn.AllowFocus = false;
			this.AA_REGNO.Visible = true;
			this.AA_REGNO.VisibleIndex = 6;
			this.AA_REGNO.Width = 47;
			// 
			// AA_DATE
			// 
			this.AA_DATE.Caption = "Date";
			this.AA_DATE.DisplayFormat.FormatString = "dd/MM/yyyy";
			this.AA_DATE.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.AA_DATE.FieldName = "AA_DATE";
			this.AA_DATE.Name = "AA_DATE";
			this.AA_DATE.OptionsColumn.AllowEdit = false;
			this.AA_DATE.OptionsColumn.AllowFocus = false;
			this.AA_DATE.OptionsColumn.ReadOnly = true;
			this.AA_DATE.Visible = true;
			this.AA_DATE.VisibleIndex = 7;
			this.AA_DATE.Width = 40;
			// 
			// AA_TIME
			// 
			this.AA_TIME.Caption = "Time";
			this.AA_TIME.DisplayFormat.FormatString = "HH:mm";
			this.AA_TIME.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.AA_TIME.FieldName = "AA_TIME";
			this.AA_TIME.Name = "AA_TIME";
			this.AA_TIME.OptionsColumn.AllowEdit = false;
			this.AA_TIME.OptionsColumn.AllowFocus = false;
			this.AA_TIME.OptionsColumn.ReadOnly = true;
			this.AA_TIME.Visible = true;
			this.AA_TIME.VisibleIndex = 8;
			this.AA_TIME.Width = 44;
			// 
			// DUTY_AMT
			// 
			this.DUTY_AMT.Caption = "Duty Amount";
			this.DUTY_AMT.DisplayFormat.FormatString = "c";
			this.DUTY_AMT.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.DUTY_AMT.FieldName = "DUTY_AMT";
			this.DUTY_AMT.Name = "DUTY_AMT";
			this.DUTY_AMT.OptionsColumn.AllowEdit = false;
			this.DUTY_AMT.OptionsColumn.AllowFocus = false;
			this.DUTY_AMT.OptionsColumn.ReadOnly = true;
			this.DUTY_AMT.Visible = true;
			this.DUTY_AMT.VisibleIndex = 9;
			this.DUTY_AMT.Width = 73;
			// 
			// CODE_STATUS
			// 
			this.CODE_STATUS.Caption = "Code";
			this.CODE_STATUS.FieldName = "STATUS_CODE";
			this.CODE_STATUS.Name = "CODE_STATUS";
			this.CODE_STATUS.OptionsColumn.AllowEdit = false;
			this.CODE_STATUS.OptionsColumn.AllowFocus = false;
			this.CODE_STATUS.Visible = true;
			this.CODE_STATUS.VisibleIndex = 10;
			this.CODE_STATUS.Width = 47;
			// 
			// btnExit
			// 
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExit.Image = global::RENLEDEX.UploadDuty.Properties.Resources.exit;
			this.btnExit.Location = new System.Drawing.Point(5, 106);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(75, 38);
			this.btnExit.TabIndex = 6;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(5, 45);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 38);
			this.btnSave.TabIndex = 5;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// groupControl1
			// 
			this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupControl1.Controls.Add(this.tabListing);
			this.groupControl1.Location = new System.Drawing.Point(12, 12);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(694, 510);
			this.groupControl1.TabIndex = 7;
			// 
			// groupControl2
			// 
			this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupControl2.Controls.Add(this.btnSave);
			this.groupControl2.Controls.Add(this.btnExit);
			this.groupControl2.Location = new System.Drawing.Point(715, 12);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(86, 167);
			this.groupControl2.TabIndex = 8;
			// 
			// Upload10List
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(813, 564);
			this.Controls.Add(this.groupControl2);
			this.Controls.Add(this.groupControl1);
			this.Name = "Upload10List";
			this.Text = "Upload";
			this.Load += new System.EventHandler(this.frmUploadList_Load);
			((System.ComponentModel.ISupportInitialize)(this.tabListing)).EndInit();
			this.tabListing.ResumeLayout(false);
			this.CDDutyPayment.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridCDSRecordListing)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewCDS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region DataAccess

		private void frmUploadList_Load(object sender, System.EventArgs e)
		{
			LoadCDSPathRecord();
			string Condition = "Appl_Key ='" + GlobalParameter.ApplID + "'";
			// GetFieldName_CDSPath reads from EFTDataset, so LoadCDSPathRecord must have filled it
			// first.
			CDS_FieldName = CDS_Module.GetFieldName_CDSPath(ref EFTDataset, Condition);
			// Only type "3" loads records. For any other type CDSDataset has no CDS_DutyTable, so
			// the name lookup below returns null and the grid shows nothing.
			switch(CDS_FieldName.CDS_Type)
			{
				case "3":
					LoadCDSRecordTable_Clipper();
					break;
			}
			gridCDSRecordListing.DataSource = CDSDataset.Tables[CDS_DBTableName];
		}
		/// <summary>
		/// Fills EFTDataset with every row of the OtherPara table. It returns false when the fetch
		/// reports failure or throws, and a throw also shows a message box.
		/// </summary>
		private bool LoadCDSPathRecord()
		{
			bool lsuccess = false;
			string strSQL = "";
			string Tablename = TableName.OtherPara;
			try
			{
				strSQL = "Select * from " + Tablename;
				if(!EFTDBConnect.GetTableRecords(Tablename, strSQL, ref EFTDataset))
				{
					return false;
				}
				lsuccess = true;
				return lsuccess;
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Source + "\n" + ex.Message, "LoadTable");
				return lsuccess;
			}
		}
		private bool LoadCDSRecordTable_Clipper()
		{
			bool lsuccess = false;
			CDS_Access.OpenDBF_Connection(CDS_FieldName);

			// The K1 tables are read only when a main path is configured.
			if(CDS_FieldName.CDS_MainPath != "")	// K1
			{
				Load_K1Record();
				FormK1DutyRecord();
			}

			return lsuccess;
		}
		private bool Load_K1Record()
		{
			// One row per K1 header with message type 961, duty above zero and payment false,
			// joined to its type '1' trader. MFT_NO, MFT_NO1 and STATUS_CODE are blank
			// placeholders so the grid columns exist and MergeRowValue can fill them.
			string strSQL = "Select 'K1' as DECL_TYPE, ' ' as MFT_NO, ' ' as MFT_NO1, C1TRADER.NAME,  ' ' AS STATUS_CODE, H.* from RESHDRK1 H  "
				+ "left outer Join c1trader on c1trader.Job_no = H.JOB_NO  WHERE c1trader.type = '1' and H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT =false ";
			CDS_Access.OpenTable(CDS_DBTableName, strSQL, ref CDSDataset);

			// A lookup table keyed by JOB_NO with the same header filter, keeping only status rows
			// whose res_code is '00' or '10'.
			strSQL = "Select 'K1' as DECL_TYPE, H.JOB_NO, rk1stt.res_code from RESHDRK1 H  "
				+ "left outer Join Rk1Stt on Rk1stt.Job_no = H.JOB_NO  WHERE rk1stt.res_code in ('00','10') and H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT =false ";
			CDS_Access.OpenTable("K1STATUS10", strSQL, ref CDSDataset);

			// A second lookup table keyed by JOB_NO that supplies the master and house bill
			// numbers.
			strSQL = "Select 'K1' as DECL_TYPE, H.JOB_NO, C1DTLS.MFT_NO, C1DTLS.MFT_NO1 from RESHDRK1 H  "
				+ "left outer Join c1dtls on c1dtls.Job_no = H.JOB_NO  WHERE H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT =false ";
			CDS_Access.OpenTable("K1DTLS", strSQL, ref CDSDataset);

			return true;
		}
		#endregion

		#region Click Events

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			if(EFTDataset.Tables.Contains("dsRegister"))
			{
				if(!EFTDataset.Tables["dsRegister"].Columns.Contains("SELECT"))
					EFTDataset.Tables["dsRegister"].Columns.Add("SELECT", typeof(System.Boolean));
			}
			// Sets every row's SELECT to false, so the check column starts unchecked instead of
			// null.
			foreach (DataRow dr in EFTDataset.Tables["dsRegister"].Rows)
			{
				dr["Select"] = false;
			}
			gridCDSRecordListing.DataSource = EFTDataset.Tables["dsRegister"];
		}
	
		private void chkDate_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if(EFTDataset.Tables.Contains("dsRegister"))
			{
				// Picks the ticked rows by comparing the Boolean SELECT column with 'True'.
				DataRow[] drs = EFTDataset.Tables["dsRegister"].Select("SELECT = 'True'");
				if(drs.Length == 0)
				{
					System.Windows.Forms.MessageBox.Show("Please select at least one record.", "Select Record");
				}
				else
				{
					// The loop walks the array returned by Select, not the table's rows, so Delete
					// does not upset the iteration. Each row goes to AssignValue before it is
					// marked deleted.
					for(int i=0; i<drs.Length; i++)
					{
						AssignValue(drs[i]);
						drs[i].Delete();
					}
				}
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		/// <summary>
		/// Must run after Load_K1Record, because it reads K1DTLS and K1STATUS10 from CDSDataset. It
		/// updates each row of the main table in place.
		/// </summary>
		public void FormK1DutyRecord()
		{
			foreach(DataRow drs in CDSDataset.Tables[CDS_DBTableName].Rows)
			{
				MergeRowValue(drs);
			}
		}
		private void MergeRowValue(DataRow drs)
		{
			string Job_No = "";
			string condition = "";
			Job_No = drs["Job_No"].ToString();
			// Quotes in the job number are doubled, so AB'1 becomes Job_no ='AB''1' and stays a
			// valid filter expression.
			condition = " Job_no ='" + Job_No.Replace("'", "''") + "'";
			DataRow[] drDetails=CDSDataset.Tables["K1DTLS"].Select(condition);
			DataRow[] drStatus=CDSDataset.Tables["K1STATUS10"].Select(condition);

			// Only the first matching detail row and status row are used. With no match, the blank
			// placeholders from the main query remain.
			if(drDetails.Length > 0)
			{
				drs["MFT_NO"] = drDetails[0]["mft_NO"];
				drs["MFT_NO1"] = drDetails[0]["MFT_no1"];
			}
			if(drStatus.Length > 0)
			{
				drs["STATUS_CODE"] = drStatus[0]["RES_CODE"];
			}	
		}
		private void AssignValue(DataRow drs)
		{

		}
	}

}
