// Stand-in for the host's "IntegratedLibrary" server module: the installed libraries and the
// library data reader over files of the stand-in library format (see LibraryFile.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SCH;

namespace HostStandIn
{
    public class LibraryServer : DXP.IServerModule, ILibraryServer
    {
        private readonly LibraryDataReader reader = new LibraryDataReader();

        public ILibraryDataReader GetDataReader()
        {
            return reader;
        }

        /// <summary>Installs a library file: it is listed by the data reader from now on.</summary>
        public void RegisterLibrary(string path)
        {
            reader.Register(path);
        }
    }

    internal class LibraryDataReader : ILibraryDataReader
    {
        private readonly List<LibraryData> registered = new List<LibraryData>();

        public void Register(string path)
        {
            string fullPath = Path.GetFullPath(path);
            if (registered.Any(i => string.Equals(i.FilePath(), fullPath, StringComparison.OrdinalIgnoreCase)))
                return;
            LibraryData data = LibraryData.Open(fullPath);
            if (data == null)
                throw new ArgumentException("Not a library file: " + path);
            registered.Add(data);
        }

        public int Count()
        {
            return registered.Count;
        }

        public ILibraryData Get(int index)
        {
            return registered[index];
        }

        public ILibraryData LoadLibrary(string fileName)
        {
            return File.Exists(fileName) ? LibraryData.Open(fileName) : null;
        }
    }

    /// <summary>A cursor over a list of components, shared by libraries and tables.</summary>
    internal abstract class ComponentList
    {
        protected readonly List<LibraryComponentData> components = new List<LibraryComponentData>();
        private int cursor = -1;
        private readonly Dictionary<string, int> nameCounts = new Dictionary<string, int>();

        public ILibraryComponentData First()
        {
            cursor = -1;
            return Next();
        }

        public ILibraryComponentData Next()
        {
            cursor++;
            return cursor < components.Count ? components[cursor] : null;
        }

        public ILibraryComponentData FindComponentByGUID(string guid)
        {
            return components.FirstOrDefault(i => string.Equals(i.GUID(), guid, StringComparison.OrdinalIgnoreCase));
        }

        protected void Add(string ownerGuid, string name, LibraryItem item, LibraryFile container, LibraryModelData self)
        {
            int count;
            nameCounts.TryGetValue(name, out count);
            nameCounts[name] = count + 1;
            string guid = LibraryFile.GuidOf(ownerGuid + "|" + name + (count > 0 ? "#" + count : string.Empty));
            components.Add(new LibraryComponentData(guid, name, item, container, self));
        }
    }

    internal class LibraryData : ComponentList, ILibraryData, ISubLibraryList
    {
        private readonly LibraryFile file;
        private readonly TLibraryType kind;
        private readonly List<SubLibraryData> tables = new List<SubLibraryData>();

        private LibraryData(LibraryFile file, TLibraryType kind)
        {
            this.file = file;
            this.kind = kind;
            string ext = Path.GetExtension(file.Path).ToUpperInvariant();
            if (ext == ".SCHLIB")
            {
                AddSymbols(file, file, false);
            }
            else if (ext == ".INTLIB")
            {
                foreach (KeyValuePair<string, List<string>> embedded in file.Files)
                {
                    if (Path.GetExtension(embedded.Key).Equals(".SchLib", StringComparison.OrdinalIgnoreCase))
                        AddSymbols(LibraryFile.Parse(Path.Combine(file.Path, embedded.Key), embedded.Value), file, true);
                }
            }
            else if (ext == ".PCBLIB")
            {
                foreach (LibraryItem item in file.Items.Where(i => i.IsFootprint))
                    Add(file.Guid, item.Name, item, file, new LibraryModelData("PCBLIB", item.Name, file.Path, null));
            }
            foreach (LibraryTable table in file.Tables)
            {
                SubLibraryData subLibrary = new SubLibraryData(this, table);
                tables.Add(subLibrary);
                components.AddRange(subLibrary.Components);
            }
        }

        private void AddSymbols(LibraryFile symbols, LibraryFile container, bool isEmbedded)
        {
            foreach (LibraryItem item in symbols.Items.Where(i => !i.IsFootprint))
            {
                foreach (string name in new[] { item.Name }.Concat(item.Aliases))
                {
                    List<string> lines = isEmbedded ? container.Files[Path.GetFileName(symbols.Path)] : null;
                    Add(file.Guid, name, item, container, new LibraryModelData("SCHLIB", name, symbols.Path, lines));
                }
            }
        }

        /// <summary>Reads a library file; null when its extension is not a library kind.</summary>
        public static LibraryData Open(string path)
        {
            TLibraryType kind;
            switch (Path.GetExtension(path).ToUpperInvariant())
            {
                case ".SCHLIB":
                case ".INTLIB":
                    kind = TLibraryType.eSchematicLibrary;
                    break;
                case ".PCBLIB":
                    kind = TLibraryType.ePCBLibrary;
                    break;
                case ".DBLIB":
                case ".SVNDBLIB":
                    kind = TLibraryType.eVaultLibrary;
                    break;
                default:
                    return null;
            }
            return new LibraryData(LibraryFile.Load(path), kind);
        }

        public LibraryFile File
        {
            get { return file; }
        }

