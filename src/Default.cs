/*
 * Maintains supplier records in a WinForms window: a grid lists suppliers on one side of a split
 * container, and the other side holds an editor for a supplier, its addresses, one accreditation
 * and its criteria ratings. Default_Load reads the user's permissions, fills the lookup combos and
 * binds the grid; double-clicking a row loads that supplier into the editor, and NewRecord opens
 * an empty one. SaveRecords checks permission and the name, then SaveSupplier copies every control
 * into a new Supplier, validates it, saves it, clears the editor and reloads the grid. The text
 * "0" in the id labels marks a new record throughout. With mICRUDToServer set, the grid is not
 * bound, the form opens straight into a new record, and it closes after a successful save with
 * mSupplierId holding the saved id.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Selvinix.Systems.Utilities;
using Selvinix.Systems.Bll;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Validation;
using Selvinix.Systems.Dal;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using Vellaza.Qasa.Utilities;

namespace Selvinix.Systems.Supplier
{
    using Supplier = Selvinix.Systems.BusinessEntities.Supplier;

    public partial class Default : Form, ICRUD, IRowCountUpdater
    {
        private TextBox clickedTextBox;
        /// <summary>
        /// Permission flags filled by SessionUtil.UserValidate in Default_Load for the supplier
        /// menu module; the insert, update, delete and print flags gate NewRecord, SaveRecords,
        /// DeleteRecords, PrintRecords and the expand handler.
        /// </summary>
        private bool allow_select;
        private bool allow_insert;
        private bool allow_update;
        private bool allow_delete;
        private bool allow_print;
        private bool allow_approved;
        private bool allow_checked;
        private bool allow_noted;
        private bool allow_prepared;
        private bool allow_received;

        /// <summary>
        /// Handed to the supplier as its deleted addresses collection every time the controls are
        /// copied into a Supplier for saving.
        /// </summary>
        private SupplierAddressesDetailCollection deleted_items;
        /// <summary>
        /// Handed to the supplier as its deleted accreditation detail collection on save, and set
        /// to null whenever a supplier's addresses are loaded into the editor.
        /// </summary>
        private SupplierAccreditationDetailCollection accreditation_deleted_items;

        private SplitContainer splitContainer1;
        private UltraGrid ultraGrid1;
        private Panel panel1;
        private Panel panel2;
        private Panel panel11;
        private Label label18;
        private Label label3;
        /// <summary>
        /// Holds the edited supplier's mId as text; "0" means a new record. It is int.Parsed on
        /// save and compared with "0" by the expand handler, so it must always hold an integer
        /// string.
        /// </summary>
        private Label Idlabel;
        private Panel panel8;
        private TextBox NametextBox;
        private Label label1;
        private CheckBox PostcheckBox;
        private TextBox WithholdingTaxtextBox;
        private TextBox TintextBox;
        private TextBox AddresstextBox;
        private Label label5;
        private Label label4;
        private TextBox BusinessStyletextBox;
        private Label label7;
        private Label label6;
        private CheckBox VatRegisteredcheckBox;
        private TextBox VatRatetextBox;
        private TextBox SalesPersontextBox;
        private TextBox ContactNotextBox;
        private Label label10;
        private Label label9;
        private Label label8;
        private Vellaza.Qasa.Utilities.CustomControls.CustomButton SyncPayeebutton;
        private TextBox EmailtextBox;
        private Label label12;
        private Vellaza.Qasa.Utilities.CustomControls.CustomButton Previewbutton;
        public Selvinix.Systems.Controls.ExpandPanelControl expandPanelControl1;
        public Selvinix.Systems.Controls.CollapsePanelControl collapsePanelControl1;
        private TextBox FaxNotextBox;
        private Label label27;
        private Panel panel5;
        private Panel panel7;
        private Label label11;
        private Label label29;
        private UltraCombo AtcCodeultraCombo;
        private UltraCombo TypeOfIndustryultraCombo;
        private Label label30;
        private TextBox accountNotextBox;
        private Label label32;
        private Label label31;
        private UltraCombo bankultraCombo;
        private Panel panel3;
        private Panel panel6;
        private Label label2;
        private Panel panel9;
        private Label label38;
        private Label label21;
        private Label label14;
        private Panel panel4;
        private TextBox PayableTotextBox;
        private TextBox TermstextBox;
        private Label label44;
        private UltraCombo PaymentTypeultraCombo;
        private CheckBox IndividualInformationcheckBox;
        private TextBox LastnametextBox;
        private TextBox FirstnametextBox;
        private TextBox MiddlenametextBox;
        private Label label43;
        private Label label42;
        private Label label41;
        public Selvinix.Systems.Controls.ICRUDButton icrudButton1;
        /// <summary>
        /// Its cells are read by position 0 and 2 to 12 when saving, so the column order must stay
        /// mId, mDelete, then the address columns through mIsDefault.
        /// </summary>
        private DataGridView ItemsdataGridView;
        private DataGridViewTextBoxColumn mId;
        private DataGridViewImageColumn mDelete;
        private DataGridViewTextBoxColumn mLotNo;
        private DataGridViewTextBoxColumn mStreet;
        private DataGridViewTextBoxColumn mSubdivision;
        private DataGridViewTextBoxColumn mBarangay;
        private DataGridViewTextBoxColumn mCity;
        private DataGridViewTextBoxColumn mProvince;
        private DataGridViewTextBoxColumn mZipCode;
        private DataGridViewTextBoxColumn mCountry;
        private DataGridViewTextBoxColumn mContactAddress;
        private DataGridViewTextBoxColumn mEmail;
        private DataGridViewTextBoxColumn mIsDefault;
        private Panel panel10;
        private Panel panel12;
        private LinkLabel ShowHistorylinkLabel;
        private PictureBox ApprovedpictureBox;
        private PictureBox CheckedpictureBox;
        private TextBox RemarkstextBox;
        private Label label23;
        private TextBox ApprovedBytextBox;
        private TextBox CheckedBytextBox;
        private TextBox PreparedBytextBox;
        private TextBox StatustextBox;
        private TextBox OveralltextBox;
        /// <summary>
        /// Its cells are read by position 0, 1 and 4 when saving, so reordering its columns changes
        /// which values are stored as id, category detail id and rate.
        /// </summary>
        private DataGridView CriteriadataGridView;
        private DataGridViewTextBoxColumn mMyId;
        private DataGridViewTextBoxColumn mSupplierCategoryDetailId;
        private DataGridViewTextBoxColumn mCriteriaName;
        private DataGridViewTextBoxColumn mCriteriaPercent;
        private DataGridViewTextBoxColumn mRate;
        private UltraCombo Categoryultracombo;
        private TextBox MaterialtextBox;
        private DateTimePicker dateTimePicker;
        private Panel panel13;
        /// <summary>
        /// Hidden holders for the checker and approver ids shown by name in the text boxes; they
        /// are int.Parsed on save, so EndEditing and the loader keep them at "0" when empty.
        /// </summary>
        private Label CheckedByIdlabel;
        private Label ApprovedByIdlabel;
        private Label label22;
        private Label label19;
        private Label label15;
        private Label label17;
        private Label label20;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label33;
        private Panel panel14;
        private Label label34;
        private Label label35;
        /// <summary>
        /// Hidden id of the supplier's accreditation, "0" when none exists; parsed into the
        /// accreditation's mId on save.
        /// </summary>
        private Label AccreditationIdlabel;
        private System.ComponentModel.IContainer components = null;

        public Vellaza.Qasa.PluginInterface.IPluginHost PluginHost { get; set; }
        public Vellaza.Qasa.PluginInterface.IPlugin Plugin { get; set; }

        /// <summary>
        /// Set this to true for quick FIND in client server architecture
        /// </summary>
        public bool mICRUDToServer { get; set; }

        /// <summary>
        /// In client server architecture, this value is set to be the mId of the selected record
        /// </summary>
        public int mSupplierId { get; set; }
        /// <summary>
        /// Name typed by the caller in client-server mode; Default_Load places it in NametextBox
        /// after opening a new record.
        /// </summary>
        public string supplier_name { get; set; }


        /// <summary>
        /// Carries the supplier's terms and conditions between loading and saving as a property,
        /// not a control value; EndEditing resets it to null so a new record starts without terms.
        /// </summary>
        public string rtftermsCondition { get; set; }

        
        public Default()
        {
            InitializeComponent();
        }


       

        /// <summary>
        /// Gets the selected mId from the ultragrid
        /// </summary>
        int _mId
        {
            get
            {
                // Returns 0 when no row is active or the active row has no bound object; the cast
                // relies on the grid being bound to Supplier objects, as LoadSupplier binds it.
                if (ultraGrid1.ActiveRow == null || ultraGrid1.ActiveRow.ListObject == null)
                    return 0;
                else
                    return ((Supplier)ultraGrid1.ActiveRow.ListObject).mId;
            }
        }


        /// <summary>
        /// Cancels any changes and closes the editor if it was invoked from the Qasa client.
        /// </summary>
        private void icrudButton1__CancelTransaction(object sender, EventArgs e)
        {
            CancelTransaction();
            // The form closes in client-server mode whatever the user answered to the cancel
            // prompt, because Close does not depend on it.
            if (mICRUDToServer) Close();
        }

        /// <summary>
        /// Saves the changes and closes the editor if it was invoked from the Qasa client.
        /// </summary>
        private void icrudButton1__SaveRecord(object sender, EventArgs e)
        {
            int mId = SaveRecords();
            // SaveRecords returns 0 when permission, the name check or validation fails, so the
            // form stays open then; only a positive id is published to the caller through
            // mSupplierId.
            if (mICRUDToServer && mId > 0)
            {
                mSupplierId = mId;
                Close();
            }
        }
        private void LoadSupplier()
        {
            // The loading helper shows a loading form while the delegate runs; binding goes
            // through Invoke so grid access happens on the form's UI thread.
            FetchData_LoadingUtil.LoadDataWithLoadingForm(() =>
                {
                    // In client-server mode the grid is left unbound, since the form is used only
                    // to enter one supplier.
                    if (!mICRUDToServer)
                    {

                        this.Invoke(
                            new Action(() =>
                                {
                                    // Binds the full list returned for an empty SupplierCriteria;
                                    // the two true arguments are UltraGrid's hide-new-columns and
                                    // hide-new-bands flags.
                                    ultraGrid1.SetDataBinding(SupplierManager.GetList(new SupplierCriteria()), null, true,
                                                              true);
                                    ultraGrid1.Refresh();
                                }));
                    }


                    // Reports the grid's current row count through IRowCountUpdater after any
                    // binding.
                    this.UpdateRowCount(ultraGrid1.Rows.Count);
                });
        }
        private int SaveSupplier()
        {
            // A fresh Supplier is filled entirely from the controls, so the saved object reflects
            // only what the editor shows, including the hidden id labels.
            var mySupplier = new Supplier();

           
           
            LoadSupplierFromFormControls(mySupplier);

            // On success the editor is cleared and hidden and the grid reloaded before the new id
            // is returned; on failure the broken rules are listed in a modal dialog, the user's
            // input is left in place and 0 is returned.
            if (mySupplier.Validate())
                {
                    int id = SupplierManager.Save(mySupplier);
    		      EndEditing();
                  LoadSupplier();
                   
                  return id;
                }
            var f = new ValidationListForm();
                f.mBrokenRules = mySupplier.BrokenRules;
                f.ShowDialog();
                f.Dispose();
      		return 0;
    		
        }

       


        private void LoadSupplierFromFormControls(Supplier mySupplier)
        {
            // int.Parse throws if Idlabel does not hold an integer, which is why every reset
            // writes "0" back into it.
            mySupplier.mId = int.Parse(Idlabel.Text);
            mySupplier.mName = NametextBox.Text;
            mySupplier.mAddress = AddresstextBox.Text;
            mySupplier.mTin = TintextBox.Text;
            mySupplier.mContactNo = ContactNotextBox.Text;
            mySupplier.mSalesPerson = SalesPersontextBox.Text;
            mySupplier.mVatRegistered = VatRegisteredcheckBox.Checked;
            mySupplier.mVatRate = ControlUtil.TextBoxDecimal(VatRatetextBox); 
            mySupplier.mWithholdingTax = ControlUtil.TextBoxDecimal(WithholdingTaxtextBox); 
            mySupplier.mBusinessStyle = BusinessStyletextBox.Text;
            mySupplier.mPost = PostcheckBox.Checked;
            // Stamps the logged-in user's id on the supplier for every save.
            mySupplier.mUserId = Selvinix.Systems.Utilities.SessionUtil.mUser.mId;
            mySupplier.mEmail = EmailtextBox.Text;
            mySupplier.mTermsAndConditions = rtftermsCondition;
            mySupplier.mFaxNo = FaxNotextBox.Text;
            mySupplier.mAtcCodeId = ControlUtil.UltraComboReturnValue(AtcCodeultraCombo);
            mySupplier.mTypeOfIndustryId = ControlUtil.UltraComboReturnValue(TypeOfIndustryultraCombo);
            mySupplier.mBankId = ControlUtil.UltraComboReturnValue(bankultraCombo);
            mySupplier.mAccountNo = accountNotextBox.Text;
            mySupplier.mPayableTo = PayableTotextBox.Text;
            // An empty box means 0 days; any non-numeric text such as "30 days" makes int.Parse
            // throw.
            mySupplier.mPaymentTerms = TermstextBox.Text == string.Empty ? 0 : int.Parse(TermstextBox.Text);
            // The cast expects the combo's value to be a boxed int; no selection stores 0.
            mySupplier.mPaymentType = PaymentTypeultraCombo.Value == null ? 0 : (int)PaymentTypeultraCombo.Value;
            mySupplier.mCheckIfIndividual = IndividualInformationcheckBox.Checked;
            mySupplier.mIndiFirstname = FirstnametextBox.Text;
            mySupplier.mIndiLastname = LastnametextBox.Text;
            mySupplier.mIndiMiddlename = MiddlenametextBox.Text;
            // The addresses must be copied before the deleted list is attached, and the
            // accreditation and its criteria rows are filled after, all onto the same Supplier.
            LoadSupplierAddressesDetailFromFormControls(mySupplier);
            mySupplier.mDeletedSupplierAddressesDetailCollection = deleted_items;
            LoadSupplierAccreditationFromFormControls(mySupplier);
            LoadSupplierAccreditationDetailFromFormControls(mySupplier);
            mySupplier.mDeletedSupplierAccreditationDetailCollection = accreditation_deleted_items;
        }

        /// <summary>
        /// Wraps the single accreditation shown in the editor in a one-item collection on the
        /// supplier.
        /// </summary>
        private void LoadSupplierAccreditationFromFormControls(Supplier mySupplier)
        {
            SupplierAccreditationCollection a = new SupplierAccreditationCollection();
            SupplierAccreditation supac = new SupplierAccreditation();

            supac.mId = int.Parse(AccreditationIdlabel.Text);
            supac.mDate = dateTimePicker.Value;
            supac.mMaterial = MaterialtextBox.Text;
            supac.mSupplierCategoryId = ControlUtil.UltraComboReturnValue(Categoryultracombo);
            supac.mStatus = StatustextBox.Text;
            // The preparer is always the current user on save, regardless of who prepared the
            // loaded accreditation.
            supac.mPreparedById = Selvinix.Systems.Utilities.SessionUtil.mUser.mId;
            // The checker and approver ids come from hidden labels set when the accreditation was
            // loaded, "0" when there is none.
            supac.mCheckedById = int.Parse(CheckedByIdlabel.Text);
            supac.mApprovedById = int.Parse(ApprovedByIdlabel.Text);
            supac.mRemarks = RemarkstextBox.Text;

            a.Add(supac);
            mySupplier.mSupplierAccreditationCollection = a;
            LoadSupplierAccreditationDetailFromFormControls(mySupplier);
        }

        void LoadSupplierAddressesDetailFromFormControls(Supplier mySupplier)
        {
            SupplierAddressesDetailCollection a = new SupplierAddressesDetailCollection();
            // Stops one short of RowCount to leave out the grid's last row, the uncommitted
            // new-row line when the grid lets users add rows; for example 3 addresses plus that
            // row give RowCount 4 and 3 iterations.
            for (int i = 0; i < ItemsdataGridView.RowCount - 1; i++)
            {
                DataGridViewRow r = ItemsdataGridView.Rows[i];
                
                var b = new SupplierAddressesDetail();

                // Cell 1 is the delete image column and is skipped; an empty id cell yields 0,
                // which marks an address not yet stored.
                b.mId = r.Cells[0].Value == null ? 0 : (int)r.Cells[0].Value;
                b.mLotNo = r.Cells[2].Value == null ? "" : r.Cells[2].Value.ToString();
                b.mStreet = r.Cells[3].Value == null ? "" : r.Cells[3].Value.ToString();
                b.mSubdivision = r.Cells[4].Value == null ? "" : r.Cells[4].Value.ToString();
                b.mBarangay = r.Cells[5].Value == null ? "" : r.Cells[5].Value.ToString();
                b.mCity = r.Cells[6].Value == null ? "" : r.Cells[6].Value.ToString();
                b.mProvince = r.Cells[7].Value == null ? "" : r.Cells[7].Value.ToString();
                b.mZipCode = r.Cells[8].Value == null ? "" : r.Cells[8].Value.ToString();
                b.mCountry = r.Cells[9].Value == null ? "" : r.Cells[9].Value.ToString();
                b.mContactAddress = r.Cells[10].Value == null ? "" : r.Cells[10].Value.ToString();
                b.mEmail = r.Cells[11].Value == null ? "" : r.Cells[11].Value.ToString();
                // bool.Parse accepts "True" or "False" in any letter case; an empty cell means not
                // default, and any other text throws.
                b.mIsDefault = r.Cells[12].Value == null ? false : bool.Parse(r.Cells[12].Value.ToString());
                a.Add(b);
            }
             mySupplier.mSupplierAddressesDetailCollection = a;
        }
        void LoadSupplierAccreditationDetailFromFormControls(Supplier mySupplier)
        {
            SupplierAccreditationDetailCollection a = new SupplierAccreditationDetailCollection();
            // Unlike the addresses loop this reads every row, so the criteria grid is expected to
            // have no new-row line.
            for (int i = 0; i < CriteriadataGridView.RowCount; i++)
            {
                
                DataGridViewRow r = CriteriadataGridView.Rows[i];

                var b = new SupplierAccreditationDetail();

                b.mId = r.Cells[0].Value == null ? 0 : (int)r.Cells[0].Value;
                b.mSupplierCategoryDetailId = r.Cells[1].Value == null ? 0 : (int)r.Cells[1].Value;
                // The rate cell is cast to int, so it must hold a boxed int; an empty cell stores
                // 0.
                b.mRate = r.Cells[4].Value == null ? 0 : (int)r.Cells[4].Value;
                // For a new supplier mId is still 0 here, so the rows carry 0 as their supplier
                // id.
                b.mSupplierId = mySupplier.mId;
                a.Add(b);
            }
            mySupplier.mSupplierAccreditationDetailCollection = a;
        }

        /// <summary>
        /// Copies the supplier's own fields into the controls, then loads the addresses, the
        /// accreditation and its criteria from their managers by id rather than from collections on
        /// mySupplier.
        /// </summary>
        private void LoadFormControlsFromSupplier(Supplier mySupplier)
        {
            Idlabel.Text = mySupplier.mId.ToString();
            NametextBox.Text = mySupplier.mName;
            AddresstextBox.Text = mySupplier.mAddress;
            TintextBox.Text = mySupplier.mTin;
            ContactNotextBox.Text = mySupplier.mContactNo;
            SalesPersontextBox.Text = mySupplier.mSalesPerson;
            VatRegisteredcheckBox.Checked = mySupplier.mVatRegistered;
            VatRatetextBox.Text = mySupplier.mVatRate.ToString(); 
            WithholdingTaxtextBox.Text = mySupplier.mWithholdingTax.ToString(); 
            BusinessStyletextBox.Text = mySupplier.mBusinessStyle;
            PostcheckBox.Checked = mySupplier.mPost;
            EmailtextBox.Text = mySupplier.mEmail;
            rtftermsCondition = mySupplier.mTermsAndConditions;
            AtcCodeultraCombo.Value = mySupplier.mAtcCodeId;
            TypeOfIndustryultraCombo.Value = mySupplier.mTypeOfIndustryId;
            FaxNotextBox.Text = mySupplier.mFaxNo;
            bankultraCombo.Value = mySupplier.mBankId;
            accountNotextBox.Text = mySupplier.mAccountNo;
            PayableTotextBox.Text = mySupplier.mPayableTo;
            TermstextBox.Text = mySupplier.mPaymentTerms.ToString();
            PaymentTypeultraCombo.Value = mySupplier.mPaymentType;
            IndividualInformationcheckBox.Checked = mySupplier.mCheckIfIndividual;
            FirstnametextBox.Text = mySupplier.mIndiFirstname;
            LastnametextBox.Text = mySupplier.mIndiLastname;
            MiddlenametextBox.Text = mySupplier.mIndiMiddlename;

            LoadFormControlsFromSupplierAddressesDetail(mySupplier);
            LoadFormControlsFromSupplierAccreditation(mySupplier);
            LoadFormControlsFromSupplierAccreditationDetail(mySupplier);
        }

        private void LoadFormControlsFromSupplierAccreditation(Supplier mySupplier)
        {
            // Looks up the accreditation by the supplier's mSupplierAccreditationId; null sends
            // the editor to an empty accreditation with today's date and all ids "0".
            SupplierAccreditation supac = SupplierAccreditationManager.GetItem(mySupplier.mSupplierAccreditationId);

            if (supac != null)
            {
                AccreditationIdlabel.Text = supac.mId.ToString();
                dateTimePicker.Value =  supac.mDate;
                MaterialtextBox.Text = supac.mMaterial;
                Categoryultracombo.Value = supac.mSupplierCategoryId;
                StatustextBox.Text = supac.mStatus;
                PreparedBytextBox.Text =  supac.mPreparedByName;
                CheckedBytextBox.Text = supac.mCheckedByName;
                ApprovedBytextBox.Text = supac.mApprovedByName;
                CheckedByIdlabel.Text = supac.mCheckedById.ToString();
                ApprovedByIdlabel.Text = supac.mApprovedById.ToString();
                RemarkstextBox.Text = supac.mRemarks;
            }else
            {
                AccreditationIdlabel.Text = "0";
                dateTimePicker.Value = DateTime.Now;
                MaterialtextBox.Text = "";
                Categoryultracombo.Value = null;
                StatustextBox.Text = "";
                PreparedBytextBox.Text =  "";
                CheckedBytextBox.Text = "";
                ApprovedBytextBox.Text = "";
                // Both hidden id labels must be integer text because they are int.Parsed when
                // saving.
                CheckedByIdlabel.Text = ApprovedByIdlabel.Text = "0";
                RemarkstextBox.Text = "";
            }
        }

        private void LoadFormControlsFromSupplierAddressesDetail(Supplier mySupplier)
        {
            // Clears accreditation_deleted_items before a supplier is loaded, so removals recorded
            // for a previously opened supplier do not go into the next save.
            accreditation_deleted_items = null;
            SupplierAddressesDetailCriteria a = new SupplierAddressesDetailCriteria();
            a.mSupplierId = mySupplier.mId;

            ItemsdataGridView.AutoGenerateColumns = false;
            // Wrapping the list in SortableBindingList lets the grid sort its columns;
            // AutoGenerateColumns is off so only the designer columns, read by position on save,
            // appear.
            ItemsdataGridView.DataSource = new SortableBindingList<SupplierAddressesDetail>(SupplierAddressesDetailManager.GetList(a));
            ItemsdataGridView.Refresh();
            // Runs after the new data source is bound, so it acts on the rows of this supplier.
            HighlightDefaultAddressRow();
        }

        private void LoadFormControlsFromSupplierAccreditationDetail(Supplier mySupplier)
        {
            SupplierAccreditationDetailCriteria ac = new SupplierAccreditationDetailCriteria();
            ac.mSupplierId = mySupplier.mId;

            CriteriadataGridView.AutoGenerateColumns = false;
            CriteriadataGridView.DataSource = new SortableBindingList<SupplierAccreditationDetail>(SupplierAccreditationDetailManager.GetList(ac));
            CriteriadataGridView.Refresh();
            // Fetches the list a second time to compute the overall score: the sum of mRate over
            // rows that are not disabled and belong to this supplier. For example rates 30 and 25
            // plus a disabled 20 give 55.
            var a = SupplierAccreditationDetailManager.GetList(ac);
            decimal c = a
                .Where(x => !x.mDisable && x.mSupplierId == ac.mSupplierId)
                    .Sum(x => x.mRate);
            OveralltextBox.Text = c.ToString();
        }
        private void EndEditing()
        {
           // Clears the editor's controls and hides the panel, then restores the values that must
           // never be empty.
           ControlUtil.ClearContent(splitContainer1.Panel2);
           
           ControlUtil.HidePanel(splitContainer1);

           // The id labels go back to "0" because later code int.Parses them and treats "0" as a
           // new record.
           Idlabel.Text = "0";
           AccreditationIdlabel.Text = "0";
           ApprovedByIdlabel.Text = "0";
           CheckedByIdlabel.Text = "0";
           // A new record shows the current user as preparer, matching the preparer id stamped on
           // save.
           PreparedBytextBox.Text = Vellaza.Qasa.Utilities.SessionUtil.mUser.mUserFullName;
           rtftermsCondition = null;

        }

        public void NewRecord()
        {
            // Insert permission is checked only here, when the empty editor opens; SaveRecords
            // checks only the update permission.
            if (!allow_insert)
            {
                MessageUtil.NotAllowedInsertAccess();
                return;
            }

            EndEditing();
            ControlUtil.ExpandPanel(splitContainer1);
            NametextBox.Focus();
            // Removes any previous supplier's addresses from the grid, which EndEditing does not
            // touch.
            ItemsdataGridView.DataSource = null;
        }


        public int SaveRecords()
        {

            
            
            // Only existing records (id above 0) need update permission; a new record reaches this
            // point only through NewRecord's insert check or client-server mode.
            if (int.Parse(Idlabel.Text) > 0)
            {
                if (!allow_update)
                {
                    MessageUtil.NotAllowedUpdateAccess();
                    return 0;
                }
            } 
            
            var b = new BrokenRulesCollection();

            // The supplier name is the only field checked here; the rest is left to
            // Supplier.Validate in SaveSupplier.
            if (string.IsNullOrEmpty(NametextBox.Text)){
                b.Add(new BrokenRule("", "      •  Supplier"));
                NametextBox.Focus();
            }

            // Either result returns 0 on failure and the saved id on success, which the save
            // button handler relies on.
            if (b.Count > 0)
            {
                ValidationListForm f = new ValidationListForm();
                f.mBrokenRules = b;
                f.ShowDialog();
                f.Dispose();
                return 0;
            }
            else
            {
                return SaveSupplier();
            }         
            
        }

        public void CancelTransaction()
        {

            // Changes are discarded and the editor closed only when the user confirms.
            if (MessageUtil.AskCancelEdit())
               EndEditing();
        }

        public void DeleteRecords()
        {
             if (!allow_delete)
            {
                MessageUtil.NotAllowedDeleteAccess();
                return;
            }
            // The record deleted is the grid's active row read through _mId, reloaded from the
            // manager so the current user's id can be set on it before Delete.
            if (MessageUtil.MessageQuestion("Are you sure you want to delete  this record"))
            {

                var o = SupplierManager.GetItem(_mId);
                o.mUserId = Selvinix.Systems.Utilities.SessionUtil.mUser.mId;
                SupplierManager.Delete(o);
                // Rebinding the grid drops the deleted supplier from the list.
                LoadSupplier();
            }
        }

        public void PrintRecords()
        {

             if (!allow_print)
            {
                MessageUtil.NotAllowedPrintAccess();
                return;
            }

             // Printing is done through the modal FilterForm, disposed once closed.
             FilterForm o = new FilterForm();
             o.ShowDialog();
             o.Dispose();

            
        }

        private void ultraGrid1_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            ThemeUtil.UltraGridThemeColor(sender, e);
        }


        private void ultraGrid1_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // Rows with index -1 are ignored; for others the supplier is read through _mId, the
            // grid's active row, not e.Row.
            if (e.Row.Index == -1) return;
            Supplier mySupplier = SupplierManager.GetItem(_mId);
            LoadFormControlsFromSupplier(mySupplier);
            ControlUtil.ExpandPanel(splitContainer1);
            NametextBox.Focus();
        }

        private void ultraGrid1_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            if (!allow_delete)
                MessageUtil.NotAllowedDeleteAccess();
            else
                DeleteRecords();
            // Always cancelled so the grid never removes rows itself; deletion happens only
            // through DeleteRecords, which reloads the grid afterwards.
            e.Cancel = true;
        }

        private void expandPanelControl1__ExpandPanel(object sender, EventArgs e)
        {
            // The editor may be reopened only with insert permission for a new record or update
            // permission for an existing one.
            if (Idlabel.Text == "0" && allow_insert)
                ControlUtil.ExpandPanel(splitContainer1);
            else if (Idlabel.Text != "0" && allow_update)
                ControlUtil.ExpandPanel(splitContainer1);
        }

        private void collapsePanelControl1__HidePanel(object sender, EventArgs e)
        {
            ControlUtil.HidePanel(splitContainer1);
        }

        public void Default_Load(object sender, EventArgs e)
        {
            // Must run first, since every later step and every button checks the flags it fills.
            Selvinix.Systems.Utilities.SessionUtil.UserValidate(ref allow_select, ref allow_insert, ref allow_update, ref allow_delete,
                ref allow_print, ref allow_approved, ref allow_checked,
                ref allow_noted, ref allow_prepared, ref allow_received, 
                (short)SysModuleNameEnum.SupplierMenu);

            EndEditing();
            ControlUtil.HidePanel(splitContainer1);
            ThemeUtil.Controls(splitContainer1.Panel2);
            ControlUtil.TextBoxEnterLeaveEventHandler(splitContainer1.Panel2);
            // The combos are filled before any record is loaded so stored ids can be set as their
            // values.
            Vellaza.Qasa.Utilities.UltraComboUtil.AtcCode(AtcCodeultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.TypeOfIndustry(TypeOfIndustryultraCombo);
            Vellaza.Qasa.Utilities.UltraComboUtil.BankBranch(bankultraCombo);
            Vellaza.Qasa.Utilities.UltraComboUtil.PaymentType(PaymentTypeultraCombo);
            Selvinix.Systems.Utilities.UltraComboUtil.SupplierCategory(Categoryultracombo);
            
             if (mICRUDToServer)
             {
                // Client-server mode forces insert permission so NewRecord passes its check; the
                // name is set after NewRecord because its EndEditing clears the editor.
                allow_insert = true;
                NewRecord();
                NametextBox.Text = supplier_name;
             }
             LoadSupplier();
        }

        void DecimaltextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Delegates to ControlUtil's numeric-decimal filter, which decides which keystrokes
            // the text box accepts.
            ControlUtil.TextBoxNumericDecimal_KeyPress(sender, e);
        }
        
               
    }
}
