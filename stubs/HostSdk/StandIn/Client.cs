// Stand-in for the host program's client: its server modules by name, the started servers, the open
// documents, the current view, the options store, and the message router (task dialog,
// navigate-to-component).
using System;
using System.Collections.Generic;
using DXP;

namespace HostStandIn
{
    public partial class Client : IClient, IProcessLauncher
    {
        /// <summary>When set, answers "WorkspaceManager:RunTaskDialog" without showing the dialog:
        /// given the Instruction, it returns the chosen option's index (0 = first; negative = closed without a choice).</summary>
        public static Func<string, int> TaskDialogAnswer;

        private readonly Dictionary<string, IServerModule> serverModules = new Dictionary<string, IServerModule>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> startedServers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, IServerDocument> openDocuments = new Dictionary<string, IServerDocument>(StringComparer.OrdinalIgnoreCase);

        public Client()
        {
            Options = new OptionsStore();
            SentMessages = new List<KeyValuePair<string, string>>();
        }

        public OptionsStore Options { get; private set; }
        public IServerDocumentView CurrentView { get; set; }

        /// <summary>Every message sent to the router: process name and the parameters as sent.</summary>
        public List<KeyValuePair<string, string>> SentMessages { get; private set; }

        /// <summary>What "IntegratedLibrary:NavigateToLibraryComponent" was last asked to show.</summary>
        public string NavigatedLibraryGuid { get; private set; }
        public string NavigatedComponentGuid { get; private set; }

        /// <summary>Adds a server module under its name; a DXP.ServerModule registers its commands here.</summary>
        public void AddServerModule(string name, IServerModule module)
        {
            serverModules[name] = module;
            var serverModule = module as ServerModule;
            if (serverModule != null)
                serverModule.Initialize();
        }

        public IServerModule GetServerModuleByName(string name)
        {
            IServerModule module;
            return name != null && serverModules.TryGetValue(name, out module) ? module : null;
        }

        public void StartServer(string serverName)
        {
            startedServers.Add(serverName);
        }

        public bool IsServerStarted(string serverName)
        {
            return startedServers.Contains(serverName);
        }

        public void OpenDocument(string path, IServerDocument document)
        {
            openDocuments[path ?? string.Empty] = document;
        }

        public void CloseDocument(string path)
        {
            openDocuments.Remove(path ?? string.Empty);
        }

        public IServerDocument GetDocumentByPath(string path)
        {
            IServerDocument document;
            return openDocuments.TryGetValue(path ?? string.Empty, out document) ? document : null;
        }

        public IServerDocumentView GetCurrentView()
        {
            return CurrentView;
        }

        public IOptionsManager GetOptionsManager()
        {
            return Options;
        }

        /// <summary>Runs a command registered by the named module, as the host's menu does; false when
        /// the module or the command is unknown.</summary>
        public bool RunCommand(string moduleName, string command, string parameters)
        {
            var module = GetServerModuleByName(moduleName) as ServerModule;
            return module != null && module.CommandLauncher.LaunchCommand(command, CurrentView, ref parameters);
        }

        public void SendMessage(string process, ref string parameters, IServerDocumentView view)
        {
            SentMessages.Add(new KeyValuePair<string, string>(process, parameters));
            switch (process)
            {
                case "WorkspaceManager:RunTaskDialog":
                    RunTaskDialog(ref parameters, view);
                    break;
                case "IntegratedLibrary:NavigateToLibraryComponent":
                    string libraryGuid = string.Empty, componentGuid = string.Empty;
                    DXP.Utils.GetParamterValue(parameters, "LibraryGuid", ref libraryGuid);
                    DXP.Utils.GetParamterValue(parameters, "ComponentGuid", ref componentGuid);
                    NavigatedLibraryGuid = libraryGuid;
                    NavigatedComponentGuid = componentGuid;
                    break;
            }
        }

        /// <summary>Reads Title, Instruction and Option0..N; writes ResultOptionIndex = 100 + the chosen index.</summary>
        private void RunTaskDialog(ref string parameters, IServerDocumentView view)
        {
            string title = string.Empty, instruction = string.Empty;
            DXP.Utils.GetParamterValue(parameters, "Title", ref title);
            DXP.Utils.GetParamterValue(parameters, "Instruction", ref instruction);
            var options = new List<string>();
            while (true)
            {
                string option = null;
                DXP.Utils.GetParamterValue(parameters, "Option" + options.Count, ref option);
                if (option == null)
                    break;
                options.Add(option);
            }

            var documentView = view as ServerDocumentView;
            var answer = TaskDialogAnswer != null
                ? TaskDialogAnswer(instruction)
                : TaskDialogForm.Show(documentView != null ? documentView.Form : null, title, instruction, options);
            if (answer >= 0 && answer < options.Count)
                DXP.Utils.SetParamterValue(ref parameters, "ResultOptionIndex", (100 + answer).ToString());
        }
    }
}
