// Stand-in for the hosting client's plug-in interfaces, session, lookups and button, which cannot
// be had here: the members the supplier screen uses.
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Qtech.Qasa.BusinessEntities;
using Selvinix.Systems.Dal;

namespace Vellaza.Qasa.PluginInterface
{
    public interface IPluginHost { }

    public interface IPlugin { }
}

namespace Vellaza.Qasa.Utilities
{
    public class UserInfo
    {
        public int mId { get; set; }
        public string mUserFullName { get; set; }
    }

    /// <summary>The host's session: the signed-in user.</summary>
    public static class SessionUtil
    {
        public static UserInfo mUser { get; set; }
    }

    public static class UltraComboUtil
    {
        public static void AtcCode(UltraCombo combo)
        {
            combo.ValueMember = "mId";
            combo.DisplayMember = "mCode";
            combo.SetDataBinding(Db.Query<List<AtcCode>>("SELECT * FROM AtcCode ORDER BY Code"), null);
        }

        public static void BankBranch(UltraCombo combo)
        {
            Selvinix.Systems.Utilities.UltraComboUtil.Fill(combo, "BankBranch");
        }

        public static void PaymentType(UltraCombo combo)
        {
            Selvinix.Systems.Utilities.UltraComboUtil.Fill(combo, "PaymentType");
        }
    }
}

namespace Vellaza.Qasa.Utilities.CustomControls
{
    public class CustomButton : Button { }
}
