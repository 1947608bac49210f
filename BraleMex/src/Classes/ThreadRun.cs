/*
 * Runs an endless loop that sends a handshake through BraleMexProcess every five minutes while
 * GlobalVariables.ACCOUNT_INFO is set, swallowing any exception so the loop keeps going.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using BraleMex.Classes;
using BraleMex.Classes.Objects;

namespace BraleMex.Classes
{
    public class ThreadRun
    {
        public ThreadRun() { }

        public static void KeepAliveThread()
        {
            ResponseData responseData;
            BraleMexProcess process = new BraleMexProcess();
            while (true)
            {
                // The sleep comes before the check, so the first handshake is sent only after one
                // full interval.
                Thread.Sleep(300000);//5phut
                try
                {
                    if (GlobalVariables.ACCOUNT_INFO != null)
                    {
                        responseData = process.Handshake();
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
