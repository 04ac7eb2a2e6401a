using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Selvinix.Systems.Controls;
using Vellaza.Qasa.Utilities.CustomControls;

namespace Selvinix.Systems.Supplier
{
    partial class Default
    {
        /// <summary>
        /// Creates and places the screen's controls and wires them to the handlers: the list on
        /// the left, the edit panel on the right with its sections one below the other.
        /// </summary>
        private void InitializeComponent()
        {
            Text = "Supplier";
            ClientSize = new Size(1180, 720);
            icrudButton1 = new ICRUDButton { Dock = DockStyle.Top };
            splitContainer1 = new SplitContainer { Dock = DockStyle.Fill };
            Controls.Add(splitContainer1);
            Controls.Add(icrudButton1);
            splitContainer1.SplitterDistance = 360;

            splitContainer1.Panel1.Controls.Add(ultraGrid1 = new UltraGrid { Dock = DockStyle.Fill });
            splitContainer1.Panel1.Controls.Add(panel1 = new Panel { Dock = DockStyle.Top, Height = 32 });
            Put(panel1, label18 = new Label(), "Suppliers", 6, 9, 70);
            Put(panel1, expandPanelControl1 = new ExpandPanelControl(), null, 80, 4, 90);
            Put(panel1, SyncPayeebutton = new CustomButton(), "Sync Payee Information", 175, 4, 170);

            splitContainer1.Panel2.Controls.Add(panel11 = new Panel { Dock = DockStyle.Fill, AutoScroll = true });
            splitContainer1.Panel2.Controls.Add(panel2 = new Panel { Dock = DockStyle.Top, Height = 32 });
            Put(panel2, label3 = new Label(), "Supplier Information", 6, 9, 150);
            Put(panel2, Idlabel = new Label { Visible = false }, "0", 160, 9, 40);
            Put(panel2, collapsePanelControl1 = new CollapsePanelControl(), null, 210, 4, 90);

            Put(panel11, panel8 = new Panel { Height = 222 }, null, 0, 0, 780);
            Field(panel8, label1 = new Label(), "Supplier Name", NametextBox = new TextBox(), 8, 8, 260);
            Field(panel8, label4 = new Label(), "TIN", TintextBox = new TextBox(), 400, 8, 240);
            Field(panel8, label5 = new Label(), "Address", AddresstextBox = new TextBox(), 8, 34, 260);
            Field(panel8, label6 = new Label(), "Business Style", BusinessStyletextBox = new TextBox(), 400, 34, 240);
            Field(panel8, label7 = new Label(), "Contact No", ContactNotextBox = new TextBox(), 8, 60, 260);
            Field(panel8, label27 = new Label(), "Fax No", FaxNotextBox = new TextBox(), 400, 60, 240);
            Field(panel8, label12 = new Label(), "E-mail", EmailtextBox = new TextBox(), 8, 86, 260);
            Field(panel8, label8 = new Label(), "Sales Person", SalesPersontextBox = new TextBox(), 400, 86, 240);
            Put(panel8, VatRegisteredcheckBox = new CheckBox(), "VAT Registered", 120, 112, 140);
            Field(panel8, label9 = new Label(), "VAT Rate", VatRatetextBox = new TextBox(), 400, 112, 80);
            Field(panel8, label29 = new Label(), "ATC Code", AtcCodeultraCombo = new UltraCombo(), 8, 138, 260);
            Field(panel8, label10 = new Label(), "Withholding Tax", WithholdingTaxtextBox = new TextBox(), 400, 138, 80);
            Field(panel8, label30 = new Label(), "Type of Industry", TypeOfIndustryultraCombo = new UltraCombo(), 8, 164, 260);
            Put(panel8, PostcheckBox = new CheckBox(), "Post", 512, 164, 80);
            Put(panel8, Previewbutton = new CustomButton(), "Terms and Conditions", 120, 190, 160);

            Section(panel5 = new Panel(), panel7 = new Panel(), label35 = new Label(), "Individual Information", 222, 84);
            Put(panel5, IndividualInformationcheckBox = new CheckBox(), "Individual", 120, 30, 140);
            Field(panel5, label41 = new Label(), "Last Name", LastnametextBox = new TextBox { Enabled = false }, 400, 30, 240);
            Field(panel5, label42 = new Label(), "First Name", FirstnametextBox = new TextBox { Enabled = false }, 8, 56, 260);
            Field(panel5, label43 = new Label(), "Middle Name", MiddlenametextBox = new TextBox { Enabled = false }, 400, 56, 240);

            Section(panel3 = new Panel(), panel6 = new Panel(), label2 = new Label(), "Payment Information", 306, 110);
            Field(panel3, label31 = new Label(), "Bank", bankultraCombo = new UltraCombo(), 8, 30, 260);
            Field(panel3, label32 = new Label(), "Account No", accountNotextBox = new TextBox(), 400, 30, 240);
            Field(panel3, label38 = new Label(), "Payable To", PayableTotextBox = new TextBox(), 8, 56, 260);
            Field(panel3, label44 = new Label(), "Terms (days)", TermstextBox = new TextBox(), 400, 56, 80);
            Field(panel3, label11 = new Label(), "Payment Type", PaymentTypeultraCombo = new UltraCombo(), 8, 82, 260);

            Section(panel9 = new Panel(), panel4 = new Panel(), label21 = new Label(), "Addresses (right-click a row to make it the default)", 416, 190);
            Put(panel9, ItemsdataGridView = new EditableGrid { Height = 156, SelectionMode = DataGridViewSelectionMode.FullRowSelect }, null, 8, 28, 764);
            Column(ItemsdataGridView, mId = new DataGridViewTextBoxColumn { Visible = false }, "mId", "Id");
            Column(ItemsdataGridView, mDelete = new DataGridViewImageColumn { Image = SystemIcons.Error.ToBitmap(), Width = 30 }, "mDelete", "");
            Column(ItemsdataGridView, mLotNo = new DataGridViewTextBoxColumn(), "mLotNo", "Lot No");
            Column(ItemsdataGridView, mStreet = new DataGridViewTextBoxColumn(), "mStreet", "Street");
            Column(ItemsdataGridView, mSubdivision = new DataGridViewTextBoxColumn(), "mSubdivision", "Subdivision");
            Column(ItemsdataGridView, mBarangay = new DataGridViewTextBoxColumn(), "mBarangay", "Barangay");
            Column(ItemsdataGridView, mCity = new DataGridViewTextBoxColumn(), "mCity", "City");
            Column(ItemsdataGridView, mProvince = new DataGridViewTextBoxColumn(), "mProvince", "Province");
            Column(ItemsdataGridView, mZipCode = new DataGridViewTextBoxColumn(), "mZipCode", "Zip Code");
            Column(ItemsdataGridView, mCountry = new DataGridViewTextBoxColumn(), "mCountry", "Country");
            Column(ItemsdataGridView, mContactAddress = new DataGridViewTextBoxColumn(), "mContactAddress", "Contact No");
            Column(ItemsdataGridView, mEmail = new DataGridViewTextBoxColumn(), "mEmail", "E-mail");
            Column(ItemsdataGridView, mIsDefault = new DataGridViewTextBoxColumn { Visible = false }, "mIsDefault", "Default");

            Section(panel10 = new Panel(), panel12 = new Panel(), label14 = new Label(), "Accreditation", 606, 330);
            Put(panel12, ShowHistorylinkLabel = new LinkLabel(), "Show history", 680, 4, 90);
            Field(panel10, label15 = new Label(), "Category", Categoryultracombo = new UltraCombo(), 8, 30, 260);
            Field(panel10, label17 = new Label(), "Date", dateTimePicker = new DateTimePicker(), 400, 30, 240);
            Field(panel10, label19 = new Label(), "Material", MaterialtextBox = new TextBox(), 8, 56, 260);
            Put(panel10, AccreditationIdlabel = new Label { Visible = false }, "0", 400, 56, 40);
            Put(panel10, panel13 = new Panel { Height = 150 }, null, 0, 82, 780);
            Put(panel13, CriteriadataGridView = new DataGridView { Height = 146, AllowUserToAddRows = false, AllowUserToDeleteRows = false }, null, 8, 0, 500);
            Column(CriteriadataGridView, mMyId = new DataGridViewTextBoxColumn { Visible = false }, "mMyId", "Id").DataPropertyName = "mId";
            Column(CriteriadataGridView, mSupplierCategoryDetailId = new DataGridViewTextBoxColumn { Visible = false }, "mSupplierCategoryDetailId", "Criteria Id");
            Column(CriteriadataGridView, mCriteriaName = new DataGridViewTextBoxColumn { ReadOnly = true, Width = 250 }, "mCriteriaName", "Criteria");
            Column(CriteriadataGridView, mCriteriaPercent = new DataGridViewTextBoxColumn { ReadOnly = true }, "mCriteriaPercent", "Percent");
            Column(CriteriadataGridView, mRate = new DataGridViewTextBoxColumn(), "mRate", "Rate");
            Field(panel13, label33 = new Label(), "Overall", OveralltextBox = new TextBox { ReadOnly = true }, 520, 0, 80);
            Field(panel13, label20 = new Label(), "Status", StatustextBox = new TextBox { ReadOnly = true }, 520, 26, 80);
            Put(panel10, panel14 = new Panel { Height = 90 }, null, 0, 236, 780);
            Field(panel14, label24 = new Label(), "Prepared By", PreparedBytextBox = new TextBox { ReadOnly = true }, 8, 0, 200);
            Field(panel14, label22 = new Label(), "Checked By", CheckedBytextBox = new TextBox { ReadOnly = true }, 8, 26, 200);
            Put(panel14, CheckedpictureBox = new PictureBox { Height = 20, BackColor = Color.LightGreen, Cursor = Cursors.Hand }, null, 324, 26, 20);
            Put(panel14, label25 = new Label(), "Check", 348, 29, 60);
            Put(panel14, CheckedByIdlabel = new Label { Visible = false }, "0", 410, 29, 10);
            Field(panel14, label26 = new Label(), "Approved By", ApprovedBytextBox = new TextBox { ReadOnly = true }, 8, 52, 200);
            Put(panel14, ApprovedpictureBox = new PictureBox { Height = 20, BackColor = Color.LightSkyBlue, Cursor = Cursors.Hand }, null, 324, 52, 20);
            Put(panel14, label34 = new Label(), "Approve", 348, 55, 60);
            Put(panel14, ApprovedByIdlabel = new Label { Visible = false }, "0", 410, 55, 10);
            Field(panel14, label23 = new Label(), "Remarks", RemarkstextBox = new TextBox(), 420, 0, 240);

            Load += Default_Load;
            icrudButton1._SaveRecord += icrudButton1__SaveRecord;
            icrudButton1._CancelTransaction += icrudButton1__CancelTransaction;
            expandPanelControl1._ExpandPanel += expandPanelControl1__ExpandPanel;
            collapsePanelControl1._HidePanel += collapsePanelControl1__HidePanel;
            ultraGrid1.InitializeLayout += ultraGrid1_InitializeLayout;
            ultraGrid1.DoubleClickRow += ultraGrid1_DoubleClickRow;
            ultraGrid1.BeforeRowsDeleted += ultraGrid1_BeforeRowsDeleted;
            ultraGrid1.Enter += ultraGrid1_Enter;
            SyncPayeebutton.Click += SyncPayeebutton_Click;
            Previewbutton.Click += Previewbutton_Click;
            VatRegisteredcheckBox.CheckedChanged += VatRegisteredcheckBox_CheckedChanged;
            VatRatetextBox.KeyPress += DecimaltextBox_KeyPress;
            WithholdingTaxtextBox.KeyPress += DecimaltextBox_KeyPress;
            TermstextBox.KeyPress += TermstextBox_KeyPress;
            AtcCodeultraCombo.ValueChanged += AtcCodeultraCombo_ValueChanged;
            IndividualInformationcheckBox.CheckedChanged += IndividualInformationcheckBox_CheckedChanged;
            ItemsdataGridView.CellMouseDown += ItemsdataGridView_CellMouseDown;
            ItemsdataGridView.CellClick += ItemsdataGridView_CellClick;
            ItemsdataGridView.CellValidating += ItemsdataGridView_CellValidating;
            ItemsdataGridView.Enter += ItemsdataGridView_Enter;
            Categoryultracombo.ValueChanged += Categoryultracombo_ValueChanged;
            OveralltextBox.TextChanged += OveralltextBox_TextChanged;
            CheckedpictureBox.Click += CheckedpictureBox_Click;
            ApprovedpictureBox.Click += ApprovedpictureBox_Click;
            ShowHistorylinkLabel.LinkClicked += ShowHistorylinkLabel_LinkClicked;
        }

        static T Put<T>(Control parent, T control, string text, int x, int y, int width) where T : Control
        {
            control.SetBounds(x, y, width, control.Height);
            if (text != null) control.Text = text;
            parent.Controls.Add(control);
            return control;
        }

        static void Field(Control parent, Label label, string text, Control box, int x, int y, int width)
        {
            Put(parent, label, text, x, y + 3, 110);
            Put(parent, box, null, x + 112, y, width);
        }

        /// <summary>A section of the edit panel under a coloured title bar.</summary>
        void Section(Panel section, Panel bar, Label title, string text, int y, int height)
        {
            Put(panel11, section, null, 0, y, 780).Height = height;
            Put(section, bar, null, 0, 0, 780).Height = 22;
            bar.BackColor = Color.SteelBlue;
            Put(bar, title, text, 4, 4, 400).ForeColor = Color.White;
        }

        static DataGridViewColumn Column(DataGridView grid, DataGridViewColumn column, string name, string header)
        {
            column.Name = column.DataPropertyName = name;
            column.HeaderText = header;
            grid.Columns.Add(column);
            return column;
        }
    }
}
