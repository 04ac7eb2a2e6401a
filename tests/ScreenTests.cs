/*
 * Covers the supplier screen's other tools: terms editing, the print filter window and the payee
 * sync. It also checks the lookup combos with the tax boxes they drive, the numeric key filters,
 * and the row count reported to the host session.
 */
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Utilities;
using Xunit;

namespace Supplier.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void TermsAreEditedSavedAndShownAgain()
        {
            var f = Ui.Open();
            string terms = "";
            f.Press("New");
            f.Set("NametextBox", "Acme");
            Ui.Dialogs(() => f.Press("Terms and Conditions"), d => { var box = ((CustomTextForm)d).richTextBox; terms += box.Text + "|"; box.Text = "Net 30"; d.Close(); });
            f.Press("Save");
            f.DoubleClickRow(0);
            Ui.Dialogs(() => f.Press("Terms and Conditions"), d => { terms += ((CustomTextForm)d).richTextBox.Text.Trim(); d.Close(); });
            // A new supplier's terms start empty, and the saved Net 30 comes back after reopening.
            Assert.Equal("|Net 30", terms);
        }

        [Fact]
        public void PrintPreviewsAndPrintsTheSuppliersMatchingTheFilter()
        {
            var f = Ui.Open("INSERT INTO Supplier (Name) VALUES ('Acme'), ('Bolt'), ('Macy')");
            string printed = null;
            var texts = Ui.Dialogs(() => f.Press("Print"), d =>
            {
                // The filter c matches Acme and Macy but not Bolt.
                d.Controls.OfType<TextBox>().First().Text = "c";
                d.Press("Print");
                // Reads FilterForm's private fields after printing: next equals the count of 2, so
                // both suppliers went out and printing stopped.
                printed = string.Join(",", d.Get<SupplierCollection>("items").Select(s => s.mName)) + "|" + d.Get<int>("next");
                d.Press("Preview");
                d.Close();
            }, p => p.Close());
            Assert.Equal(new[] { "FilterForm", "PrintPreviewDialog" }, texts);
            Assert.Equal("Acme,Macy|2", printed);
        }

        [Fact]
        public void SyncStampsEverySupplierWithTheUsersFullName()
        {
            var f = Ui.Open();
            Assert.Equal(new[] { "No record found" }, Ui.Dialogs(() => f.Press("Sync Payee Information")));
            Ui.Sql("INSERT INTO Supplier (Id, Name) VALUES (1, 'Acme'), (2, 'Bolt'); INSERT INTO SupplierAddressesDetail (SupplierId, Street) VALUES (1, 'Main St')");
            Assert.Equal(new[] { "Supplier sync in payee information" }, Ui.Dialogs(() => f.Press("Sync Payee Information")));
            // Every supplier gets the user's full name, and the address table keeps its one row.
            Assert.Equal("Administrator,Administrator 1", Ui.Sql("SELECT group_concat(UserFullName) || ' ' || (SELECT COUNT(*) FROM SupplierAddressesDetail) FROM Supplier"));
            Assert.Equal("Administrator,Administrator", f.Get<UltraGrid>("ultraGrid1").Column("mUserFullName"));
        }

        [Fact]
        public void LookupsFillTheirFieldsAndBoxesTakeOnlyNumbers()
        {
            var f = Ui.Open("INSERT INTO AtcCode VALUES (1, 'WC100', 1), (2, 'WC158', 2.5); INSERT INTO TypeOfIndustry VALUES (1, 'Retail'); " +
                "INSERT INTO BankBranch VALUES (1, 'Metro'); INSERT INTO PaymentType VALUES (1, 'Cash'); INSERT INTO SupplierCategory VALUES (1, 'Goods')");
            f.Press("New");
            // Each combo lists every row of its table: two ATC codes, and one row for each of the
            // others.
            Assert.Equal(new[] { 2, 1, 1, 1, 1 }, new[] { "AtcCodeultraCombo", "TypeOfIndustryultraCombo", "bankultraCombo", "PaymentTypeultraCombo", "Categoryultracombo" }
                .Select(c => f.Get<UltraCombo>(c).Items.Count));
            f.Set("AtcCodeultraCombo", 2, "VatRegisteredcheckBox", true, "IndividualInformationcheckBox", true);
            // ATC code 2 puts its 2.5 percentage in the withholding box, VAT registration sets a
            // rate of 12, and the individual check enables the first-name box.
            Assert.Equal("2.5|12|True", f.Texts("WithholdingTaxtextBox", "VatRatetextBox") + "|" + f.Get<TextBox>("FirstnametextBox").Enabled);
            f.Set("VatRegisteredcheckBox", false);
            // Typed through the filters, 1a.2. keeps 1.2 in the decimal box, and 3.0x keeps 30 in
            // the terms box, which takes digits only.
            Assert.Equal("0|1.2|30", f.Texts("VatRatetextBox") + "|" + Typed(f.Get<TextBox>("WithholdingTaxtextBox"), "1a.2.") + "|" + Typed(f.Get<TextBox>("TermstextBox"), "3.0x"));
        }

        /// <summary>
        /// Replays keys as typing would: each goes through OnKeyPress and is appended only when not
        /// handled, so the filter sees the text built so far.
        /// </summary>
        static string Typed(TextBox box, string keys)
        {
            box.Text = "";
            foreach (char key in keys)
            {
                var e = new KeyPressEventArgs(key);
                box.Call("OnKeyPress", e);
                if (!e.Handled) box.Text += key;
            }
            return box.Text;
        }

        [Fact]
        public void RowCountReachesTheHostSession()
        {
            Ui.Open("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 1200) INSERT INTO Supplier (Name) SELECT 'S' || i FROM n");
            // The 1200 suppliers reach the session as the string 1,200, grouped by thousands.
            Assert.Equal("1,200", Qtech.Qasa.Utilities.SessionUtil.mDatarowsCount);
        }
    }
}
