// Stand-in for the hosting client's shared session, key filter and ATC code entity, which cannot
// be had here: the members the supplier screen uses.
using System.Windows.Forms;

namespace Qtech.Qasa.Utilities
{
    public static class SessionUtil
    {
        /// <summary>The row count of the active screen, as the host shows it.</summary>
        public static string mDatarowsCount { get; set; }
    }

    public static class ControlUtil
    {
        /// <summary>Lets only digits into the box.</summary>
        public static void TextBoxNumericInt_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar);
        }
    }
}

namespace Qtech.Qasa.BusinessEntities
{
    public class AtcCode
    {
        public int mId { get; set; }
        public string mCode { get; set; }
        public decimal mPercentage { get; set; }
    }
}