        public string Name()
        {
            return Path.GetFileName(file.Path);
        }

        public string GUID()
        {
            return file.Guid;
        }

        public TLibraryType Kind()
        {
            return kind;
        }

        public string FilePath()
        {
            return file.Path;
        }

        public bool Activated()
        {
            return true;
        }

        public string GetVisibleColumns()
        {
            return file.Visible;
        }

        public int KeyFieldCount()
        {
            return file.KeyFields.Count;
        }

        public string GetKeyField(int index)
        {
            return file.KeyFields[index];
        }

        public ISubLibraryList SubLibraryList()
        {
            return this;
        }

        public int GetCount()
        {
            return tables.Count;
        }

        public ISubLibraryData GetSubLibraryData(int index)
        {
            return tables[index];
        }
    }

    internal class SubLibraryData : ComponentList, ISubLibraryData
    {
        private readonly LibraryTable table;
        private readonly string guid;

        public SubLibraryData(LibraryData library, LibraryTable table)
        {
            this.table = table;
            guid = LibraryFile.GuidOf(library.GUID() + "|" + table.Name);
            foreach (LibraryItem item in table.Items)
                Add(guid, item.Name, item, library.File, null);
        }

        public List<LibraryComponentData> Components
        {
            get { return components; }
        }

        public string Name()
        {
            return table.Name;
        }

        public string GUID()
        {
            return guid;
        }

        public int KeyFieldCount()
        {
            return table.KeyFields.Count;
        }

        public string GetKeyField(int index)
        {
            return table.KeyFields[index];
        }
    }

    internal class LibraryComponentData : ILibraryComponentData
    {
        private readonly string guid;
        private readonly string name;
        private readonly LibraryItem item;
        private readonly LibraryFile container;
        private readonly LibraryModelData self;
        private readonly List<LibraryParameterData> parameters = new List<LibraryParameterData>();
        private List<LibraryModelData> models;

        public LibraryComponentData(string guid, string name, LibraryItem item, LibraryFile container, LibraryModelData self)
        {
            this.guid = guid;
            this.name = name;
            this.item = item;
            this.container = container;
            this.self = self;
            if (item.Comment != null)
                parameters.Add(new LibraryParameterData("Comment", item.Comment, true));
            parameters.Add(new LibraryParameterData("Description", item.Description, false));
            foreach (LibraryParam param in item.Parameters)
                parameters.Add(new LibraryParameterData(param.Name, param.Value, param.Visible));
        }

        public string GUID()
        {
            return guid;
        }

        public string Name()
        {
            return name;
        }

        public bool IsLoaded()
        {
            return models != null;
        }

        /// <summary>Resolves the model links: the component's own model first, then its MODEL lines.</summary>
        public void Load()
        {
            models = new List<LibraryModelData>();
            if (self != null)
                models.Add(self);
            foreach (LibraryModelLink link in item.Models)
            {
                string filePath = string.Empty;
                List<string> embedded = null;
                if (!string.IsNullOrEmpty(link.File))
                {
                    if (container.Files.TryGetValue(link.File, out embedded))
                        filePath = Path.Combine(container.Path, link.File);
                    else
                        filePath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(container.Path), link.File));
                }
                models.Add(new LibraryModelData(link.Kind, link.Name, filePath, embedded));
            }
            foreach (LibraryModelData model in models)
                model.SetDefault(models.First(i => i.Kind() == model.Kind()) == model);
        }

        public int ModelCount()
        {
            return models == null ? 0 : models.Count;
        }

        public ILibraryModelData GetModel(int index)
        {
            return models[index];
        }

        public int ParamCount()
        {
            return parameters.Count;
        }

        public ILibraryParameterData GetParameter(int index)
        {
            return parameters[index];
        }
    }

    internal class LibraryParameterData : ILibraryParameterData
    {
        private readonly string name;
        private readonly string value;
        private readonly bool visible;

        public LibraryParameterData(string name, string value, bool visible)
        {
            this.name = name;
            this.value = value;
            this.visible = visible;
        }

        public string Name()
        {
            return name;
        }

        public string Value()
        {
            return value;
        }

        public bool IsVisible()
        {
            return visible;
        }
    }

    internal class LibraryModelData : ILibraryModelData
    {
        private readonly string kind;
        private readonly string name;
        private readonly string filePath;
        private readonly List<string> embeddedLines;
        private bool isDefault;

        /// <param name="embeddedLines">the lines of the file inside an integrated library, or null for a file on disk</param>
        public LibraryModelData(string kind, string name, string filePath, List<string> embeddedLines)
        {
            this.kind = kind;
            this.name = name;
            this.filePath = filePath;
            this.embeddedLines = embeddedLines;
        }

        public void SetDefault(bool value)
        {
            isDefault = value;
        }

        public string Kind()
        {
            return kind;
        }

        public string Name()
        {
            return name;
        }

        public string FilePath()
        {
            return filePath;
        }

        public bool IsVFSFile()
        {
            return embeddedLines != null;
        }

        public bool IsDefault()
        {
            return isDefault;
        }

        public bool ExportVFSDataToFile(string fileName)
        {
            if (embeddedLines == null)
                return false;
            System.IO.File.WriteAllLines(fileName, embeddedLines);
            return true;
        }
    }
}
