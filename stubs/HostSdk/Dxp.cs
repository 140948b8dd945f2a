// Stand-in for the host program's SDK, namespace DXP: the client, server modules and their command
// launcher, server documents and views, the options manager, the process launcher (message router),
// the global variables the host sets and the parameter-string utilities.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DXP
{
    public delegate void CommandProc(IServerDocumentView view, ref string parameters);

    public delegate void GetStateProc(IServerDocumentView context, ref string parameters, ref bool enabled,
        ref bool @checked, ref bool visible, ref string caption, ref string imageFile);

    public static partial class GlobalVars
    {
        public static IClient Client;
        public static IEDesignDataInterface EDesignData;
    }

    public interface IClient
    {
        void StartServer(string serverName);
        IServerDocument GetDocumentByPath(string path);
        IServerModule GetServerModuleByName(string name);
        IServerDocumentView GetCurrentView();
        IOptionsManager GetOptionsManager();
    }

    public interface IProcessLauncher
    {
        void SendMessage(string process, ref string parameters, IServerDocumentView view);
    }

    public interface IOptionsManager
    {
        IOptionsWriter GetOptionsWriter(string owner);
        IOptionsReader GetOptionsReader(string owner, string fileName);
    }

    public interface IOptionsReader
    {
        bool ValueExists(string section, string name);
        string ReadString(string section, string name, string defaultValue);
    }

    public interface IOptionsWriter
    {
        void WriteString(string section, string name, string value);
    }

    public interface IServerModule
    {
    }

    public interface IServerDocument
    {
    }

    public interface IServerDocumentView
    {
    }

    public interface INotification
    {
    }

    /// <summary>The commands of a server module, by name.</summary>
    public class CommandLauncher
    {
        private readonly Dictionary<string, KeyValuePair<CommandProc, GetStateProc>> commands =
            new Dictionary<string, KeyValuePair<CommandProc, GetStateProc>>(StringComparer.OrdinalIgnoreCase);

        public IEnumerable<string> CommandNames { get { return commands.Keys; } }

        public void RegisterCommand(string name, CommandProc command, GetStateProc getState)
        {
            commands[name] = new KeyValuePair<CommandProc, GetStateProc>(command, getState);
        }

        /// <summary>Runs the command; false when no command of that name is registered.</summary>
        public bool LaunchCommand(string name, IServerDocumentView view, ref string parameters)
        {
            KeyValuePair<CommandProc, GetStateProc> command;
            if (!commands.TryGetValue(name, out command))
                return false;
            command.Key(view, ref parameters);
            return true;
        }
    }

    public class ServerModule : IServerModule
    {
        private bool initialized;

        public ServerModule(IClient client, string moduleName)
        {
            Client = client;
            ModuleName = moduleName;
            CommandLauncher = new CommandLauncher();
        }

        public IClient Client { get; private set; }
        public string ModuleName { get; private set; }
        public CommandLauncher CommandLauncher { get; private set; }

        /// <summary>Registers the module's commands (once).</summary>
        public void Initialize()
        {
            if (initialized)
                return;
            initialized = true;
            InitializeCommands();
        }

        public void ReceiveNotification(INotification notification)
        {
            ReceiveNotificationImpl(notification);
        }

        public IServerDocument NewDocument(string kind, string fileName)
        {
            return NewDocumentInstance(kind, fileName);
        }

        protected virtual void InitializeCommands()
        {
        }

        protected virtual void ReceiveNotificationImpl(INotification argNotification)
        {
        }

        protected virtual IServerDocument NewDocumentInstance(string kind, string argFileName)
        {
            return null;
        }
    }

    /// <summary>
    /// A document of a server module shown in an editor form. Focus() opens it in the client's open
    /// documents; closing the form closes it.
    /// </summary>
    public class ServerDocument : IServerDocument
    {
        public ServerDocument(IServerModule serverModule, string kind, string fileName)
        {
            ServerModule = serverModule;
            Kind = kind;
            FileName = fileName;
        }

        public IServerModule ServerModule { get; private set; }
        public string Kind { get; private set; }
        public string FileName { get; private set; }
        public Form ServerEditorForm { get; set; }
        public ServerDocumentView DocumentView { get; protected set; }

        public virtual void AddViews()
        {
            DocumentView = new ServerDocumentView(this, ServerEditorForm);
            if (ServerEditorForm != null)
                ServerEditorForm.FormClosed += (sender, e) => Close();
        }

        public virtual void Focus()
        {
            var client = Client;
            if (client != null)
                client.OpenDocument(FileName, this);
        }

        public virtual void Close()
        {
            var client = Client;
            if (client != null && client.GetDocumentByPath(FileName) == this)
                client.CloseDocument(FileName);
        }

        private HostStandIn.Client Client
        {
            get
            {
                var module = ServerModule as ServerModule;
                return ((module != null ? module.Client : null) ?? GlobalVars.Client) as HostStandIn.Client;
            }
        }
    }

    public class ServerDocumentView : IServerDocumentView
    {
        public ServerDocumentView(ServerDocument document, Form form)
        {
            Document = document;
            Form = form;
        }

        public ServerDocument Document { get; private set; }
        public Form Form { get; private set; }

        /// <summary>Shows the view's form without blocking and makes this the client's current view.</summary>
        public void SetFocus()
        {
            var client = GlobalVars.Client as HostStandIn.Client;
            if (client != null)
                client.CurrentView = this;
            if (Form == null)
                return;
            Form.Show();
            Form.Activate();
        }
    }

    public class ServerDialog : Form
    {
    }

    public static partial class Utils
    {
        /// <summary>Reads Name from a "Name=Value|Name=Value" string (name ignoring case); value is left as is when absent.</summary>
        public static void GetParamterValue(string parameters, string name, ref string value)
        {
            if (string.IsNullOrEmpty(parameters))
                return;
            foreach (var pair in parameters.Split('|'))
            {
                var separator = pair.IndexOf('=');
                if (separator >= 0 && string.Equals(pair.Substring(0, separator), name, StringComparison.OrdinalIgnoreCase))
                {
                    value = pair.Substring(separator + 1);
                    return;
                }
            }
        }

        /// <summary>Sets Name=Value in a "Name=Value|Name=Value" string, replacing an existing Name.</summary>
        public static void SetParamterValue(ref string parameters, string name, string value)
        {
            var pairs = new List<string>();
            if (!string.IsNullOrEmpty(parameters))
                pairs.AddRange(parameters.Split('|'));
            var entry = name + "=" + value;
            var index = pairs.FindIndex(pair => pair.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase));
            if (index >= 0)
                pairs[index] = entry;
            else
                pairs.Add(entry);
            parameters = string.Join("|", pairs);
        }

        public static void MessageRouterSendCommandToModule(string process, ref string parameters, IServerDocumentView view)
        {
            var launcher = GlobalVars.Client as IProcessLauncher;
            if (launcher != null)
                launcher.SendMessage(process, ref parameters, view);
        }
    }
}
