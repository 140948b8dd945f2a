// Stand-in for the host program's component library manager ("UnifiedComponent" server module),
// with the component templates it creates, and for its supplier manager (the part suppliers by name).
using System;
using System.Collections.Generic;
using ComponentLib;

namespace HostStandIn
{
    public class ComponentLibraryManager : DXP.IServerModule, IComponentLibraryManager
    {
        public IComponentTemplate CreateTemplate()
        {
            return new ComponentTemplate();
        }

        public IComponentTemplateParameter CreateTemplateParameter()
        {
            return new ComponentTemplateParameter();
        }

        public IComponentTemplateComponentType CreateTemplateComponentType()
        {
            return new ComponentTemplateComponentType();
        }
    }

    public class ComponentTemplate : IComponentTemplate
    {
        public ComponentTemplate()
        {
            Parameters = new TemplateList();
            ComponentTypes = new TemplateList();
            TargetVault = new TemplateValue();
            LifecycleDefinition = new TemplateValue();
            RevisionNamingScheme = new TemplateValue();
            ItemNamingTemplate = new TemplateValue();
        }

        public TemplateList Parameters { get; private set; }
        public TemplateList ComponentTypes { get; private set; }
        public TemplateValue TargetVault { get; private set; }
        public TemplateValue LifecycleDefinition { get; private set; }
        public TemplateValue RevisionNamingScheme { get; private set; }
        public TemplateValue ItemNamingTemplate { get; private set; }
        public string VaultGuid { get; private set; }
        public string Version { get; private set; }

        public IComponentTemplateList GetParameters() { return Parameters; }
        public IComponentTemplateList GetComponentTypes() { return ComponentTypes; }
        public IComponentTemplateTargetVault GetTargetVault() { return TargetVault; }
        public void SetVaultGUID(string guid) { VaultGuid = guid; }
        public IComponentTemplateLifecycleDefinition GetLifecycleDefinition() { return LifecycleDefinition; }
        public IComponentTemplateRevisionNamingScheme GetRevisionNamingScheme() { return RevisionNamingScheme; }
        public IComponentTemplateItemNamingTemplate GetItemNamingTemplate() { return ItemNamingTemplate; }
        public void SetVersion(string version) { Version = version; }
    }

    public class ComponentTemplateParameter : IComponentTemplateParameter
    {
        public ComponentTemplateParameter()
        {
            DefaultValue = new TemplateValue();
        }

        public string DataType { get; private set; }
        public string ParamType { get; private set; }
        public string Name { get; private set; }
        public TemplateValue DefaultValue { get; private set; }

        public void SetDataType(string dataType) { DataType = dataType; }
        public void SetParamType(string paramType) { ParamType = paramType; }
        public void SetName(string name) { Name = name; }
        public IComponentTemplateValue GetDefaultValue() { return DefaultValue; }
    }

    public class ComponentTemplateComponentType : IComponentTemplateComponentType
    {
        public string DataType { get; private set; }
        public string Name { get; private set; }
        public string DefaultValue { get; private set; }

        public void SetDataType(string dataType) { DataType = dataType; }
        public void SetName(string name) { Name = name; }
        public void SetDefaultValue(string value) { DefaultValue = value; }
    }

    public class TemplateList : List<object>, IComponentTemplateList
    {
    }

    /// <summary>One string value of a template (a GUID, a naming template or a default value).</summary>
    public class TemplateValue : IComponentTemplateValue, IComponentTemplateTargetVault, IComponentTemplateLifecycleDefinition,
        IComponentTemplateRevisionNamingScheme, IComponentTemplateItemNamingTemplate
    {
        public string Value { get; private set; }

        public void SetAsString(string value) { Value = value; }
        public void SetVaultGUID(string guid) { Value = guid; }
        public void SetLifecycleDefinitionGUID(string guid) { Value = guid; }
        public void SetRevisionNamingSchemeGUID(string guid) { Value = guid; }
        public void SetItemNamingTemplate(string template) { Value = template; }
    }

    /// <summary>The part suppliers by name.</summary>
    public class SupplierManager : EDP.ISupplierManager
    {
        private readonly Dictionary<string, SCH.ISupplier> sources = new Dictionary<string, SCH.ISupplier>(StringComparer.OrdinalIgnoreCase);

        public void AddSource(string name, SCH.ISupplier supplier)
        {
            sources[name] = supplier;
        }

        public SCH.ISupplier GetSourceByName(string name)
        {
            SCH.ISupplier supplier;
            return name != null && sources.TryGetValue(name, out supplier) ? supplier : null;
        }
    }
}
