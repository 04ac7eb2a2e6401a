/*
 * Points the data layer at a new SQLite file in the temp folder for each test, sets the session
 * user, opens the Default screen, and reaches private fields and protected handlers through
 * reflection. The database path and session user are static, so test parallelization is switched
 * off for the assembly. Dialogs runs an action while a WinForms timer finds each newly visible
 * window. The timer ticks inside the modal loops the action enters. For each window it records the
 * message or type name and posts the matching answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Selvinix.Systems.Dal;
using Selvinix.Systems.Supplier;
using Vellaza.Qasa.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Supplier.Tests
{
    /// <summary>Drives the supplier screen as a user does, on a fresh database per test.</summary>
    static class Ui
    {
        /// <summary>
        /// Instance members only, public or not, so designer-generated private control fields and
        /// protected handlers can be found.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static void Database(string sql)
        {
            // A GUID name gives every test its own file, so no rows carry over between tests.
            Db.mDatabase = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            Sql(sql);
        }

        /// <summary>The user put into the host session, as the start does, then the screen shown.</summary>
        public static Default Open(string sql = "", int user = 1)
        {
            Database(sql);
            SessionUtil.mUser = new UserInfo { mId = user, mUserFullName = "Administrator" };
            var screen = new Default();
            screen.Show();
            return screen;
        }

        public static object Sql(string sql)
        {
            // ExecuteScalar returns the first column of the first row, and SQLite integers come
            // back as long, hence 0L and 2L in the tests; an empty string only opens a connection.
            using (var c = Db.Open())
                return sql == "" ? null : Db.Command(c, null, sql).ExecuteScalar();
        }

        /// <summary>
        /// The args array is wrapped in an object array so it reaches the entry point as its single
        /// parameter.
        /// </summary>
        public static void Main(params string[] args) => typeof(Default).Assembly.EntryPoint.Invoke(null, new object[] { args });

        /// <summary>
        /// A misspelt field name makes GetField return null, and the call then throws
        /// NullReferenceException.
        /// </summary>
        public static T Get<T>(this object o, string field) => (T)o.GetType().GetField(field, Any).GetValue(o);

        /// <summary>
        /// Overloads are told apart only by parameter count; the first match by name and count is
        /// invoked.
        /// </summary>
        public static void Call(this object o, string method, params object[] args) =>
            o.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);

        public static void Press(this Control parent, string text) => ((Button)Find(parent, text)).PerformClick();

        /// <summary>
        /// Depth first in Controls order: a matching Button is returned, any other child is
        /// searched inside; null when nothing matches, and Press then throws.
        /// </summary>
        static Control Find(Control parent, string text) =>
            parent.Controls.Cast<Control>().Select(c => c.Text == text && c is Button ? c : Find(c, text)).FirstOrDefault(c => c != null);

        /// <summary>
        /// Arguments alternate name, value. Combos get Value, check boxes need a bool, and
        /// everything else needs a string, or the cast throws.
        /// </summary>
        public static void Set(this Form f, params object[] fieldsAndValues)
        {
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
            {
                var c = f.Get<Control>((string)fieldsAndValues[i]);
                if (c is UltraCombo) ((UltraCombo)c).Value = fieldsAndValues[i + 1];
                else if (c is CheckBox) ((CheckBox)c).Checked = (bool)fieldsAndValues[i + 1];
                else c.Text = (string)fieldsAndValues[i + 1];
            }
        }

        public static string Texts(this Form f, params string[] fields) => string.Join("|", fields.Select(n => f.Get<Control>(n).Text));

        public static void DoubleClickRow(this Default f, int row)
        {
            var grid = f.Get<UltraGrid>("ultraGrid1");
            // The current cell is set first so a handler reading the current row sees the one
            // double-clicked.
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.Call("OnCellDoubleClick", new DataGridViewCellEventArgs(0, row));
        }

        public static void ClickCell(this DataGridView grid, int row, string column)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.Call("OnCellClick", new DataGridViewCellEventArgs(grid.Columns[column].Index, row));
        }

        public static void Type(this DataGridView grid, int row, string column, string value)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            // The value goes through the editing control and EndEdit commits it, as typing would.
            grid.BeginEdit(false);
            grid.EditingControl.Text = value;
            grid.EndEdit();
        }

        public static string Column(this DataGridView grid, string column) =>
            string.Join(",", grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[column].Value));

        /// <summary>Answers each window the act opens, in turn (none left: closed); returns their messages or types.</summary>
        public static List<string> Dialogs(Action act, params Action<Form>[] answers)
        {
            // Windows already open, such as the screen, are taken as seen so they are never
            // answered.
            var seen = Application.OpenForms.Cast<Form>().ToList();
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The newest visible window not yet seen is taken; one window is handled per tick.
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !seen.Contains(f));
                if (dialog == null) return;
                seen.Add(dialog);
                var message = dialog.GetType().GetField("msgbox_text", Any);
                texts.Add(message == null ? dialog.GetType().Name : (string)message.GetValue(dialog));
                // Beyond the given answers a window is simply closed; for example, with one
                // answer, the second window is closed.
                var answer = texts.Count <= answers.Length ? answers[texts.Count - 1] : f => f.Close();
                // Posting the answer lets the tick return first, so an answer that opens another
                // modal window does not block the tick handler that started it.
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
            // The indexer finds the direct children named user and password.
            f.Controls["user"].Text = user;
            f.Controls["password"].Text = password;
            f.Press("OK");
        };
    }
}
