using System;
using System.Windows.Forms;

namespace AngleMouse
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application: restores the saved window, or makes a fresh one.
        /// </summary>
        [STAThread]
        static void Main()
        {
            MainForm mainForm = MainForm.Deserialize(Application.StartupPath + MainForm.SerializationFile);
            if (mainForm == null)
                mainForm = new MainForm();
            Application.Run(mainForm);
        }
    }
}
