/*
 * Drives the accreditation part of the supplier screen against a database that each test seeds.
 * The checks cover the overall score and pass or fail status worked out from criterion rates, and
 * which saved criterion rows are disabled when a supplier's category changes. They also cover the
 * checked and approved sign-offs, which each take a login in a dialog, and the history window.
 */
using System;
using System.Windows.Forms;
using Selvinix.Systems.Supplier;
using Xunit;

namespace Supplier.Tests
{
    public class AccreditationTests
    {
        /// <summary>
        /// Goods (category 1) has three criteria and Services has one; clerk, with password pw, is
        /// user 2, named Clerk Two; Acme and Bolt are suppliers 1 and 2.
        /// </summary>
        const string Goods = "INSERT INTO SupplierCategory VALUES (1, 'Goods'), (2, 'Services'); INSERT INTO SupplierCategoryDetail VALUES (1, 1, 'Quality', 50), " +
            "(2, 1, 'Delivery', 30), (3, 1, 'Price', 20), (4, 2, 'Service', 100); INSERT INTO Users VALUES (2, 'clerk', 'pw', 'Clerk Two'); " +
            "INSERT INTO Supplier (Id, Name) VALUES (1, 'Acme'), (2, 'Bolt');";

        /// <summary>
        /// Raises the picture box's Click through its protected OnClick, as a mouse click would.
        /// </summary>
        static void Click(Default f, string picture) => f.Get<PictureBox>(picture).Call("OnClick", EventArgs.Empty);

        [Fact]
        public void CategoryCriteriaAreRatedSavedAndScored()
        {
            var f = Ui.Open(Goods);
            var grid = f.Get<DataGridView>("CriteriadataGridView");
            f.Press("New");
            f.Set("NametextBox", "Cid", "Categoryultracombo", 1, "MaterialtextBox", "Steel");
            grid.Type(0, "mRate", "40");
            grid.Type(1, "mRate", "25");
            grid.Type(2, "mRate", "10");
            f.Press("Save");
            f.DoubleClickRow(2);
            // Rates of 40, 25 and 10 total 75, which is expected to pass. Lowering the third to 9
            // below gives 74, which is expected to fail, so 75 is the lowest passing total.
            Assert.Equal("40,25,10|Steel|Goods|75|PASSED", grid.Column("mRate") + "|" + f.Texts("MaterialtextBox", "Categoryultracombo", "OveralltextBox", "StatustextBox"));
            grid.Type(2, "mRate", "9");
            f.Press("Save");
            f.DoubleClickRow(2);
            Assert.Equal("74|FAILED", f.Texts("OveralltextBox", "StatustextBox"));
        }

        [Fact]
        public void AChangedCategoryDisablesOnlyThatSuppliersOldCriteria()
        {
            // Supplier 1 is rated on two Goods criteria and supplier 2 on the one Services
            // criterion.
            var f = Ui.Open(Goods + "INSERT INTO SupplierAccreditation (SupplierId, SupplierCategoryId, Date) VALUES (1, 1, '2026-01-01'), (2, 2, '2026-01-01'); " +
                "INSERT INTO SupplierAccreditationDetail (SupplierId, SupplierCategoryDetailId, Rate) VALUES (1, 1, 50), (1, 2, 30), (2, 4, 90)");
            f.DoubleClickRow(0);
            f.DoubleClickRow(1);
            f.Press("Save");
            f.DoubleClickRow(0);
            f.Press("New");
            f.Set("NametextBox", "Cid");
            f.Press("Save");
            // Saves that keep each category, including a new supplier's, must disable nothing.
            Assert.Equal(0L, Ui.Sql("SELECT SUM(Disable) FROM SupplierAccreditationDetail"));
            f.DoubleClickRow(0);
            f.Set("Categoryultracombo", 2);
            f.Get<DataGridView>("CriteriadataGridView").Type(0, "mRate", "80");
            f.Press("Save");
            // After supplier 1 moves to Services, its two Goods rows are disabled, supplier 2's
            // row is untouched, and a new enabled row holds the Services rating.
            Assert.Equal("1:1:1,1:2:1,2:4:0,1:4:0", Ui.Sql("SELECT group_concat(SupplierId||':'||SupplierCategoryDetailId||':'||Disable) FROM SupplierAccreditationDetail"));
            f.DoubleClickRow(0);
            // Only the new Services rating of 80 counts toward the reopened total.
            Assert.Equal("80", f.Texts("OveralltextBox"));
        }

        [Fact]
        public void CheckTakesAnotherUsersCredentials()
        {
            var f = Ui.Open(Goods);
            f.DoubleClickRow(0);
            // The login with a wrong password is closed and the next dialog is answered OK; the
            // checker must stay empty, with id 0.
            Ui.Dialogs(() => Click(f, "CheckedpictureBox"), d => { Ui.Login("clerk", "no")(d); d.Close(); }, Ui.Ok);
            Assert.Equal("|0", f.Texts("CheckedBytextBox", "CheckedByIdlabel"));
            Ui.Dialogs(() => Click(f, "CheckedpictureBox"), Ui.Login("clerk", "pw"));
            // Once the record is checked, a further click only reports who checked it.
            Assert.Equal(new[] { "This transaction is already checked by: Clerk Two" }, Ui.Dialogs(() => Click(f, "CheckedpictureBox")));
            f.Press("Save");
            f.DoubleClickRow(0);
            Assert.Equal("Clerk Two|2", f.Texts("CheckedBytextBox", "CheckedByIdlabel"));
        }

        [Fact]
        public void ApproveWaitsForTheCheck()
        {
            var f = Ui.Open(Goods);
            f.DoubleClickRow(0);
            // Approval is refused until someone has checked; the stored ids are the clerk's 2 and
            // the admin's 1.
            Assert.Equal(new[] { "Cannot approved this transaction. \n Check the transaction first." }, Ui.Dialogs(() => Click(f, "ApprovedpictureBox")));
            Ui.Dialogs(() => Click(f, "CheckedpictureBox"), Ui.Login("clerk", "pw"));
            Ui.Dialogs(() => Click(f, "ApprovedpictureBox"), Ui.Login("admin", "admin"));
            f.Press("Save");
            Assert.Equal("2 1", Ui.Sql("SELECT CheckedById || ' ' || ApprovedById FROM SupplierAccreditation"));
        }

        [Fact]
        public void HistoryListsTheSuppliersAccreditations()
        {
            var f = Ui.Open(Goods + "INSERT INTO SupplierAccreditation (SupplierId, Date, SupplierCategoryId, Material, CheckedById) " +
                "VALUES (1, '2025-01-02', 1, 'Steel', 2), (1, '2026-01-02', 2, 'Pipe', 0), (2, '2026-03-03', 1, 'Wood', 0)");
            string rows = null;
            f.DoubleClickRow(0);
            Ui.Dialogs(() => f.Get<LinkLabel>("ShowHistorylinkLabel").Call("OnLinkClicked", new LinkLabelLinkClickedEventArgs(null)), h =>
            {
                var grid = (DataGridView)h.Controls[0];
                rows = grid.Column("mSupplierCategoryName") + "|" + grid.Column("mMaterial") + "|" + grid.Column("mCheckedByName");
                h.Close();
            });
            // Only supplier 1's rows appear, the 2026 one first; a CheckedById of 0 shows no name.
            Assert.Equal("Services,Goods|Pipe,Steel|,Clerk Two", rows);
        }
    }
}
