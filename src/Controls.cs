using System;
using System.Collections;
using System.Windows.Forms;
using Selvinix.Systems.Utilities;

namespace Selvinix.Systems.Controls
{
    /// <summary>Asks the screen to show its edit panel.</summary>
    public class ExpandPanelControl : Button
    {
        public event EventHandler _ExpandPanel;

        public ExpandPanelControl()
        {
            Text = "Show Panel";
            Click += (s, e) => _ExpandPanel?.Invoke(this, e);
        }
    }

    /// <summary>Asks the screen to hide its edit panel.</summary>
    public class CollapsePanelControl : Button
    {
        public event EventHandler _HidePanel;

        public CollapsePanelControl()
        {
            Text = "Hide Panel";
            Click += (s, e) => _HidePanel?.Invoke(this, e);
        }
    }

    /// <summary>
    /// The New, Save, Cancel, Delete and Print buttons of a screen. Save and Cancel raise events
    /// for the screen to handle; the others call the screen's ICRUD.
    /// </summary>
    public class ICRUDButton : FlowLayoutPanel
    {
        public event EventHandler _SaveRecord;
        public event EventHandler _CancelTransaction;

        public ICRUDButton()
        {
            Height = 32;
            Add("New", (s, e) => Screen.NewRecord());
            Add("Save", (s, e) => _SaveRecord?.Invoke(this, e));
            Add("Cancel", (s, e) => _CancelTransaction?.Invoke(this, e));
            Add("Delete", (s, e) => Screen.DeleteRecords());
            Add("Print", (s, e) => Screen.PrintRecords());
        }

        ICRUD Screen => (ICRUD)FindForm();

        void Add(string text, EventHandler click)
        {
            var button = new Button { Text = text };
            button.Click += click;
            Controls.Add(button);
        }
    }

    /// <summary>
    /// A grid whose rows a user can add to a bound list under Mono too. Mono's grid cancels a
    /// bound new row when the current cell moves inside it, and fails moving the current cell
    /// out of the new row it replaces: the cell waits in the first row's column meanwhile, and
    /// an empty list, which has no such row, is shown unbound.
    /// </summary>
    public class EditableGrid : DataGridView
    {
        static readonly bool mono = Type.GetType("Mono.Runtime") != null;

        protected override void OnDataSourceChanged(EventArgs e)
        {
            if (mono && DataSource is IList && ((IList)DataSource).Count == 0) DataSource = null;
            else base.OnDataSourceChanged(e);
        }

        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            if (mono && DataSource != null) CurrentCell = Rows[0].Cells[CurrentCell.ColumnIndex];
            base.OnUserAddedRow(e);
        }
    }
}
