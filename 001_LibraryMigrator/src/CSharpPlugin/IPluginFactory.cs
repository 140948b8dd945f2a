/*
 * Declares a factory contract that builds a plugin object from a given client.
 */
using System.Windows.Forms;

namespace CSharpPlugin {
    public interface IPluginFactory {
        object InvokePluginFactory(DXP.IClient client);
    }
}
