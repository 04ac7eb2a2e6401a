/*
 * Exercises the address grid of the supplier screen. It covers typed rows saved for new and
 * existing suppliers, the default address picked from the row menu, and the delete image that
 * confirms by street before a save removes the row.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Supplier.Tests
{
    public class AddressTests
    {
        /// <summary>
        /// Acme has two addresses, and the second starts as the default.
        /// </summary>
        const string Acme = "INSERT INTO Supplier (Id, Name) VALUES (1, 'Acme'); INSERT INTO SupplierAddressesDetail (SupplierId, LotNo, Street, City, ContactAddress, " +
            "Email, IsDefault) VALUES (1, '12', 'Main St', 'Cebu', '555', 'a@b.c', 0), (1, '', 'Side St', '', '777', '', 1)";

        [Fact]
        public void TypedAddressesAreSavedForNewAndLoadedSuppliers()
        {
            var f = Ui.Open("INSERT INTO Supplier (Name) VALUES ('Acme')");
            var grid = f.Get<DataGridView>("ItemsdataGridView");
            f.Press("New");
            f.Set("NametextBox", "Bolt");
            grid.Type(0, "mStreet", "Bolt St");
            f.Press("Save");
            f.DoubleClickRow(0);
            grid.Type(0, "mStreet", "Main St");
            grid.Type(1, "mStreet", "Side St");
            f.Press("Save");
            f.DoubleClickRow(0);
            // Row 2 is a third address with only a city, so the streets read Main St, Side St and
            // an empty one.
            grid.Type(2, "mCity", "Cebu");
            f.Press("Save");
            f.DoubleClickRow(0);
            Assert.Equal("Main St,Side St,|,,Cebu|Bolt St", grid.Column("mStreet") + "|" + grid.Column("mCity") + "|" +
                Ui.Sql("SELECT Street FROM SupplierAddressesDetail WHERE SupplierId = 2"));
        }

        [Fact]
        public void DefaultAddressFillsTheBoxesAndStaysTheOnlyYellowRow()
        {
            var f = Ui.Open(Acme);
            var grid = f.Get<DataGridView>("ItemsdataGridView");
            f.DoubleClickRow(0);
            // Right-clicks a cell of row 0 before the Set as default handler runs.
            grid.Call("OnCellMouseDown", new DataGridViewCellMouseEventArgs(2, 0, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)));
            f.Call("SetAsDefaultAddress_Click", null, EventArgs.Empty);
            // The boxes take lot, street and city joined by spaces, then the row's contact number
            // and email.
            Assert.Equal("12 Main St Cebu|555|a@b.c", f.Texts("AddresstextBox", "ContactNotextBox", "EmailtextBox"));
            f.Press("Save");
            f.DoubleClickRow(0);
            Assert.Equal(new[] { "Yellow", grid.DefaultCellStyle.BackColor.Name }, grid.Rows.Cast<DataGridViewRow>().Take(2).Select(r => r.DefaultCellStyle.BackColor.Name));
            // Saving moves the flag from the second address to the first, leaving one default.
            Assert.Equal("1,0", Ui.Sql("SELECT group_concat(IsDefault) FROM SupplierAddressesDetail"));
        }

        [Fact]
        public void DeleteImageAsksByStreetAndTheSaveRemovesTheAddress()
        {
            var f = Ui.Open(Acme);
            var grid = f.Get<DataGridView>("ItemsdataGridView");
            f.DoubleClickRow(0);
            // Answering No keeps Main St; after Yes and a save, only Side St is left.
            Assert.Equal(new[] { "Do you want to delete this Address Name: Main St?" }, Ui.Dialogs(() => grid.ClickCell(0, "mDelete"), Ui.No));
            Ui.Dialogs(() => grid.ClickCell(0, "mDelete"), Ui.Yes);
            f.Press("Save");
            Assert.Equal("Side St", Ui.Sql("SELECT group_concat(Street) FROM SupplierAddressesDetail"));
            f.Press("New");
            grid.Type(0, "mStreet", "Temp St");
            Ui.Dialogs(() => grid.ClickCell(0, "mDelete"), Ui.Yes);
            // An unsaved typed row can be deleted the same way.
            Assert.Equal(1, grid.RowCount);
        }
    }
}
