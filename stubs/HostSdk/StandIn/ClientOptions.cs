// Stand-in for the host program's options manager: an in-memory store of string values by owner,
// section and name.
using System;
using System.Collections.Generic;
using DXP;

namespace HostStandIn
{
    public class OptionsStore : IOptionsManager
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public IOptionsWriter GetOptionsWriter(string owner)
        {
            return new Options(this, owner);
        }

        public IOptionsReader GetOptionsReader(string owner, string fileName)
        {
            return new Options(this, owner);
        }

        public bool TryGetValue(string owner, string section, string name, out string value)
        {
            return values.TryGetValue(Key(owner, section, name), out value);
        }

        public void SetValue(string owner, string section, string name, string value)
        {
            values[Key(owner, section, name)] = value;
        }

        private static string Key(string owner, string section, string name)
        {
            return owner + "\n" + section + "\n" + name;
        }

        private class Options : IOptionsReader, IOptionsWriter
        {
            private readonly OptionsStore store;
            private readonly string owner;

            public Options(OptionsStore store, string owner)
            {
                this.store = store;
                this.owner = owner;
            }

            public bool ValueExists(string section, string name)
            {
                string value;
                return store.TryGetValue(owner, section, name, out value);
            }

            public string ReadString(string section, string name, string defaultValue)
            {
                string value;
                return store.TryGetValue(owner, section, name, out value) ? value : defaultValue;
            }

            public void WriteString(string section, string name, string value)
            {
                store.SetValue(owner, section, name, value);
            }
        }
    }
}
