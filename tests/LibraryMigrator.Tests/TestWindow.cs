using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CSharpPlugin;
using HostStandIn;
using LibraryMigrator.Views;

namespace LibraryMigrator.Tests
{
    /// <summary>
    /// Opens the migration window as the host does (the plug-in's factory, its registered command
    /// run from the host's menu) and drives its controls as a user would.
    /// </summary>
    public static class TestWindow
    {
        /// <summary>Loads the plug-in into the started client, as the host does.</summary>
        public static PluginServerModule LoadPlugin()
        {
            var module = (PluginServerModule)new PluginFactory().InvokePluginFactory(Host.Client);
            Host.Client.AddServerModule("LibraryMigrator", module);
            return module;
        }

        /// <summary>
        /// Runs the command ShowLibraryMigrator with the given parameters; once the modal window is
        /// shown, calls act with its MigrationControl, then closes the window.
        /// </summary>
        public static void Run(string parameters, Action<MigrationControl> act)
        {
            LoadPlugin();
            Exception error = null;
            var done = false;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = Application.OpenForms.OfType<MainServerDialogForm>().FirstOrDefault(f => f.Visible);
                if (form == null || done) return;
                done = true;
                try { act(form.Controls.OfType<MigrationControl>().Single()); }
                catch (Exception ex) { error = ex; }
                finally { if (!form.IsDisposed) form.Close(); }
            };
            Application.Idle += idle;
            try { Host.Client.RunCommand("LibraryMigrator", "ShowLibraryMigrator", parameters); }
            finally { Application.Idle -= idle; }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            if (!done) throw new InvalidOperationException("The window did not open");
        }

        /// <summary>A control or field of the window, by its designer name.</summary>
        public static T Get<T>(this MigrationControl control, string name)
        {
            return (T)typeof(MigrationControl).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(control);
        }

        public static void Click(this MigrationControl control, string button)
        {
            control.Get<DevExpress.XtraEditors.SimpleButton>(button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Lets the window work (background workers, invokes) until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("The window did not get there in time");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
