/*
 * Collects the rules a record breaks as property and message pairs, and lists their messages in a
 * window with a single OK button.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Selvinix.Systems.Validation
{
    public class BrokenRule
    {
        public BrokenRule(string property, string message)
        {
            mProperty = property;
            mMessage = message;
        }

        public string mProperty { get; }
        public string mMessage { get; }
    }

    public class BrokenRulesCollection : List<BrokenRule> { }

    /// <summary>
    /// Lists the broken rules that keep a record from being saved.
    /// </summary>
    public class ValidationListForm : Form
    {
        /// <summary>
        /// Must be set before the form is shown: Load copies the messages once, so later additions
        /// do not appear, and a null collection throws there.
        /// </summary>
        public BrokenRulesCollection mBrokenRules { get; set; }

        public ValidationListForm()
        {
            Text = "Please complete the following";
            Size = new System.Drawing.Size(360, 220);
            StartPosition = FormStartPosition.CenterScreen;
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            var list = new ListBox { Dock = DockStyle.Fill };
            Controls.Add(list);
            Controls.Add(ok);
            AcceptButton = ok;
            Load += (s, e) => list.Items.AddRange(mBrokenRules.Select(r => r.mMessage).ToArray());
        }
    }
}
