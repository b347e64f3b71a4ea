using System;

namespace BlueDataPushClient.Utilities
{
    /// <summary>
    /// Tells its listeners which menu has been selected
    /// </summary>
    public abstract class SubMenuMonitor
    {
        /// <summary>
        /// The menu name is passed as the sender argument.
        /// </summary>
        public delegate void MenuChangedHandler(string s, EventArgs e);

        public event MenuChangedHandler Tick;

        public void OnMenuChanged(string menu)
        {
            // Handlers run synchronously on the thread that changed the menu.
            Tick?.Invoke(menu, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Main menu: "datasources", "configuration"
    /// </summary>
    public class MenuMonitor : SubMenuMonitor
    {
        /// <summary>
        /// There is one shared instance per monitor kind, so every listener of that kind hears
        /// every change.
        /// </summary>
        private static readonly MenuMonitor instance = new MenuMonitor();

        public static MenuMonitor GetInstance()
        {
            return instance;
        }
    }

    /// <summary>
    /// Configuration tabs: "Services", "EmailNotification", "UserProfile", "UpdateConfiguration"
    /// </summary>
    public class ConfigSubMenuMonitor : SubMenuMonitor
    {
        private static readonly ConfigSubMenuMonitor instance = new ConfigSubMenuMonitor();

        public static ConfigSubMenuMonitor GetInstance()
        {
            return instance;
        }
    }

    /// <summary>
    /// Data source detail tabs: "GeneralInfo", "import_export" (the Data Blocks tab), "importHistory"
    /// </summary>
    public class DSDetailSubMenuMonitor : SubMenuMonitor
    {
        private static readonly DSDetailSubMenuMonitor instance = new DSDetailSubMenuMonitor();

        public static DSDetailSubMenuMonitor GetInstance()
        {
            return instance;
        }
    }

    /// <summary>
    /// A selected menu that ticks the monitor it is subscribed to whenever it changes
    /// </summary>
    public abstract class ObservedSubMenu
    {
        private SubMenuMonitor _monitor;
        private string _selectedMenu;

        public string SelectedMenu
        {
            get { return _selectedMenu; }
            set
            {
                // This ticks even when the value is unchanged. Before Subscribe, nobody is told.
                _selectedMenu = value;
                _monitor?.OnMenuChanged(value);
            }
        }

        public void Subscribe(SubMenuMonitor monitor)
        {
            // Only one monitor is kept; subscribing again replaces the previous one.
            _monitor = monitor;
        }
    }

    public class ObservedConfigSubMenu : ObservedSubMenu
    {
    }

    public class ObservedDsDetailSubMenu : ObservedSubMenu
    {
    }
}
