/*
 * Holds one shared static string field that any code can read or set.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using SelriVel.UI.MailPreview.Properties;


namespace SelriVel.UI.MailPreview
{
    public static class CommanMessageClasss
    {
        public static String SelectedFolderID;
    }
}
