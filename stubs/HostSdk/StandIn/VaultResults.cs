// Stand-in for the component vault's results: the success and message of a call, the lists a call
// returns, and the per-group, per-command results of a script.
using System;
using System.Collections.Generic;
using System.Linq;
using DXP;

namespace HostStandIn
{
    /// <summary>
    /// Plain in-memory results. VaultResult succeeds exactly when its error is null, and keeps an
    /// empty message then. AsyncResult pairs one VaultResult with one InterfaceList of records, and
    /// every list getter returns that same list, whatever kind of record was asked for.
    /// ScriptResult derives its success from its groups, and each group's success from its
    /// commands, so a script passes only if every command passed; its message is the first failed
    /// command's.
    /// </summary>
    public class InterfaceList : List<object>, IInterfaceList
    {
        public InterfaceList()
        {
        }

        public InterfaceList(IEnumerable<object> items) : base(items)
        {
        }

        public int GetCount() { return Count; }
        public object Get(int index) { return this[index]; }
    }

    public class VaultResult : IEDM_BasicResult
    {
        /// <summary>A null error means success.</summary>
        public VaultResult(string error)
        {
            Success = error == null;
            Message = error ?? string.Empty;
        }

        public bool Success { get; private set; }
        public string Message { get; private set; }

        public bool GetSuccess() { return Success; }
        public string GetMessage() { return Message; }
        public string GetFirstErrorMessage() { return Message; }
    }

    /// <summary>The result of a vault call: its success and message, and the records it returns.</summary>
    public class AsyncResult : IEDM_AsyncEditResult, IULB_LifeCycleDefinitionsResult, IULB_RevisionNamingSchemesResult,
        IULB_FoldersResult, IULB_TagsResult, IULB_ParametersResult, IULB_ItemRevisionsResult, IULB_OperationsResult
    {
        public AsyncResult(string error, IEnumerable<object> records = null)
        {
            Result = new VaultResult(error);
            Records = new InterfaceList(records ?? Enumerable.Empty<object>());
        }

        public VaultResult Result { get; private set; }
        public InterfaceList Records { get; private set; }

        public IEDM_BasicResult GetResult() { return Result; }
        public IEDM_Result GetOutput() { return Result; }
        public IInterfaceList GetLifeCycleDefinitions() { return Records; }
        public IInterfaceList GetRevisionNamingSchemes() { return Records; }
        public IInterfaceList GetTags() { return Records; }
        public IInterfaceList GetParameters() { return Records; }
        public IInterfaceList GetItemRevisions() { return Records; }

        public IULB_Folder GetFolderByGUID(string guid)
        {
            return Records.OfType<VaultFolder>().FirstOrDefault(i => string.Equals(i.Guid, guid, StringComparison.OrdinalIgnoreCase));
        }

        public IULB_Operation GetOperationByGUID(string guid)
        {
            return Records.OfType<VaultOperation>().FirstOrDefault(i => string.Equals(i.Guid, guid, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>One command of a script: its operation, the GUID of the record it writes, and its error
    /// (a command not run because an earlier one of its group failed has failed with no message).</summary>
    public class CommandResult : IEDM_CommandResult, IEDM_ScriptCommandResult
    {
        public CommandResult(string operation, string guid, bool success, string message)
        {
            Operation = operation;
            Guid = guid;
            Success = success;
            Message = message ?? string.Empty;
        }

        public string Operation { get; private set; }
        public string Guid { get; private set; }
        public bool Success { get; private set; }
        public string Message { get; private set; }

        public bool GetSuccess() { return Success; }
        public string GetMessage() { return Message; }
        public string GetGUID() { return Guid; }
        public string GetOperation() { return Operation; }
    }

    public class AtomicGroupResult : IEDM_AtomicGroupResult
    {
        public AtomicGroupResult()
        {
            Commands = new List<CommandResult>();
        }

        /// <summary>The group's commands in order.</summary>
        public List<CommandResult> Commands { get; private set; }
        public bool Success { get { return Commands.All(i => i.Success); } }

        public bool GetSuccess() { return Success; }
        public int GetCommandCount() { return Commands.Count; }
        public IEDM_CommandResult GetCommand(int index) { return Commands[index]; }
    }

    public class ScriptResult : IEDM_AsyncScriptResult, IEDM_ScriptResult
    {
        public ScriptResult()
        {
            Groups = new List<AtomicGroupResult>();
        }

        public List<AtomicGroupResult> Groups { get; private set; }
        public bool Success { get { return Groups.All(i => i.Success); } }

        /// <summary>The first failed command's message, else empty.</summary>
        public string Message
        {
            get
            {
                var failed = Groups.SelectMany(i => i.Commands).FirstOrDefault(i => !i.Success);
                return failed != null ? failed.Message : string.Empty;
            }
        }

        public IEDM_ScriptResult GetResult() { return this; }
        public bool GetSuccess() { return Success; }
        public string GetMessage() { return Message; }
        public int GetAtomicGroupCount() { return Groups.Count; }
        public IEDM_AtomicGroupResult GetAtomicGroup(int index) { return Groups[index]; }
    }
}
