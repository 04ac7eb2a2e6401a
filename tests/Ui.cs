using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Selvinix.Systems.Dal;
using Selvinix.Systems.Supplier;
using Infragistics.Win.UltraWinGrid;
using Vellaza.Qasa.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Supplier.Tests
{
    /// <summary>Drives the supplier screen as a user does, on a fresh database per test.</summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static void Database(string sql)
        {
            Db.mDatabase = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            Sql(sql);
        }

        /// <summary>The signed-in user put into the host session, as the start does, then the screen shown.</summary>
        public static Default Open(string sql = "", int user = 1, string name = null)
        {
            Database(sql);
            SessionUtil.mUser = new UserInfo { mId = user, mUserFullName = "Administrator" };
            var screen = new Default { mICRUDToServer = name != null, supplier_name = name };
            screen.Show();
            Application.DoEvents();
            return screen;
        }

        public static object Sql(string sql)
        {
            using (var c = Db.Open())
                return sql == "" ? null : Db.Command(c, null, sql).ExecuteScalar();
        }

        public static T Get<T>(this object o, string field) => (T)o.GetType().GetField(field, Any).GetValue(o);

        public static void Call(this object o, string method, params object[] args) =>
            o.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);

        public static Control Find(this Control parent, string text) =>
            parent.Controls.Cast<Control>().Select(c => c.Text == text && c is ButtonBase ? c : c.Find(text)).FirstOrDefault(c => c != null);

        public static void Press(this Control parent, string text) => ((Button)parent.Find(text)).PerformClick();

        public static void Set(this Form f, string field, object value)
        {
            var c = f.Get<Control>(field);
            if (c is UltraCombo) ((UltraCombo)c).Value = value;
            else if (c is CheckBox) ((CheckBox)c).Checked = (bool)value;
            else c.Text = (string)value;
        }

        public static string Texts(this Form f, params string[] fields) => string.Join("|", fields.Select(n => f.Get<Control>(n).Text));

        /// <summary>Runs the start as a user does, with its arguments.</summary>
        public static void Main(params string[] args) => typeof(Default).Assembly.EntryPoint.Invoke(null, new object[] { args });

        public static void DoubleClickRow(this Default f, int row)
        {
            var grid = f.Get<UltraGrid>("ultraGrid1");
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.Call("OnCellDoubleClick", new DataGridViewCellEventArgs(0, row));
        }

        public static void Click(DataGridView grid, int row, string column)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.Call("OnCellClick", new DataGridViewCellEventArgs(grid.Columns[column].Index, row));
        }

        public static string Column(DataGridView grid, string column) =>
            string.Join(",", grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[column].Value));

        /// <summary>
        /// Runs the act and answers each dialog it opens with the next answer (a dialog with no
        /// answer left is closed); returns the message of each dialog, or its type's name.
        /// </summary>
        public static List<string> Dialogs(Action act, params Action<Form>[] answers)
        {
            var seen = new List<Form>(Application.OpenForms.Cast<Form>());
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !seen.Contains(f));
                if (dialog == null) return;
                seen.Add(dialog);
                var message = dialog.GetType().GetField("msgbox_text", Any);
                texts.Add(message == null ? dialog.GetType().Name : (string)message.GetValue(dialog));
                var answer = texts.Count <= answers.Length ? answers[texts.Count - 1] : f => f.Close();
                dialog.BeginInvoke(new Action(() => answer(dialog)));
            };
            timer.Start();
            try { act(); }
            finally { timer.Stop(); }
            return texts;
        }

        public static readonly Action<Form> Yes = f => f.Press("Yes"), No = f => f.Press("No"), Ok = f => f.Press("OK");

        public static Action<Form> Login(string user, string password) => f =>
        {
            f.Controls["user"].Text = user;
            f.Controls["password"].Text = password;
            f.Press("OK");
        };

        /// <summary>Types the value into a cell of the grid and leaves the cell, as a user does.</summary>
        public static void Type(DataGridView grid, int row, string column, string value)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(false);
            grid.EditingControl.Text = value;
            grid.EndEdit();
        }
    }
}
