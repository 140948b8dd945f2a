using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CSharpPlugin;
using DXP;
using EDP;
using LibraryMigrator.Classes;
using LibraryMigrator.Views;

/// <summary>
/// This class encapsulates all available commands for the Scripting System
/// </summary>
public class Commands
{
	/// <summary>
	/// Only forces the command visible; the enabled, checked and caption values are left as the
	/// caller passed them.
	/// </summary>
	public void GetState_ShowLibraryMigrator(IServerDocumentView argContext, ref String argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref String argCaption, ref String argImageFile)
	{
	    argVisible = true;
	}

	public void Command_ShowLibraryMigrator(IServerDocumentView view, ref String parameters)
	{
		// A fresh Presenter is built on every invocation and receives the raw parameter string.
		Presenter presenter = new Presenter();
		presenter.Show(parameters);
	}
}

namespace CSharpPlugin
{
	[ClassInterface(ClassInterfaceType.None)]
	public class PluginFactory : IPluginFactory
	{
		public Object InvokePluginFactory(IClient AClient)
		{   
			// create the server module passing the name as it is defined for the module in your .PrjScr
			return new PluginServerModule(AClient, "LibraryMigrator");
		}
	}

	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class PluginServerModule : ServerModule
	{
		public PluginServerModule(IClient argClient, string argModuleName) :
			base(argClient, argModuleName)
		{   
      
		}
		
		protected override void InitializeCommands()
		{   
		    // Binds the command name to the private wrappers below, which forward to a new
		    // Commands instance.
		    this.CommandLauncher.RegisterCommand("ShowLibraryMigrator",     new CommandProc(Command_ShowLibraryMigrator),     new GetStateProc(GetState_ShowLibraryMigrator));
		}

		protected override void ReceiveNotificationImpl(INotification argNotification)
		{	
			// Notifications are not acted on; non-null COM ones only have their runtime reference
			// released.
			if (argNotification == null) 
			{
				return;
			}

			if (Marshal.IsComObject(argNotification))
			{
			    Marshal.ReleaseComObject(argNotification);
			}			
		}

		/// <summary>
		/// Resolves the name to open. The ".LibraryMigrator" text is removed wherever it occurs. If
		/// the rest parses as a Guid, for example
		/// "3f2504e0-4f89-11d3-9a0c-0305e82c3301.LibraryMigrator", it is kept as libGuid. That Guid
		/// is then looked up among the registered libraries, ignoring case. If a match is found,
		/// its ReadableName becomes the path. Otherwise the stripped text itself is the path and
		/// libGuid stays empty.
		/// </summary>
		protected override IServerDocument NewDocumentInstance(String kind, String argFileName)
		{
		    string libGuid = String.Empty;
		    string filePath = String.Empty;
		    string libFile = String.Empty;
		    if (!String.IsNullOrEmpty(argFileName))
		    {
		        libFile = argFileName.Replace(".LibraryMigrator", String.Empty);
		        Guid libGuidTemp;
		        if (Guid.TryParse(libFile, out libGuidTemp))
		        {
		            libGuid = libFile;
		            var registeredLibraries = LibraryWrapper.GetRegisteredLibraryList();
		            // Only the first matching registered library is used, because of the break.
		            foreach (var registeredLibrary in registeredLibraries.Where(registeredLibrary => String.Equals(libGuid, registeredLibrary.Guid, StringComparison.OrdinalIgnoreCase)))
		            {
		                filePath = registeredLibrary.ReadableName;
		                break;
		            }
		        }
		    }

            if (!String.IsNullOrEmpty(filePath))
            {
                libFile = filePath;
            }

		    // An already open document for the resolved path is returned as is, with no login
		    // checks.
		    IServerDocument document = DXP.IClientHelper.GetDocumentByPath(DXP.GlobalVars.Client, libFile);
		    if (document == null)
		    {
                // The login dialog is offered only when there is no current vault.
                if (Helper.GetCurrentVault() == null)
                {
                    EDP.Utils.GetDXPServerManager().LoginWithUI(string.Empty);
                }
                // After the login attempt, the vault, search templates service and settings
                // service must all exist. If any is missing, the user is warned and null is
                // returned, so no document is created.
                if (Helper.GetCurrentVault() == null || Helper.GetCurrentSearchTemplatesService() == null || Helper.GetCurrentSettingsService() == null)
                {
                    MessageBox.Show("Please login to Altium Vault first (version Altium Vault 2.6 or above)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }                
		    }
            // New documents get the possibly empty libGuid, which goes to the editor form.
            return document ?? CreateServerDocument(kind, libFile, libGuid);
		}

        private IServerDocument CreateServerDocument(String kind, String fileName, string libGuid)
        {
            var document = CreateServerDocumentMainView(this, kind, fileName, libGuid);
            // Focuses both the document and its view so the new editor comes to the front.
            document.Focus();
            document.DocumentView.SetFocus();
            return document;
        }

        private LibraryMigratorServerDocument CreateServerDocumentMainView(IServerModule argServerModule, String argKind, String argFileName, string libGuid)
        {
            // The editor form must be assigned before AddViews is called, so the views are built
            // around it.
            var document = new LibraryMigratorServerDocument(argServerModule, argKind, argFileName);
            var editorForm = new MainServerDialogForm(libGuid);
            document.ServerEditorForm = editorForm;
            document.AddViews();
            return document;
        }

		private void GetState_ShowLibraryMigrator(IServerDocumentView argContext, ref String argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref String argCaption, ref String argImageFile)
		{
			new Commands().GetState_ShowLibraryMigrator(argContext, ref argParameters, ref argEnabled, ref argChecked, ref argVisible, ref argCaption, ref argImageFile);
		}

		private void Command_ShowLibraryMigrator(IServerDocumentView argView, ref String argParameters)
		{
			new Commands().Command_ShowLibraryMigrator(argView, ref argParameters);
		}
	}
}
