/*
 * Adds a web phone action to the main menu, the toolbar and the notification area menu, and opens
 * a WebPhoneForm for the plugin when the action runs. At most one form is held at a time. It is
 * created on first execute and reused while open. The field is cleared when the form closes, so
 * the next execute builds a new one. Access to the field is guarded by locking on this instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ContactPoint.Core.PluginManager;
using ContactPoint.Plugins.WebPhone.Properties;

namespace ContactPoint.Plugins.WebPhone
{
    internal class WebPhoneUiElement : PluginUIElement
    {
        private readonly WebPhonePlugin _plugin;
        private Form _formInstance;
        /// <summary>
        /// A fixed GUID, so every instance reports the same action code.
        /// </summary>
        private static readonly Guid StaticActionCode = new Guid("{BB1F16D0-05C4-469E-B27C-3ACFA3D59B7A}");

        public WebPhoneUiElement(WebPhonePlugin plugin) : base(plugin)
        {
            _plugin = plugin;
        }

        #region PluginUI Elements

        /// <summary>
        ///     изображение
        /// </summary>
        public override Bitmap Image
        {
            get { return Resources.asterisk; }
        }

        /// <summary>
        ///     Текст
        /// </summary>
        public override String Text
        {
            get { return Resources.ButtonText; }
        }

        /// <summary>
        ///     дочерние элементы
        /// </summary>
        public override System.Collections.Generic.IEnumerable<ContactPoint.Common.PluginManager.IPluginUIElement> Childrens
        {
            // Returns null rather than an empty sequence, meaning this element has no children.
            get { return null; }
        }

        /// <summary>
        ///     Уникальный код действия
        /// </summary>
        public override Guid ActionCode
        {
            get { return StaticActionCode; }
        }

        /// <summary>
        ///     Отображать в основном меню
        /// </summary>
        public override bool ShowInMenu
        {
            get { return true; }
        }

        /// <summary>
        ///     Отображать в панели быстрого доступа
        /// </summary>
        public override bool ShowInToolBar
        {
            get { return true; }
        }

        /// <summary>
        ///     Отображать в области уведомлений
        /// </summary>
        public override bool ShowInNotifyMenu
        {
            get { return true; }
        }


        #endregion

        internal void CloseForm()
        {
            lock (this)
            {
                if (_formInstance != null)
                {
                    // Close raises Closing on this thread, and that handler locks this again. The
                    // lock is reentrant for the same thread, so this does not deadlock.
                    _formInstance.Close();
                }
            }
        }

        protected override void InternalExecute(object sender)
        {
            lock (this)
            {
                if (_formInstance == null)
                {
                    _formInstance = new WebPhoneForm(_plugin);
                    _formInstance.Closing += FormInstanceClosing;
                }
            }
            // When a form already exists, the action reuses it instead of creating a second
            // window.
            _formInstance.Show();
        }

        private void FormInstanceClosing(object sender, CancelEventArgs e)
        {
            lock (this)
            {
                // Clearing the reference makes the next execute create a fresh form in place of
                // the closed one.
                _formInstance = null;
            }
        }
    }
}
