/*
 * Runs the message loop with a new Main window as the main form.
 */
using System;
using System.Windows.Forms;

namespace DicomMan
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Main());
        }
    }
}
