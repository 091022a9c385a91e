/*
 * Builds a Core on a SIP object and a ContactPoint folder under application data, runs the main
 * form on it, then shuts the core down.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ContactPoint.Stubs;

namespace ContactPoint
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            var core = new Core.Core(new StubSip(),
                                     Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ContactPoint"));
            Application.Run(new MainForm(core));
            core.Shutdown();
        }
    }
}
