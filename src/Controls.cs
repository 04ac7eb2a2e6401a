using System;
using System.Collections;
using System.ComponentModel;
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
    /// A grid whose rows a user can add to a list it shows. Mono's grid cannot add rows to a
    /// bound list (it fails, or types into the row above), so under Mono the list's items are
    /// copied into unbound rows, column by column.
    /// </summary>
    public class EditableGrid : DataGridView
    {
        protected override void OnDataSourceChanged(EventArgs e)
        {
            var list = DataSource as IList;
            if (list == null || Type.GetType("Mono.Runtime") == null)
            {
                base.OnDataSourceChanged(e);
                return;
            }
            DataSource = null;
            foreach (var item in list)
            {
                var row = Rows[Rows.Add()];
                var properties = TypeDescriptor.GetProperties(item);
                foreach (DataGridViewColumn column in Columns)
                    row.Cells[column.Index].Value = properties[column.DataPropertyName]?.GetValue(item);
            }
        }
    }
}
