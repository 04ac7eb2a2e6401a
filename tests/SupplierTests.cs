/*
 * Exercises the supplier screen end to end against a real SQLite file. Each test seeds a fresh
 * database through Ui.Database or Ui.Open and drives the screen by pressing buttons, setting
 * fields and raising grid handlers. It then checks the texts of the windows that appeared and what
 * the tables hold. Ui.Dialogs answers the windows an action opens in the order they appear, so
 * each expected message list follows the order the screen shows them. The last test calls
 * SupplierManager.Save directly to check where child rows go and what a failing save leaves
 * behind.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Data.Sqlite;
using Selvinix.Systems.Bll;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Validation;
using Xunit;

namespace Supplier.Tests
{
    using Supplier = Selvinix.Systems.BusinessEntities.Supplier;

    public class SupplierTests
    {
        [Fact]
        public void StartSignsInAndListsTheStoredSuppliers()
        {
            // Only a database is prepared here; the program's own start runs the login and opens
            // the screen, unlike Ui.Open, which sets the session user itself.
            Ui.Database("INSERT INTO Supplier (Name) VALUES ('Acme'), ('Bolt')");
            bool stayed = false;
            int rows = 0;
            // The wrong password opens a message box while the first answer is still running, so
            // Dialogs sees it as the second window and answers it with Ok. The first answer then
            // records whether the login form is still visible and signs in properly. The screen is
            // the third window: its grid rows are counted and it is closed.
            var texts = Ui.Dialogs(() => Ui.Main(),
                f => { Ui.Login("admin", "wrong")(f); stayed = f.Visible; Ui.Login("admin", "admin")(f); },
                Ui.Ok,
                f => { rows = f.Get<UltraGrid>("ultraGrid1").Rows.Count; f.Close(); });
            // The login form and the screen have no msgbox_text field, so their type names are
            // recorded in place of a message.
            Assert.Equal(new[] { "LoginCredentials", "Invalid user name or password.", "Default" }, texts);
            Assert.True(stayed);
            Assert.Equal(2, rows);
        }

        [Fact]
        public void NewSupplierIsSavedWithItsFieldsAndListed()
        {
            var f = Ui.Open("INSERT INTO BankBranch VALUES (1, 'Metro'); INSERT INTO PaymentType VALUES (4, 'Check')");
            f.Press("New");
            // The combos take the ids seeded above: 4 for the payment type and 1 for the bank
            // branch.
            f.Set("NametextBox", "Acme", "TintextBox", "123", "AddresstextBox", "Main St", "ContactNotextBox", "555", "EmailtextBox", "a@b.c",
                "VatRegisteredcheckBox", true, "TermstextBox", "30", "PaymentTypeultraCombo", 4, "bankultraCombo", 1, "accountNotextBox", "AC-1");
            // No window at all may open during the save, so any validation list or error box fails
            // the test.
            Assert.Empty(Ui.Dialogs(() => f.Press("Save")));
            Assert.Equal("Acme", ((Supplier)f.Get<UltraGrid>("ultraGrid1").Rows[0].DataBoundItem).mName);
            // VatRate is never set by the test, yet 12 is expected in the stored row, so the
            // screen or the save supplies it.
            Assert.Equal("Acme 123 Main St 555 a@b.c 1 12 30 4 1 AC-1", Ui.Sql("SELECT Name||' '||Tin||' '||Address||' '||ContactNo||' '||Email||' '||" +
                "VatRegistered||' '||VatRate||' '||PaymentTerms||' '||PaymentType||' '||BankId||' '||AccountNo FROM Supplier"));
        }

        [Fact]
        public void AnEmptyOrBlankNameIsNotSaved()
        {
            var f = Ui.Open();
            string rules = "";
            // Each rejected save opens a ValidationListForm; the reader keeps its trimmed first
            // broken rule and closes it so the pressed Save can return.
            Action<Form> read = d => { rules += ((ValidationListForm)d).mBrokenRules[0].mMessage.Trim(); d.Close(); };
            f.Press("New");
            Ui.Dialogs(() => f.Press("Save"), read);
            f.Set("NametextBox", "   ");
            Ui.Dialogs(() => f.Press("Save"), read);
            // The first part comes from the empty name after New, the second from the name of
            // three spaces.
            Assert.Equal("•  Supplier•  Supplier name must not be blank", rules);
            Assert.Equal(0L, Ui.Sql("SELECT COUNT(*) FROM Supplier"));
        }

        [Fact]
        public void DoubleClickedSupplierComesBackAsSavedAndAnEditIsKept()
        {
            // The row is marked individual and posted, so the loaded screen should show the last
            // name in an enabled box and a ticked post box.
            var f = Ui.Open("INSERT INTO BankBranch VALUES (1, 'Metro'); INSERT INTO Supplier (Name, Tin, Email, VatRegistered, VatRate, " +
                "PaymentTerms, BankId, CheckIfIndividual, IndiLastname, Post) VALUES ('Acme', '123', 'a@b.c', 1, 12, 30, 1, 1, 'Cruz', 1)");
            f.DoubleClickRow(0);
            // The bank combo shows the branch name Metro for BankId 1.
            Assert.Equal("1|Acme|123|a@b.c|12|30|Metro|Cruz|True|True", f.Texts("Idlabel", "NametextBox", "TintextBox", "EmailtextBox", "VatRatetextBox",
                "TermstextBox", "bankultraCombo", "LastnametextBox") + "|" + f.Get<CheckBox>("PostcheckBox").Checked + "|" + f.Get<TextBox>("LastnametextBox").Enabled);
            f.Set("TintextBox", "999");
            f.Press("Save");
            // Only the TIN was edited; the bank id surviving the save is checked too.
            Assert.Equal("999 1", Ui.Sql("SELECT Tin || ' ' || BankId FROM Supplier"));
        }

        [Fact]
        public void DeleteAndCancelAskFirstAndThePanelExpandsAndCollapses()
        {
            var f = Ui.Open("INSERT INTO Supplier (Name) VALUES ('Acme'), ('Bolt')");
            var grid = f.Get<UltraGrid>("ultraGrid1");
            var split = f.Get<SplitContainer>("splitContainer1");
            Assert.Equal(new[] { "Are you sure you want to delete  this record" }, Ui.Dialogs(() => f.Press("Delete"), Ui.No));
            // With Yes the first grid row, Acme, is deleted.
            Ui.Dialogs(() => f.Press("Delete"), Ui.Yes);
            Assert.Equal("Bolt", Ui.Sql("SELECT group_concat(Name) FROM Supplier"));
            // Bolt was the second inserted row, so it has id 2.
            f.DoubleClickRow(0);
            Ui.Dialogs(() => f.Press("Cancel"), Ui.No);
            Assert.Equal("2|Bolt", f.Texts("Idlabel", "NametextBox"));
            Ui.Dialogs(() => f.Press("Cancel"), Ui.Yes);
            // Cancel answered Yes clears the form to id 0 and an empty name and collapses the
            // lower panel.
            Assert.Equal("0||True", f.Texts("Idlabel", "NametextBox") + "|" + split.Panel2Collapsed);
            f.Press("Show Panel");
            Assert.False(split.Panel2Collapsed);
            f.Press("Hide Panel");
            Assert.True(split.Panel2Collapsed);
            // The grid's Delete-key handler is reached through reflection; answered Yes it removes
            // the last row, leaving the grid empty.
            Ui.Dialogs(() => grid.Call("ProcessDataGridViewKey", new KeyEventArgs(Keys.Delete)), Ui.Yes);
            Assert.Equal(0, grid.Rows.Count);
        }

        [Fact]
        public void MissingRightsAreRefusedWithTheirMessages()
        {
            var f = Ui.Open("INSERT INTO Users VALUES (2, 'clerk', 'pw', 'Clerk'); INSERT INTO UserRights VALUES (2, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0); " +
                "INSERT INTO Supplier (Id, Name) VALUES (1, 'Acme'); INSERT INTO SupplierAddressesDetail (SupplierId, Street) VALUES (1, 'Main St')", 2);
            f.DoubleClickRow(0);
            f.Set("NametextBox", "Changed");
            // No answers are given, so each refusal box is closed as it appears and the next
            // action runs; one message per action is expected, in the order pressed.
            var texts = Ui.Dialogs(() =>
            {
                f.Press("Save");
                f.Press("New");
                f.Press("Delete");
                f.Press("Print");
                // The picture boxes carry no button text, so their protected OnClick is raised
                // through reflection.
                f.Get<PictureBox>("CheckedpictureBox").Call("OnClick", EventArgs.Empty);
                f.Get<PictureBox>("ApprovedpictureBox").Call("OnClick", EventArgs.Empty);
                f.Get<DataGridView>("ItemsdataGridView").ClickCell(0, "mDelete");
            });
            Assert.Equal(new[] { "You are not allowed to update a record.", "You are not allowed to add a record.", "You are not allowed to delete a record.",
                "You are not allowed to print.", "Not allowed to check this transaction", "Not allowed to approve this transaction",
                "You are not allowed to delete a record." }, texts);
            // The refused update left the stored name unchanged.
            Assert.Equal("Acme", Ui.Sql("SELECT Name FROM Supplier"));
        }

        [Fact]
        public void CreateOnlyStartSavesTheNamedSupplierAndPrintsItsId()
        {
            Ui.Database("");
            var output = new StringWriter();
            var console = Console.Out;
            string name = null;
            // Output is captured for the printed id; the finally restores the console even if the
            // start fails.
            Console.SetOut(output);
            // Started with a supplier name, the program opens a form with that name already filled
            // in, and saving it prints the new id.
            try { Ui.Dialogs(() => Ui.Main("Acme"), Ui.Login("admin", "admin"), f => { name = f.Get<TextBox>("NametextBox").Text; f.Press("Save"); }); }
            finally { Console.SetOut(console); }
            // Acme is the prefilled name, 1 is the printed id of the first supplier in an empty
            // database, and the last part is the stored name.
            Assert.Equal("Acme 1 Acme", name + " " + output.ToString().Trim() + " " + Ui.Sql("SELECT Name FROM Supplier WHERE Id = 1"));
        }

        [Fact]
        public void SaveStoresChildrenUnderTheSavedSupplierOnlyAndAllOrNothing()
        {
            // Supplier A, id 1, already owns address row 1.
            Ui.Database("INSERT INTO Supplier (Id, Name) VALUES (1, 'A'); INSERT INTO SupplierAddressesDetail (Id, SupplierId, Street) VALUES (1, 1, 'A St')");
            // The lists hold A's row, as they do after A was shown on the screen.
            SupplierManager.Save(new Supplier
            {
                mName = "B",
                mSupplierAddressesDetailCollection = new SupplierAddressesDetailCollection { new SupplierAddressesDetail { mId = 1, mStreet = "B St" }, new SupplierAddressesDetail { mStreet = "New St" } },
                mDeletedSupplierAddressesDetailCollection = new SupplierAddressesDetailCollection { new SupplierAddressesDetail { mId = 1, mSupplierId = 1 } }
            });
            // Neither the edit nor the removal listed for row 1 reached A's row; only New St was
            // inserted, under B's id 2.
            Assert.Equal("1 A St,2 New St", Ui.Sql("SELECT group_concat(SupplierId || ' ' || Street) FROM SupplierAddressesDetail"));
            // A rate against a criterion that is gone fails, and the new supplier goes with it.
            Assert.Throws<SqliteException>(() => SupplierManager.Save(new Supplier
            {
                mName = "C",
                mSupplierAccreditationDetailCollection = new SupplierAccreditationDetailCollection { new SupplierAccreditationDetail { mSupplierCategoryDetailId = 9 } }
            }));
            Assert.Equal(2L, Ui.Sql("SELECT COUNT(*) FROM Supplier"));
        }
    }
}
