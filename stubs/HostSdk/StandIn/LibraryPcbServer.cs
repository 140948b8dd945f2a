// Stand-in for the host's PCB server: footprint libraries loaded from files of the stand-in
// library format (see LibraryFile.cs), with their footprints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PCB;

namespace HostStandIn
{
    public class PcbServer : IPCB_ServerInterface
    {
        private readonly Dictionary<string, IPCB_Library> openLibraries = new Dictionary<string, IPCB_Library>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The library open in the PCB editor for the path, opened there when it is not open yet.</summary>
        public IPCB_Library GetPCBLibraryByPath(string fileName)
        {
            string fullPath = Path.GetFullPath(fileName);
            IPCB_Library library;
            if (!openLibraries.TryGetValue(fullPath, out library))
            {
                library = LoadPCBLibraryFromFile(fullPath);
                openLibraries.Add(fullPath, library);
            }
            return library;
        }

        public IPCB_Library LoadPCBLibraryFromFile(string fileName)
        {
            return new PcbLibrary(LibraryFile.Load(fileName));
        }

        public void DestroyPCBLibrary(ref IPCB_Library library)
        {
            IPCB_Library destroyed = library;
            foreach (string path in openLibraries.Where(i => i.Value == destroyed).Select(i => i.Key).ToList())
                openLibraries.Remove(path);
            library = null;
        }
    }

    internal class PcbLibrary : IPCB_Library
    {
        private readonly List<IPCB_Primitive> footprints;

        public PcbLibrary(LibraryFile file)
        {
            footprints = file.Items.Where(i => i.IsFootprint).Select(i => (IPCB_Primitive)new PcbLibComponent(i)).ToList();
        }

        public IPCB_LibraryIterator LibraryIterator_Create()
        {
            return new PcbLibraryIterator(footprints);
        }

        public void LibraryIterator_Destroy(ref IPCB_LibraryIterator iterator)
        {
            iterator = null;
        }
    }

    internal class PcbLibraryIterator : IPCB_LibraryIterator
    {
        private readonly List<IPCB_Primitive> primitives;
        private int cursor = -1;

        public PcbLibraryIterator(List<IPCB_Primitive> primitives)
        {
            this.primitives = primitives;
        }

        public IPCB_Primitive FirstPCBObject()
        {
            cursor = -1;
            return NextPCBObject();
        }

        public IPCB_Primitive NextPCBObject()
        {
            cursor++;
            return cursor < primitives.Count ? primitives[cursor] : null;
        }
    }

    internal class PcbLibComponent : IPCB_LibComponent
    {
        private readonly LibraryItem item;

        public PcbLibComponent(LibraryItem item)
        {
            this.item = item;
        }

        public string GetState_Pattern()
        {
            return item.Name;
        }

        public string GetState_Description()
        {
            return item.Description;
        }
    }
}
