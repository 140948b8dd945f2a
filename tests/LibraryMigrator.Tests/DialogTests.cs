/*
 * Runs RenameFolderForm.Run against a queue of typed names. An Application.Idle handler types each
 * name into the private text box and presses OK, and every refused name raises a task dialog that
 * the test counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HostStandIn;
using LibraryMigrator.Views;
using Xunit;

namespace LibraryMigrator.Tests
{
    public class DialogTests
    {
        [Fact]
        public void RenameFolderRefusesEmptyBackslashAndSiblingNamesAndTakesANewOne()
        {
            TestHost.StartSignedIn();
            // The empty name, the name with a backslash and the sibling "Resistors" should each be
            // refused, giving three errors before "Capacitors" is taken.
            var typed = new Queue<string>(new[] { "", @"Caps\Old", "Resistors", "Capacitors" });
            var errors = new List<string>();
            // The answer records the dialog's instruction and returns 0, so no dialog waits for a
            // user.
            Client.TaskDialogAnswer = instruction => { errors.Add(instruction); return 0; };
            EventHandler idle = (s, e) =>
            {
                var form = Application.OpenForms.OfType<RenameFolderForm>().FirstOrDefault(f => f.Visible);
                if (form == null || typed.Count == 0) return;
                // The text box is a private field, so it is reached through reflection by its
                // field name.
                var field = typeof(RenameFolderForm).GetField("tbFolderName", BindingFlags.Instance | BindingFlags.NonPublic);
                ((TextBox)field.GetValue(form)).Text = typed.Dequeue();
                form.DialogResult = DialogResult.OK;
            };
            Application.Idle += idle;
            try
            {
                string newName;
                Assert.True(RenameFolderForm.Run("Caps", new List<string> { "Caps", "Resistors" }, out newName));
                Assert.Equal("Capacitors", newName);
            }
            finally
            {
                // Unhooked in finally so the Idle handler and the dialog answer do not carry into
                // later tests.
                Application.Idle -= idle;
                Client.TaskDialogAnswer = null;
            }
            Assert.Equal(3, errors.Count);
            Assert.Contains("Resistors", errors[2]);
        }
    }
}
