using System;
using System.Windows.Forms;
using Selvinix.Systems.Utilities;

namespace Selvinix.Systems.Supplier
{
    static class Program
    {
        /// <summary>
        /// Signs in, puts the user into the host session and runs the supplier screen. With a
        /// supplier name as the argument the screen opens in create-only mode and the saved id
        /// is printed when it closes.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            var login = new LoginCredentials();
            if (login.ShowDialog() != DialogResult.OK) return;
            Vellaza.Qasa.Utilities.SessionUtil.mUser = new Vellaza.Qasa.Utilities.UserInfo { mId = login.mUserId, mUserFullName = login.mUserName };
            var screen = new Default { mICRUDToServer = args.Length > 0, supplier_name = args.Length > 0 ? args[0] : null };
            Application.Run(screen);
            if (screen.mICRUDToServer) Console.WriteLine(screen.mSupplierId);
        }
    }
}
