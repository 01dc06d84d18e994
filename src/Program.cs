using com.zalronex.configurator.ui;
using System;
using System.Windows.Forms;

namespace com.zalronex.configurator
{
    // Starts the program: loads the master file named by the first argument and runs the main window.
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            TemplateFileProcessor processor;
            // A missing argument or an unreadable master file shows the error and ends the program
            // before any window opens.
            try
            {
                processor = new TemplateFileProcessor(args[0]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            Application.Run(new MainForm(processor, args[0]));
        }
    }
}
