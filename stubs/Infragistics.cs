// Stand-in for the Infragistics UltraGrid and UltraCombo, which cannot be had here: the members
// the supplier screen calls, on the standard DataGridView and ComboBox.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGrid : DataGridView
    {
        public event EventHandler<InitializeLayoutEventArgs> InitializeLayout;
        public event EventHandler<DoubleClickRowEventArgs> DoubleClickRow;
        public event EventHandler<BeforeRowsDeletedEventArgs> BeforeRowsDeleted;

        public UltraGrid()
        {
            AllowUserToAddRows = false;
            ReadOnly = true;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            CellDoubleClick += (s, e) => DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(Row(e.RowIndex)));
        }

        /// <summary>The Delete key on a row asks the handlers of BeforeRowsDeleted first.</summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            var args = new BeforeRowsDeletedEventArgs();
            if (e.KeyCode == Keys.Delete && CurrentRow != null) BeforeRowsDeleted?.Invoke(this, args);
            return args.Cancel || base.ProcessDataGridViewKey(e);
        }

        public UltraGridRow ActiveRow => CurrentRow == null ? null : Row(CurrentRow.Index);

        /// <summary>
        /// In this stub, dataMember and both hide flags are ignored and dataSource is bound whole;
        /// UltraGrid uses dataMember to choose the list within the source and the flags to hide new
        /// columns and bands.
        /// </summary>
        public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns, bool hideNewBands)
        {
            DataSource = dataSource;
            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs());
        }

        UltraGridRow Row(int index) => new UltraGridRow(index, index < 0 ? null : Rows[index].DataBoundItem);
    }

    public class UltraCombo : ComboBox
    {
        bool binding;

        public event EventHandler ValueChanged;

        public UltraCombo()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            SelectedIndexChanged += (s, e) => { if (!binding) ValueChanged?.Invoke(this, e); };
        }

        /// <summary>The chosen item's ValueMember; a value that matches no item selects nothing.</summary>
        public object Value
        {
            get => SelectedIndex < 0 ? null : SelectedValue;
            set
            {
                int i = Items.Count - 1;
                while (i >= 0 && !Equals(FilterItemOnProperty(Items[i], ValueMember), value)) i--;
                SelectedIndex = i;
            }
        }

        public UltraGridRow SelectedRow => SelectedIndex < 0 ? null : new UltraGridRow(SelectedIndex, SelectedItem);

        /// <summary>Lists the items with none chosen.</summary>
        public void SetDataBinding(object dataSource, string dataMember)
        {
            binding = true;
            DataSource = dataSource;
            SelectedIndex = -1;
            binding = false;
        }
    }

    public class UltraGridRow
    {
        public UltraGridRow(int index, object listObject)
        {
            Index = index;
            ListObject = listObject;
        }

        public int Index { get; }
        public object ListObject { get; }
    }

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; }
    }

    public class BeforeRowsDeletedEventArgs : CancelEventArgs { }

    public class InitializeLayoutEventArgs : EventArgs { }
}
