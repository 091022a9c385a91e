/*
 * Base for a plug-in's UI elements: subclasses supply the display properties and InternalExecute,
 * and the public Execute hands the sender on to it. The owning plug-in is kept for subclasses to
 * use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ContactPoint.Common.PluginManager;

namespace ContactPoint.Core.PluginManager
{
    /// <summary>
    /// Base of a plug-in's UI element: Execute runs the element's own InternalExecute.
    /// </summary>
    public abstract class PluginUIElement : IPluginUIElement
    {
        protected IPlugin Plugin { get; private set; }

        protected PluginUIElement(IPlugin plugin)
        {
            Plugin = plugin;
        }

        public abstract Bitmap Image { get; }
        public abstract string Text { get; }
        public abstract IEnumerable<IPluginUIElement> Childrens { get; }
        public abstract Guid ActionCode { get; }
        public abstract bool ShowInMenu { get; }
        public abstract bool ShowInToolBar { get; }
        public abstract bool ShowInNotifyMenu { get; }

        /// <summary>
        /// Execute is not virtual, so subclasses change behaviour only through InternalExecute;
        /// when an item is clicked in MainForm, the sender is that menu item.
        /// </summary>
        public void Execute(object sender)
        {
            InternalExecute(sender);
        }

        protected abstract void InternalExecute(object sender);
    }
}
