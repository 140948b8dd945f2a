// Stand-in for the host program's SDK, namespace ComponentLib: the component library manager
// ("UnifiedComponent" server module) and the component templates it creates.
namespace ComponentLib
{
    public interface IComponentLibraryManager
    {
        IComponentTemplate CreateTemplate();
        IComponentTemplateParameter CreateTemplateParameter();
        IComponentTemplateComponentType CreateTemplateComponentType();
    }

    public interface IComponentTemplate
    {
        IComponentTemplateList GetParameters();
        IComponentTemplateList GetComponentTypes();
        IComponentTemplateTargetVault GetTargetVault();
        void SetVaultGUID(string guid);
        IComponentTemplateLifecycleDefinition GetLifecycleDefinition();
        IComponentTemplateRevisionNamingScheme GetRevisionNamingScheme();
        IComponentTemplateItemNamingTemplate GetItemNamingTemplate();
        void SetVersion(string version);
    }

    public interface IComponentTemplateParameter
    {
        void SetDataType(string dataType);
        void SetParamType(string paramType);
        void SetName(string name);
        IComponentTemplateValue GetDefaultValue();
    }

    public interface IComponentTemplateComponentType
    {
        void SetDataType(string dataType);
        void SetName(string name);
        void SetDefaultValue(string value);
    }

    public interface IComponentTemplateList
    {
        void Add(object item);
    }

    public interface IComponentTemplateValue
    {
        void SetAsString(string value);
    }

    public interface IComponentTemplateTargetVault
    {
        void SetVaultGUID(string guid);
    }

    public interface IComponentTemplateLifecycleDefinition
    {
        void SetLifecycleDefinitionGUID(string guid);
    }

    public interface IComponentTemplateRevisionNamingScheme
    {
        void SetRevisionNamingSchemeGUID(string guid);
    }

    public interface IComponentTemplateItemNamingTemplate
    {
        void SetItemNamingTemplate(string template);
    }
}
