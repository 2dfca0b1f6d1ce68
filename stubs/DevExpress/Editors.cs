// Stand-in for the DevExpress control suite (not served by any registry here): thin subclasses of the
// Windows Forms controls, with only the members that DutyUploadList and Upload10List call.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum FormatType { None, Numeric, DateTime, Custom }

	public class FormatInfo
	{
		public string FormatString = "";
		public FormatType FormatType;
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum StyleIndeterminate { Inactive, Unchecked, Checked }
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		public bool AutoHeight;
		public string Name;
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		internal Control Owner;
		/// <summary>
		/// NullStyle is only stored and has no effect on the CheckBox, while in DevExpress it sets
		/// how a null value is drawn; Caption can only be set.
		/// </summary>
		public DevExpress.XtraEditors.Controls.StyleIndeterminate NullStyle;
		public string Caption { set { if (Owner != null) Owner.Text = value; } }
	}
}

namespace DevExpress.XtraEditors
{
	public class XtraForm : Form { }

	public class SimpleButton : Button { }

	public class GroupControl : GroupBox, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class CheckEdit : CheckBox
	{
		public Repository.RepositoryItemCheckEdit Properties = new Repository.RepositoryItemCheckEdit();
		public CheckEdit() { Properties.Owner = this; }
	}
}

namespace DevExpress.XtraTab
{
	public class XtraTabPage : TabPage { }

	public class XtraTabControl : TabControl, ISupportInitialize
	{
		public XtraTabPage SelectedTabPage { get { return (XtraTabPage)SelectedTab; } set { SelectedTab = value; } }
		public void BeginInit() { }
		public void EndInit() { }
	}
}
