using System;
using System.Windows.Forms;

namespace Telvitor.UI
{
    public static class Updater
    {
        public static void CheckForUpdate(Form owner)
        {
        }

        public static void CheckForUpdate(Form owner, Boolean askedByUser, Boolean silentWhenOffline)
        {
            throw new NotImplementedException("issue [site]");
        }
    }
}
