// Stand-in for the host's schematic server: symbol libraries loaded from files of the stand-in
// library format (see LibraryFile.cs), with their components, implementations and parameters.
using System.Collections.Generic;
using System.Linq;
using SCH;

namespace HostStandIn
{
    public class SchServer : ISch_ServerInterface
    {
        public ISch_Lib CreateSchLibrary()
        {
            return new SchLib();
        }

        public void DestroySchLibrary(ref ISch_Lib library)
        {
            library = null;
        }
    }

    internal class SchLib : ISch_Lib
    {
        private readonly List<object> components = new List<object>();

        public void LoadFromFile(string fileName)
        {
            components.Clear();
            foreach (LibraryItem item in LibraryFile.Load(fileName).Items.Where(i => !i.IsFootprint))
                components.Add(new SchComponent(item));
        }

        public ISch_Iterator SchLibIterator_Create()
        {
            return new SchIterator(components);
        }

        public void SchIterator_Destroy(ref ISch_Iterator iterator)
        {
            iterator = null;
        }
    }

    internal class SchIterator : ISch_Iterator
    {
        private readonly List<object> children;
        private TObjectSet filter;
        private int cursor = -1;

        public SchIterator(List<object> children)
        {
            this.children = children;
        }

        public void AddFilter_ObjectSet(TObjectSet objectSet)
        {
            filter = objectSet;
        }

        // The stand-in's objects hold only direct children, so every depth gives the same objects.
        public void SetState_IterationDepth(int depth)
        {
        }

        public object FirstSchObject()
        {
            cursor = -1;
            return NextSchObject();
        }

        public object NextSchObject()
        {
            while (++cursor < children.Count)
            {
                if (filter == null || filter.Contains(IdOf(children[cursor])))
                    return children[cursor];
            }
            return null;
        }

        private static TObjectId IdOf(object child)
        {
            if (child is ISch_Component)
                return TObjectId.eSchComponent;
            return child is ISch_Implementation ? TObjectId.eImplementation : TObjectId.eParameter;
        }
    }

    internal class SchComponent : ISch_Component
    {
        private readonly LibraryItem item;
        private readonly List<object> children = new List<object>();
        private readonly SchParameter comment;

        public SchComponent(LibraryItem item)
        {
            this.item = item;
            children.AddRange(item.Models.Select(i => new SchImplementation(i)));
            if (item.Comment != null)
            {
                comment = new SchParameter("Comment", item.Comment);
                children.Add(comment);
            }
            children.AddRange(item.Parameters.Select(i => new SchParameter(i.Name, i.Value)));
        }

        public string GetState_LibReference()
        {
            return item.Name;
        }

        public int GetState_AliasCount()
        {
            return item.Aliases.Count;
        }

        public string GetState_AliasAt(int index)
        {
            return item.Aliases[index];
        }

        public string GetState_ComponentDescription()
        {
            return item.Description;
        }

        /// <summary>The MD5 of the symbol's own lines in its file.</summary>
        public string GetGraphicalHash()
        {
            return LibraryFile.Md5(string.Join("\n", item.Lines));
        }

        /// <summary>True when a footprint link of the symbol carries a pin map.</summary>
        public bool HasConfiguredPinMapping()
        {
            return item.Models.Any(i => i.Kind == "PCBLIB" && !string.IsNullOrEmpty(i.Map));
        }

        public ISch_Parameter GetState_SchComment()
        {
            return comment;
        }

        public ISch_Iterator SchIterator_Create()
        {
            return new SchIterator(children);
        }

        public void SchIterator_Destroy(ref ISch_Iterator iterator)
        {
            iterator = null;
        }
    }

    internal class SchImplementation : ISch_Implementation
    {
        private readonly LibraryModelLink link;
        private readonly List<object> parameters;

        public SchImplementation(LibraryModelLink link)
        {
            this.link = link;
            parameters = link.Parameters.Select(i => (object)new SchParameter(i.Name, i.Value)).ToList();
        }

        public string GetState_ModelType()
        {
            return link.Kind;
        }

        public string GetState_ModelName()
        {
            return link.Name;
        }

        public string GetState_Description()
        {
            return link.Description;
        }

        public string GetState_MapAsString()
        {
            return link.Map;
        }

        public ISch_Iterator SchIterator_Create()
        {
            return new SchIterator(parameters);
        }

        public void SchIterator_Destroy(ref ISch_Iterator iterator)
        {
            iterator = null;
        }
    }

    internal class SchParameter : ISch_Parameter
    {
        private readonly string name;
        private readonly string text;

        public SchParameter(string name, string text)
        {
            this.name = name;
            this.text = text;
        }

        public string GetState_Name()
        {
            return name;
        }

        public string GetState_Text()
        {
            return text;
        }
    }
}
