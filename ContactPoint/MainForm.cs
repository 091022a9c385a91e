/*
 * Builds the main window from the core's loaded plug-ins: each UI element becomes an item in every
 * place its flags choose, with its children nested as sub-items. A fixed Contacts button is added
 * to the tool bar before any plug-in item. It opens a WPF contacts window from this WinForms form.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using ContactPoint.BaseDesign.Wpf.Contacts;
using ContactPoint.Common;
using ContactPoint.Common.PluginManager;

namespace ContactPoint
{
    /// <summary>
    /// The main window: the loaded plug-ins' UI elements in its menu, its tool bar and the context
    /// menu of its notify icon; the tool bar's Contacts item opens the contact screens.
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
            toolBar.Items.Add(new ToolStripButton("Contacts", null, (sender, args) =>
                {
                    try
                    {
                        // Only FileNotFoundException is caught; any other failure while opening
                        // the window escapes the click handler.
                        ShowContacts(core);
                    }
                    catch (FileNotFoundException e)
                    {
                        // The contact screens are WPF, which Mono lacks.
                        MessageBox.Show(this, e.Message, Text);
                    }
                }));
            foreach (IPluginInformation plugin in core.PluginManager.Plugins)
            {
                foreach (IPluginUIElement element in plugin.Instance.UIElements)
                {
                    // The three flags are independent, so one element can appear in all three
                    // places, each time as a separate item built by CreateItem.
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
            // The tray icon is removed when the form closes, so a visible NotifyIcon is not left
            // behind.
            FormClosed += (sender, args) => _notifyIcon.Dispose();
        }

        private static void ShowContacts(ICore core)
        {
            var viewModel = new ContactsManagerViewModel(core);
            var window = new ContactsManagerView {DataContext = viewModel};
            // Each click builds its own view model, which is disposed when its window closes, so
            // several contacts windows can be open at once.
            window.Closed += (sender, args) => viewModel.Dispose();
            // Lets the window's text boxes take keys under the WinForms message loop.
            ElementHost.EnableModelessKeyboardInterop(window);
            window.Show();
        }

        private static ToolStripMenuItem CreateItem(IPluginUIElement element)
        {
            // On a click, the menu item itself is passed as the sender to the element's Execute.
            var item = new ToolStripMenuItem(element.Text, element.Image, (sender, args) => element.Execute(sender));
            IEnumerable<IPluginUIElement> childrens = element.Childrens;
            // A null Childrens is treated like an empty one; the recursion builds sub-menus as
            // deep as the elements are nested.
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
