/*
 * Lists cargo declarations whose response records carry a duty still to pay and are not yet
 * flagged, lets the user tick rows, and on Save writes each ticked row as a pay item to the EFT
 * database and flags it in the source store. On load, the EFT tables are read into EFTDataset, the
 * store settings for the current application key are read, and the store type picks one of three
 * loaders. Each loader merges its K1, K2 and K9 results into one table in CDSDataset, and that
 * table is bound to the grid. Save runs AssignValue, PaymentLib.SavePayItem and
 * UpdateResponseTable for each row, and the update is routed by the same store type. CDS_FieldName
 * is rewritten by the Clipper loader and the DOS update so the store connection points at each
 * declaration type's path.
 */
#region using 

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using SolvoRio.RENLEDEX.ApplInfo;

using SolvoRio.Library.DBComponents;
using SolvoRio.Library_Resources;

using SolvoRio.StandardFormTable;

using DevExpress.XtraEditors;

#endregion

namespace SolvoRio.RENLEDEX.DutyUpload
{
	public class DutyUploadList : DevExpress.XtraEditors.XtraForm 
	{
		#region private referenece field & object

		/// <summary>
		/// Store settings (type, main path, DOS paths) read in the load handler. The Clipper loader
		/// and UpdateDOSTable overwrite its type and main path before each connection is opened.
		/// </summary>
		private FieldName_CDSPath CDS_FieldName = new FieldName_CDSPath();
		private CargoDeclareSetting CDS_Module = new CargoDeclareSetting();	
		/// <summary>
		/// Assigned from CDS_FieldName in the load handler. The per-type path values are read from
		/// here when CDS_FieldName is pointed at another path.
		/// </summary>
		private FieldName_CDSPath CDS_FieldName1 = new FieldName_CDSPath();

		/// <summary>
		/// Holds the EFT tables read by LoadCDSPathRecord. It is passed by ref to
		/// GetFieldName_CDSPath and to SavePayItem.
		/// </summary>
		private DataSet EFTDataset = new DataSet();
		/// <summary>
		/// Holds the listing table named by CDS_DBTableName, which the grid shows and Save reads.
		/// On the Clipper path it also holds the per-type duty, name and detail tables.
		/// </summary>
		private DataSet CDSDataset = new DataSet();	
		/// <summary>
		/// Receives each source query's result under CDS_DBTableName before that result is merged
		/// into CDSDataset.
		/// </summary>
		private DataSet dsRecord = new DataSet();

		/// <summary>
		/// Opened by the second constructor. Dispose closes its connections.
		/// </summary>
		private DBMethods EFTDBConnect = new DBMethods();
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
		private DevExpress.XtraEditors.CheckEdit TxtSelect_Payment;
		private DevExpress.XtraGrid.Columns.GridColumn CODE_STATUS;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		/// <summary>
		/// Connection to the declaration store. Every load query and every flag update goes through
		/// it, and it is reopened whenever CDS_FieldName is pointed at another path.
		/// </summary>
		private CDS_Method CDS_Access = new CDS_Method();
		private bool ltrue = true;
		private string m_DeclType = "ALL";

		/// <summary>
		/// "CDW", "CDS", "SMKC" or empty, set by Get_CD_Version. Only the V7 loader and
		/// UpdateCDSV7Table read it.
		/// </summary>
		private string Appl_Type = "";

		/// <summary>
		/// Name of the listing table in CDSDataset. The V7 and Access queries are also opened under
		/// this name in dsRecord.
		/// </summary>
		private string CDS_DBTableName = "CDS_ALLDutyTable";
		/// <summary>
		/// Per-type tables filled by the Clipper loader and then merged into the listing table.
		/// </summary>
		private string CDS_K1DutyTable = "CDS_K1DutyTable";
		private string CDS_K2DutyTable = "CDS_K2DutyTable";
		private string CDS_K9DutyTable = "CDS_K9DutyTable";

		private PaymentLib PaymentLib = new PaymentLib();
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn_LocalTrader;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn_MFTNO;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn_MFTNo1;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region constructor

