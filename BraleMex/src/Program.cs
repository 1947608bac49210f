/*
 * Starts the client in a fixed order: it loads all parameters, points both web service proxies at
 * URLs from the configuration, starts the log writer on its own thread, and only then runs the
 * main form. Parameters and service URLs are therefore in GlobalVariables, and the log writer is
 * already running, before any form opens.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using BraleMex.Classes;
using BraleMex.Forms;
using BraleMex.ObvenixPayCustomer;
using BraleMex.ObvenixPayServices;
using Sollatro.Logging;

namespace BraleMex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Utils utils = new Utils();
            Thread logThread;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            GlobalVariables.LoadAllParameter();

            // Webservice
            GlobalVariables.CALVOTOService = new ObvenixPayService();
            GlobalVariables.CALVOTOService.Url = utils.getConfig("ObvenixPayService_URL");
            GlobalVariables.CALVOTOCustomer = new Customer();
            GlobalVariables.CALVOTOCustomer.Url = utils.getConfig("ObvenixPayCustomer_URL");

            // Log file
            GlobalVariables.LOGGING = new Write2LogFile();
            GlobalVariables.LOGGING.LOG_FOLDER = Application.StartupPath + "\\Log";
            logThread = new Thread(GlobalVariables.LOGGING.ExecuteWriteLogFile);
            // Marked as background so this endless writer does not keep the process alive after
            // the main form closes.
            logThread.IsBackground = true;
            logThread.Start();

            GlobalVariables.MAIN_FORM = new frmMAIN();
            Application.Run(GlobalVariables.MAIN_FORM);
        }
    }
}
