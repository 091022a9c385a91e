using System;
using System.Collections.Generic;
using System.Drawing;

namespace ContactPoint.Common.PluginManager
{
    /// <summary>
    /// An item a plug-in shows in the main window's menu, tool bar or notify menu.
    /// </summary>
    public interface IPluginUIElement
    {
        Bitmap Image { get; }
        string Text { get; }
        IEnumerable<IPluginUIElement> Childrens { get; }
        Guid ActionCode { get; }
        bool ShowInMenu { get; }
        bool ShowInToolBar { get; }
        bool ShowInNotifyMenu { get; }
        void Execute(object sender);
    }
}
