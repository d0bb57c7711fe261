// Stand-in for NOAHConsoleLib.Common, the plug-in contract of the host console (outside program): the members its
// plug-ins implement. The console itself (which loads and shows the plug-ins) is not part of this tree.
using System;
using System.Collections.Generic;

namespace NOAHConsoleLib.Common
{
    public enum PluginType
    {
        Noah4Settings
    }

    /// <summary>The console object handed to a plug-in.</summary>
    public interface INOAHConsoleObject
    {
    }

    /// <summary>A sub-entry of a plug-in in the console's tree.</summary>
    public class SubItem
    {
    }

    /// <summary>A message the console sends to a plug-in.</summary>
    public class PluginMsg
    {
    }

    public interface IPlugin
    {
        System.Drawing.Icon CaptionIcon { get; }

        string Caption { get; }

        string GroupCaption { get; }

        int Group { get; }

        int SubIndex { get; }

        bool HasTrayMenu { get; }

        PluginType Plugin { get; }

        INOAHConsoleObject NOAHConsoleObject { get; set; }

        List<SubItem> SubItems { get; }

        bool CanClose();

        bool Initialize();

        void AddTrayMenu(System.Windows.Forms.MenuItem itm);

        void ActivateSubItem(Guid guid);

        object SendMessage(PluginMsg Msg);
    }
}
