/*
 * Event handlers for a supplier maintenance form. One handler stamps the session user's full name
 * onto every supplier record. Another group marks one address row as the default: a right-click
 * menu flags it in the mIsDefault column, paints it yellow and copies its address, contact and
 * email into the text boxes. Deleted address rows and replaced accreditation criteria rows are
 * queued in form-level collections. Check and approve sign-offs share one login dialog, and the
 * clickedTextBox field tells the shared closing handler which fields to fill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Bll;
using Selvinix.Systems.Controls;
using Selvinix.Systems.Utilities;
using Selvinix.Systems.Dal;
using Qtech.Qasa.Utilities;
using Qtech.Qasa.BusinessEntities;
namespace Selvinix.Systems.Supplier
{
    public partial class Default : Form
    {
        private void SyncPayeebutton_Click(object sender, EventArgs e)
        {
           // Each supplier in the list is fetched again by its id, given the current session
           // user's full name and saved, so this makes one read and one save per supplier.
           // LoadSupplier then refreshes the form.
           SupplierCollection items = SupplierManager.GetList();
            if (items.Count == 0)
            {
                 MessageUtil.Message("No record found");
                 return;
            }
            foreach (Selvinix.Systems.BusinessEntities.Supplier item in items)
            {
                Selvinix.Systems.BusinessEntities.Supplier sup = SupplierManager.GetItem(item.mId);
                sup.mUserFullName = Selvinix.Systems.Utilities.SessionUtil.mUser.mUserFullName;
               SupplierManager.Save(sup);
            }
            LoadSupplier();
            MessageUtil.Message("Supplier sync in payee information");
        }

        #region set Default Address here.

        /// <summary>
        /// Reacts only to right-clicks on data rows, since header rows have RowIndex -1. Only the
        /// clicked row is left selected, because SetAsDefaultAddress_Click reads SelectedRows[0].
        /// </summary>
        private void ItemsdataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                ItemsdataGridView.ClearSelection();
                ItemsdataGridView.Rows[e.RowIndex].Selected = true;

                ContextMenuStrip contextMenu = new ContextMenuStrip();
                contextMenu.Items.Add("Set as Default Address", null, SetAsDefaultAddress_Click);
                // A new menu is built on every right-click. Its disposal is posted with
                // BeginInvoke so it is not disposed while its own Closed event is still running.
                contextMenu.Closed += (s, a) => BeginInvoke(new Action(contextMenu.Dispose));
                contextMenu.Show(ItemsdataGridView, e.Location);
            }
        }

        /// <summary>
        /// Marks the row at rowIndex as default and clears the flag on every other row, so at most
        /// one row holds true. It then repaints the highlight.
        /// </summary>
        private void SetAsDefaultValue(int rowIndex)
        {
            foreach (DataGridViewRow row in ItemsdataGridView.Rows)
            {
                if (row.Index == rowIndex)
                {
                    row.Cells["mIsDefault"].Value = true;
                }
                else
                {
                    row.Cells["mIsDefault"].Value = false;
                }
            }
            HighlightDefaultAddressRow();
        }

        /// <summary>
        /// Does nothing when no row is selected. The selected row's address, contact number and
        /// email replace the values in the matching text boxes.
        /// </summary>
        private void SetAsDefaultAddress_Click(object sender, EventArgs e)
        {
            if (ItemsdataGridView.SelectedRows.Count > 0)
            {
                DataGridViewRow selectedRow = ItemsdataGridView.SelectedRows[0];
                selectedRow.Cells["mIsDefault"].Value = true;
                foreach (DataGridViewRow row in ItemsdataGridView.Rows)
                {
                    if (row != selectedRow)
                    {
                        row.Cells["mIsDefault"].Value = false;

                    }
                }
                SetAsDefaultValue(selectedRow.Index);

                var lotNo = selectedRow.Cells["mLotNo"].Value;
                var street = selectedRow.Cells["mStreet"].Value;
                var subdivision = selectedRow.Cells["mSubdivision"].Value;
                var barangay = selectedRow.Cells["mBarangay"].Value;
                var city = selectedRow.Cells["mCity"].Value;
                var province = selectedRow.Cells["mProvince"].Value;
                var zipCode = selectedRow.Cells["mZipCode"].Value;
                var country = selectedRow.Cells["mCountry"].Value;

                // Joins the address parts in fixed order with single spaces and drops null or
                // blank parts. For example, lot "12", street null, barangay "" and city "Cebu"
                // give "12 Cebu".
                string addressValue = string.Join(" ", new[] {
                    lotNo?.ToString(),
                    street?.ToString(),
                    subdivision?.ToString(),
                    barangay?.ToString(),
                    city?.ToString(),
                    province?.ToString(),
                    zipCode?.ToString(),
                    country?.ToString()
                }.Where(value => !string.IsNullOrWhiteSpace(value)));
                var contactNoVal = selectedRow.Cells["mContactAddress"].Value;
                // A null cell becomes an empty string, so the text box is cleared rather than
                // keeping a previous supplier's value.
                string contactNotextBoxValue = contactNoVal != null ? contactNoVal.ToString() : "";

                var emailval = selectedRow.Cells["mEmail"].Value;
                string emailtextBoxValue = emailval != null ? emailval.ToString() : "";

                AddresstextBox.Text = addressValue;
                ContactNotextBox.Text = contactNotextBoxValue;
                EmailtextBox.Text = emailtextBoxValue;

                // Highlight the row with mIsDefault = true (including the clicked row)
                HighlightDefaultAddressRow();
            }
        }

        /// <summary>
        /// A row turns yellow only when its mIsDefault value, as text, parses as the boolean true.
        /// A bool true gives "True" and passes. Null, "False" or non-boolean text resets the row to
        /// the grid's default back color.
        /// </summary>
        private void HighlightDefaultAddressRow()
        {
            if (ItemsdataGridView == null)
                return; // Ensure DataGridView is not null

            // Highlight the row with mIsDefault = true
            foreach (DataGridViewRow row in ItemsdataGridView.Rows)
            {
                bool isDefault;
                if ((row.Cells["mIsDefault"].Value != null && bool.TryParse(row.Cells["mIsDefault"].Value.ToString(), out isDefault)) && isDefault)
                    row.DefaultCellStyle.BackColor = Color.Yellow;
                else
                    row.DefaultCellStyle.BackColor = ItemsdataGridView.DefaultCellStyle.BackColor;
            }
        }

        /// <summary>
        /// Resets every row to the grid's default back color, whatever its mIsDefault value.
        /// </summary>
        private void UnhighlightDefaultAddressRow()
        {
            if (ItemsdataGridView == null)
                return; // Ensure DataGridView is not null

            // Clear the background color of all rows
            foreach (DataGridViewRow row in ItemsdataGridView.Rows)
            {
                row.DefaultCellStyle.BackColor = ItemsdataGridView.DefaultCellStyle.BackColor;
            }
        }
        #endregion
        private void ItemsdataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores clicks on the row-header column (ColumnIndex -1) and on the column header
            // row.
            if (e.ColumnIndex == -1 || e.RowIndex < 0) return;
            string col_name = ItemsdataGridView.Columns[e.ColumnIndex].Name;

            // A row of an unbound grid has no bound item; its first cell holds the id, empty when new.
            SupplierAddressesDetail item = (SupplierAddressesDetail)ItemsdataGridView.CurrentRow.DataBoundItem ?? new SupplierAddressesDetail { mId = (int)(ItemsdataGridView.CurrentRow.Cells[0].Value ?? 0) };

            // Rows with an id above zero are already stored, so deleting them needs allow_delete.
            // Rows with id 0 are new and can be removed without that permission.
            if (col_name == "mDelete")
            {
                if (item.mId > 0)
                {
                    if (!allow_delete)
                    {
                        MessageUtil.NotAllowedDeleteAccess();
                        return;
                    }
                }
                DataGridViewRow row = ItemsdataGridView.Rows[e.RowIndex];
                string Address = Convert.ToString(row.Cells["mStreet"].Value);


                // The confirmation names the row's street value. If the user declines, nothing is
                // queued or removed.
                if (MessageUtil.MessageQuestion(string.Format("Do you want to delete this Address Name: {0}?", Address)))
                {
                    // The deleted-items collection is created on first use. The item is queued
                    // there before its row leaves the grid, because the row's values are gone
                    // after removal.
                    if (deleted_items == null) deleted_items = new SupplierAddressesDetailCollection();
                    deleted_items.Add(item);
                    ItemsdataGridView.Rows.Remove(ItemsdataGridView.CurrentRow);

                }
            }
        }

        private void ItemsdataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
        }

        /// <summary>
        /// Loads the stored terms RTF into a modal editor, using an empty string when none is
        /// stored. ShowDialog only hides the form when it closes, so it is disposed here
        /// explicitly.
        /// </summary>
        private void Previewbutton_Click(object sender, EventArgs e)
        {
            CustomTextForm filePreviewForm = new CustomTextForm();

            filePreviewForm.FormClosing += new FormClosingEventHandler(FilePreviewForm_FormClosing);

            filePreviewForm.richTextBox.Rtf = rtftermsCondition ?? "";

            filePreviewForm.ShowDialog();
            filePreviewForm.Dispose();
        }

        /// <summary>
        /// Copies the editor's RTF back into rtftermsCondition on every close. Edits in the preview
        /// therefore become the form's terms text.
        /// </summary>
        private void FilePreviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            CustomTextForm filePreviewForm = (CustomTextForm)sender;
            rtftermsCondition = filePreviewForm.richTextBox.Rtf;
        }

        /// <summary>
        /// Rows are read before the grid is rebound, because setting DataSource replaces them. Only
        /// visible rows count, and the new-entry row is skipped.
        /// </summary>
        private void Categoryultracombo_ValueChanged(object sender, EventArgs e)
        {
            SupplierAccreditationDetailCollection temp_items = new SupplierAccreditationDetailCollection();
            if (accreditation_deleted_items == null) accreditation_deleted_items = new SupplierAccreditationDetailCollection();
            foreach (DataGridViewRow row in CriteriadataGridView.Rows)
            {
                if (!row.IsNewRow && row.Visible)
                {
                    SupplierAccreditationDetail detail = new SupplierAccreditationDetail();
                    // A null cell gives 0. A non-null cell must hold a boxed int, or the cast
                    // throws.
                    detail.mId = row.Cells[0].Value == null ? 0 : (int)row.Cells[0].Value;        //SE ACCREDITATION DETAILS ID
                    detail.mSupplierCategoryDetailId = row.Cells[1].Value == null ? 0 : (int)row.Cells[1].Value;        //SE CATEGORY DETAILS ID
                    detail.mRate = row.Cells[4].Value == null ? 0 : (int)row.Cells[4].Value;        //SE RATE
                    temp_items.Add(detail);
                }

            }

            // Rebinds the criteria grid to the category detail rows of the supplier category now
            // selected in the combo.
            SupplierCategoryDetailCriteria criteria = new SupplierCategoryDetailCriteria();
            criteria.mSupplierCategoryId = Selvinix.Systems.Utilities.ControlUtil.UltraComboReturnValue(Categoryultracombo);
            SupplierCategoryDetailCollection items = SupplierCategoryDetailManager.GetList(criteria);
            CriteriadataGridView.AutoGenerateColumns = false;
            CriteriadataGridView.DataSource = items;
            CriteriadataGridView.Refresh();

            // Every captured row is stamped with the supplier id parsed from Idlabel and queued as
            // deleted. The criteria shown under the old category are thus replaced, not merged.
            foreach (SupplierAccreditationDetail detail in temp_items)
            {
                detail.mSupplierId = int.Parse(Idlabel.Text);
                accreditation_deleted_items.Add(detail);
            }

            LoadSupplierAccreditationDetailFromFormControls(new Selvinix.Systems.BusinessEntities.Supplier());
        }

        private void OveralltextBox_TextChanged(object sender, EventArgs e)
        {
            int value;
            // Only whole numbers score. For example, "75" gives PASSED and "74" gives FAILED,
            // while "", "75.5" or letters give INVALID.
            if (int.TryParse(OveralltextBox.Text, out value))
            {
                if (value >= 75)
                    StatustextBox.Text = "PASSED";
                else
                    StatustextBox.Text = "FAILED";
            }
            else
            {
                StatustextBox.Text = "INVALID";
            }
        }

        /// <summary>
        /// Checking needs the allow_checked permission and an empty CheckedBy field.
        /// </summary>
        private void CheckedpictureBox_Click(object sender, EventArgs e)
        {
            if (!allow_checked)
            {
                MessageUtil.Message("Not allowed to check this transaction");
                return;
            }
            if (!string.IsNullOrEmpty(CheckedBytextBox.Text))
            {
                MessageUtil.Message("This transaction is already checked by: " + CheckedBytextBox.Text);
                return;
            }

            // clickedTextBox must be set before the dialog opens, because Credentials_FormClosing
            // reads it to decide which fields to fill.
            clickedTextBox = CheckedBytextBox;
            LoginCredentials loginCredentials = new LoginCredentials();
            loginCredentials.FormClosing += new FormClosingEventHandler(Credentials_FormClosing);
            loginCredentials.ShowDialog();
            loginCredentials.Dispose();
        }

        private void ApprovedpictureBox_Click(object sender, EventArgs e)
        {
            if (!allow_approved)
            {
                MessageUtil.Message("Not allowed to approve this transaction");
                return;
            }
            if (!string.IsNullOrEmpty(ApprovedBytextBox.Text))
            {
                MessageUtil.Message("This transaction is already approved by: " + ApprovedBytextBox.Text);
                return;
            }
            // Approval needs a prior check, so the order is always check first, then approve.
            if (string.IsNullOrEmpty(CheckedBytextBox.Text))
            {
                MessageUtil.Message("Cannot approved this transaction. \n Check the transaction first.");
                return;
            }
            clickedTextBox = ApprovedBytextBox;
            LoginCredentials loginCredentials = new LoginCredentials();
            loginCredentials.FormClosing += new FormClosingEventHandler(Credentials_FormClosing);
            loginCredentials.ShowDialog();
            loginCredentials.Dispose();
        }

        /// <summary>
        /// Compares clickedTextBox by reference and copies whatever user name and id the dialog
        /// holds when it closes into the matching name box and id label.
        /// </summary>
        private void Credentials_FormClosing(object sender, FormClosingEventArgs e)
        {
            LoginCredentials loginCredentials = (LoginCredentials)sender;
            if (clickedTextBox == ApprovedBytextBox)
            {
                ApprovedBytextBox.Text = loginCredentials.mUserName;
                ApprovedByIdlabel.Text = loginCredentials.mUserId.ToString();
            }
            else if (clickedTextBox == CheckedBytextBox)
            {
                CheckedBytextBox.Text = loginCredentials.mUserName;
                CheckedByIdlabel.Text = loginCredentials.mUserId.ToString();
            }
        }

        public void UpdateRowCount(int rowCount)
        {
            // Stores the count in session state with group separators. For example, 1234 becomes
            // "1,234", with the separator set by the current culture.
            Qtech.Qasa.Utilities.SessionUtil.mDatarowsCount = rowCount.ToString("N0");
        }

        /// <summary>
        /// Entering either grid publishes that grid's row count to the session value.
        /// </summary>
        private void ultraGrid1_Enter(object sender, EventArgs e)
        {
            UpdateRowCount(ultraGrid1.Rows.Count);
        }

        private void ItemsdataGridView_Enter(object sender, EventArgs e)
        {
            UpdateRowCount(ItemsdataGridView.Rows.Count);
        }

        private void ShowHistorylinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SupplierAccreditationHistory history = new SupplierAccreditationHistory();
            history.supplierId = _mId;
            history.ShowDialog();
            history.Dispose();
        }

        private void VatRegisteredcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // A checked box sets the rate text to 12 and an unchecked one sets it to 0,
            // overwriting any typed value.
            VatRatetextBox.Text = VatRegisteredcheckBox.Checked ? "12" : "0";
        }
        private void AtcCodeultraCombo_ValueChanged(object sender, EventArgs e)
        {
            // The withholding tax box changes only when the selected row's list object is an
            // AtcCode. Otherwise it keeps its current text.
            if (AtcCodeultraCombo.SelectedRow != null)
            {
                AtcCode atcCodeInfo = AtcCodeultraCombo.SelectedRow.ListObject as AtcCode;
                if (atcCodeInfo != null)
                    WithholdingTaxtextBox.Text = atcCodeInfo.mPercentage.ToString();
            }
        }
        private void IndividualInformationcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The last, first and middle name boxes are editable only while the individual
            // information box is checked.
            LastnametextBox.Enabled = IndividualInformationcheckBox.Checked;
            FirstnametextBox.Enabled = IndividualInformationcheckBox.Checked;
            MiddlenametextBox.Enabled = IndividualInformationcheckBox.Checked;
        }

        private void TermstextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Passes each keystroke to the shared integer-only key filter, which decides whether
            // the character is accepted.
            Qtech.Qasa.Utilities.ControlUtil.TextBoxNumericInt_KeyPress(sender, e);
        }

        /// <summary>
        /// Disposes the designer-created components only on an explicit dispose, not from a
        /// finalizer, and then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