		/// <summary>
		/// Builds the controls only. No EFT connection is opened here.
		/// </summary>
		public DutyUploadList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Reports through ltrue whether the form can be used. It is false when the SystemDB
		/// connection fails or the pay item table check fails, and in both cases the controls are
		/// not built, so the caller should show the form only when ltrue is true.
		/// </summary>
		public DutyUploadList(ref bool ltrue, string DeclType)
		{
			bool bSuccess;

			bSuccess = EFTDBConnect.OpenDBConnection("SystemDB");
			if(!bSuccess)
			{
				MessageBox.Show("Fail to connect to EFT database",
					"Open EFT Connection");

				ltrue = false;
			}
			else
			{				
				// Save writes to this table, so the form is only built when it exists.
				if(!EFTDBConnect.CheckDBTable(new string[] {EFTTableName.PayItem}))
				{
					ltrue = false;
				}
				else
				{
					//
					// Required for Windows Form Designer support
					//
					InitializeComponent();

					ltrue = true;
				}
			}
		}
		#endregion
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
			this.tabListing = new DevExpress.XtraTab.XtraTabControl();
			this.CDDutyPayment = new DevExpress.XtraTab.XtraTabPage();
			this.TxtSelect_Payment = new DevExpress.XtraEditors.CheckEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.TxtSelect_Payment.Properties)).BeginInit();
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
			this.CDDutyPayment.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.CDDutyPayment.Controls.Add(this.TxtSelect_Payment);
			this.CDDutyPayment.Controls.Add(this.gridCDSRecordListing);
			this.CDDutyPayment.Name = "CDDutyPayment";
			this.CDDutyPayment.Size = new System.Drawing.Size(681, 457);
			this.CDDutyPayment.Text = "Cargo Declare - Duty";
			// 
			// TxtSelect_Payment
			// 
			this.TxtSelect_Payment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.TxtSelect_Payment.Location = new System.Drawing.Point(564, 12);
			this.TxtSelect_Payment.Name = "TxtSelect_Payment";
			this.TxtSelect_Payment.Properties.Caption = "Select All Duty";
			this.TxtSelect_Payment.Size = new System.Drawing.Size(105, 19);
			this.TxtSelect_Payment.TabIndex = 7;
			this.TxtSelect_Payment.CheckedChanged += new System.EventHandler(this.TxtSelect_Payment_CheckedChanged);
			// 
			// gridCDSRecordListing
			// 
			this.gridCDSRecordListing.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			gridLevelNode1.RelationName = "Level1";
			this.gridCDSRecordListing.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
																										   gridLevelNode1});
			this.gridCDSRecordListing.Location = new System.Drawing.Point(3, 37);
			this.gridCDSRecordListing.MainView = this.gridViewCDS;
			this.gridCDSRecordListing.Name = "gridCDSRecordListing";
			this.gridCDSRecordListing.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																														 this.repositoryItemCheckEdit1});
			this.gridCDSRecordListing.Size = new System.Drawing.Size(675, 414);
			this.gridCDSRecordListing.TabIndex = 6;
			this.gridCDSRecordListing.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																												this.gridViewCDS});
			// 
			// gridViewCDS
			// 
			this.gridViewCDS.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																							   this.Select,
																							   this.JOB_NO,
																							   this.DECL_TYPE,
																							   this.gridColumn_LocalTrader,
																							   this.gridColumn_MFTNO,
																							   this.gridColumn_MFTNo1,
																							   this.AA_REGNO,
																							   this.AA_DATE,
																							   this.AA_TIME,
																							   this.DUTY_AMT,
																							   this.CODE_STATUS});
			this.gridViewCDS.GridControl = this.gridCDSRecordListing;
			this.gridViewCDS.Name = "gridViewCDS";
			this.gridViewCDS.OptionsView.ShowAutoFilterRow = true;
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
			this.CODE_STATUS.FieldName = "STATUS";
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
			// DutyUploadList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(813, 564);
			this.Controls.Add(this.groupControl2);
			this.Controls.Add(this.groupControl1);
			this.Name = "DutyUploadList";
			this.Text = "Upload";
			this.Load += new System.EventHandler(this.frmUploadList_Load);
			((System.ComponentModel.ISupportInitialize)(this.tabListing)).EndInit();
			this.tabListing.ResumeLayout(false);
			this.CDDutyPayment.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TxtSelect_Payment.Properties)).EndInit();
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
		#region event handler

		/// <summary>
		/// The order matters: LoadCDSPathRecord fills EFTDataset before that dataset is handed to
		/// GetFieldName_CDSPath. The store type must be known before a loader is picked.
		/// </summary>
		private void frmUploadList_Load(object sender, System.EventArgs e)
		{	
			this.LoadCDSPathRecord();

			// Filter on the current application key, in SQL-style quoting, passed with EFTDataset
			// to read that application's store settings.
			string Condition = String.Concat("Appl_Key ='",GlobalParameter.ApplID,"'");
			CDS_FieldName = this.CDS_Module.GetFieldName_CDSPath(ref this.EFTDataset, Condition);
			this.CDS_FieldName1 = this.CDS_FieldName;

			// Types 2 and 3 give an empty Appl_Type. Those types do not use it.
			Appl_Type = this.Get_CD_Version(this.CDS_FieldName.CDS_Type);

			// Types 1, 4 and 5 share the V7 loader, 2 is the Access store and 3 is the Clipper
			// store. Any other type runs no loader.
			switch(this.CDS_FieldName.CDS_Type) 
			{
				case "1":
				case "4":
				case "5":
					this.LoadCDSV7RecordTable();
					break;
				case "2":
					this.LoadCDSRecordTable_Access();
					break;
				case "3":
					this.LoadCDSRecordTable_Clipper();
					break;
			}

			// An empty table is created when no query filled it (type 1, or a store that could not
			// be opened), so the grid lists nothing.
			if(!this.CDSDataset.Tables.Contains(this.CDS_DBTableName))
				this.CDSDataset.Tables.Add(this.CDS_DBTableName);

			// The check-box column is bound by the field name SELECT. When no query supplies that
			// column, it is added here as bool with every value null, which the check editor shows
			// as unchecked.
			if(!this.CDSDataset.Tables[this.CDS_DBTableName].Columns.Contains("SELECT"))
			{ 
				this.CDSDataset.Tables[this.CDS_DBTableName].Columns.Add("SELECT", typeof(bool));
			}

			// The grid is bound to the table itself, so ticks made in the grid land in the rows
			// that Save and SelectAllPayment read.
			this.gridCDSRecordListing.DataSource=this.CDSDataset.Tables[this.CDS_DBTableName];
		}

		/// <summary>
		/// Maps store type "1" to CDW, "4" to CDS and "5" to SMKC. Any other value gives an empty
		/// string.
		/// </summary>
		private string Get_CD_Version(string sType)
		{
			string sVersion ="";

			switch(sType)
			{
				case "1" :
				{
					sVersion = "CDW";
					break;
				}
				case "4" :
				{
					sVersion = "CDS";
					break;
				}
				case "5" :
				{
					sVersion = "SMKC";
					break;
				}
			}

			return sVersion;
		}
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			DataRow drs;

			// Only rows whose SELECT is true match. Rows left null or false are skipped.
			// DataTable.Select returns only current rows, so rows deleted by an earlier Save are
			// not sent again.
			System.Data.DataRow[] dr = this.CDSDataset.Tables[this.CDS_DBTableName].Select("SELECT = 'True'");

			// Each row is saved, marked uploaded in the source database, and then deleted from the
			// grid. If a save or the mark fails, the method returns at once. Rows already handled
			// stay saved and removed, and the rest stay listed.
			for(int i=0; i< dr.Length; i++)
			{				
				drs = dr[i];
				
				// Sets the PayItem fields from this row, and has to run before SavePayItem for
				// each row.
				this.AssignValue(drs);

				bool bSuccess = this.PaymentLib.SavePayItem(
					EFTTableName.PayItem,
					true,
					ref EFTDataset,
					this.EFTDBConnect);

				if(!bSuccess)
				{
					MessageBox.Show("Fail to Save PayItem table","Save Button");
					return;
				}
					

				// A failed flag update stops the loop here without a message of its own.
				if(!this.UpdateResponseTable(drs["JOB_NO"].ToString(), drs["DECL_TYPE"].ToString()))
					return;
					
				// Delete marks the row deleted, which takes it out of the grid. The changes are
				// never accepted, so the row stays in the table in the deleted state.
				drs.Delete();
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		#endregion

		#region load records

		/// <summary>
		/// Runs three queries, one for each of K1, K2 and K9. Each one puts its columns into the
		/// same shape: a constant DECL_TYPE, MFT_NO, MFT_NO1, NAME, L_TRADER and STATUS_CODE, plus
		/// every response header column. Rows qualify when the status starts with "20", the message
		/// type is "961", the duty is above zero and the paid or uploaded flag is null or false.
		/// The result is true whenever the connection opened, whatever the queries returned.
		/// </summary>
		private bool LoadCDSV7RecordTable()
		{
			bool bSuccess = false;

			string Query = "";

			// The SMKC and CDS queries run only when the connection opens, and each merge only
			// when its query succeeds.
			bSuccess = this.CDS_Access.OpenDBF_Connection(CDS_FieldName);
			if(bSuccess)
			{
				switch(this.Appl_Type) 
				{
					case "CDW":
						break;

					case "CDS":
						// For CDS, K1 takes the master and house manifest numbers, K2 takes the
						// two booking references and K9 has empty strings. The trader row used is
						// the one with TYPE '1', and the flag tested is PAYMENT.
						Query = "SELECT 'K1' AS DECL_TYPE, RH.*, RH.STATUS AS STATUS_CODE, S.Master_MFTNo AS MFT_NO, S.HOUSE_MFTNo AS MFT_NO1, T.NAME, H.Local_Trader AS L_TRADER "+
							"FROM CD1Header AS H INNER JOIN CD1JobTrader AS T ON H.BranchID = T.BranchID AND H.Job_No = T.JOB_NO INNER JOIN "+
							"CD1Shipment AS S ON H.BranchID = S.BRANCHID AND H.Job_No = S.JOB_NO INNER JOIN CD1_RespHDR AS RH ON H.Job_No = RH.JOB_NO "+
							"WHERE (T.TYPE = '1') AND (LEFT(RH.SMK_STATUS, 2) = '20') AND (RH.MSG_TYPE = '961') AND (RH.DUTY_AMT > 0) AND "+
							"(RH.PAYMENT IS NULL OR RH.PAYMENT = 'false')";
						
						// Each OpenTable writes into dsRecord under the same table name.
						// MergeSMKRecord uses MissingSchemaAction.Add, so columns found only in a
						// later query are added to the listing table.
						bSuccess = this.CDS_Access.OpenTable(this.CDS_DBTableName, Query, ref this.dsRecord);
						if(bSuccess)
							this.MergeSMKRecord(this.dsRecord.Tables[this.CDS_DBTableName]);
						
						
						Query = 
							"SELECT 'K2' AS DECL_TYPE, RH.*, RH.STATUS AS STATUS_CODE, S.BOOK_REFNo1 AS MFT_NO, S.BOOK_REFNo2 AS MFT_NO1, T.NAME, H.Local_Trader AS L_TRADER "+
							"FROM CD2Header AS H INNER JOIN CD2JobTrader AS T ON H.BranchID = T.BranchID AND H.Job_No = T.JOB_NO INNER JOIN "+
							"CD2Shipment AS S ON H.BranchID = S.BRANCHID AND H.Job_No = S.JOB_NO INNER JOIN CD2_RespHDR AS RH ON H.Job_No = RH.JOB_NO "+
							"WHERE (T.TYPE = '1') AND (LEFT(RH.SMK_STATUS, 2) = '20') AND (RH.MSG_TYPE = '961') AND (RH.DUTY_AMT > 0) AND "+
							"(RH.PAYMENT IS NULL OR RH.PAYMENT = 'false')";

						bSuccess = this.CDS_Access.OpenTable(this.CDS_DBTableName, Query, ref this.dsRecord);
						if(bSuccess)
							this.MergeSMKRecord(this.dsRecord.Tables[this.CDS_DBTableName]);
						

						Query = 
							"SELECT 'K9' AS DECL_TYPE, RH.*, RH.STATUS AS STATUS_CODE, '' AS MFT_NO, '' AS MFT_NO1, T.NAME, H.Local_Trader AS L_TRADER "+
							"FROM CD9Header AS H INNER JOIN CD9JobTrader AS T ON H.BranchID = T.BranchID AND H.Job_No = T.JOB_NO INNER JOIN "+
							"CD9Shipment AS S ON H.BranchID = S.BRANCHID AND H.Job_No = S.JOB_NO INNER JOIN CD9_RespHDR AS RH ON H.Job_No = RH.JOB_NO "+
							"WHERE (T.TYPE = '1') AND (LEFT(RH.SMK_STATUS, 2) = '20') AND (RH.MSG_TYPE = '961') AND (RH.DUTY_AMT > 0) AND "+
							"(RH.PAYMENT IS NULL OR RH.PAYMENT = 'false')";

						bSuccess = this.CDS_Access.OpenTable(this.CDS_DBTableName, Query, ref this.dsRecord);
						if(bSuccess)
							this.MergeSMKRecord(this.dsRecord.Tables[this.CDS_DBTableName]);


						break;
					
					case "SMKC":
						// For SMKC, all types share JOBFILE, JOBTRD, SEAFILE and RESPONSE, joined
						// on branch and job number. The trader CATEGORY and SMK_TYPE, and the
						// RESPONSE DECL_TYPE of CD1, CD2 or CD9, select the type, and the flag
						// tested is UPLOAD.
						Query = "SELECT 'K1' AS DECL_TYPE, RH.*, RH.STATUS AS STATUS_CODE, S.OCEAN_BL AS MFT_NO, S.HOUSE_BL AS MFT_NO1, T.NAME, H.L_Trader AS L_TRADER "+
							"FROM JOBFILE AS H INNER JOIN JOBTRD AS T ON H.Branch = T.Branch AND H.Job_No = T.JOB_NO INNER JOIN "+
							"SEAFILE AS S ON H.Branch = S.BRANCH AND H.Job_No = S.JOB_NO INNER JOIN RESPONSE AS RH ON H.Branch = RH.Branch AND H.Job_No = RH.JOB_NO "+
							"WHERE (T.CATEGORY = '1') AND (T.SMK_TYPE = 'K1') AND (LEFT(RH.STATUS, 2) = '20') AND (RH.MSG_TYPE = '961') AND (RH.DUTY_AMT > 0) AND "+
							"(RH.UPLOAD IS NULL OR RH.UPLOAD = 'false') AND (RH.DECL_TYPE = 'CD1')";
						
						bSuccess = this.CDS_Access.OpenTable(this.CDS_DBTableName, Query, ref this.dsRecord);
						if(bSuccess)
							this.MergeSMKRecord(this.dsRecord.Tables[this.CDS_DBTableName]);
						
						
						Query = 
							"SELECT 'K2' AS DECL_TYPE, RH.*, RH.STATUS AS STATUS_CODE, S.OCEAN_BL AS MFT_NO, S.HOUSE_BL AS MFT_NO1, T.NAME, H.L_Trader AS L_TRADER "+
							"FROM JOBFILE AS H INNER JOIN JOBTRD AS T ON H.Branch = T.Branch AND H.Job_No = T.JOB_NO INNER JOIN "+
							"SEAFILE AS S ON H.Branch = S.BRANCH AND H.Job_No = S.JOB_NO INNER JOIN RESPONSE AS RH ON H.Branch = RH.Branch AND H.Job_No = RH.JOB_NO "+
							"WHERE (T.CATEGORY = '2') AND (T.SMK_TYPE = 'K2') AND (LEFT(RH.STATUS, 2) = '20') AND (RH.MSG_TYPE = '961') AND (RH.DUTY_AMT > 0) AND "+
							"(RH.UPLOAD IS NULL OR RH.UPLOAD = 'false') AND (RH.DECL_TYPE = 'CD2')";

						bSuccess = this.CDS_Access.OpenTable(this.CDS_DBTableName, Query, ref this.dsRecord);
						if(bSuccess)
							this.MergeSMKRecord(this.dsRecord.Tables[this.CDS_DBTableName]);
						

						Query = 
							"SELECT 'K9' AS DECL_TYPE, RH.*, RH.STATUS AS STATUS_CODE, S.OCEAN_BL AS MFT_NO, S.HOUSE_BL AS MFT_NO1, T.NAME, H.L_Trader AS L_TRADER "+
							"FROM JOBFILE AS H INNER JOIN JOBTRD AS T ON H.Branch = T.Branch AND H.Job_No = T.JOB_NO INNER JOIN "+
							"SEAFILE AS S ON H.Branch = S.BRANCH AND H.Job_No = S.JOB_NO INNER JOIN RESPONSE AS RH ON H.Branch = RH.Branch AND H.Job_No = RH.JOB_NO "+
							"WHERE (T.CATEGORY = '9') AND (T.SMK_TYPE = 'K9') AND (LEFT(RH.STATUS, 2) = '20') AND (RH.MSG_TYPE = '961') AND (RH.DUTY_AMT > 0) AND "+
							"(RH.UPLOAD IS NULL OR RH.UPLOAD = 'false') AND (RH.DECL_TYPE = 'CD9')";

						bSuccess = this.CDS_Access.OpenTable(this.CDS_DBTableName, Query, ref this.dsRecord);
						if(bSuccess)
							this.MergeSMKRecord(this.dsRecord.Tables[this.CDS_DBTableName]);
						

						break;

					default:
						break;
				}
				bSuccess = true;
			}
			return bSuccess;
		}

		/// <summary>
		/// Nothing is loaded when the store connection cannot be opened, so the grid stays empty.
		/// </summary>
		private void LoadCDSRecordTable_Access()
		{
			if(this.CDS_Access.OpenDBF_Connection(this.CDS_FieldName))
			{
				this.LoadAccess_DutyRecord();
			}

		}

		/// <summary>
		/// Queries ResponseK1, K2 and K9 with left outer joins on job number only. The WHERE tests
		/// on JOBTRD drop header rows with no matching trader, as an inner join would. Each result
		/// that loads is merged, and a failed query just leaves its type out.
		/// </summary>
		private bool LoadAccess_DutyRecord()
		{
			string Query ="";

			Query = "Select 'K1' as DECL_TYPE, SMKSea.Ocean_BL as MFT_NO, SMKSea.HOUSE_BL as MFT_NO1,  H.*, JobTrd.NAME as NAME, JobFile.L_TRADER as L_TRADER "+
				"from ((ResponseK1 H "+
				" left outer Join JobTrd on H.Job_no = JobTrd.JOB_NO) "+
				" left outer Join JobFile on H.Job_no = JobFile.JOB_NO) "+
				" left outer Join SMKSea on H.Job_no = SMKSea.JOB_NO "+
				" WHERE left(H.status,2) = '20' and H.Msg_Type = '961' "+
				" AND H.DUTY_AMT > 0 AND JOBTRD.SMK_TYPE = 'K1' AND JOBTRD.CATEGORY = '2' "+
				" AND (H.UPLOAD IS NULL OR H.UPLOAD = 0)";
			if(this.CDS_Access.OpenTable(this.CDS_DBTableName, Query, ref this.dsRecord))
				MergeDataset();

			// For K2, the two booking references fill MFT_NO and MFT_NO1.
			Query = "Select 'K2' as DECL_TYPE, SMKSea.BK_REF1 as MFT_NO, SMKSea.BK_REF2 as MFT_NO1, " +
				" H.*, JobTrd.NAME as NAME, JobFile.L_TRADER as L_TRADER " +				
				"from ((ResponseK2 H "+			
				" left outer Join JobTrd on H.Job_no = JobTrd.JOB_NO) "+
				" left outer Join JobFile on H.Job_no = JobFile.JOB_NO) "+
				" left outer Join SMKSea on H.Job_no = SMKSea.JOB_NO "+
				" WHERE left(H.status,2) = '20' and H.Msg_Type = '961' "+
				" AND H.DUTY_AMT > 0 AND JOBTRD.SMK_TYPE = 'K2' AND JOBTRD.CATEGORY = '2' "+
				" AND (H.UPLOAD IS NULL OR H.UPLOAD = 0)";

			if(this.CDS_Access.OpenTable(this.CDS_DBTableName, Query, ref this.dsRecord))
				MergeDataset();

			Query = "Select 'K9' as DECL_TYPE, SMKSea.Ocean_BL as MFT_NO, SMKSea.HOUSE_BL as MFT_NO1, "+
				" H.*, JobTrd.NAME as NAME, JobFile.L_TRADER as L_TRADER "+ 
				"from ((ResponseK9 H "+
				" left outer Join JobTrd on H.Job_no = JobTrd.JOB_NO) "+
				" left outer Join JobFile on H.Job_no = JobFile.JOB_NO) "+
				" left outer Join SMKSea on H.Job_no = SMKSea.JOB_NO "+
				" WHERE left(H.status,2) = '20' and H.Msg_Type = '961' "+
				" AND H.DUTY_AMT > 0 AND JOBTRD.SMK_TYPE = 'K9' AND JOBTRD.CATEGORY = '2' "+
				" AND (H.UPLOAD IS NULL OR H.UPLOAD = 0)";
			
			if(this.CDS_Access.OpenTable(this.CDS_DBTableName, Query, ref this.dsRecord))
				MergeDataset();

			return true;
		}

		/// <summary>
		/// Reads the whole OtherPara and pay item tables into EFTDataset. It returns false at the
		/// first read that fails, without a message. An exception is shown in a message box.
		/// </summary>
		private bool LoadCDSPathRecord()
		{
			bool bSuccess = false;

			string Query = "";
			string TableName = StandardFormTable.TableName.OtherPara;
		
			try
			{
				Query = String.Concat("Select * from ", TableName);
				bSuccess = this.EFTDBConnect.GetTableRecords(TableName, Query,ref this.EFTDataset); 
				if(!bSuccess)
				{
					return false;
				}
					
				Query = String.Concat("Select * from ", EFTTableName.PayItem);
				bSuccess = this.EFTDBConnect.GetTableRecords(EFTTableName.PayItem, Query, ref EFTDataset); 
				if(!bSuccess)
				{
					return false;
				}
				
				bSuccess = true;
				return bSuccess;
			}
			catch(System.Exception e) 
			{
				MessageBox.Show(e.Source + "\n" +e.Message,"LoadTable");
				return bSuccess;
			}
		}
		
		#endregion

		#region Load Clipper Record

		/// <summary>
		/// K1 files are read from the main path, K2 from DOSPath1 and K9 from DOSPath2. Each block
		/// sets the type to "3" and points the main path at its files before opening the
		/// connection, so the queries that follow read that path. A path left empty skips its type.
		/// </summary>
		private bool LoadCDSRecordTable_Clipper()
		{
			bool bSuccess = false;

			if(this.CDS_FieldName.CDS_MainPath != "")
			{
				this.CDS_FieldName.CDS_Type = "3";
				this.CDS_Access.OpenDBF_Connection(this.CDS_FieldName);

				this.Load_K1Record();
				this.FormK1DutyRecord();
			}

			if(this.CDS_FieldName.CDS_DOSPath1 != "")
			{
				this.CDS_FieldName.CDS_Type = "3";
				// Read from CDS_FieldName1 because CDS_FieldName.CDS_MainPath is the value being
				// overwritten.
				this.CDS_FieldName.CDS_MainPath = this.CDS_FieldName1.CDS_DOSPath1;
				this.CDS_Access.OpenDBF_Connection(this.CDS_FieldName);

				this.Load_K2Record();
				this.FormK2DutyRecord();
			}

			if(this.CDS_FieldName.CDS_DOSPath2 != "")
			{
				this.CDS_FieldName.CDS_Type = "3";
				this.CDS_FieldName.CDS_MainPath = this.CDS_FieldName1.CDS_DOSPath2;
				this.CDS_Access.OpenDBF_Connection(this.CDS_FieldName);

				this.Load_K9Record();
				this.FormK9DutyRecord();
			}
			// The merge target has to exist before any per-type table can be merged into it.
			if(!this.CDSDataset.Tables.Contains(this.CDS_DBTableName))
				this.CDSDataset.Tables.Add(this.CDS_DBTableName);
			
			// A type whose path was empty has no table and is not merged.
			if(this.CDSDataset.Tables.Contains(this.CDS_K1DutyTable))
				this.CDSDataset.Tables[this.CDS_DBTableName].Merge(this.CDSDataset.Tables[this.CDS_K1DutyTable]);
			
			if(this.CDSDataset.Tables.Contains(this.CDS_K2DutyTable))
				this.CDSDataset.Tables[this.CDS_DBTableName].Merge(this.CDSDataset.Tables[this.CDS_K2DutyTable]);
		
			if(this.CDSDataset.Tables.Contains(this.CDS_K9DutyTable))
				this.CDSDataset.Tables[this.CDS_DBTableName].Merge(this.CDSDataset.Tables[this.CDS_K9DutyTable]);

			return bSuccess;
		}
		
		/// <summary>
		/// The main query adds single-space placeholders for MFT_NO, MFT_NO1, NAME and L_TRADER, so
		/// those columns exist before FormK1DutyRecord fills them. The name table takes traders of
		/// type '2', and the detail table takes the manifest numbers and local trader. OpenTable
		/// results are not checked, and the method always returns true.
		/// </summary>
		private bool Load_K1Record()
		{
			string Query = "Select DISTINCT 'K1' as DECL_TYPE, ' ' as MFT_NO, ' ' as MFT_NO1, ' ' as NAME, ' ' as L_TRADER, " +
				" H.*, RK1STT.RES_CODE AS STATUS_CODE " +
				"from RESHDRK1 H " +
				" left outer Join Rk1Stt on Rk1stt.Job_no = H.JOB_NO " +
				" WHERE rk1stt.res_code = '20' and H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT =false";

			this.CDS_Access.OpenTable(this.CDS_K1DutyTable, Query, ref this.CDSDataset);

			Query = "Select 'K1' as DECL_TYPE, C1TRADER.NAME, " +
				" H.* from RESHDRK1 H " +
				" left outer Join c1trader on c1trader.Job_no = H.JOB_NO " +
				" WHERE c1trader.type = '2' and H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT = false ";

			this.CDS_Access.OpenTable("K1Name", Query, ref this.CDSDataset);
					
			Query = "Select 'K1' as DECL_TYPE, H.JOB_NO, C1DTLS.MFT_NO, C1DTLS.MFT_NO1, C1DTLS.LOCAL_T from RESHDRK1 H " +
				" left outer Join c1dtls on c1dtls.Job_no = H.JOB_NO " +
				" WHERE H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT =false ";

			this.CDS_Access.OpenTable("K1DTLS", Query, ref this.CDSDataset);

			return true;
		}
		/// <summary>
		/// Same layout as Load_K1Record, but the detail table takes BLNO and BLNO1 in place of the
		/// manifest numbers.
		/// </summary>
		private bool Load_K2Record()
		{
			string Query = "Select DISTINCT 'K2' as DECL_TYPE, ' ' as MFT_NO, ' ' as MFT_NO1, ' ' as NAME, ' ' as L_TRADER, " +
				" H.*, RestrxK2.RES_CODE AS STATUS_CODE " +
				"from RESHDRK2 H " +
				" left outer Join RestrxK2 on RestrxK2.Job_no = H.JOB_NO " +
				" WHERE RestrxK2.res_code = '20' and H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT =false ";

			this.CDS_Access.OpenTable(this.CDS_K2DutyTable, Query, ref this.CDSDataset);

			Query = "Select 'K2' as DECL_TYPE, C2TRADER.NAME, " +
				" H.* from RESHDRK2 H " +
				" left outer Join c2trader on c2trader.Job_no = H.JOB_NO " +
				" WHERE c2trader.type = '2' and H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT = false ";

			this.CDS_Access.OpenTable("K2Name", Query, ref this.CDSDataset);
					
			Query = "Select 'K2' as DECL_TYPE, H.JOB_NO, C2DTLS.BLNO, C2DTLS.BLNO1, C2DTLS.LOCAL_T from RESHDRK2 H " +
				" left outer Join C2DTLS on C2DTLS.Job_no = H.JOB_NO " +
				" WHERE H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT = false ";

			this.CDS_Access.OpenTable("K2DTLS", Query, ref this.CDSDataset);

			return true;
		}
		/// <summary>
		/// The K9 detail table carries only LOCAL_T, so MFT_NO and MFT_NO1 keep their single-space
		/// placeholders.
		/// </summary>
		private bool Load_K9Record()
		{
			string Query = "Select DISTINCT 'K9' as DECL_TYPE, ' ' as MFT_NO, ' ' as MFT_NO1, ' ' as NAME, ' ' as L_TRADER, " +
				" H.*, RK9TRX.RES_CODE AS STATUS_CODE " +
				"from RESHDRK9 H " +
				" left outer Join RK9TRX on RK9TRX.Job_no = H.JOB_NO " +
				" WHERE RK9TRX.res_code = '20' and H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT =false ";

			this.CDS_Access.OpenTable(this.CDS_K9DutyTable, Query, ref this.CDSDataset);

			Query = "Select 'K9' as DECL_TYPE, C9TRADER.NAME, " +
				" H.* from RESHDRK9 H " +
				" left outer Join c9trader on c9trader.Job_no = H.JOB_NO " +
				" WHERE c9trader.type = '2' and H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT =false ";

			this.CDS_Access.OpenTable("K9Name", Query, ref this.CDSDataset);
					
			Query = "Select 'K9' as DECL_TYPE, H.JOB_NO, C9DTLS.LOCAL_T from RESHDRK9 H " +
				" left outer Join c9dtls on c9dtls.Job_no = H.JOB_NO " +
				" WHERE H.Msg_Type = '961' and H.DUTY_AMT > 0 AND H.PAYMENT =false ";

			this.CDS_Access.OpenTable("K9DTLS", Query, ref this.CDSDataset);

			return true;
		}
		/// <summary>
		/// Must run after Load_K1Record, which creates the K1DTLS and K1Name tables that each row
		/// is looked up in.
		/// </summary>
		private void FormK1DutyRecord()
		{
			foreach (DataRow dr in this.CDSDataset.Tables[this.CDS_K1DutyTable].Rows)
			{
				this.MergeK1RowValue(dr);
			}
		}
		/// <summary>
		/// Looks up the row's job number in the detail and name tables with a DataTable.Select
		/// filter, using EscapeQuote. For job A'12 the filter is Job_no ='A''12'. The first detail
		/// match fills both manifest numbers and the local trader, and the first name match fills
		/// NAME. With no match the placeholders stay. Column names are matched without regard to
		/// case, so "mft_NO" finds MFT_NO.
		/// </summary>
		private void MergeK1RowValue(System.Data.DataRow drs)
		{
			string condition = "";
			string Job_No="";

			Job_No = drs["Job_No"].ToString();

			condition = " Job_no ='"+EscapeQuote(Job_No)+"'";

			System.Data.DataRow[] drDetails;
			System.Data.DataRow[] drNames;
			drDetails = this.CDSDataset.Tables["K1DTLS"].Select(condition);
			drNames = this.CDSDataset.Tables["K1Name"].Select(condition);
			
			if(drDetails.Length > 0)
			{				
				drs["MFT_NO"] = drDetails[0]["mft_NO"];
				drs["MFT_NO1"] = drDetails[0]["MFT_no1"];
				drs["L_TRADER"] = drDetails[0]["LOCAL_T"];
			}
			if(drNames.Length > 0)
			{
				drs["NAME"] = drNames[0]["NAME"];
			}
				
		}
		private void FormK2DutyRecord()
		{
			foreach (DataRow dr in this.CDSDataset.Tables[this.CDS_K2DutyTable].Rows)
			{
				this.MergeK2RowValue(dr);
			}
		}
		/// <summary>
		/// Like MergeK1RowValue, but BLNO and BLNO1 fill MFT_NO and MFT_NO1.
		/// </summary>
		private void MergeK2RowValue(System.Data.DataRow drs)
		{
			string condition = "";
			string Job_No="";

			Job_No = drs["Job_No"].ToString();

			condition = " Job_no ='"+EscapeQuote(Job_No)+"'";

			System.Data.DataRow[] drDetails;
			System.Data.DataRow[] drNames;
			drDetails = this.CDSDataset.Tables["K2DTLS"].Select(condition);
			drNames = this.CDSDataset.Tables["K2Name"].Select(condition);
			
			if(drDetails.Length > 0)
			{
				drs["MFT_NO"] = drDetails[0]["BLNO"];
				drs["MFT_NO1"] = drDetails[0]["BLNO1"];
				drs["L_TRADER"] = drDetails[0]["LOCAL_T"];
			}
			if(drNames.Length > 0)
			{
				drs["NAME"] = drNames[0]["NAME"];
			}
				
		}
		private void FormK9DutyRecord()
		{
			foreach (DataRow dr in this.CDSDataset.Tables[this.CDS_K9DutyTable].Rows)
			{
				this.MergeK9RowValue(dr);
			}
		}
		/// <summary>
		/// Only L_TRADER and NAME are filled, since the K9 detail table has no document numbers.
		/// </summary>
		private void MergeK9RowValue(System.Data.DataRow drs)
		{
			string condition = "";
			string Job_No="";

			Job_No = drs["Job_No"].ToString();

			condition = " Job_no ='"+EscapeQuote(Job_No)+"'";

			System.Data.DataRow[] drDetails;
			System.Data.DataRow[] drNames;
			drDetails = this.CDSDataset.Tables["K9DTLS"].Select(condition);
			drNames = this.CDSDataset.Tables["K9Name"].Select(condition);
			
			if(drDetails.Length > 0)
			{
				drs["L_TRADER"] = drDetails[0]["LOCAL_T"];
			}
			if(drNames.Length > 0)
			{
				drs["NAME"] = drNames[0]["NAME"];
			}

		}
		#endregion

		#region process for payment

		/// <summary>
		/// On the first call, the listing table is created as a clone of dsRecord's schema. The
		/// merge adds any new columns. Reset then clears dsRecord, so the next query fills an empty
		/// dataset.
		/// </summary>
		private void MergeDataset()
		{
			if(!CDSDataset.Tables.Contains(CDS_DBTableName))
				CDSDataset.Tables.Add(dsRecord.Tables[CDS_DBTableName].Clone());
				
			CDSDataset.Tables[CDS_DBTableName].Merge(dsRecord.Tables[CDS_DBTableName],false, MissingSchemaAction.Add);	
			dsRecord.Reset();
		}
		/// <summary>
		/// Creates an empty listing table when none exists. The first merge then brings in every
		/// column of the source.
		/// </summary>
		private void MergeSMKRecord(DataTable dtSource)
		{
			if(!CDSDataset.Tables.Contains(CDS_DBTableName))
				CDSDataset.Tables.Add(CDS_DBTableName);
				
			CDSDataset.Tables[CDS_DBTableName].Merge(dtSource,false, MissingSchemaAction.Add);			
		}		
	
		/// <summary>
		/// Copies the row into the PayItem fields, with the text values trimmed. A DBNull date or
		/// duty amount makes Convert throw InvalidCastException.
		/// </summary>
		private void AssignValue(DataRow drs)
		{			
			PayItem.Job_No = drs["JOB_NO"].ToString().Trim();
			PayItem.Decl_Type = drs["DECL_TYPE"].ToString().Trim();
			PayItem.Reg_No = drs["AA_REGNO"].ToString().Trim();
			PayItem.Consignee = drs["L_TRADER"].ToString().Trim();
			PayItem.Cons_Name = drs["NAME"].ToString().Trim();
			PayItem.Reg_Date = Convert.ToDateTime(drs["AA_DATE"]);
			
			PayItem.Amount = Convert.ToDouble(drs["DUTY_AMT"]);
		}

		/// <summary>
		/// Doubles single quotes for SQL literals and DataTable.Select filters, so "A'B" becomes
		/// "A''B". Null stays null.
		/// </summary>
		private static string EscapeQuote(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Routes by store type using the same grouping as the load handler. Any other type returns
		/// false, which stops Save.
		/// </summary>
		private bool UpdateResponseTable(string JobNo, string DeclType)
		{
			bool bSuccess = false;
			switch(this.CDS_FieldName.CDS_Type) 
			{
				case "1":
				case "4":
				case "5":
					bSuccess = this.UpdateCDSV7Table(JobNo, DeclType);
					break;
				case "2":
					bSuccess = this.UpdateAccessTable(JobNo, DeclType);
					break;
				case "3":
					bSuccess = this.UpdateDOSTable(JobNo, DeclType);
					break;
			}
			return bSuccess;
		}		

		/// <summary>
		/// Under CDS, the K type picks the CD1, CD2 or CD9 response header table and the PAYMENT
		/// column. Under SMKC, the RESPONSE table and UPLOAD column are used.
		/// </summary>
		private bool UpdateCDSV7Table(string JobNo, string DeclType)
		{
			bool bSuccess = false;
			string TableName = "";
			string ColumnName ="";
			string TypeFilter = "";
			string CommandString = "";

			switch(this.Appl_Type) 
			{
				case "CDW":
					break;

				case "CDS":
					switch(DeclType)
					{
						case "K1" :
						{
							TableName = "CD1_RespHDR";
							ColumnName = "PAYMENT";
							break;
						}
						case "K2" :
						{
							TableName = "CD2_RespHDR";
							ColumnName = "PAYMENT";
							break;
						}
						case "K9" :
						{
							TableName = "CD9_RespHDR";
							ColumnName = "PAYMENT";
							break;
						}
					}
					break;
				
				case "SMKC":

					// SMKC keeps all declaration types in one RESPONSE table, so DeclType does not
					// choose the table here, only the row by its DECL_TYPE.
					TableName = "RESPONSE";
					ColumnName = "UPLOAD";										
					switch(DeclType)
					{
						case "K1" :
						{
							TypeFilter = " AND DECL_TYPE = 'CD1'";
							break;
						}
						case "K2" :
						{
							TypeFilter = " AND DECL_TYPE = 'CD2'";
							break;
						}
						case "K9" :
						{
							TypeFilter = " AND DECL_TYPE = 'CD9'";
							break;
						}
					}
					break;
				

				default:
					break;
			}

			// The column is set to '1'. The load queries list only rows where this column is null
			// or false, so a flagged declaration is not listed again. The update matches on JOB_NO,
			// and on SMKC on the declaration type too.
			CommandString = "UPDATE "+ TableName + 
							" SET "+ ColumnName + " = '1'" + 
							" WHERE JOB_NO = '" + EscapeQuote(JobNo) + "'" + TypeFilter;

			// For K2 under CDS with job J1, the command is UPDATE CD2_RespHDR SET PAYMENT = '1'
			// WHERE JOB_NO = 'J1'.
			bSuccess = this.CDS_Access.ExecuteNonQuery(CommandString);

			return bSuccess;
		}

		/// <summary>
		/// Sets UPLOAD in ResponseK1, K2 or K9, matched on job number only. For K1 and job J1 the
		/// command is UPDATE RESPONSEK1 SET UPLOAD = '1' WHERE JOB_NO = 'J1'.
		/// </summary>
		private bool UpdateAccessTable(string JobNo, string DeclType)
		{			
			bool bSuccess = false;
			string TableName = "";

			switch(DeclType)
			{
				case "K1" :
				{
					TableName = "RESPONSEK1";
					break;
				}
				case "K2" :
				{
					TableName = "RESPONSEK2";
					break;
				}
				case "K9" :
				{
					TableName = "RESPONSEK9";
					break;
				}				
			}

			string CommandString = "UPDATE "+ TableName + 
				" SET UPLOAD = '1'" + 
				" WHERE JOB_NO = '" + EscapeQuote(JobNo) + "'";

			bSuccess = this.CDS_Access.ExecuteNonQuery(CommandString);

			return bSuccess;
		}

		/// <summary>
		/// Each type's files live under their own path, as in the Clipper loader: K1 under the main
		/// path, K2 under DOSPath1 and K9 under DOSPath2. The connection is reopened on that path
		/// for every call, and CDS_FieldName is left pointing at the last path used.
		/// </summary>
		private bool UpdateDOSTable(string JobNo, string DeclType)
		{			
			bool bSuccess = false;
			string TableName = "";
			this.CDS_FieldName.CDS_Type = "3";

			switch(DeclType)
			{
				case "K1" :
				{
					TableName = "RESHDRK1";
					this.CDS_FieldName.CDS_MainPath = CDS_FieldName1.CDS_MainPath;
					break;
				}
				case "K2" :
				{
					TableName = "RESHDRK2";
					this.CDS_FieldName.CDS_MainPath = CDS_FieldName1.CDS_DOSPath1;
					break;
				}
				case "K9" :
				{
					TableName = "RESHDRK9";
					this.CDS_FieldName.CDS_MainPath = CDS_FieldName1.CDS_DOSPath2;
					break;
				}				
			}
			this.CDS_Access.OpenDBF_Connection(this.CDS_FieldName);

			string CommandString = "UPDATE "+ TableName + 
				" SET PAYMENT = '1'" + 
				" WHERE JOB_NO = '" + EscapeQuote(JobNo) + "'";

			bSuccess = this.CDS_Access.ExecuteNonQuery(CommandString);

			return bSuccess;
		}



		#endregion		

		#region select all

		/// <summary>
		/// Ticks or clears every listed row according to the check box. Because the grid is bound
		/// to the table, the grid shows the change.
		/// </summary>
		private void TxtSelect_Payment_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.TxtSelect_Payment.Checked == true)
			{				
				SelectAllPayment(true);
			}
			else
			{
				SelectAllPayment(false);
			}
		}

		/// <summary>
		/// Sets every row still listed (rows removed by a Save are left out), including rows hidden
		/// by the grid's auto filter row. Rows hidden that way are then saved too.
		/// </summary>
		private void SelectAllPayment(bool lTrue)
		{
			if(this.CDSDataset.Tables[CDS_DBTableName].Rows.Count>0)
			{
				// Select() with no filter returns only current rows. This matters because setting
				// a value on a deleted row throws DeletedRowInaccessibleException.
				foreach (System.Data.DataRow dr in this.CDSDataset.Tables[CDS_DBTableName].Select())
				{
					dr["SELECT"] = lTrue;
				}
			}
		}

		#endregion

	}
}
