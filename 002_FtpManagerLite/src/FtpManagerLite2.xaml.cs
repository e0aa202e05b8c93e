/*
 * Runs the main window of a file-transfer client. The constructor opens the application database
 * and ends the process if that fails. It then applies the UI language, builds the window, tray
 * icon and pages, and restores the saved layout. Menus, tray items, the profile explorer and the
 * pages all call a few shared routines (AddNewConnectionProfile, OpenConnection, ShowProfileInfo,
 * DeleteConnectionProfiles). These update the profile-manager and settings singletons and swap
 * which of three controls sits in grdMainControl. Manager events keep the explorer in step on the
 * UI thread. Closing may be cancelled, hide the window in the tray, or save layout and clean up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using AFMUIControls;
using AFMUIControls.ClipboardMonitor;
using AFMUIControls.ProfileExplorerControl;
using AFMUIControls.ProfileInformationPage;
using AFMUIControls.Settings;
using AFMUIControls.TransferTabControl;
using AfmDatabaseLayer;
using CommandLineParser;
using DSUtilities;
using DSUtilities.Controls.Themes;
using DSUtilities.CustomMessageBox;
using DSUtilities.Database;
using DSUtilities.IO;
using DSUtilities.SystemInformation;
using DSUtilities.Updater;
using FtpManagerLite.ConnectionProfileManager;
using FtpManagerLite.ConnectionProfileManager.CreateConnectionProfile;
using FtpManagerLite.ConnectionProfileManager.EditConnectionProfile;
using FtpManagerLite.ConnectionProfileManager.ExportProfiles;
using FtpManagerLite.ConnectionProfileManager.ImportProfiles.ImportWizard;
using FtpManagerLite.StringResources;
using FtpTransferCore.ClientSettings;
using FtpTransferCore.FtpComponentContract.Enums;
using Themes;
using TransferProfiles;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MenuItem = System.Windows.Controls.MenuItem;
using UiServices = FtpTransferCore.UiControls.UiServices;

internal sealed partial class MainWindow : Window, IDisposable
{
    /// <summary>
    /// Upper limit for profile names used by rename and duplicate. If the unique name from the
    /// profile manager is longer, for example 222 characters, a default name built from the
    /// profile's connection settings is used instead.
    /// </summary>
    private const int MaxProfileNameLength = 221;

    /// <summary>
    /// This control, the information page and the startup page are each created once in
    /// InitUiControls and then added to and removed from grdMainControl as the UI state changes.
    /// </summary>
    private TransferTabControl transferTabControl;

    private FtpManagerLite.FmlProfileInformationPage profileInformationPage;

    private AFMUIControls.StartupPage startupPage;

    /// <summary>
    /// The command-line result passed in by ProcessCommandLineRequest. ApplyStartupState and
    /// MainWindow_ContentRendered read it to see whether a restore command is waiting.
    /// </summary>
    private ParserResult parserResult;

    /// <summary>
    /// Last window position with both coordinates non-negative, truncated to integers. It is
    /// updated on every move and written to settings on close.
    /// </summary>
    private System.Drawing.Point appLastLocation;

    /// <summary>
    /// Last size seen while the window was neither minimized nor maximized, so restoring a
    /// maximized window does not overwrite the normal size that gets saved.
    /// </summary>
    private System.Drawing.Size mainWindowLastSize;

    /// <summary>
    /// Source of high-contrast, visual-style and system-colour change notifications, used to choose
    /// the theme dictionaries.
    /// </summary>
    private IWindowsAppearanceMonitor windowsAppearanceMonitor;

    /// <summary>
    /// Launch submenu taken from product services and inserted into the File menu by
    /// RestoreMainMenu. UnRegisterEvents removes the KeyDown handler attached there.
    /// </summary>
    private MenuItem launchMenuItem;

    /// <summary>
    /// Set by Application_SessionEnding on logoff or shutdown, so that the next Closing lets the
    /// window close without prompts. Closing clears it once it has been used.
    /// </summary>
    private bool isSessionEnding;

    /// <summary>
    /// Created and started when the window loads, and aborted when the window closes normally.
    /// </summary>
    private AutoUpdater autoUpdater;

    /// <summary>
    /// Holds the latest window state other than Minimized. It is taken from saved settings at
    /// startup and then updated on each resize. GetBackAppFromTray restores this state, and
    /// SaveUiStateSettings saves it in place of Minimized.
    /// </summary>
    private WindowState lastMinimizedWindowState;

    /// <summary>
    /// Tray icon. It is null after DisposeSystemTrayResources, which is why EnableOpenMenuItem and
    /// DisableOpenMenuItem check for null first.
    /// </summary>
    private System.Windows.Forms.NotifyIcon mynotifyIcon;

    /// <summary>
    /// True while the window is hidden in the tray by MinimizeWindowToTray. GetBackAppFromTray
    /// calls Show only in that case and then clears the flag.
    /// </summary>
    private bool isHiddenDuetoMinOnClose;

    /// <summary>
    /// Guards Dispose so that handlers are removed at most once.
    /// </summary>
    private bool disposed;

    public static readonly RoutedCommand NewConnectionProfilesRoutedCommand;

    public static readonly RoutedCommand ImportProfilesRoutedCommand;

    public static readonly RoutedCommand ExportProfilesRoutedCommand;

    public static readonly RoutedCommand OpenHelpCommand;

    /// <summary>
    /// Creates the four routed commands once, before any instance exists. Every MainWindow shares
    /// the same command objects.
    /// </summary>
    static MainWindow()
    {
        NewConnectionProfilesRoutedCommand = new RoutedCommand();
        ImportProfilesRoutedCommand = new RoutedCommand();
        ExportProfilesRoutedCommand = new RoutedCommand();
        OpenHelpCommand = new RoutedCommand();
    }

    /// <summary>
    /// The order of these calls matters. The database must open before SetLanguage reads the stored
    /// language. The culture is set before InitializeComponent so strings looked up while building
    /// the window use it. InitUiControls and InitWindowsAppearanceMonitor must run before
    /// InitEventHandlers, which subscribes to the objects they create.
    /// </summary>
    public MainWindow(ApplicationLanguage language)
    {
        // InitializeDb has already shown its own prompt for the failure, so the process simply
        // ends with exit code 0 before any window is built.
        if (!InitializeDb())
            Environment.Exit(0);
        SetLanguage(language);
        InitializeComponent();
        InitializeWindow();
        InitSystemTrayIcon();
        InitMinMainWinSize();
        CreateOwnerWindowHandle();
        // Binds the profile-manager singleton to the opened database layer. All later profile
        // lookups depend on this, so it has to follow InitializeDb.
        InitProfileManager();
        InitUiControls();
        InitProductInformation();
        InitDialogRenderer();
        InitWindowsAppearanceMonitor();
        InitEventHandlers();
        InitUiStates();
        InitApplicationState();
        InitProfileExplorerControlState();
        // Brings the Windows startup registration in line with the stored setting on every launch.
        // ApplicationSettings_Updated repeats this after each settings change.
        DecideAutoStartStateBasedOnApplicationSettings();
    }

    #region Code - Database initialization

    /// <summary>
    /// Returns true once the database layer initializes. Each of the three known failures shows its
    /// own prompt and leads to false. Any other exception propagates out of the constructor.
    /// </summary>
    private bool InitializeDb()
    {
        // The local application data folder. It is combined with the database layer's relative
        // path to name the database folder shown to the user.
        string applicationDatabasePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        try
        {
            DatabaseLayer.Instance.Init(ResourceLookup.FGjawSGK0T(6256), FtpManagerLite.ProductInformation.ProductVersion.Major, ResourceLookup.FGjawSGK0T(7676));
            return true;
        }
        catch (UnauthorizedAccessException)
        {
            // Lack of permission: offers to open the folder that blocks access so the user can
            // change its permissions.
            PromptForChangingDatabaseFilePermissionIfApplicable(Path.Combine(applicationDatabasePath, GetPathAfterLocalAppData()));
        }
        catch (DbFileAccessDeniedException)
        {
            DbMessages.ShowDbFileAccessDeniedMsg();
            // After the message, the database folder path is opened through the shell.
            System.Diagnostics.Process.Start(Path.Combine(applicationDatabasePath, GetPathAfterLocalAppData()));
        }
        catch (DbFileInUseException)
        {
            // The database file is held by another program: only a restart is offered.
            PromptUserToRestartComputer();
        }
        return false;
    }

    /// <summary>
    /// Does nothing unless the user answers Yes. It then asks the directory validator which folder
    /// along the path denies access and opens that folder through the shell.
    /// </summary>
    private static void PromptForChangingDatabaseFilePermissionIfApplicable(string databaseFolderPath)
    {
        var customMessageBox = CreateAccessDeniedCustomMessageBox();
        if (customMessageBox.ShowDialog() != CustomDialogResult.Yes)
            return;

        IDirectoryValidator directoryValidator = IOFactory.Instance.CreateDirectoryValidator();
        string folderPathWithPermissions = directoryValidator.GetAccessDeniedFolderPath(databaseFolderPath);
        System.Diagnostics.Process.Start(folderPathWithPermissions);
    }

    private static CustomMessageBox CreateAccessDeniedCustomMessageBox()
    {
        // The message joins the localized pieces through a format string from the resource table,
        // with a line break between them.
        string message = string.Format(ResourceLookup.FGjawSGK0T(5850),
            Strings.YouDoNotHaveEnoughPermissionsTo, Environment.NewLine,
            Strings.ApplicationDatabaseFile, Strings.WouldYouLikeToChangeItsAccessPermission);
        var customMessageBox = new CustomMessageBox
                                   {
                                       Title = Strings.ChangeAccessPermission,
                                       Message = message,
                                       MessageBoxIcon = System.Windows.Forms.MessageBoxIcon.Warning,
                                       DialogButtons = CustomMessageBoxButtons.YesNo,
                                   };
        return customMessageBox;
    }

    private static string GetPathAfterLocalAppData()
    {
        return DatabaseLayer.Instance.GetPathAfterLocalAppData();
    }

    private OwnerWindowHandle CreateOwnerWindowHandle()
    {
        return new OwnerWindowHandle(new WindowInteropHelper(this).Handle);
    }

    /// <summary>
    /// Only the RestartNow answer leads to a reboot. Any other answer returns, and InitializeDb
    /// then reports failure.
    /// </summary>
    private static void PromptUserToRestartComputer()
    {
        var customMessageBox = CreateRebootComputerCustomMessageBox();
        if (customMessageBox.ShowDialog() == CustomDialogResult.RestartNow)
            RestartComputer(2);
    }

    private static CustomMessageBox CreateRebootComputerCustomMessageBox()
    {
        string message = string.Format(ResourceLookup.FGjawSGK0T(7702), Strings.ApplicationDatabaseFileIsOpenByAnotherProgram, Environment.NewLine,
                                       Strings.PleaseRestartYourSystemAndTryAgain);
        var customMessageBox = new CustomMessageBox
                                   {
                                       Message = message,
                                       Title = Strings.RebootSystem,
                                       MessageBoxIcon = System.Windows.Forms.MessageBoxIcon.Warning,
                                       DialogButtons = CustomMessageBoxButtons.RemindMeLater
                                   };
        return customMessageBox;
    }

    /// <summary>
    /// Enables a privilege on the current process token and then asks Windows to end the session
    /// using the given reason value. The token has to be adjusted first, so the steps must stay in
    /// this order.
    /// </summary>
    private static void RestartComputer(int reason)
    {
        NativeMethods2.ShutdownPrivilegeState tkp;
        IntPtr htok = IntPtr.Zero;
        // Opens the current process's token into htok with the access mask shown. The later
        // privilege calls use that handle.
        NativeMethods2.OpenProcessToken(NativeMethods2.GetCurrentProcess(), 40, ref htok);

        // One privilege entry with Attributes set on. The Luid is zeroed here and filled in by the
        // lookup below.
        tkp.PrivilegeCount = 1;
        tkp.Luid = 0L;
        tkp.Attributes = 2;

        // Looks up the locally unique identifier for the privilege name from the resource table
        // and writes it into tkp.Luid.
        NativeMethods2.LookupPrivilegeValue(null, ResourceLookup.FGjawSGK0T(7730), ref tkp.Luid);
        // Applies the one-entry privilege state to the token without disabling any other
        // privileges.
        NativeMethods2.AdjustTokenPrivileges(htok, false, ref tkp, 0, IntPtr.Zero, IntPtr.Zero);

        NativeMethods2.ExitWindowsEx(reason, 0);
    }

    #endregion Code - Database initialization

    #region Code - Application Language

    /// <summary>
    /// Picks the culture for the current thread. An explicit language is saved to settings first.
    /// FollowApplicationDataBase only reads the saved value.
    /// </summary>
    private static void SetLanguage(ApplicationLanguage language)
    {
        ApplicationLanguage languageToSet;
        if (language == ApplicationLanguage.FollowApplicationDataBase)
        {
            languageToSet = AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.Language;
        }
        else
        {
            languageToSet = language;
            // Saving the explicit choice means later launches that follow the database start in
            // this language.
            UpdateLanguage(language);
        }
        // Each language maps to a culture name from the resource table. Any other value throws
        // ArgumentOutOfRangeException, which aborts the constructor.
        switch (languageToSet)
        {
            case ApplicationLanguage.English:
                SetThreadCulture(ResourceLookup.FGjawSGK0T(7772));
                break;

            case ApplicationLanguage.French:
                SetThreadCulture(ResourceLookup.FGjawSGK0T(7786));
                break;

            case ApplicationLanguage.German:
                SetThreadCulture(ResourceLookup.FGjawSGK0T(7800));
                break;

            case ApplicationLanguage.Italian:
                SetThreadCulture(ResourceLookup.FGjawSGK0T(7814));
                break;

            case ApplicationLanguage.Spanish:
                SetThreadCulture(ResourceLookup.FGjawSGK0T(7828));
                break;

            case ApplicationLanguage.ChineseSimplified:
                SetThreadCulture(ResourceLookup.FGjawSGK0T(7842));
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Writes the chosen language back through the settings manager so it persists.
    /// </summary>
    private static void UpdateLanguage(ApplicationLanguage language)
    {
        IApplicationSettings applicationSettings = AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings;
        applicationSettings.Language = language;
        AfmDatabaseLayer.ApplicationSettingsManager.Instance.UpdateApplicationSettings(applicationSettings);
    }

    /// <summary>
    /// new CultureInfo throws CultureNotFoundException for an unknown name. Both the formatting
    /// culture and the UI culture are set, on the calling thread only.
    /// </summary>
    private static void SetThreadCulture(string culture)
    {
        CultureInfo cultureInfo = new CultureInfo(culture);
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
    }

    #endregion Code - Application Language

    #region Code - Create Main Window

    private void InitializeWindow()
    {
        Version osVersion = Environment.OSVersion.Version;
        // The window icon is replaced only when the OS major version is at least 6 and the minor
        // version is above 0. For example 6.1 gets the new icon; 6.0 keeps the default one.
        if (osVersion.Major >= 6 && osVersion.Minor > 0)
        {
            var uri = new Uri(ResourceLookup.FGjawSGK0T(7856), UriKind.RelativeOrAbsolute);
            Icon = BitmapFrame.Create(uri);
        }
    }

    #endregion Code - Create Main Window

    #region Code - Intitialize System Tray Area Control

    /// <summary>
    /// Creates the tray icon, visible at once with the product's long name as its tooltip. Left
    /// clicks are handled in NotifyIcon_MouseDown.
    /// </summary>
    private void InitSystemTrayIcon()
    {
        var notifyIconCOntextMenu = new System.Windows.Forms.ContextMenu();
        notifyIconCOntextMenu.MenuItems.AddRange(CreateNotifyIconMenuItems());
        mynotifyIcon = new System.Windows.Forms.NotifyIcon
                              {
                                  Icon = FtpManagerLite.Properties.Resources.FML,
                                  ContextMenu = notifyIconCOntextMenu,
                                  Text = ResourceLookup.FGjawSGK0T(6256),
                                  Visible = true
                              };
        mynotifyIcon.MouseDown += NotifyIcon_MouseDown;
    }

    /// <summary>
    /// The order of these items matters. EnableOpenMenuItem and DisableOpenMenuItem find the Open
    /// item by index 4, so adding or moving an item before it means those indexes must change too.
    /// The item at index 3 has text but no click handler.
    /// </summary>
    private System.Windows.Forms.MenuItem[] CreateNotifyIconMenuItems()
    {
        return new[]
                              {
                                  new System.Windows.Forms.MenuItem(Strings.Help,  OpenHelp),
                                  new System.Windows.Forms.MenuItem(Strings.TryAutoFTPManager, TryAutoFtpManager_Click),
                                  new System.Windows.Forms.MenuItem(Strings.About, About_Click),
                                  new System.Windows.Forms.MenuItem(ResourceLookup.FGjawSGK0T(7940)),
                                  new System.Windows.Forms.MenuItem(Strings.OpenFTPManagerLite,  OpenFtpManagerLite_Click),
                                  new System.Windows.Forms.MenuItem(Strings.ExitFTPManagerLite,  Exit_Click)
                              };
    }

    #endregion Code - Intitialize System Tray Area Control

    #region Code - System Tray Handling Methods

    /// <summary>
    /// Only a left click, or null event args, brings the window back. Other buttons return early
    /// and leave the icon's context menu to handle them.
    /// </summary>
    private void NotifyIcon_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (e != null && e.Button != System.Windows.Forms.MouseButtons.Left)
            return;
        GetBackAppFromTray();
        // After restoring, the new-profile wizard opens only when no quick-connect profile exists
        // and no dialog or secondary window is open.
        if (IsAnyQuickConnectProfileExist() || IfAnyDialogOrWindowOpened())
            return;
        AddNewConnectionProfile();
    }

    /// <summary>
    /// True when UiServices reports any open dialog or open secondary window. Many entry points
    /// check this to avoid opening a second modal form.
    /// </summary>
    private static bool IfAnyDialogOrWindowOpened()
    {
        return UiServices.IsAnyDialogOpen() || UiServices.IsAnyWindowOpen();
    }

    /// <summary>
    /// Tray Open item: the same restore-then-maybe-create logic as a left click on the icon.
    /// </summary>
    private void OpenFtpManagerLite_Click(object sender, EventArgs e)
    {
        GetBackAppFromTray();
        if (!IsAnyQuickConnectProfileExist() && !IfAnyDialogOrWindowOpened())
            AddNewConnectionProfile();
    }

    #endregion Code - System Tray Handling Methods

    #region Code - Initialization

    /// <summary>
    /// Minimum height is 600 scaled by the vertical DPI factor. Example: at factor 1.25 it is 750.
    /// On a 720-high screen whose working area stops 40 units above the screen bottom, MinHeight
    /// becomes 720 - 40 = 680. On taller screens it stays 750.
    /// </summary>
    private void InitMinMainWinSize()
    {
        var minWindowSize = 600d * DpiScaleFactors.ScaleFactorY;
        if (SystemParameters.PrimaryScreenHeight < minWindowSize)
        {
            var notUsedScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Bottom
                                      - System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom;
            MinHeight = SystemParameters.PrimaryScreenHeight - notUsedScreenHeight;
        }
        else
        {
            MinHeight = minWindowSize;
        }
    }

    private static void InitProfileManager()
    {
        AfmDatabaseLayer.ProfileManager.Instance.Initialize(DatabaseLayer.Instance);
    }

    /// <summary>
    /// Creates the three swappable content controls. They are not added to the grid here;
    /// InitUiStates and later handlers add them.
    /// </summary>
    private void InitUiControls()
    {
        startupPage = CreateStartupPage();
        transferTabControl = new TransferTabControl();
        profileInformationPage = new FtpManagerLite.FmlProfileInformationPage();
    }

    private static AFMUIControls.StartupPage CreateStartupPage()
    {
        AFMUIControls.StartupPage startupPage = new AFMUIControls.StartupPage();
        startupPage.Content = Strings.FtpManagerLiteProvidesYou;
        return startupPage;
    }

    /// <summary>
    /// Product services keep this information and later use it for help, About, support links and
    /// the Launch menu.
    /// </summary>
    private void InitProductInformation()
    {
        ProductServices.Instance.Initialize(CreateProductInformation());
    }

    /// <summary>
    /// Builds a new ProductInformation on each call. StartAutoUpdater calls this again, so the
    /// updater gets its own instance.
    /// </summary>
    private ProductInformation CreateProductInformation()
    {
        var productInformation = new ProductInformation
                                     {
                                         AboutDlgSideBarImage = FtpManagerLite.Properties.Resources.FMLSideBar,
                                         Icon = FtpManagerLite.Properties.Resources.FML.ToBitmap(),
                                         ProductID = 45,
                                         SupplementaryInstruction = Strings.FreeFtpClientForWindows,
                                         LongName = ResourceLookup.FGjawSGK0T(6256),
                                         ProductShortName = ResourceLookup.FGjawSGK0T(7946),
                                         Version = FtpManagerLite.ProductInformation.VersionForTalneVelLinks,
                                         SupportForumURL = ResourceLookup.FGjawSGK0T(7956),
                                         ShowSystemInformationLink = true,
                                         ShowTechnicalSupportLink = true,
                                         IsUpgradeDiscounted = false,
                                         CurrentVersion = GetType().Assembly.GetName().Version,
                                         IsFree = true
                                     };
        return productInformation;
    }

    /// <summary>
    /// Sets the renderer used by every Windows Forms tool strip in the process, not only this
    /// window's.
    /// </summary>
    private static void InitDialogRenderer()
    {
        var renderer = new Themes.DSRenderer { ThemeType = ThemeStyle.Office2010 };
        renderer.SetTheme(RendererTheme.Blue);
        renderer.ShowToolStripBorder = false;
        System.Windows.Forms.ToolStripManager.Renderer = renderer;
    }

    private void InitWindowsAppearanceMonitor()
    {
        windowsAppearanceMonitor = WindowsAppearanceMonitorFactory.Instance.GetWindowsAppearanceMonitor();
    }

    /// <summary>
    /// Every subscription made here has a matching removal in UnRegisterEvents. Keep the two lists
    /// in step when adding or removing a handler.
    /// </summary>
    private void InitEventHandlers()
    {
        ProfileExplorerCtrl.AddNewConnectionProfileRequested += OnAddNewConnectionProfileRequested;
        ProfileExplorerCtrl.OpenFileManagerRequested += OnOpenFileManagerRequested;
        ProfileExplorerCtrl.DeleteProfileRequested += OnDeleteProfileRequested;
        ProfileExplorerCtrl.SelectedProfileChanged += OnSelectedProfileChanged;
        ProfileExplorerCtrl.DuplicateProfileRequested += OnDuplicateProfileRequested;
        ProfileExplorerCtrl.EditProfileRequested += OnEditProfileRequested;
        ProfileExplorerCtrl.ShowProfileInfoRequested += OnShowProfileInfoRequested;
        ProfileExplorerCtrl.RenameProfileRequested += OnRenameProfileRequested;
        AfmDatabaseLayer.ProfileManager.Instance.ProfileAdded += ProfileManager_ProfileAdded;
        AfmDatabaseLayer.ProfileManager.Instance.ProfileDeleted += ProfileManager_ProfileDeleted;

        AttachTransferTabEventHandlers();

        profileInformationPage.Page.LinkClicked += ProfileInfoPage_LinkClicked;
        startupPage.AddNewConnectionProfileRequested += OnAddNewConnectionProfileRequested;
        startupPage.ImportProfilesRequested += StartupPage_ImportProfilesRequested;
        startupPage.OpenApplicationSettingsRequested += StartupPage_OpenApplicationSettingsRequested;

        startupPage.ViewUserGuideRequested += StartupPage_ViewUserGuideRequested;

        windowsAppearanceMonitor.SystemColorChanged += WindowsAppearanceMonitor_SystemColorChanged;
        AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettingsUpdated += ApplicationSettings_Updated;
    }

    /// <summary>
    /// Transfer tab events. These are removed again by DetachTransferTabEventHandlers.
    /// </summary>
    private void AttachTransferTabEventHandlers()
    {
        transferTabControl.ShowFtpServerSettingsPage += TransferTab_ShowFtpServerSettingsPage;
        transferTabControl.SelectionChanged += TransferTab_SelectionChanged;
        transferTabControl.ShowProxySettingsDialog += TransferTab_ShowProxySettingsDialog;
        transferTabControl.TabItemRemoved += TransferTab_TabItemRemoved;
        transferTabControl.ShowEditProfileForm += TransferTab_ShowEditProfileForm;
        transferTabControl.ShowApplicationSettingsForm += TransferTab_ShowApplicationSettingsForm;
    }

    #endregion Code - Initialization

    #region Event handler - TransferTabControl

    /// <summary>
    /// Uses the profile manager's selected GUID, not anything carried in the event args.
    /// </summary>
    private void TransferTab_ShowFtpServerSettingsPage(object sender, EventArgs e)
    {
        OpenConnectionProfileEditForm(AfmDatabaseLayer.ProfileManager.Instance.SelectedProfileGuid);
    }

    private void TransferTab_ShowProxySettingsDialog(object sender, EventArgs e)
    {
        ShowProxySettingsDlg();
    }

    /// <summary>
    /// Opens the settings form on its Connection tab. It returns with nothing saved if the user
    /// cancels or the settings equal the stored ones.
    /// </summary>
    private static void ShowProxySettingsDlg()
    {
        bool generalSettingsChanged;
        using (var frm = new ConnectionSettingsForm(ApplicationSettingsTab.Connection, true))
        {
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            IApplicationSettings updatedSettings = frm.GetUpdatedSettings();
            if (!IsSettingsModified(updatedSettings))
                return;
            // LanguageChanged compares against the stored settings, so it must run before
            // UpdateApplicationSettings overwrites them. Run afterwards, it would always return
            // false.
            generalSettingsChanged = LanguageChanged(updatedSettings);
            AfmDatabaseLayer.ApplicationSettingsManager.Instance.UpdateApplicationSettings(updatedSettings);
        }

        // The restart notice is shown after the settings form has been disposed.
        if (generalSettingsChanged)
            ShowAppRestartNeedsMessage();
    }

    /// <summary>
    /// True when the edited settings hold a language different from the stored one.
    /// </summary>
    private static bool LanguageChanged(IApplicationSettings frmApplicationSettings)
    {
        return frmApplicationSettings.Language != AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.Language;
    }

    private static void ShowAppRestartNeedsMessage()
    {
        var message = Strings.FTPManagerLiteNeedsToBeRestartedForTheLanguageChangeToTakeEffect;
        var title = Strings.LanguageChanged;
        new OkMsgBox(message, title, System.Windows.Forms.MessageBoxIcon.Information).ShowDialog();
    }

    /// <summary>
    /// Relies on the settings type's Equals. It returns true when the edited settings differ from
    /// the stored ones.
    /// </summary>
    private static bool IsSettingsModified(IApplicationSettings frmApplicationSettings)
    {
        return !frmApplicationSettings.Equals(AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings);
    }

    /// <summary>
    /// A selection that is not a TabItemEx, such as null, is ignored. Otherwise the explorer
    /// highlights the tab's profile without taking focus, and the information page is taken out of
    /// the grid.
    /// </summary>
    private void TransferTab_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        TabItemEx selectedTabItemEx = transferTabControl.SelectedItem as TabItemEx;
        if (selectedTabItemEx == null)
            return;

        ProfileExplorerCtrl.SelectItemWithoutGivingFocus(selectedTabItemEx.ProfileGuid);

        grdMainControl.Children.Remove(profileInformationPage);
        EnableQuickConnectProfileInfoMenuItem();
    }

    /// <summary>
    /// One assignment enables both the main-menu item and the explorer's context-menu option.
    /// </summary>
    private void EnableQuickConnectProfileInfoMenuItem()
    {
        ProfileInfoMnu.IsEnabled = ProfileExplorerCtrl.IsQuickConnectProfileInfoCmnuEnabled = true;
    }

    /// <summary>
    /// Acts only when the last tab is gone. It then shows the selected profile's information page
    /// and moves keyboard focus back to the explorer.
    /// </summary>
    private void TransferTab_TabItemRemoved(object sender, EventArgs e)
    {
        if (transferTabControl.TabCount > 0)
            return;
        ShowProfileInfo();

        ProfileExplorerCtrl.SetFocusToSelectedProfile();
    }

    private void TransferTab_ShowEditProfileForm(object sender, ProfileInfoEventArgs e)
    {
        OpenConnectionProfileEditForm(e.ProfileGuid);
    }

    private static void TransferTab_ShowApplicationSettingsForm(object sender, EventArgs e)
    {
        ShowApplicationSettingsForm();
    }

    #endregion Event handler - TransferTabControl

    #region Event handler for profile rename event

    /// <summary>
    /// Rename flow. Find the GUID from the old name, work out a usable new name, and stop if that
    /// equals the old name. Otherwise update the database, the explorer entry, the information page
    /// and any open tab header.
    /// </summary>
    private void OnRenameProfileRequested(object sender, RenamedProfileRequestedEventArgs e)
    {
        // The match ignores case. First throws InvalidOperationException if no profile has the old
        // name.
        string profileGuid = GetProfileGuid(e.OldName);
        string newProfileName = GetValidProfileName(profileGuid, e.NewName);
        // An ordinal, case-sensitive comparison: only an exact match of the old text stops the
        // rename.
        if (newProfileName.Equals(e.OldName))
            return;

        RenameProfileInDb(profileGuid, newProfileName);
        ProfileExplorerCtrl.UpdateProfileName(profileGuid, newProfileName);
        UpdateProfileInfoPage(profileGuid);
        if (transferTabControl.IsAnyTabOpenFor(profileGuid))
            transferTabControl.RenameTab(profileGuid, newProfileName);
    }

    private static string GetProfileGuid(string oldName)
    {
        ITransferProfile transferProfile = AfmDatabaseLayer.ProfileManager.Instance.TransferProfiles
                                               .First(profile => profile.Name.Equals(oldName, StringComparison.OrdinalIgnoreCase));
        return transferProfile.ProfileGuid;
    }

    /// <summary>
    /// A name no profile uses is returned as is. Otherwise the manager's unique variant is used if
    /// it has at most 221 characters. If it is longer, the default name built from the profile's
    /// settings is used, made unique only when that name is also taken.
    /// </summary>
    private static string GetValidProfileName(string profileGuid, string newProfileName)
    {
        if (!IsNewProfileValid(newProfileName))
            return newProfileName;

        string newValidProfileName = GetUniqueProfileName(newProfileName);
        if (newValidProfileName.Length <= MaxProfileNameLength)
        {
            return newValidProfileName;
        }
        ITransferProfile transferProfile = AfmDatabaseLayer.ProfileManager.Instance.GetProfile(profileGuid);
        string defaultProfileName = GetDefaultProfileName(transferProfile);
        if (!IsNewProfileValid(defaultProfileName))
            return defaultProfileName;
        return GetUniqueProfileName(defaultProfileName);
    }

    /// <summary>
    /// Returns true when a profile with this name already exists. A true result therefore means the
    /// name has to be made unique.
    /// </summary>
    private static bool IsNewProfileValid(string newName)
    {
        return AfmDatabaseLayer.ProfileManager.Instance.ProfileWithSameNameAlreadyExists(newName);
    }

    private static string GetUniqueProfileName(string newName)
    {
        return AfmDatabaseLayer.ProfileManager.Instance.GetUniqueProfileName(newName);
    }

    /// <summary>
    /// The default name is derived from both the left and right file-manager settings of the
    /// profile.
    /// </summary>
    private static string GetDefaultProfileName(ITransferProfile transferProfile)
    {
        return new ProfileNameCreator().
            CreateDefaultProfileName(transferProfile.LeftFileManagerSettings, transferProfile.RightFileManagerSettings);
    }

    /// <summary>
    /// Loads the stored profile, sets the new name and saves it through the profile manager.
    /// </summary>
    private static void RenameProfileInDb(string profileGuid, string newProfileName)
    {
        ITransferProfile transferProfile = AfmDatabaseLayer.ProfileManager.Instance.GetProfile(profileGuid);
        transferProfile.Name = newProfileName;
        AfmDatabaseLayer.ProfileManager.Instance.UpdateProfile(transferProfile);
    }

    /// <summary>
    /// Refreshes the information page only when it is empty or already showing this profile. A page
    /// showing another profile is left alone.
    /// </summary>
    private void UpdateProfileInfoPage(string profileGuid)
    {
        if (IsQuickConnectProfileInfoVisible(profileGuid))
        {
            profileInformationPage.Page.TransferProfile = AfmDatabaseLayer.ProfileManager.Instance.GetProfile(profileGuid);
            RefreshProfileInfoPage();
        }
    }

    /// <summary>
    /// True when the page has no profile yet or shows the profile with the given GUID.
    /// </summary>
    private bool IsQuickConnectProfileInfoVisible(string profileGuid)
    {
        return profileInformationPage.Page.TransferProfile == null || profileInformationPage.Page.TransferProfile.ProfileGuid == profileGuid;
    }

    private void RefreshProfileInfoPage()
    {
        profileInformationPage.Page.UpdateQuickConnectProfileLinkText();
    }

    #endregion Event handler for profile rename event

    #region Event handler - Startup page

    /// <summary>
    /// After the import wizard closes, focus goes back to the explorer's selected profile.
    /// </summary>
    private void StartupPage_ImportProfilesRequested(object sender, RoutedEventArgs e)
    {
        using (var form = new ImportWizard())
            form.ShowDialog();

        ProfileExplorerCtrl.SetFocusToSelectedProfile();
    }

    private static void StartupPage_OpenApplicationSettingsRequested(object sender, RoutedEventArgs e)
    {
        ShowApplicationSettingsForm();
    }

    private static void StartupPage_ViewUserGuideRequested(object sender, RoutedEventArgs e)
    {
        ProductServices.Instance.ShowHelpGuide(null);
    }

    #endregion Event handler - Startup page

    #region Code - Application UI state management

    /// <summary>
    /// With no tabs open, the information page fills its grid cell.
    /// </summary>
    private void MaximizeConnectionProfileInfoControl()
    {
        profileInformationPage.Margin = new Thickness(0);
    }

    private void DisableQuickConnectProfileInfoMenuItem()
    {
        ProfileInfoMnu.IsEnabled = ProfileExplorerCtrl.IsQuickConnectProfileInfoCmnuEnabled = false;
    }

    /// <summary>
    /// Each show routine adds a control right after this call. WPF throws when an element that is
    /// already a child is added again, so this removal has to come first.
    /// </summary>
    private void HideProfileManagementControl()
    {
        grdMainControl.Children.Remove(startupPage);
        grdMainControl.Children.Remove(transferTabControl);
        grdMainControl.Children.Remove(profileInformationPage);
    }

    private void BringInConnectionProfileInfoControl()
    {
        grdMainControl.Children.Add(profileInformationPage);
    }

    /// <summary>
    /// Startup content. Fill the explorer, then select the saved profile if it still exists.
    /// Otherwise select the first quick-connect profile. Otherwise show the startup page with
    /// profile menus disabled.
    /// </summary>
    private void InitUiStates()
    {
        UpdateQuickConnectProfileMenuItems();
        if (CanAutoSelectProfile() && IsProfileWithGuidAvailable())
        {
            SelectProfile();
        }
        else if (IsAnyQuickConnectProfileExist())
        {
            AutoSelectFirstQuickConnectProfile();
        }
        else
        {
            EnterUiStateWithNoQuickConnectProfile();
        }
    }

    /// <summary>
    /// With no saved order, quick-connect profiles are added in the manager's own order. With a
    /// saved order, only GUIDs listed there are added, in that order.
    /// </summary>
    private void UpdateQuickConnectProfileMenuItems()
    {
        List<string> quickConnectProfileSequence = AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.QuickConnectProfileSequence;
        IEnumerable<ITransferProfile> transferProfiles = CollectionIsNullOrEmpty(quickConnectProfileSequence)
                                                             ? GetProfileBasedOnNaturalOrder()
                                                             : GetProfilesBasedOnSequence(quickConnectProfileSequence);
        AddProfilesToTransferExplorerCtrl(transferProfiles);
    }

    /// <summary>
    /// Null and zero-count sequences are handled the same way.
    /// </summary>
    private static bool CollectionIsNullOrEmpty(ICollection profileSequence)
    {
        return profileSequence == null || profileSequence.Count == 0;
    }

    private static IEnumerable<ITransferProfile> GetProfileBasedOnNaturalOrder()
    {
        return AfmDatabaseLayer.ProfileManager.Instance.TransferProfiles.Where(profile => profile is QuickConnectProfile);
    }

    /// <summary>
    /// Follows the saved GUID order and skips entries whose profile can no longer be found
    /// (GetProfile returned null).
    /// </summary>
    private static IEnumerable<ITransferProfile> GetProfilesBasedOnSequence(List<string> profileSequence)
    {
        var transferProfile = new List<ITransferProfile>();
        foreach (var profileGuid in profileSequence)
        {
            var profile = AfmDatabaseLayer.ProfileManager.Instance.GetProfile(profileGuid);
            if (profile != null)
                transferProfile.Add(profile);
        }
        return transferProfile;
    }

    private void AddProfilesToTransferExplorerCtrl(IEnumerable<ITransferProfile> transferProfiles)
    {
        foreach (var transferProfile in transferProfiles)
            ProfileExplorerCtrl.AddQuickConnectProfile(transferProfile.ProfileGuid, transferProfile.Name);
    }

    /// <summary>
    /// A null or empty saved selection means nothing is reselected automatically.
    /// </summary>
    private static bool CanAutoSelectProfile()
    {
        return !String.IsNullOrEmpty(AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.SelectedProfileGuid);
    }

    /// <summary>
    /// The saved GUID may belong to a profile deleted since the last run. In that case the lookup
    /// yields null and the fallback branch is used.
    /// </summary>
    private static bool IsProfileWithGuidAvailable()
    {
        return AfmDatabaseLayer.ProfileManager.Instance.GetProfile(AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.SelectedProfileGuid) != null;
    }

    private void SelectProfile()
    {
        ProfileExplorerCtrl.SelectItem(AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.SelectedProfileGuid);
    }

    private static bool IsAnyQuickConnectProfileExist()
    {
        // True when at least one QuickConnectProfile exists. Several entry points use this to
        // decide between opening the new-profile wizard and doing something else.
        return AfmDatabaseLayer.ProfileManager.Instance.TransferProfiles.OfType<QuickConnectProfile>().Any();
    }

    /// <summary>
    /// Sets the manager's selection before selecting in the explorer. Returns without change when
    /// there are no quick-connect profiles.
    /// </summary>
    private void AutoSelectFirstQuickConnectProfile()
    {
        var quickConnectProfile = AfmDatabaseLayer.ProfileManager.Instance.TransferProfiles.OfType<QuickConnectProfile>().FirstOrDefault();
        if (quickConnectProfile == null)
            return;
        AfmDatabaseLayer.ProfileManager.Instance.SelectedProfileGuid = quickConnectProfile.ProfileGuid;
        ProfileExplorerCtrl.SelectFirstQuickConnectProfile();
    }

    /// <summary>
    /// Empty-state UI: information menu disabled, all content controls removed, startup page shown,
    /// profile menus disabled.
    /// </summary>
    private void EnterUiStateWithNoQuickConnectProfile()
    {
        DisableQuickConnectProfileInfoMenuItem();
        HideProfileManagementControl();
        ShowStartupPage();
        DisableProfileRelatedMenus();
    }

    private void ShowStartupPage()
    {
        grdMainControl.Children.Add(startupPage);
    }

    /// <summary>
    /// Turns off edit, export, duplicate, delete and rename together.
    /// </summary>
    private void DisableProfileRelatedMenus()
    {
        mnuEditProfile.IsEnabled = mnuExportProfile.IsEnabled = mnuDuplicateProfile.IsEnabled =
                                   mnuDeleteProfile.IsEnabled = mnuRenameProfile.IsEnabled = false;
    }

    /// <summary>
    /// Restores window state, position and size from saved settings. MainWindow_LocationChanged and
    /// MainWindow_SizeChanged keep the values that will be saved at close.
    /// </summary>
    private void InitApplicationState()
    {
        IApplicationState applicationState = AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.ApplicationState;
        WindowState = applicationState.MainWindowState;
        Left = applicationState.MainWindowLocation.X;
        Top = applicationState.MainWindowLocation.Y;
        Width = applicationState.MainWindowSize.Width;
        Height = applicationState.MainWindowSize.Height;
    }

    /// <summary>
    /// The saved width applies only when the explorer was left expanded. A collapsed explorer gets
    /// the narrow fixed column instead.
    /// </summary>
    private void InitProfileExplorerControlState()
    {
        ProfileExplorerControlState explorerState = AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.ProfileExplorerControlState;
        ProfileExplorerCtrl.IsExpanded = explorerState.IsExpanded;

        if (ProfileExplorerCtrl.IsExpanded)
            MakeProfileExplorerCtrlWider(explorerState.Width);
        else
            MakeProfileExplorerCtrlSmaller();
    }

    private void MakeProfileExplorerCtrlWider(double width)
    {
        clmnConnectionProfileControl.Width = new GridLength(width);
    }

    /// <summary>
    /// Collapsed explorer column: a fixed width of 37 units.
    /// </summary>
    private void MakeProfileExplorerCtrlSmaller()
    {
        clmnConnectionProfileControl.Width = new GridLength(37);
    }

    #endregion Code - Application UI state management

    #region Code - Run commands from third-party apps (such as c#, powershell, bat files)

    /// <summary>
    /// Brings the window forward and stores the arguments. A restore command runs now only if the
    /// window actually became active; otherwise parserResult keeps it for the next check in
    /// ContentRendered.
    /// </summary>
    public void ProcessCommandLineRequest(ParserResult args)
    {
        ActivateMainWindow();

        parserResult = args;
        if (CommandIsRestore(parserResult) && IsActive)
            PerformRestoreCommand();
    }

    private void ActivateMainWindow()
    {
        // A minimized window is brought back as Maximized, not as its previous state.
        if (WindowState == WindowState.Minimized)
            WindowState = WindowState.Maximized;

        this.BringIntoView();
        Activate();
    }

    private static bool CommandIsRestore(ParserResult parserResult)
    {
        return parserResult.Command == Command.Restore;
    }

    /// <summary>
    /// Loads the saved state as the one to restore later. Then the window hides in the tray when
    /// the launch-minimized setting is on, unless a restore command is waiting.
    /// </summary>
    public void ApplyStartupState()
    {
        lastMinimizedWindowState = AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.ApplicationState.MainWindowState;
        if (!IsMainFormMinimizingInTray() || CommandIsRestore(parserResult))
            return;
        MinimizeWindowToTray();
    }

    /// <summary>
    /// Does nothing while a dialog or secondary window is open. Otherwise it restores the window,
    /// and an Add command opens the wizard only when there are no quick-connect profiles yet.
    /// </summary>
    public void HandleNewInstanceCommand(ParserResult commandArgs)
    {
        if (IfAnyDialogOrWindowOpened())
            return;

        GetBackAppFromTray();
        if (commandArgs.Command == Command.Add && !IsAnyQuickConnectProfileExist())
            AddNewConnectionProfile();
    }

    /// <summary>
    /// Makes the window visible. If a dialog is open, the most recently opened Windows Forms form
    /// is passed to the native helper with the value 10.
    /// </summary>
    private void PerformRestoreCommand()
    {
        this.Visibility = Visibility.Visible;
        if (UiServices.IsAnyDialogOpen())
        {
            // Application.OpenForms lists forms in opening order, so the last entry is the newest.
            var lastOpenedForm = GetLastRunningForm();
            if (lastOpenedForm != null)
                NativeMethods2.DBGaN98yaX(lastOpenedForm, 10u);
        }

        // The import runs only when no dialog is open at this point. If one stays open, nothing is
        // imported on this call.
        if (!UiServices.IsAnyDialogOpen() && parserResult.Command == Command.Restore && this.IsVisible)
            PerformRestoreCommand(parserResult.BackupFileName);
    }

    private static System.Windows.Forms.Form GetLastRunningForm()
    {
        System.Windows.Forms.FormCollection allOpenForms = System.Windows.Forms.Application.OpenForms;
        return allOpenForms[allOpenForms.Count - 1];
    }

    /// <summary>
    /// The import wizard starts from the given backup file. The TryAfmLinkClicked handler is
    /// attached only while the dialog is open.
    /// </summary>
    private void PerformRestoreCommand(string backupFileName)
    {
        using (ImportWizard form = new ImportWizard(backupFileName))
        {
            form.TryAfmLinkClicked += ImportWizard_TryAfmLinkClicked;
            form.ShowDialog();
            form.TryAfmLinkClicked -= ImportWizard_TryAfmLinkClicked;
        }
        ProfileExplorerCtrl.SetFocusToSelectedProfile();
    }

    #endregion Code - Run commands from third-party apps (such as c#, powershell, bat files)

    #region Code - Bring up connection profile info control

    /// <summary>
    /// Shows the selected profile's information page, or does nothing if no profile is selected.
    /// With tabs open, the tab control comes back with no tab selected and the page is offset at
    /// the top. Without tabs, the page fills the area.
    /// </summary>
    private void ShowProfileInfo()
    {
        ITransferProfile profile = AfmDatabaseLayer.ProfileManager.Instance.GetSelectedProfile();
        if (profile == null)
            return;

        profileInformationPage.Page.TransferProfile = profile;
        RefreshProfileInfoPage();
        HideProfileManagementControl();
        DisableQuickConnectProfileInfoMenuItem();

        if (IsTabExist())
        {
            HideConnectionProfileInfoControl();
            ShowTransferTabControl();
            UnselectAllTabItemsInTabControl();
        }
        else
        {
            MaximizeConnectionProfileInfoControl();
        }

        // Added after the tab control, so when both are present the page sits above it in the
        // grid's drawing order.
        BringInConnectionProfileInfoControl();
    }

    private bool IsTabExist()
    {
        return transferTabControl.TabCount > 0;
    }

    private void UnselectAllTabItemsInTabControl()
    {
        transferTabControl.UnselectAllTabItems();
    }

    /// <summary>
    /// Top margin of 26 while the page shares the grid with the tab control.
    /// </summary>
    private void HideConnectionProfileInfoControl()
    {
        profileInformationPage.Margin = new Thickness(0, 26, 0, 0);
    }

    #endregion Code - Bring up connection profile info control

    #region Code - Edit, duplicate and delete connection profiles

    /// <summary>
    /// Opens the edit form for the profile. A substantive edit replaces its tabs with a fresh
    /// connection. Afterwards the information page, tree name and tab header are refreshed from the
    /// same profile object passed to the form.
    /// </summary>
    private void OpenConnectionProfileEditForm(string profileGuid)
    {
        ITransferProfile transferProfile = AfmDatabaseLayer.ProfileManager.Instance.GetProfile(profileGuid);
        using (var form = new EditTransferProfileForm(transferProfile))
        {
            // While the form is open, this handler lets it ask whether a transfer is running for
            // the profile being validated.
            form.ConnectionProfileSettingsValidated += EditForm_ConnectionProfileSettingsValidated;
            form.ShowDialog();

            // A rename-only edit keeps the open tabs. Any other edit closes and reopens them.
            if (!form.IsProfileOnlyRenamed && form.IsProfileEdited)
                CloseTabsIfOpened(transferProfile);
            // The handler is removed before the form is disposed, so the window does not keep a
            // link to it.
            form.ConnectionProfileSettingsValidated -= EditForm_ConnectionProfileSettingsValidated;
        }
        UpdateProfileInfoPage(profileGuid);
        UpdateProfileNameInTreeview(transferProfile);
        transferTabControl.FocusSelectedTabItem();
    }

    /// <summary>
    /// Removes every tab for the profile, then opens one new connection through OpenConnection.
    /// That call can show TryAfmForm instead when its limits apply.
    /// </summary>
    private void CloseTabsIfOpened(ITransferProfile transferProfile)
    {
        if (!transferTabControl.IsAnyTabOpenFor(transferProfile.ProfileGuid))
            return;
        transferTabControl.RemoveAllTabs(transferProfile.ProfileGuid);
        OpenConnection(transferProfile.ProfileGuid);
    }

    private void UpdateProfileNameInTreeview(ITransferProfile transferProfile)
    {
        if (transferTabControl.IsAnyTabOpenFor(transferProfile.ProfileGuid))
            transferTabControl.RenameTab(transferProfile.ProfileGuid, transferProfile.Name);
        ProfileExplorerCtrl.UpdateProfileName(transferProfile.ProfileGuid, transferProfile.Name);
    }

    /// <summary>
    /// Clones the profile, gives the copy a unique name and adds it. The explorer entry appears
    /// through the ProfileAdded handler.
    /// </summary>
    private static void DuplicateConnectionProfile(string profileGuid)
    {
        var duplicatedTransferProfile = (ITransferProfile)AfmDatabaseLayer.ProfileManager.Instance.GetProfile(profileGuid).Clone();

        duplicatedTransferProfile.Name = GetNameOfDuplicatedProfile(duplicatedTransferProfile);
        AfmDatabaseLayer.ProfileManager.Instance.AddProfile(duplicatedTransferProfile);
    }

    /// <summary>
    /// Same naming rule as renaming, except the copied name is always sent through
    /// GetUniqueProfileName first. Example: a copied name whose unique form runs past 221
    /// characters falls back to the default name from the settings.
    /// </summary>
    private static string GetNameOfDuplicatedProfile(ITransferProfile transferProfile)
    {
        string uniqueProfileName = GetUniqueProfileName(transferProfile.Name);
        if (uniqueProfileName.Length <= MaxProfileNameLength)
        {
            return uniqueProfileName;
        }
        string defaultProfileName = GetDefaultProfileName(transferProfile);
        if (!IsNewProfileValid(defaultProfileName))
            return defaultProfileName;
        return GetUniqueProfileName(defaultProfileName);
    }

    /// <summary>
    /// If exactly one item is selected in either explorer list, only profileGuid is deleted after
    /// one confirmation. Otherwise all selected items from both lists go through the batch path.
    /// Example: three quick-connect items selected and none automated uses the batch path.
    /// </summary>
    private void DeleteConnectionProfiles(string profileGuid)
    {
        if (!(ProfileExplorerCtrl.SelectedQuickConnectItems.Count == 1
              || ProfileExplorerCtrl.SelectedAutomatedConnectItems.Count == 1))
        {
            // With nothing selected in either list, this path still runs with an empty list: the
            // confirmation appears but nothing is removed.
            IEnumerable<object> castedQuickConnectItems = ProfileExplorerCtrl.SelectedQuickConnectItems.Cast<object>();
            IList<ListViewItemEx> profilesForDeleting = castedQuickConnectItems.Select(item => item as ListViewItemEx).ToList();
            if (ProfileExplorerCtrl.SelectedAutomatedConnectItems.Count > 0)
            {
                IEnumerable<object> castedAutomatedConnectItems = ProfileExplorerCtrl.SelectedAutomatedConnectItems.Cast<object>();
                profilesForDeleting = profilesForDeleting.Concat(castedAutomatedConnectItems.Select(item => item as ListViewItemEx)).ToList();
            }

            DeleteProfilesUsingMultipleProfileDeletionApproach(profilesForDeleting);
            return;
        }

        ITransferProfile profile = AfmDatabaseLayer.ProfileManager.Instance.GetProfile(profileGuid);
        bool isTransferInProgress = transferTabControl.IsTransferInProgress(profileGuid);
        // A profile with an active transfer gets the stop-transfer warning instead of the plain
        // delete question.
        CustomDialogResult result = isTransferInProgress ? GetDeleteConfirmationForActiveTransferInProgress(profile.Name)
                                        : GetDeleteConfirmation(profile.Name);

        if (result != CustomDialogResult.Yes)
            return;

        // The profile is removed from the manager first, then any tabs for it are closed.
        AfmDatabaseLayer.ProfileManager.Instance.RemoveProfile(profileGuid);
        transferTabControl.RemoveAllTabs(profileGuid);
    }

    /// <summary>
    /// One confirmation covers the whole batch. Each profile with a running transfer needs its own
    /// further Yes; declining skips only that profile and continues with the rest.
    /// </summary>
    private void DeleteProfilesUsingMultipleProfileDeletionApproach(IList<ListViewItemEx> profilesForDeleting)
    {
        var confirm = GetConfirmation(ResourceLookup.FGjawSGK0T(8090), ResourceLookup.FGjawSGK0T(8216));
        if (confirm != CustomDialogResult.Yes)
            return;

        foreach (var profile in profilesForDeleting)
        {
            if (transferTabControl.IsTransferInProgress(profile.Guid))
            {
                ITransferProfile transferProfile = AfmDatabaseLayer.ProfileManager.Instance.GetProfile(profile.Guid);
                CustomDialogResult result = GetDeleteConfirmationForActiveTransferInProgress(transferProfile.Name);
                if (result != CustomDialogResult.Yes)
                    continue;
            }

            AfmDatabaseLayer.ProfileManager.Instance.RemoveProfile(profile.Guid);
            transferTabControl.RemoveAllTabs(profile.Guid);
        }
    }

    private static CustomDialogResult GetConfirmation(string message, string title)
    {
        var mustConfirm = new YesNoMsgBox(message, title, System.Windows.Forms.MessageBoxIcon.Question);
        // A box without a parent window is centered on the screen.
        if (mustConfirm.Parent == null)
            mustConfirm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        return mustConfirm.ShowDialog();
    }

    private static CustomDialogResult GetDeleteConfirmationForActiveTransferInProgress(string profileName)
    {
        // The message joins the localized lines and the profile name through a format string from
        // the resource table.
        string activeTransferWarning = String.Format(ResourceLookup.FGjawSGK0T(8248),
                                                     Strings
                                                         .FilesAreBeingTransferred, Environment.NewLine,
                                                     Strings
                                                         .WouldYouLikeToStopThisActionAndDeleteConnectionProfile, profileName);
        return GetConfirmation(activeTransferWarning, Strings.TransferInProgress);
    }

    private static CustomDialogResult GetDeleteConfirmation(string profileName)
    {
        string deleteWarning = String.Format(ResourceLookup.FGjawSGK0T(8288),
                                             Strings
                                                 .AreYouSureYouWantToDeleteTheSelectedConnectionProfile, Environment.NewLine, profileName);
        return GetConfirmation(deleteWarning, Strings.ConfirmDelete);
    }

    #endregion Code - Edit, duplicate and delete connection profiles

    #region Code - Close actions

    /// <summary>
    /// Deletes the temporary working folder and everything in it. Any exception, including a
    /// missing folder, is written to the console and swallowed so shutdown continues.
    /// </summary>
    private static void DeleteMsgFiles()
    {
        try
        {
            Directory.Delete(GetPathOfTempWorkingFolder(), true);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    private static string GetPathOfTempWorkingFolder()
    {
        return AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.GetTempWorkingFolderPath();
    }

    /// <summary>
    /// Copies the explorer order, selection, window state, size, position and explorer layout into
    /// the settings and saves them through the manager's on-close update.
    /// </summary>
    private void SaveUiStateSettings()
    {
        IApplicationSettings applicationSettings = AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings;
        applicationSettings.QuickConnectProfileSequence = ProfileExplorerCtrl.GetQuickConnectProfileSequence();
        applicationSettings.SelectedProfileGuid = AfmDatabaseLayer.ProfileManager.Instance.SelectedProfileGuid;

        // A minimized window saves its last non-minimized state instead, so the next start does
        // not open minimized from this value.
        applicationSettings.ApplicationState.MainWindowState = WindowState == WindowState.Minimized
           ? lastMinimizedWindowState : WindowState;

        applicationSettings.ApplicationState.MainWindowSize = mainWindowLastSize;
        applicationSettings.ApplicationState.MainWindowLocation = appLastLocation;

        // Width is captured only while the explorer is expanded. When collapsed, the width that
        // ProfileExplorerCtrl_Collapsed stored in the settings is kept.
        if (ProfileExplorerCtrl.IsExpanded)
            applicationSettings.ProfileExplorerControlState.Width = ProfileExplorerCtrl.ActualWidth;

        applicationSettings.ProfileExplorerControlState.IsExpanded = ProfileExplorerCtrl.IsExpanded;
        AfmDatabaseLayer.ApplicationSettingsManager.Instance.UpdateApplicationSettingsOnApplicationClosed(applicationSettings);
    }

    /// <summary>
    /// Returns true when closing may go ahead. An open dialog or window brings the app back and
    /// blocks closing. A running transfer needs the user's Yes.
    /// </summary>
    private bool CheckLastRunningFormState()
    {
        if (IfAnyDialogOrWindowOpened())
        {
            GetBackAppFromTray();
            return false;
        }
        return !IsAnyTransferInProgress() || AskUserToStopTransferProcess() == CustomDialogResult.Yes;
    }

    /// <summary>
    /// Setting Topmost and then clearing it raises the window above others without leaving it
    /// pinned. The window is shown again only if it was hidden to the tray, and its last
    /// non-minimized state is restored.
    /// </summary>
    private void GetBackAppFromTray()
    {
        Topmost = true;
        if (isHiddenDuetoMinOnClose)
            Show();
        this.BringIntoView();
        this.Focus();
        Topmost = false;
        mainWindow.WindowState = lastMinimizedWindowState;
        isHiddenDuetoMinOnClose = false;
    }

    /// <summary>
    /// Restores the window first so the question appears over a visible main window.
    /// </summary>
    private CustomDialogResult AskUserToStopTransferProcess()
    {
        GetBackAppFromTray();
        string confirmmsg = string.Format(CultureInfo.InvariantCulture, ResourceLookup.FGjawSGK0T(254),
                                          Strings.TransferIsInProgress,
                                          Environment.NewLine, Strings
                                                                   .WouldYouLikeToStopTransferProcessAndCloseTheApplication);
        return GetConfirmation(confirmmsg, Strings.ConfirmApplicationClose);
    }

    /// <summary>
    /// Unsubscribes, disposes the icon and clears the field. The later null checks on mynotifyIcon
    /// rely on this.
    /// </summary>
    private void DisposeSystemTrayResources()
    {
        mynotifyIcon.MouseDown -= NotifyIcon_MouseDown;
        mynotifyIcon.Dispose();
        mynotifyIcon = null;
    }

    private bool IsAnyTransferInProgress()
    {
        return transferTabControl.IsAnyTransferInProgress();
    }

    /// <summary>
    /// Checks in order. A session ending lets the close go ahead once. An open dialog gets focus
    /// and the close is cancelled. The minimize-on-close setting hides the window in the tray and
    /// cancels. Otherwise, if CheckLastRunningFormState allows it, resources are released and the
    /// window closes; if not, the close is cancelled.
    /// </summary>
    private void MainWindow_Closing(object sender, CancelEventArgs e)
    {
        if (isSessionEnding)
        {
            isSessionEnding = false;
            return;
        }

        if (FocusAnyOpenDialog())
        {
            e.Cancel = true;
            return;
        }

        if (WindowMinimizedOnClose())
        {
            MinimizeWindowToTray();
            e.Cancel = true;
            return;
        }

        if (CheckLastRunningFormState())
        {
            ReleaseResourcesOnClose();
            return;
        }

        e.Cancel = true;
    }

    /// <summary>
    /// Focuses the first open Windows Forms form that is not a NotificationForm. Failing that, it
    /// focuses the first WPF window other than the main window and the clipboard manager. Returns
    /// true when something was focused, which cancels the close.
    /// </summary>
    private static bool FocusAnyOpenDialog()
    {
        foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
        {
            if (form is NotificationForm)
                continue;
            form.Focus();
            return true;
        }

        IEnumerable<Window> openWindows = System.Windows.Application.Current.Windows.Cast<Window>();
        foreach (Window window in openWindows.Where(window => !(window is MainWindow) && !(window is ClipboardManager)))
        {
            window.Focus();
            return true;
        }

        return false;
    }

    private static bool WindowMinimizedOnClose()
    {
        return AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.OnCloseMinimizeAppInSysTray;
    }

    /// <summary>
    /// The flag is set before hiding so that GetBackAppFromTray knows it must call Show.
    /// </summary>
    private void MinimizeWindowToTray()
    {
        isHiddenDuetoMinOnClose = true;
        WindowState = WindowState.Minimized;
        Visibility = Visibility.Hidden;
    }

    /// <summary>
    /// Normal shutdown: close the clipboard manager, remove the tray icon, save UI state, delete
    /// temporary files and stop the updater.
    /// </summary>
    private void ReleaseResourcesOnClose()
    {
        ClipboardManager.Instance.Close();
        DisposeSystemTrayResources();
        SaveUiStateSettings();
        DeleteMsgFiles();
        autoUpdater.Abort();
    }

    /// <summary>
    /// On logoff or shutdown, saves state and clears temporary files right away. The flag then lets
    /// MainWindow_Closing skip its prompts and tray logic. Other session-ending reasons are
    /// ignored.
    /// </summary>
    private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e)
    {
        switch (e.ReasonSessionEnding)
        {
            case ReasonSessionEnding.Logoff:
            case ReasonSessionEnding.Shutdown:
                SaveUiStateSettings();
                DeleteMsgFiles();
                isSessionEnding = true;
                break;
        }
    }

    /// <summary>
    /// The finalizer only marks the window disposed. Removing handlers touches other managed
    /// objects, so that happens only through Dispose(true).
    /// </summary>
    ~MainWindow()
    {
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// A second call returns at once, so handlers are removed at most once.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (disposed)
            return;

        if (disposing)
            UnRegisterEvents();

        disposed = true;
    }

    /// <summary>
    /// Mirrors InitEventHandlers, plus the Launch menu KeyDown handler from RestoreMainMenu and the
    /// SessionEnding handler attached in MainWindow_Loaded.
    /// </summary>
    private void UnRegisterEvents()
    {
        ProfileExplorerCtrl.AddNewConnectionProfileRequested -= OnAddNewConnectionProfileRequested;
        ProfileExplorerCtrl.OpenFileManagerRequested -= OnOpenFileManagerRequested;
        ProfileExplorerCtrl.DeleteProfileRequested -= OnDeleteProfileRequested;
        ProfileExplorerCtrl.SelectedProfileChanged -= OnSelectedProfileChanged;
        ProfileExplorerCtrl.DuplicateProfileRequested -= OnDuplicateProfileRequested;
        ProfileExplorerCtrl.EditProfileRequested -= OnEditProfileRequested;
        ProfileExplorerCtrl.ShowProfileInfoRequested -= OnShowProfileInfoRequested;
        ProfileExplorerCtrl.RenameProfileRequested -= OnRenameProfileRequested;
        AfmDatabaseLayer.ProfileManager.Instance.ProfileAdded -= ProfileManager_ProfileAdded;
        AfmDatabaseLayer.ProfileManager.Instance.ProfileDeleted -= ProfileManager_ProfileDeleted;

        DetachTransferTabEventHandlers();
        profileInformationPage.Page.LinkClicked -= ProfileInfoPage_LinkClicked;
        windowsAppearanceMonitor.SystemColorChanged -= WindowsAppearanceMonitor_SystemColorChanged;
        launchMenuItem.KeyDown -= LaunchMenuItem_KeyDown;
        System.Windows.Application.Current.SessionEnding -= Application_SessionEnding;
        startupPage.AddNewConnectionProfileRequested -= OnAddNewConnectionProfileRequested;
        startupPage.ImportProfilesRequested -= StartupPage_ImportProfilesRequested;
        startupPage.OpenApplicationSettingsRequested -= StartupPage_OpenApplicationSettingsRequested;
        startupPage.ViewUserGuideRequested -= StartupPage_ViewUserGuideRequested;
    }

    private void DetachTransferTabEventHandlers()
    {
        transferTabControl.ShowFtpServerSettingsPage -= TransferTab_ShowFtpServerSettingsPage;
        transferTabControl.SelectionChanged -= TransferTab_SelectionChanged;
        transferTabControl.ShowProxySettingsDialog -= TransferTab_ShowProxySettingsDialog;
        transferTabControl.TabItemRemoved -= TransferTab_TabItemRemoved;
        transferTabControl.ShowEditProfileForm -= TransferTab_ShowEditProfileForm;
        transferTabControl.ShowApplicationSettingsForm -= TransferTab_ShowApplicationSettingsForm;
    }

    #endregion Code - Close actions

    #region Code - Main menu

    /// <summary>
    /// Places the product's Launch submenu in the File menu with the File menu's item style and a
    /// localized header. The submenu's item at index 2 is removed, then the submenu is inserted at
    /// position 7. Both indexes assume those collections are at least that large.
    /// </summary>
    private void RestoreMainMenu()
    {
        launchMenuItem = ProductServices.Instance.GetLaunchMenuItemWpf();
        launchMenuItem.ItemContainerStyle = mnufile.Style;
        launchMenuItem.Header = AFMUIControls.StringResources.Strings.Launch;
        launchMenuItem.Items.RemoveAt(2);
        launchMenuItem.KeyDown += LaunchMenuItem_KeyDown;
        mnufile.Items.Insert(7, launchMenuItem);
    }

    /// <summary>
    /// Unlike EnableProfileRelatedMenuItems, this enables the menus only when a quick-connect
    /// profile exists.
    /// </summary>
    private void EnableProfileRelatedMenus()
    {
        mnuExportProfile.IsEnabled = mnuEditProfile.IsEnabled = mnuDuplicateProfile.IsEnabled =
                                     mnuDeleteProfile.IsEnabled = mnuRenameProfile.IsEnabled = IsAnyQuickConnectProfileExist();
    }

    /// <summary>
    /// Home moves focus to the first item of the given menu, End to the last. A separator or any
    /// item that is not a MenuItem at either end gets no focus. Other keys are ignored.
    /// </summary>
    private static void HandleKeyDownEventForAppMenusInUiThread(KeyEventArgs e, System.Windows.Controls.ItemsControl parentMainMenuItem)
    {
        switch (e.Key)
        {
            case Key.Home:
                {
                    MenuItem firstMenuItem = parentMainMenuItem.Items.GetItemAt(0) as MenuItem;
                    if (firstMenuItem != null)
                        firstMenuItem.Focus();
                    break;
                }
            case Key.End:
                {
                    MenuItem lastMenuItem = parentMainMenuItem.Items.GetItemAt(parentMainMenuItem.Items.Count - 1) as MenuItem;
                    if (lastMenuItem != null)
                        lastMenuItem.Focus();
                    break;
                }
        }
    }

    /// <summary>
    /// While the Launch submenu is open, Home and End are left to its own handler.
    /// </summary>
    private void MnuFile_KeyDown(object sender, KeyEventArgs e)
    {
        if (launchMenuItem.IsSubmenuOpen)
            return;

        HandleKeyDownEventForAppMenusInUiThread(e, mnufile);
    }

    private void MnuProfile_KeyDown(object sender, KeyEventArgs e)
    {
        HandleKeyDownEventForAppMenusInUiThread(e, mnuProfile);
    }

    private void MnuHelp_KeyDown(object sender, KeyEventArgs e)
    {
        HandleKeyDownEventForAppMenusInUiThread(e, mnuHelp);
    }

    private static void LaunchMenuItem_KeyDown(object sender, KeyEventArgs e)
    {
        MenuItem menuItem = sender as MenuItem;
        if (menuItem != null)
            HandleKeyDownEventForAppMenusInUiThread(e, menuItem);
    }

    #endregion Code - Main menu

    #region Code - Create and open connection profiles

    private void NewConnectionProfile_Executed(object sender, EventArgs e)
    {
        AddNewConnectionProfile();
        this.Focus();
    }

    /// <summary>
    /// Adds the profile only when the wizard returns OK. It then saves the explorer order and
    /// carries out the follow-up action the user chose in the wizard.
    /// </summary>
    private void AddNewConnectionProfile()
    {
        using (CreateConnectionProfileWizard form = new CreateConnectionProfileWizard())
        {
            if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            AfmDatabaseLayer.ProfileManager.Instance.AddProfile(form.TransferProfile);
            SaveQuickConnectSequence();
            ProcessPostCreateConnectionProfileActions(form);
        }
    }

    /// <summary>
    /// Writes the explorer's current order of quick-connect profiles into the settings and saves
    /// them immediately.
    /// </summary>
    private void SaveQuickConnectSequence()
    {
        AfmDatabaseLayer.ApplicationSettingsManager appSettingsMngr = AfmDatabaseLayer.ApplicationSettingsManager.Instance;
        appSettingsMngr.ApplicationSettings.QuickConnectProfileSequence = ProfileExplorerCtrl.GetQuickConnectProfileSequence();
        appSettingsMngr.UpdateApplicationSettings(appSettingsMngr.ApplicationSettings);
    }

    /// <summary>
    /// OpenConnection selects the new profile and opens a tab for it. CreateAnotherProfile opens
    /// another wizard while the first one's using block is still active. Any other action does
    /// nothing.
    /// </summary>
    private void ProcessPostCreateConnectionProfileActions(ICreateConnectionProfileWizard wizard)
    {
        switch (wizard.CreateConnectionProfileAction)
        {
            case CreateConnectionProfileAction.OpenConnection:
                string profileGuid = wizard.TransferProfile.ProfileGuid;
                AfmDatabaseLayer.ProfileManager.Instance.SelectedProfileGuid = profileGuid;
                OpenConnection(profileGuid);
                break;

            case CreateConnectionProfileAction.CreateAnotherProfile:
                AddNewConnectionProfile();
                break;
        }
    }

    /// <summary>
    /// Shows the busy cursor and makes this profile the selection. If ten tabs are already open or
    /// the FTP rule below matches, TryAfmForm is shown and no tab is added.
    /// </summary>
    private void OpenConnection(string profileGuid)
    {
        UiServices.SetBusyState();
        AfmDatabaseLayer.ProfileManager.Instance.SelectedProfileGuid = profileGuid;
        if (IsNumberOfTabsExceedsLimit() || TwoFtpSettingProfilesExist(AfmDatabaseLayer.ProfileManager.Instance.GetSelectedProfile()))
        {
            ShowTryAfmForm();
            return;
        }
        AddTransferTabForSelectedProfile();
    }

    private bool IsNumberOfTabsExceedsLimit()
    {
        // With ten tabs open (TabCount 10), an eleventh connection is refused.
        return transferTabControl.TabCount >= 10;
    }

    /// <summary>
    /// True when both sides are IFtpClientSettings, or when the one side that is has protocol Ftp.
    /// Example: left FTP settings using Ftp with a non-FTP right side gives true; the same left
    /// side using another protocol gives false.
    /// </summary>
    private static bool TwoFtpSettingProfilesExist(ITransferProfile transferProfile)
    {
        IFtpClientSettings leftFtpSettings = transferProfile.LeftFileManagerSettings as IFtpClientSettings;
        IFtpClientSettings rightFtpSettings = transferProfile.RightFileManagerSettings as IFtpClientSettings;
        bool bothProfilesAreFtpSettingsType = leftFtpSettings != null && rightFtpSettings != null;
        if (bothProfilesAreFtpSettingsType)
            return true;
        if (leftFtpSettings != null)
        {
            if (IsFtpProfile(leftFtpSettings.FtpConnectionSettings.Protocol))
                return true;
        }
        else
            if (rightFtpSettings != null && IsFtpProfile(rightFtpSettings.FtpConnectionSettings.Protocol))
                return true;
        return false;
    }

    private static bool IsFtpProfile(TransferProtocol transferProtocol)
    {
        return transferProtocol == TransferProtocol.Ftp;
    }

    private static void ShowTryAfmForm()
    {
        using (var form = new FtpManagerLite.TryAfmForm())
            form.ShowDialog();
    }

    /// <summary>
    /// Adds a manual transfer tab for the selected profile and switches the main area to the tab
    /// control.
    /// </summary>
    private void AddTransferTabForSelectedProfile()
    {
        ITransferProfile profile = AfmDatabaseLayer.ProfileManager.Instance.GetSelectedProfile();
        transferTabControl.AddManualTransferTab(profile);
        UiElementsForActiveTabOrProfileInEditMode();
    }

    /// <summary>
    /// Same flow as ShowProxySettingsDlg but opened on the Application tab. The language check
    /// again has to happen before the update.
    /// </summary>
    private static void ShowApplicationSettingsForm()
    {
        bool generalSettingsChanged;
        using (var frm = new ConnectionSettingsForm(ApplicationSettingsTab.Application, true))
        {
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            IApplicationSettings updatedSettings = frm.GetUpdatedSettings();
            if (updatedSettings.Equals(AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings))
                return;
            generalSettingsChanged = LanguageChanged(updatedSettings);
            AfmDatabaseLayer.ApplicationSettingsManager.Instance.UpdateApplicationSettings(updatedSettings);
        }

        if (generalSettingsChanged)
            ShowAppRestartNeedsMessage();
    }

    /// <summary>
    /// Main area shows only the tab control, with the information menu enabled.
    /// </summary>
    private void UiElementsForActiveTabOrProfileInEditMode()
    {
        EnableQuickConnectProfileInfoMenuItem();
        HideProfileManagementControl();
        ShowTransferTabControl();
    }

    private void ShowTransferTabControl()
    {
        grdMainControl.Children.Add(transferTabControl);
    }

    #endregion Code - Create and open connection profiles

    #region Event handler - Import & Export Profiles

    /// <summary>
    /// Import from the menu. The TryAfmLinkClicked handler is attached only for the dialog's
    /// lifetime, and focus goes back to the explorer afterwards.
    /// </summary>
    private void ImportProfiles_Executed(object sender, EventArgs e)
    {
        using (var form = new ImportWizard())
        {
            form.TryAfmLinkClicked += ImportWizard_TryAfmLinkClicked;
            form.ShowDialog();
            form.TryAfmLinkClicked -= ImportWizard_TryAfmLinkClicked;
        }
        ProfileExplorerCtrl.SetFocusToSelectedProfile();
    }

    private static void ImportWizard_TryAfmLinkClicked(object sender, EventArgs e)
    {
        ShowTryAfmForm();
    }

    /// <summary>
    /// Does nothing when there are no quick-connect profiles to export.
    /// </summary>
    private void ExportProfiles_Executed(object sender, EventArgs e)
    {
        if (!IsAnyQuickConnectProfileExist())
            return;
        ExportProfiles();
        this.Focus();
    }

    private static void ExportProfiles()
    {
        using (var form = new ExportWizard())
            form.ShowDialog();
    }

    #endregion Event handler - Import & Export Profiles

    #region View event handlers

    private void Settings_Click(object sender, RoutedEventArgs e)
    {
        ShowApplicationSettingsForm();
    }

    /// <summary>
    /// Environment.Exit ends the process directly, so MainWindow_Closing and
    /// ReleaseResourcesOnClose do not run. Only the cleanup done here happens.
    /// </summary>
    private void Exit_Click(object sender, EventArgs e)
    {
        if (!CheckLastRunningFormState())
            return;
        DisposeSystemTrayResources();
        SaveUiStateSettings();
        DeleteMsgFiles();
        Environment.Exit(0);
    }

    /// <summary>
    /// With no quick-connect profiles this opens the wizard instead. With profiles but no selection
    /// it does nothing.
    /// </summary>
    private void OpenConnection_Click(object sender, RoutedEventArgs e)
    {
        if (!IsAnyQuickConnectProfileExist())
        {
            AddNewConnectionProfile();
            return;
        }
        if (AfmDatabaseLayer.ProfileManager.Instance.GetSelectedProfile() == null)
            return;

        OpenConnection(AfmDatabaseLayer.ProfileManager.Instance.GetSelectedProfile().ProfileGuid);
    }

    private void EditProfile_Click(object sender, RoutedEventArgs e)
    {
        OpenConnectionProfileEditForm(AfmDatabaseLayer.ProfileManager.Instance.SelectedProfileGuid);
    }

    private void DuplicateProfile_Click(object sender, RoutedEventArgs e)
    {
        DuplicateConnectionProfile(AfmDatabaseLayer.ProfileManager.Instance.SelectedProfileGuid);
    }

    private void DeleteProfile_Click(object sender, RoutedEventArgs e)
    {
        DeleteConnectionProfiles(AfmDatabaseLayer.ProfileManager.Instance.SelectedProfileGuid);
    }

    private void RenameProfile_Click(object sender, RoutedEventArgs e)
    {
        ITransferProfile transferProfile = AfmDatabaseLayer.ProfileManager.Instance.GetSelectedProfile();
        ProfileExplorerCtrl.RenameProfile(transferProfile);
    }

    private void ProfileInfo_Click(object sender, RoutedEventArgs e)
    {
        ShowProfileInfo();
    }

    private void OpenHelp(object sender, EventArgs e)
    {
        ProductServices.Instance.ShowHelpGuide(null);
    }

    private void SupportForum_Click(object sender, RoutedEventArgs e)
    {
        ProductServices.Instance.OpenSupportForumPage();
    }

    private void TechnicalSupport_Click(object sender, RoutedEventArgs e)
    {
        ProductServices.Instance.OpenTechnicalSupportWebPage();
    }

    private void Newsletter_Click(object sender, RoutedEventArgs e)
    {
        ProductServices.Instance.OpenTalneVelNewsLetterWebPage();
    }

    private void CheckForUpdates_Click(object sender, RoutedEventArgs e)
    {
        ProductServices.Instance.CheckForUpdates();
    }

    /// <summary>
    /// The app is brought back first. The About dialog is not shown if another dialog or window is
    /// already open.
    /// </summary>
    private void About_Click(object sender, EventArgs e)
    {
        GetBackAppFromTray();
        if (IfAnyDialogOrWindowOpened())
            return;
        // The product description joins two localized sentences through a format string from the
        // resource table.
        string productDesc = String.Format(ResourceLookup.FGjawSGK0T(8316), Strings.FTPManagerLiteIsFREEProduct, Environment.NewLine,
                                            Strings.PleaseFeelFreeToUseAndDistributeIt);
        ProductServices.Instance.ShowAboutDialog(productDesc, false);
    }

    private void SettingsButton_Click(object sender, RoutedEventArgs e)
    {
        ShowApplicationSettingsForm();
    }

    private void TryAfmButton_Click(object sender, RoutedEventArgs e)
    {
        ShowTryAfmForm();
    }

    /// <summary>
    /// Same guard as About: restore the window, then show TryAfmForm only when nothing else is
    /// open.
    /// </summary>
    private void TryAutoFtpManager_Click(object sender, EventArgs e)
    {
        GetBackAppFromTray();
        if (IfAnyDialogOrWindowOpened())
            return;
        ShowTryAfmForm();
    }

    #endregion View event handlers

    #region Code - Application settings & theme

    /// <summary>
    /// Reacts to any settings save. It reapplies the theme, redraws, and updates Windows startup
    /// registration.
    /// </summary>
    private void ApplicationSettings_Updated(object sender, EventArgs e)
    {
        UpdateUiElementsBasedOnSystemColor();
        InvalidateVisual();
        DecideAutoStartStateBasedOnApplicationSettings();
    }

    /// <summary>
    /// When launch-on-start is on, registers the executable under the versioned name. Otherwise it
    /// removes the registration.
    /// </summary>
    private static void DecideAutoStartStateBasedOnApplicationSettings()
    {
        if (AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.LaunchOnWindowsStart)
        {
            SystemUtilities.EnableLaunchAppOnWindowsStartup(GetLaunchParameter());
            return;
        }
        DisableLaunchAppOnWindowsStartup();
    }

    /// <summary>
    /// Removes two possible entries: one under a fixed name from the resource table and one under
    /// the versioned name.
    /// </summary>
    private static void DisableLaunchAppOnWindowsStartup()
    {
        SystemUtilities.DisableLaunchAppOnWindowsStartup(ResourceLookup.FGjawSGK0T(8342));
        SystemUtilities.DisableLaunchAppOnWindowsStartup(GetAppNameForAutoStart());
    }

    /// <summary>
    /// On the UI thread, it replaces all merged resource dictionaries: the classic theme under high
    /// contrast or with visual styles off, otherwise the configured theme. It then raises the
    /// theme-changed notice. From any other thread it re-runs itself through the dispatcher.
    /// </summary>
    private void UpdateUiElementsBasedOnSystemColor()
    {
        if (Dispatcher.CheckAccess())
        {
            System.Windows.Application.Current.Resources.MergedDictionaries.Clear();
            if (windowsAppearanceMonitor.IsHighContrastEnabled || !windowsAppearanceMonitor.IsVisualStyleOn)
            {
                System.Windows.Application.Current.Resources.MergedDictionaries.Add(
                    new ResourceDictionary { Source = ThemeResourcePaths.Classic });
            }
            else
            {
                ApplyTheme(AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.ApplicationTheme);
            }
            ThemeTracker.RaiseApplicationThemeChanged(windowsAppearanceMonitor.IsHighContrastEnabled);
            return;
        }
        // Invoke waits, so the caller returns only after the theme has been applied on the UI
        // thread.
        Dispatcher.Invoke(DispatcherPriority.DataBind, new Action(UpdateUiElementsBasedOnSystemColor));
    }

    /// <summary>
    /// A theme value not listed here adds nothing, which leaves the merged dictionaries empty after
    /// the Clear above.
    /// </summary>
    private static void ApplyTheme(ControlsTheme applicationTheme)
    {
        switch (applicationTheme)
        {
            case ControlsTheme.AeroLite:
                System.Windows.Application.Current.Resources.MergedDictionaries.Add(
                    new ResourceDictionary { Source = ThemeResourcePaths.AeroLite });
                break;

            case ControlsTheme.Office2007Blue:
                System.Windows.Application.Current.Resources.MergedDictionaries.Add(
                    new ResourceDictionary { Source = ThemeResourcePaths.Office2007Blue });
                break;

            case ControlsTheme.Office2010Silver:
                System.Windows.Application.Current.Resources.MergedDictionaries.Add(
                    new ResourceDictionary { Source = ThemeResourcePaths.Office2010Silver });
                break;
        }
    }

    /// <summary>
    /// The startup entry runs the current executable under the versioned name.
    /// </summary>
    private static LaunchParameter GetLaunchParameter()
    {
        return new LaunchParameter { ApplicationName = GetAppNameForAutoStart(), ApplicationPath = System.Windows.Forms.Application.ExecutablePath };
    }

    /// <summary>
    /// Combines the product short name and the major product version through a format string, so
    /// each major version gets its own startup entry.
    /// </summary>
    private static string GetAppNameForAutoStart()
    {
        return String.Format(ResourceLookup.FGjawSGK0T(4482), ResourceLookup.FGjawSGK0T(7946), FtpManagerLite.ProductInformation.ProductVersion.Major);
    }

    private void WindowsAppearanceMonitor_SystemColorChanged(object sender, EventArgs e)
    {
        UpdateUiElementsBasedOnSystemColor();
    }

    #endregion Code - Application settings & theme

    #region Event handler - Main window

    /// <summary>
    /// Steps that need a loaded window: apply the theme, build the Launch menu, enable profile
    /// menus, subscribe to SessionEnding, start the updater, and give the explorer a default width
    /// on first run.
    /// </summary>
    private void MainWindow_Loaded(object sender, RoutedEventArgs e)
    {
        UpdateUiElementsBasedOnSystemColor();
        RestoreMainMenu();
        this.Focus();
        EnableProfileRelatedMenus();
        System.Windows.Application.Current.SessionEnding += Application_SessionEnding;
        StartAutoUpdater();
        if (IsProfileExplorerWidthNotSet())
            SetDefaultProfileExplorerWidth();
    }

    /// <summary>
    /// The width is cast to int, so any saved width below 1, such as 0.7, counts as not set.
    /// </summary>
    private static bool IsProfileExplorerWidthNotSet()
    {
        return (int)AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.ProfileExplorerControlState.Width == 0;
    }

    private void SetDefaultProfileExplorerWidth()
    {
        // 15 percent of the window width plus 2 for the border. For example, a 1000-wide window
        // gives 150 + 2 = 152.
        double width = ActualWidth * 0.15;
        double widthWithBorder = width + 2;
        MakeProfileExplorerCtrlWider(widthWithBorder);
    }

    private void StartAutoUpdater()
    {
        ProductInformation productInformation = CreateProductInformation();
        NotificationFormLinks notificationFormLinks = new UpdateHelper(productInformation).NotificationFormLinks;
        autoUpdater = new AutoUpdater(productInformation, notificationFormLinks);
        autoUpdater.Start();
    }

    /// <summary>
    /// Positions with a negative coordinate are not stored, so the last non-negative position is
    /// the one saved.
    /// </summary>
    private void MainWindow_LocationChanged(object sender, EventArgs e)
    {
        if ((Left < 0) || (Top < 0))
            return;

        appLastLocation = new System.Drawing.Point((int)Left, (int)Top);
    }

    /// <summary>
    /// Every non-minimized state is recorded for restoring from the tray. The size is recorded only
    /// in the Normal state.
    /// </summary>
    private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (WindowState != WindowState.Minimized)
            lastMinimizedWindowState = WindowState;

        if (WindowState == WindowState.Minimized || WindowState == WindowState.Maximized)
            return;

        if (Width < 0 || Height < 0)
            return;

        mainWindowLastSize = new System.Drawing.Size((int)Width, (int)Height);
    }

    private void MainWindow_Activated(object sender, EventArgs e)
    {
        UpdateOpenMenuItemState();
        this.Focus();
    }

    /// <summary>
    /// The tray Open item (index 4) is enabled only while the window is minimized.
    /// </summary>
    private void UpdateOpenMenuItemState()
    {
        if (WindowState == WindowState.Minimized)
        {
            EnableOpenMenuItem();
            return;
        }
        DisableOpenMenuItem();
    }

    private void EnableOpenMenuItem()
    {
        if (mynotifyIcon != null)
            mynotifyIcon.ContextMenu.MenuItems[4].Enabled = true;
    }

    private void DisableOpenMenuItem()
    {
        if (mynotifyIcon != null)
            mynotifyIcon.ContextMenu.MenuItems[4].Enabled = false;
    }

    private void MainWindow_Deactivated(object sender, EventArgs e)
    {
        UpdateOpenMenuItemState();
    }

    /// <summary>
    /// Runs once the window content is first drawn. It does nothing while a dialog is open.
    /// Otherwise it focuses the explorer, runs any waiting restore, and opens the new-profile
    /// wizard when no profile exists and the app is not set to start in the tray.
    /// </summary>
    private void MainWindow_ContentRendered(object sender, EventArgs e)
    {
        if (IfAnyDialogOrWindowOpened())
            return;
        ProfileExplorerCtrl.SetFocusToSelectedProfile();
        if (CommandIsRestore(parserResult))
            PerformRestoreCommand();
        if (IsAnyQuickConnectProfileExist() || IsMainFormMinimizingInTray())
            return;
        AddNewConnectionProfile();
    }

    /// <summary>
    /// Reads the setting that makes the app start hidden in the tray.
    /// </summary>
    private static bool IsMainFormMinimizingInTray()
    {
        return AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.OnLaunchMinimizeAppInSysTray;
    }

    #endregion Event handler - Main window

    #region Event handler - Profile explorer control

    private void OnShowProfileInfoRequested(object sender, EventArgs e)
    {
        ShowProfileInfo();
    }

    private void OnEditProfileRequested(object sender, ProfileInfoEventArgs e)
    {
        OpenConnectionProfileEditForm(e.ProfileGuid);
    }

    private static void OnDuplicateProfileRequested(object sender, ProfileInfoEventArgs e)
    {
        DuplicateConnectionProfile(e.ProfileGuid);
    }

    /// <summary>
    /// Records the selection and enables the profile menus. A profile that already has a tab has
    /// that tab selected; otherwise its information page is shown.
    /// </summary>
    private void OnSelectedProfileChanged(object sender, ProfileInfoEventArgs e)
    {
        AfmDatabaseLayer.ProfileManager.Instance.SelectedProfileGuid = e.ProfileGuid;
        EnableProfileRelatedMenuItems();
        bool isTabOpen = transferTabControl.IsTabOpen(e.ProfileGuid);
        if (isTabOpen)
        {
            transferTabControl.SelectTabItem(e.ProfileGuid);
            UiElementsForActiveTabOrProfileInEditMode();
            return;
        }
        ShowProfileInfo();
    }

    /// <summary>
    /// Unlike EnableProfileRelatedMenus, this sets the five menus to true unconditionally.
    /// </summary>
    private void EnableProfileRelatedMenuItems()
    {
        mnuExportProfile.IsEnabled =
            mnuEditProfile.IsEnabled =
                mnuDuplicateProfile.IsEnabled =
                    mnuDeleteProfile.IsEnabled = mnuRenameProfile.IsEnabled = true;
    }

    private void OnDeleteProfileRequested(object sender, ProfileInfoEventArgs e)
    {
        DeleteConnectionProfiles(e.ProfileGuid);
    }

    private void OnOpenFileManagerRequested(object sender, ProfileInfoEventArgs e)
    {
        OpenConnection(e.ProfileGuid);
    }

    private void OnAddNewConnectionProfileRequested(object sender, EventArgs e)
    {
        AddNewConnectionProfile();
    }

    /// <summary>
    /// Expanding restores the width stored in the in-memory settings.
    /// </summary>
    private void ProfileExplorerCtrl_Expanded(object sender, EventArgs e)
    {
        double retrievedWidth = AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.ProfileExplorerControlState.Width;
        MakeProfileExplorerCtrlWider(retrievedWidth);
    }

    /// <summary>
    /// The current width goes into the in-memory settings before narrowing, so the next expand and
    /// the save at close can use it.
    /// </summary>
    private void ProfileExplorerCtrl_Collapsed(object sender, EventArgs e)
    {
        AfmDatabaseLayer.ApplicationSettingsManager.Instance.ApplicationSettings.ProfileExplorerControlState.Width = ProfileExplorerCtrl.ActualWidth;
        MakeProfileExplorerCtrlSmaller();
    }

    #endregion Event handler - Profile explorer control

    #region Code - Profile manager event handle

    /// <summary>
    /// Raised possibly off the UI thread. In that case the call is queued asynchronously on the
    /// dispatcher and handled there. It removes the profile's tabs and explorer entry, and falls
    /// back to the empty-state UI when no quick-connect profile is left.
    /// </summary>
    private void ProfileManager_ProfileDeleted(object sender, ProfileEventArgs e)
    {
        if (!Dispatcher.CheckAccess())
        {
            Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(() => ProfileManager_ProfileDeleted(sender, e)));
            return;
        }
        transferTabControl.RemoveAllTabs(e.ProfileGuid);
        ProfileExplorerCtrl.RemoveProfile(e.ProfileGuid);

        if (IsAnyQuickConnectProfileExist())
            return;
        EnterUiStateWithNoQuickConnectProfile();
    }

    /// <summary>
    /// Queues itself on the dispatcher when called off the UI thread. It looks the profile up again
    /// by GUID, adds it to the explorer as a quick-connect entry, and re-evaluates the profile
    /// menus.
    /// </summary>
    private void ProfileManager_ProfileAdded(object sender, ProfileEventArgs e)
    {
        if (!Dispatcher.CheckAccess())
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => ProfileManager_ProfileAdded(sender, e)));
            return;
        }
        ITransferProfile transferProfile = AfmDatabaseLayer.ProfileManager.Instance.GetProfile(e.ProfileGuid);
        ProfileExplorerCtrl.AddQuickConnectProfile(transferProfile.ProfileGuid, transferProfile.Name);
        EnableProfileRelatedMenus();
    }

    #endregion Code - Profile manager event handle

    #region Event handler - Profile info page events

    /// <summary>
    /// The quick-connect link opens a connection and the edit link opens the edit form. Other link
    /// types are ignored.
    /// </summary>
    private void ProfileInfoPage_LinkClicked(object sender, ProfileInfoPageLinkClickedEventArgs e)
    {
        switch (e.LinkType)
        {
            case LinkType.QuickConnection:
                OpenConnection(e.ProfileGuid);
                break;

            case LinkType.EditProfile:
                OpenConnectionProfileEditForm(e.ProfileGuid);
                break;
        }
    }

    /// <summary>
    /// Answers the edit form's question by setting the event flag to whether the profile has a
    /// running transfer.
    /// </summary>
    private void EditForm_ConnectionProfileSettingsValidated(object sender, ConnectionProfileSettingsValidatedEventArgs e)
    {
        e.IsTransferInProgrss = transferTabControl.IsTransferInProgress(e.ProfileGuid);
    }

    #endregion Event handler - Profile info page events
}
