// Stand-in for the DevExpress grid (not served by any registry here): the GridControl is a DataGridView that
// shows the bound table through the GridView's columns; ticks of a check column reach the DataRow at once.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	public class GridLevelNode
	{
		public string RelationName;
		public List<GridLevelNode> Nodes = new List<GridLevelNode>();
	}

	public class GridControl : DataGridView
	{
		public GridLevelNode LevelTree = new GridLevelNode();
		public BaseView MainView;
		public List<RepositoryItem> RepositoryItems = new List<RepositoryItem>();
		public List<BaseView> ViewCollection = new List<BaseView>();

		public GridControl()
		{
			AutoGenerateColumns = false;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
		}

		// A click on a check box writes the tick to its DataRow at once.
		protected override void OnCellContentClick(DataGridViewCellEventArgs e)
		{
			base.OnCellContentClick(e);
			if (CurrentCell is DataGridViewCheckBoxCell && EndEdit())
				BindingContext[base.DataSource].EndCurrentEdit();
		}

		public new object DataSource
		{
			get { return base.DataSource; }
			set
			{
				// Columns are built from the GridView only while the grid has none, so columns
				// changed after the first binding never show, unlike DevExpress, where the view
				// follows its column collection.
				if (ColumnCount == 0)
					foreach (GridColumn Column in ((GridView)MainView).Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
						Columns.Add(Column.Create());
				base.DataSource = value;
			}
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public class BaseView : Component, ISupportInitialize
	{
		public string Name;
		public GridControl GridControl;
		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	/// <summary>
	/// Both options are ignored here: no filter row or group panel is ever drawn.
	/// </summary>
	public class GridOptionsView
	{
		public bool ShowAutoFilterRow;
		public bool ShowGroupPanel = true;
	}

	public class GridView : BaseView
	{
		public List<GridColumn> Columns = new List<GridColumn>();
		public GridOptionsView OptionsView = new GridOptionsView();
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class OptionsColumn
	{
		public bool AllowEdit = true;
		public bool AllowFocus = true;
		public bool ReadOnly;
	}

	public class GridColumn
	{
		public string Caption;
		public string FieldName;
		public string Name;
		public bool Visible;
		public int VisibleIndex;
		public int Width;
		public RepositoryItem ColumnEdit;
		public OptionsColumn OptionsColumn = new OptionsColumn();
		public DevExpress.Utils.FormatInfo DisplayFormat = new DevExpress.Utils.FormatInfo();

		internal DataGridViewColumn Create()
		{
			DataGridViewColumn Column = ColumnEdit is RepositoryItemCheckEdit ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
			Column.Name = Name;
			Column.DataPropertyName = FieldName;
			Column.HeaderText = Caption;
			Column.Width = Width;
			Column.ReadOnly = !OptionsColumn.AllowEdit || OptionsColumn.ReadOnly;
			Column.DefaultCellStyle.Format = DisplayFormat.FormatString;
			return Column;
		}
	}
}
