/*
 * Runs the splash form on its own background STA thread with its own message loop, so the main
 * thread can keep starting up. Show starts that thread once; Close marshals the form's Close onto
 * that thread and then clears both static fields so the splash can be shown again.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Norvivex.Creator.View
{
	public class Splasher
	{
        static SplashForm MySplashForm = null;
        static Thread MySplashThread = null;

        /// <summary>
        /// Application.Run blocks this thread until the splash form closes.
        /// </summary>
        static void ShowThread()
        {
            MySplashForm = new SplashForm();
            Application.Run(MySplashForm);
        }

        static public void Show()
        {
            // While a splash thread is recorded, further calls do nothing.
            if (MySplashThread != null)
                return;
            MySplashThread = new Thread(new ThreadStart(ShowThread));
            // As a background thread it does not keep the process alive after the main thread
            // ends.
            MySplashThread.IsBackground = true;
            MySplashThread.ApartmentState = ApartmentState.STA;
            MySplashThread.Start();
        }

        static public void Close()
        {
            if (MySplashThread == null)
                return;
            if (MySplashForm == null)
                return;

            try
            {
                // Close must run on the thread that owns the form, so it is sent through Invoke;
                // any exception from Invoke is ignored.
                MySplashForm.Invoke(new MethodInvoker(MySplashForm.Close));
            }
            catch (Exception)
            {
            }
            MySplashThread = null;
            MySplashForm = null;
        }
	}
}
