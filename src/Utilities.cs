/*
 * Helpers behind the supplier screens. ControlUtil walks a control and all its nested children to
 * clear or highlight boxes, and it reads numbers and combo ids back. MessageUtil shows every
 * prompt under one caption. SessionUtil reads the rights of the user held in the host's static
 * session, which Program fills from LoginCredentials, so rights can be read only after sign-in.
 * The combo and grid helpers bind lookup tables and set grid headers from property names, and the
 * small forms edit a rich text and take a login.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Selvinix.Systems.Dal;

namespace Selvinix.Systems.Utilities
{
    public interface ICRUD
    {
        void NewRecord();
        int SaveRecords();
        void CancelTransaction();
        void DeleteRecords();
        void PrintRecords();
    }

    public interface IRowCountUpdater
    {
        void UpdateRowCount(int rowCount);
    }

    /// <summary>The modules whose rights are kept per user in UserRights.ModuleId.</summary>
    public enum SysModuleNameEnum : short
    {
        SupplierMenu = 1
    }

    public static class ControlUtil
    {
        /// <summary>
        /// Depth first, each child before its own children, with the parent left out: a form
        /// holding a panel with a text box yields the panel, then the box. The walk is lazy, so a
        /// later walk also sees controls added since.
        /// </summary>
        static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>Empties every text box, check box and combo inside the control.</summary>
        public static void ClearContent(Control parent)
        {
            // A RichTextBox is not a TextBox, so rich text is left as it is; controls of other
            // types also keep their values.
            foreach (var c in All(parent))
            {
                if (c is TextBox) c.Text = "";
                else if (c is CheckBox) ((CheckBox)c).Checked = false;
                else if (c is UltraCombo) ((UltraCombo)c).Value = null;
            }
        }

        public static void HidePanel(SplitContainer split)
        {
            split.Panel2Collapsed = true;
        }

        public static void ExpandPanel(SplitContainer split)
        {
            split.Panel2Collapsed = false;
        }

        /// <summary>Highlights the text box that has the focus.</summary>
        public static void TextBoxEnterLeaveEventHandler(Control parent)
        {
            // Each call adds another pair of handlers to the boxes present at that moment, and
            // boxes added later get none. foreach gives each lambda its own box.
            foreach (var box in All(parent).OfType<TextBox>())
            {
                box.Enter += (s, e) => box.BackColor = Color.LightYellow;
                box.Leave += (s, e) => box.BackColor = SystemColors.Window;
            }
        }

        /// <summary>The id chosen in the combo, 0 when nothing is chosen.</summary>
        public static int UltraComboReturnValue(UltraCombo combo)
        {
            // The value is unboxed, so it must be an int: an id held as another type, such as
            // long, throws InvalidCastException.
            return combo.Value == null ? 0 : (int)combo.Value;
        }

        /// <summary>The box's number, 0 when it holds none.</summary>
        public static decimal TextBoxDecimal(TextBox box)
        {
            decimal value;
            // Parsed with the current culture; empty or non-numeric text gives 0, the same as a
            // typed zero.
            return decimal.TryParse(box.Text, out value) ? value : 0;
        }

        /// <summary>Lets only digits and one decimal point into the box.</summary>
        public static void TextBoxNumericDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handled = true drops the key. Backspace, other control keys and digits pass; a point
            // passes only while the whole text has none, so typing 1a.2. leaves 1.2.
            e.Handled = !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)
                && !(e.KeyChar == '.' && !((TextBox)sender).Text.Contains("."));
        }
    }

    public static class MessageUtil
    {
        const string Caption = "Supplier";

        public static void Message(string text)
        {
            MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>True when the user answers Yes.</summary>
        public static bool MessageQuestion(string text)
        {
            return MessageBox.Show(text, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public static bool AskCancelEdit()
        {
            // True means the user chose to drop the changes.
            return MessageQuestion("Do you want to cancel your changes?");
        }

        public static void NotAllowedInsertAccess()
        {
            Message("You are not allowed to add a record.");
        }

        public static void NotAllowedUpdateAccess()
        {
            Message("You are not allowed to update a record.");
        }

        public static void NotAllowedDeleteAccess()
        {
            Message("You are not allowed to delete a record.");
        }

        public static void NotAllowedPrintAccess()
        {
            Message("You are not allowed to print.");
        }
    }

    public static class SessionUtil
    {
        /// <summary>The signed-in user, as the host session holds it.</summary>
        public static Vellaza.Qasa.Utilities.UserInfo mUser => Vellaza.Qasa.Utilities.SessionUtil.mUser;

        /// <summary>Reads the signed-in user's rights for the module.</summary>
        public static void UserValidate(ref bool allow_select, ref bool allow_insert, ref bool allow_update, ref bool allow_delete,
            ref bool allow_print, ref bool allow_approved, ref bool allow_checked, ref bool allow_noted, ref bool allow_prepared,
            ref bool allow_received, short module)
        {
            // The rights come back as an array read by position, 0 to 9 in the order of the ref
            // parameters, so it needs at least ten entries. mUser must be set first, as Program
            // does after login.
            bool[] r = UserDB.Rights(mUser.mId, module);
            allow_select = r[0];
            allow_insert = r[1];
            allow_update = r[2];
            allow_delete = r[3];
            allow_print = r[4];
            allow_approved = r[5];
            allow_checked = r[6];
            allow_noted = r[7];
            allow_prepared = r[8];
            allow_received = r[9];
        }
    }

    public static class UltraComboUtil
    {
        /// <summary>Lists the rows of a lookup table (Id, Name) in the combo, none chosen.</summary>
        public static void Fill(UltraCombo combo, string table)
        {
            // The combo shows each row's Value and returns its Key, which UltraComboReturnValue
            // unboxes as an int.
            combo.ValueMember = "Key";
            combo.DisplayMember = "Value";
            // The table name is put into the query text, so it must name a table with Id and Name
            // columns; rows come sorted by name.
            combo.SetDataBinding(Db.Lookup("SELECT Id, Name FROM " + table + " ORDER BY Name"), null);
        }

        public static void TypeOfIndustry(UltraCombo combo)
        {
            Fill(combo, "TypeOfIndustry");
        }

        public static void SupplierCategory(UltraCombo combo)
        {
            Fill(combo, "SupplierCategory");
        }
    }

    public static class ThemeUtil
    {
        /// <summary>Colours the grid and shows its columns without the m prefix.</summary>
        public static void UltraGridThemeColor(object sender, InitializeLayoutEventArgs e)
        {
            // sender must be the DataGridView itself, and e is never read, which is why callers
            // pass null. Each header drops the first character of its bound property, so mName
            // shows as Name; a column with an empty DataPropertyName makes Substring(1) throw.
            var grid = (DataGridView)sender;
            grid.AlternatingRowsDefaultCellStyle.BackColor = Color.AliceBlue;
            foreach (DataGridViewColumn column in grid.Columns)
                column.HeaderText = column.DataPropertyName.Substring(1);
        }

        public static void Controls(Control parent)
        {
            parent.BackColor = Color.WhiteSmoke;
        }
    }

    public static class FetchData_LoadingUtil
    {
        /// <summary>Runs the load with the wait cursor showing.</summary>
        public static void LoadDataWithLoadingForm(Action load)
        {
            // The finally puts the cursor back even when load throws, and the exception still
            // reaches the caller.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                load();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }

    /// <summary>A binding list over a collection, for the grids that edit it.</summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        /// <summary>
        /// BindingList wraps the list it is given, so rows added or removed through a grid change
        /// that list.
        /// </summary>
        public SortableBindingList(IList<T> list) : base(list) { }
    }

    /// <summary>Edits a rich text, such as a supplier's terms and conditions.</summary>
    public class CustomTextForm : Form
    {
        /// <summary>
        /// Public so that callers can set the text before ShowDialog and read it back after the
        /// form closes.
        /// </summary>
        public RichTextBox richTextBox = new RichTextBox { Dock = DockStyle.Fill };

        public CustomTextForm()
        {
            Text = "Terms and Conditions";
            Size = new Size(600, 450);
            Controls.Add(richTextBox);
        }
    }

    /// <summary>Asks a user name and password; OK only with a user of the Users table.</summary>
    public class LoginCredentials : Form
    {
        public string mUserName { get; private set; }
        public int mUserId { get; private set; }

        public LoginCredentials()
        {
            Text = "Login";
            Size = new Size(300, 160);
            StartPosition = FormStartPosition.CenterScreen;
            var user = new TextBox { Name = "user", Location = new Point(100, 12), Width = 170 };
            var password = new TextBox { Name = "password", Location = new Point(100, 40), Width = 170, UseSystemPasswordChar = true };
            // OK has no DialogResult of its own, so the form stays open until the click handler
            // sets one; a failed login leaves it up for another try.
            var ok = new Button { Text = "OK", Location = new Point(100, 74) };
            var cancel = new Button { Text = "Cancel", Location = new Point(185, 74), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "User name", Location = new Point(10, 15) }, user,
                new Label { Text = "Password", Location = new Point(10, 43) }, password, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (s, e) =>
            {
                var found = UserDB.Login(user.Text, password.Text);
                // A Key of 0 is taken as no matching user.
                if (found.Key == 0)
                {
                    MessageUtil.Message("Invalid user name or password.");
                    return;
                }
                mUserId = found.Key;
                mUserName = found.Value;
                // Setting DialogResult closes the modal form and makes ShowDialog return OK, which
                // Program checks before storing the user.
                DialogResult = DialogResult.OK;
            };
        }
    }
}
