using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ContactPoint.Common;
using ContactPoint.Common.PluginManager;

namespace ContactPoint
{
    /// <summary>
    /// The main window: the loaded plug-ins' UI elements in its menu, its tool bar and the context
    /// menu of its notify icon.
    /// </summary>
    class MainForm : Form
    {
        private readonly NotifyIcon _notifyIcon;

        public MainForm(ICore core)
        {
            Text = "ContactPoint";
            var menu = new MenuStrip();
            var toolBar = new ToolStrip();
            var notifyMenu = new ContextMenuStrip();
            foreach (IPluginInformation plugin in core.PluginManager.Plugins)
            {
                foreach (IPluginUIElement element in plugin.Instance.UIElements)
                {
                    if (element.ShowInMenu)
                    {
                        menu.Items.Add(CreateItem(element));
                    }
                    if (element.ShowInToolBar)
                    {
                        toolBar.Items.Add(CreateItem(element));
                    }
                    if (element.ShowInNotifyMenu)
                    {
                        notifyMenu.Items.Add(CreateItem(element));
                    }
                }
            }
            Controls.Add(toolBar);
            Controls.Add(menu);
            MainMenuStrip = menu;
            _notifyIcon = new NotifyIcon {Icon = SystemIcons.Application, Text = Text, ContextMenuStrip = notifyMenu, Visible = true};
            FormClosed += (sender, args) => _notifyIcon.Dispose();
        }

        private static ToolStripMenuItem CreateItem(IPluginUIElement element)
        {
            var item = new ToolStripMenuItem(element.Text, element.Image, (sender, args) => element.Execute(sender));
            IEnumerable<IPluginUIElement> childrens = element.Childrens;
            if (childrens != null)
            {
                foreach (IPluginUIElement child in childrens)
                {
                    item.DropDownItems.Add(CreateItem(child));
                }
            }
            return item;
        }
    }
}
