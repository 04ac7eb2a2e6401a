/*
 * Shows suppliers in two windows. FilterForm runs a name query on each Preview or Print click,
 * wraps the result in a PrintDocument and lays it out as a four-column table, page after page. The
 * result list and the index of the next supplier are fields shared by the query and the page
 * handler. SupplierAccreditationHistory fills a read-only grid with one supplier's accreditations
 * when the form loads, so supplierId must be set before it is shown.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Selvinix.Systems.Bll;
using Selvinix.Systems.BusinessEntities;
using Selvinix.Systems.Utilities;

namespace Selvinix.Systems.Supplier
{
    /// <summary>
    /// Takes a filter on the supplier name (empty for all) and shows the matching suppliers in a
    /// print preview, or prints them to the default printer.
    /// </summary>
    public class FilterForm : Form
    {
        readonly TextBox NametextBox = new TextBox { Location = new Point(130, 12), Width = 200 };
        SupplierCollection items;
        /// <summary>
        /// Carries over from one PrintPage call to the next; BeginPrint resets it so that each
        /// print run of a document starts at the first supplier.
        /// </summary>
        int next;

        public FilterForm()
        {
            Text = "Print Suppliers";
            Size = new Size(360, 120);
            StartPosition = FormStartPosition.CenterParent;
            var preview = new Button { Text = "Preview", Location = new Point(130, 42) };
            var print = new Button { Text = "Print", Location = new Point(215, 42) };
            Controls.AddRange(new Control[] { new Label { Text = "Name contains", Location = new Point(10, 15) }, NametextBox, preview, print });
            AcceptButton = preview;
            preview.Click += (s, e) =>
            {
                using (var dialog = new PrintPreviewDialog { Document = Document(), Size = new Size(900, 700) })
                    dialog.ShowDialog(this);
            };
            print.Click += (s, e) => Document().Print();
        }

        /// <summary>The suppliers matching the filter, as a document for the default printer.</summary>
        PrintDocument Document()
        {
            // Queried again on every click, so an edited filter takes effect without reopening the
            // window.
            items = SupplierManager.GetList(new SupplierCriteria { mName = NametextBox.Text });
            var document = new PrintDocument { DocumentName = "Suppliers" };
            document.BeginPrint += (o, a) => next = 0;
            document.PrintPage += PrintPage;
            return document;
        }

        /// <summary>
        /// Draws one page: a header row, then suppliers from next on, each row font.Height + 4
        /// lower. If that step is 18 and the margins run from 100 to 1000, rows sit at 100, 118,
        /// ... 982, so a page holds the header and 49 suppliers. An empty result prints the header
        /// alone.
        /// </summary>
        void PrintPage(object sender, PrintPageEventArgs e)
        {
            // Mono's printer takes the page's hundredths of an inch for points.
            if (Type.GetType("Mono.Runtime") != null && !((PrintDocument)sender).PrintController.IsPreview) e.Graphics.ScaleTransform(0.72f, 0.72f);
            var font = new Font(FontFamily.GenericSansSerif, 9);
            float y = e.MarginBounds.Top;
            string[] header = { "Name", "TIN", "Address", "Contact No" };
            for (; ; y += font.Height + 4)
            {
                // header is set anew on each call and nulled after the first row, so every page
                // repeats it. next++ sits in the last field, so all four fields read the same
                // supplier before it advances.
                string[] line = header ?? new[] { items[next].mName, items[next].mTin, items[next].mAddress, items[next++].mContactNo };
                for (int i = 0; i < line.Length; i++)
                    e.Graphics.DrawString(line[i], font, Brushes.Black, e.MarginBounds.Left + i * e.MarginBounds.Width / 4, y);
                header = null;
                // y is the top of the row just drawn, so y plus two steps is the bottom of the row
                // after it; the page ends when that row would cross the bottom margin.
                if (next == items.Count || y + 2 * (font.Height + 4) > e.MarginBounds.Bottom) break;
            }
            e.HasMorePages = next < items.Count;
        }
    }

    /// <summary>Lists the accreditations of a supplier, newest first.</summary>
    public class SupplierAccreditationHistory : Form
    {
        public int supplierId { get; set; }

        public SupplierAccreditationHistory()
        {
            Text = "Accreditation History";
            Size = new Size(900, 300);
            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            Controls.Add(grid);
            Load += (s, e) =>
            {
                grid.DataSource = SupplierAccreditationManager.GetList(supplierId);
                ThemeUtil.UltraGridThemeColor(grid, null);
            };
        }
    }
}
