/*
 * Lets only one instance run through a named mutex: if another process already created it, Main
 * returns without showing anything. Otherwise a login form runs in its own message loop, and the
 * main form opens only if that form reports Login as true. The mutex is held until the main form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Master
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            bool firstStartup = false;
            using (System.Threading.Mutex mutex = new System.Threading.Mutex(true,
                "DE25A311-21E1-4EB2-9783-BF99D0E72F3E", out firstStartup))
            {
                if (!firstStartup)
                {
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                bool login = false;
                using (FormLogin dialog = new FormLogin())
                {
                    Application.Run(dialog);
                    login = dialog.Login;
                }

                if (login)
                {
                    using (FormMain mainForm = new FormMain())
                    {
                        Application.Run(mainForm);
                    }
                }
            }
        }
    }
}
