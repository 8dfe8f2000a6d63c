namespace ZennoNor.Settings
{
    using System;
    using Logging;
    using Microsoft.Win32;
    using ZennoNor.Gallalix;

    /// <summary>
    /// Allows the the settings to be accessed. 
    /// </summary>
    public sealed class GlobalSettings
    {
        #region Entities

        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("AppLog");

        /// <summary>
        /// Local instance of <see cref="GlobalSettings"/>.
        /// </summary>
        private static GlobalSettings _instance = null;

        /// <summary>
        /// These three take effect only when LoadSettings finds a "houseSync" section; when they
        /// are absent, the field values set here stay in place.
        /// </summary>
        private bool _fullSync = false;
        private bool _createChangeReport = false;
        private string _changeReportEmails = string.Empty;

        /// <summary>
        /// LoadSettings and SaveSettings read and write the members of this object directly.
        /// Replacing it through ErrorAlertEmail changes which instance the next load fills, and
        /// that instance must not be null.
        /// </summary>
        private Email _errorAlertEmail = new Email();

        /// <summary>
        /// This object is filled in place by LoadSettings, so the caller of SoftwareRetrySettings
        /// shares the same instance until a setter replaces it.
        /// </summary>
        private AppRetrySettings _appRetrySettings = new AppRetrySettings();

        /// <summary>
        /// Name of the house the software is communicating with.
        /// </summary>
        private string houseName = string.Empty;

        /// <summary>
        /// Should lost communications with the PLM be announced?
        /// </summary>
        private bool notifyConnectError = false;

        /// <summary>
        /// Is the app configured to create restore points automatically?
        /// </summary>
        private bool autoRestorePoint = false;

        /// <summary>
        /// How many days between restore points?
        /// </summary>
        private int autoRestorePointInterval = 13;

        /// <summary>
        /// The name of the email account.
        /// </summary>
        private string emailName = string.Empty;

        /// <summary>
        /// The email account address.
        /// </summary>
        private string emailAddress = string.Empty;

        /// <summary>
        /// The email account login.
        /// </summary>
        private string emailLogin = string.Empty;

        /// <summary>
        /// The email account password.
        /// </summary>
        private string emailPassword = string.Empty;

        /// <summary>
        /// The SMTP server address.
        /// </summary>
        private string emailSmtpServer = string.Empty;

        /// <summary>
        /// The SMTP port.
        /// </summary>
        private int emailPort = 25;

        /// <summary>
        /// Should SSL be used for SMTP communication.
        /// </summary>
        private bool emailUseSSL = true;

        /// <summary>
        /// Should the email account be registered as the default account for receiving
        /// </summary>
        private bool emailDefaultRecipient = false;

        /// <summary>
        /// Is HouseLinc exposing web services.
        /// </summary>
        private bool webEnabled = false;

        /// <summary>
        /// House Id.
        /// </summary>
        private int webHouseId = 0;

        /// <summary>
        /// Login for the web services.
        /// </summary>
        private string webName = string.Empty;

        /// <summary>
        /// Password for the web services.
        /// </summary>
        private string webPassword = string.Empty;

        /// <summary>
        /// Starting group number assigned to new Gallalix devices.
        /// </summary>
        private int nextDeviceGroup = 128;

        /// <summary>
        /// The PLM configration flag
        /// </summary>
        private byte _plmConfigFlag = 72;

        /// <summary>
        /// The StartHop setter caps this at 3, but LoadSettings assigns the field directly, so it
        /// keeps whatever byte was stored.
        /// </summary>
        private byte _startHop = 3;

        private bool _sendBroadcastIssue = false;

        private string _hlInstallDir = string.Empty;
        private string _hlDataDir = string.Empty;

        private byte _appRetryBroadcastLife = 10;
        private byte _appRetryPlmCleanupLife = 10;
        private int _logLevel = 4;

        private byte firmwareRetryNumber = 3;
        #endregion

        /// <summary>
        /// Prevents a default instance of the <see cref="GlobalSettings"/> class from being created.
        /// </summary>
        private GlobalSettings()
        {
        }

        #region Properties

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static GlobalSettings Instance
        {
            get
            {
                // The instance is created lazily on first access, and every later call returns
                // that same object.
                if (_instance == null)
                {
                    _instance = new GlobalSettings();
                }

                return _instance;
            }
        }
        #endregion

        #region Load / Save
        /// <summary>
        /// Loads the settings from the specified settings node.
        /// </summary>
        /// <param name="appSettings">The settings.</param>
        public void LoadSettings(ISettingNode appSettings)
        {
            // Sections are looked up with create set to false. A missing section gives null and is
            // skipped, so its fields keep their current values rather than being reset.
            ISettingNode node = appSettings.GetFirstChild("modem", false);

            if (node != null)
            {
                // The stored flag is text read as hexadecimal. The default "48" parses to 72.
                string configFlag = node.GetValue<string>("configFlag", "48");
                // byte.Parse throws on text that is not hex or is above FF. That exception leaves
                // this method, so every section after "modem" is not loaded. The value passes
                // through the property setter, which keeps only 0, 64 or 72.
                PLMConfigrationFlag = byte.Parse(configFlag, System.Globalization.NumberStyles.HexNumber);
            }

            node = appSettings.GetFirstChild("performance", false);

            if (node != null)
            {
                // A byte read here skips the StartHop cap, so a stored value above 3 is kept as
                // is.
                _startHop = node.GetValue<byte>("startHop", 3);
                // This also bypasses the FirmwareRetryNumber setter, so a stored 0 is accepted
                // here.
                firmwareRetryNumber = node.GetValue<byte>("firmwareRetry", 3);
            }

            node = appSettings.GetFirstChild("houseSync", false);

            if (node != null)
            {
                _fullSync = node.GetValue<bool>("fullSync", true);
                _createChangeReport = node.GetValue<bool>("createChangeReport", true);

                _changeReportEmails = node.GetStringValue("changeReportEmails", string.Empty);
            }

            node = appSettings.GetFirstChild("appRetry", false);

            if (node != null)
            {
                _appRetrySettings.AppRetryFlag = node.GetValue<byte>("retryFlag", 0);
                _appRetrySettings.EmailFlag = node.GetValue<byte>("emailFlag", 0);
                _appRetrySettings.Pause = node.GetValue<bool>("pause", false);

                _errorAlertEmail.Receipients = node.GetStringValue("rcpt", string.Empty);
                _errorAlertEmail.Cc = node.GetStringValue("cc", string.Empty);
                _errorAlertEmail.Bcc = node.GetStringValue("bcc", string.Empty);
                _errorAlertEmail.Subject = node.GetStringValue("subject", string.Empty);
                _errorAlertEmail.Body = node.GetStringValue("body", string.Empty);

                _sendBroadcastIssue = node.GetValue<bool>("sbi", false);
            }

            node = appSettings.GetFirstChild("appRetryWaits", false);

            if (node != null)
            {
                _appRetryBroadcastLife = node.GetValue<byte>("broadcast", 10);
                _appRetryPlmCleanupLife = node.GetValue<byte>("plmCleanup", 10);
            }

            node = appSettings.GetFirstChild("house", false);

            if (node != null)
            {
                houseName = node.GetStringValue("name", string.Empty);
            }

            node = appSettings.GetFirstChild("notification", false);

            if (node != null)
            {
                notifyConnectError = node.GetValue<bool>("plmConnection", false);
            }

            node = appSettings.GetFirstChild("restorePoints", false);

            if (node != null)
            {
                this.autoRestorePoint = node.GetValue<bool>("autoSaveRestorePoints", false);

                // The interval is stored as a string and converted by hand. Convert.ToInt32 throws
                // FormatException on text that is not a number, which stops loading of the email
                // and web sections that follow.
                string s = node.GetStringValue("autoSaveRestorePointsInterval", "12");
                // The value is assigned to the field, not the property, so a stored 0 or a
                // negative value is kept even though AutoRestorePointInterval rejects it.
                this.autoRestorePointInterval = Convert.ToInt32(s);
            }

            node = appSettings.GetFirstChild("email", false);

            if (node != null)
            {
                this.emailName = node.GetStringValue("name", string.Empty);
                this.emailAddress = node.GetStringValue("address", string.Empty);
                this.emailLogin = node.GetStringValue("login", string.Empty);
                this.emailPassword = node.GetStringValue("password", string.Empty);
                this.emailSmtpServer = node.GetStringValue("smtpServer", string.Empty);

                // The port is kept as text, in the same way as the restore interval. A non-numeric
                // value throws here and leaves the web section unloaded.
                string s = node.GetStringValue("port", "25");
                this.emailPort = Convert.ToInt32(s);

                this.emailUseSSL = node.GetValue<bool>("useSSL", true);
                this.emailDefaultRecipient = node.GetValue<bool>("defaultRecipient", false);
            }

            node = appSettings.GetFirstChild("webServices", false);

            if (node != null)
            {
                this.webEnabled = node.GetValue<bool>("webEnabled", false);

                this.webName = node.GetStringValue("webName", string.Empty);
                this.webPassword = node.GetStringValue("webPassword", string.Empty);

                // The house id is stored as text. "0" is used when the key is absent.
                string ss = node.GetStringValue("webHouseId", "0");
                this.webHouseId = Convert.ToInt32(ss);

                string s = node.GetStringValue("nextDeviceGroup", "128");
                this.nextDeviceGroup = Convert.ToInt32(s);
            }
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <param name="appSettings">The settings.</param>
        public void SaveSettings(ISettingNode appSettings)
        {
            // The flag is written as uppercase hex with no padding so LoadSettings can parse it
            // back with HexNumber. For example, 72 becomes "48", 64 becomes "40" and 0 becomes
            // "0".
            string configFlag = this._plmConfigFlag.ToString("X");
            // Saving passes true, so every section is created if absent. The section and key names
            // must match those in LoadSettings, or the value will not be read back.
            ISettingNode node = appSettings.GetFirstChild("modem", true);
            node.SetValue<string>("configFlag", configFlag);

            node = appSettings.GetFirstChild("performance", true);
            node.SetValue("startHop", this._startHop);
            node.SetValue("firmwareRetry", this.firmwareRetryNumber);

            node = appSettings.GetFirstChild("houseSync", true);
            node.SetValue("fullSync", this._fullSync);
            node.SetValue("createChangeReport", this._createChangeReport);
            node.SetStringValue("changeReportEmails", this._changeReportEmails);

            node = appSettings.GetFirstChild("appRetry", true);
            node.SetValue("retryFlag", this._appRetrySettings.AppRetryFlag);
            node.SetValue("emailFlag", this._appRetrySettings.EmailFlag);
            node.SetValue("pause", this._appRetrySettings.Pause);
            node.SetStringValue("rcpt", this._errorAlertEmail.Receipients);
            node.SetStringValue("cc", this._errorAlertEmail.Cc);
            node.SetStringValue("bcc", this._errorAlertEmail.Bcc);
            node.SetStringValue("subject", this._errorAlertEmail.Subject);
            node.SetStringValue("body", this._errorAlertEmail.Body);
            node.SetValue("sbi", this._sendBroadcastIssue);

            node = appSettings.GetFirstChild("appRetryWaits", true);
            node.SetValue("broadcast", this._appRetryBroadcastLife);
            node.SetValue("plmCleanup", this._appRetryPlmCleanupLife);

            node = appSettings.GetFirstChild("house", true);
            node.SetStringValue("name", this.houseName);

            node = appSettings.GetFirstChild("notification", true);
            node.SetValue("plmConnection", this.notifyConnectError);

            node = appSettings.GetFirstChild("restorePoints", true);
            node.SetValue("autoSaveRestorePoints", this.autoRestorePoint);

            // This is written as a string because LoadSettings reads it with GetStringValue and
            // converts it.
            node.SetStringValue("autoSaveRestorePointsInterval", this.autoRestorePointInterval.ToString());

            node = appSettings.GetFirstChild("email", true);
            node.SetStringValue("name", this.emailName);
            node.SetStringValue("address", this.emailAddress);
            node.SetStringValue("login", this.emailLogin);
            node.SetStringValue("password", this.emailPassword);
            node.SetStringValue("smtpServer", this.emailSmtpServer);

            // This is written as text to pair with the string read and Convert.ToInt32 in
            // LoadSettings.
            node.SetStringValue("port", this.emailPort.ToString());

            node.SetValue("useSSL", this.emailUseSSL);
            node.SetValue("defaultRecipient", this.emailDefaultRecipient);

            node = appSettings.GetFirstChild("webServices", true);
            node.SetValue("webEnabled", this.webEnabled);
            node.SetStringValue("webName", this.webName);
            node.SetStringValue("webPassword", this.webPassword);
            // This is written as text because the load side reads the house id with
            // GetStringValue.
            node.SetStringValue("webHouseId", this.webHouseId.ToString());

            node.SetStringValue("nextDeviceGroup", this.nextDeviceGroup.ToString());
        }

        /// <summary>
        /// Gets or sets the PLM configration flag.
        /// </summary>
        /// <value>The PLM configration flag.</value>
        public byte PLMConfigrationFlag
        {
            get
            {
                return this._plmConfigFlag;
            }

            set
            {
                // Only 64 and 0 are stored as given. Any other byte becomes 72. For example, hex
                // "40" from storage gives 64 and is kept, while "41" gives 65 and is stored as 72.
                if (value == 64)
                {
                    this._plmConfigFlag = 64;
                }
                else if (value == 0)
                {
                    this._plmConfigFlag = 0;
                }
                else
                {
                    this._plmConfigFlag = 72;
                }
            }
        }

        /// <summary>
        /// Gets or sets the start hop.
        /// </summary>
        /// <value>The start hop.</value>
        public byte StartHop
        {
            get
            {
                return this._startHop;
            }

            set
            {
                // Values above 3 are capped at 3. For example, setting 5 stores 3, and setting 2
                // stores 2.
                this._startHop = (byte)(value <= 3 ? value : 3);
            }
        }

        /// <summary>
        /// Gets the app install folder.
        /// </summary>
        /// <returns>the installation folder</returns>
        public string GetAppInstallFolder()
        {
            // An empty string means not yet found, so the registry is queried again on every call
            // until a value is read. After that, the cached path is returned without touching the
            // registry.
            if (this._hlInstallDir == string.Empty)
            {
                // attempt to read it from the registry
                RegistryKey rk = null;
                try
                {
                    // The native path is tried first. The Wow6432Node path is used only when the
                    // first key does not exist.
                    rk = Registry.LocalMachine.OpenSubKey(@"Software\ZennoNor\HouseLinc");
                    if (rk == null)
                    {
                        // perhaps 64 bit machine?
                        rk = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\ZennoNor\HouseLinc");
                    }

                    if (rk != null)
                    {
                        // A missing InstallDir value leaves the field empty, so the caller gets an
                        // empty string.
                        object val = rk.GetValue("InstallDir");
                        if (val != null)
                        {
                            this._hlInstallDir = val.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Registry errors are logged and swallowed. The method then returns the
                    // current value, which is empty if nothing was read before.
                    log.ErrorFormat("Unable to read InstallDir from the registry: {0}", ex.ToString());
                }
                finally
                {
                    // The key is closed in finally so it is released even when reading throws.
                    if (rk != null)
                    {
                        rk.Close();
                    }
                }
            }

            return this._hlInstallDir;
        }

        /// <summary>
        /// Gets the app data folder.
        /// </summary>
        /// <returns>the install data folder</returns>
        public string GetAppDataFolder()
        {
            // This uses the same lazy lookup as GetAppInstallFolder. The result is cached only
            // once a non-null DataDir value is read, so an empty result is retried on the next
            // call.
            if (this._hlDataDir == string.Empty)
            {
                // attempt to read it from the registry
                RegistryKey rk = null;
                try
                {
                    // The native path is tried before the Wow6432Node path. The Wow6432Node path
                    // is opened only when the first key returns null.
                    rk = Registry.LocalMachine.OpenSubKey(@"Software\ZennoNor\HouseLinc");
                    if (rk == null)
                    {
                        // perhaps 64 bit machine?
                        rk = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\ZennoNor\HouseLinc");
                    }

                    if (rk != null)
                    {
                        object val = rk.GetValue("DataDir");
                        if (val != null)
                        {
                            this._hlDataDir = val.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and not rethrown, so callers must handle an empty
                    // string.
                    log.ErrorFormat("Unable to read DataDir from the registry: {0}", ex.ToString());
                }
                finally
                {
                    // The key is closed in finally so it is released on both the success and the
                    // exception paths.
                    if (rk != null)
                    {
                        rk.Close();
                    }
                }
            }

            return this._hlDataDir;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [full sync].
        /// </summary>
        /// <value><c>true</c> if [full sync]; otherwise, <c>false</c>.</value>
        public bool FullSync
        {
            get
            {
                return this._fullSync;
            }

            set
            {
                this._fullSync = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [create change report].
        /// </summary>
        /// <value><c>true</c> if [create change report]; otherwise, <c>false</c>.</value>
        public bool CreateChangeReport
        {
            get
            {
                return this._createChangeReport;
            }

            set
            {
                this._createChangeReport = value;
            }
        }

        /// <summary>
        /// Gets or sets the change report emails.
        /// </summary>
        /// <value>The change report emails.</value>
        public string ChangeReportEmails
        {
            get
            {
                return this._changeReportEmails;
            }

            set
            {
                this._changeReportEmails = value;
            }
        }

        /// <summary>
        /// Gets or sets the error alert email.
        /// </summary>
        /// <value>The error alert email.</value>
        public Email ErrorAlertEmail
        {
            get
            {
                return this._errorAlertEmail;
            }

            set
            {
                this._errorAlertEmail = value;
            }
        }

        /// <summary>
        /// Gets or sets the software retry settings.
        /// </summary>
        /// <value>The software retry settings.</value>
        public AppRetrySettings SoftwareRetrySettings
        {
            get
            {
                return this._appRetrySettings;
            }

            set
            {
                this._appRetrySettings = value;
            }
        }
        /// <summary>
        /// Gets the seconds to wait before declaring the broadcast lifetime expired.
        /// </summary>
        public byte AppretryBroadcastLife
        {
            get { return this._appRetryBroadcastLife; }
        }

        /// <summary>
        /// Gets the seconds to wait before declaring the PLM cleanup lifetime expired.
        /// </summary>
        public byte AppretryPLMCleanupLife
        {
            get { return this._appRetryPlmCleanupLife; }
        }

        /// <summary>
        /// Gets or sets the log level.
        /// </summary>
        public int LogLevel
        {
            get { return this._logLevel; }
            // Zero and negative values are ignored and the previous level is kept.
            set { if (value > 0) this._logLevel = value; }
        }

        /// <summary>
        /// Gets a value indicating whether [send broadcast issue].
        /// </summary>
        /// <value><c>true</c> if [send broadcast issue]; otherwise, <c>false</c>.</value>
        public bool SendBroadcastIssue
        {
            get
            {
                return this._sendBroadcastIssue;
            }
        }

        /// <summary>
        /// Gets or sets the number of firmware retries.
        /// </summary>
        /// <value>The number of firmware retries.</value>
        public byte FirmwareRetryNumber
        {
            get
            {
                return this.firmwareRetryNumber;
            }

            set
            {
                // Zero is rejected and the previous count is kept.
                if (value > 0 && value <= 255)
                {
                    this.firmwareRetryNumber = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the house.
        /// </summary>
        /// <value>The name of the house.</value>
        public string HouseName
        {
            get
            {
                return this.houseName;
            }

            set
            {
                // A null value is ignored, so HouseName never returns null through this setter.
                if (value != null)
                {
                    this.houseName = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to notify the user of PLM connection errors.
        /// </summary>
        /// <value>
        /// <c>true</c> if [notify plm connection error]; otherwise, <c>false</c>.
        /// </value>
        public bool NotifyPlmConnectionError
        {
            get
            {
                return this.notifyConnectError;
            }

            set
            {
                this.notifyConnectError = value;
            }
        }

        /// <summary>
        /// Gets or sets whether restore points will be automatically saved.
        /// </summary>
        /// <value>
        /// <c>true</c> if restore points will be saved; otherwise, <c>false</c>.
        /// </value>
        public bool AutoRestorePoint
        {
            get
            {
                return this.autoRestorePoint;
            }

            set
            {
                this.autoRestorePoint = value;
            }
        }

        /// <summary>
        /// Gets or sets the interval (in days) between automatically saved restore points.
        /// </summary>
        /// <value>
        /// The interval (in days) between automatically saved restore points.
        /// </value>
        public int AutoRestorePointInterval
        {
            get
            {
                return this.autoRestorePointInterval;
            }

            set
            {
                // Zero and negative values are ignored, so the interval stays at least 1 when set
                // through this property.
                if (value > 0)
                {
                    this.autoRestorePointInterval = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the email account.
        /// </summary>
        /// <value>
        /// The name of the email account.
        /// </value>
        public string EmailName
        {
            get
            {
                return this.emailName;
            }

            set
            {
                this.emailName = value;
            }
        }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>
        /// The email address.
        /// </value>
        public string EmailAddress
        {
            get
            {
                return this.emailAddress;
            }

            set
            {
                this.emailAddress = value;
            }
        }

        /// <summary>
        /// Gets or sets the email login.
        /// </summary>
        /// <value>
        /// The email login.
        /// </value>
        public string EmailLogin
        {
            get
            {
                return this.emailLogin;
            }

            set
            {
                this.emailLogin = value;
            }
        }

        /// <summary>
        /// Gets or sets the email password.
        /// </summary>
        /// <value>
        /// The email password.
        /// </value>
        public string EmailPassword
        {
            get
            {
                return this.emailPassword;
            }

            set
            {
                this.emailPassword = value;
            }
        }

        /// <summary>
        /// Gets or sets the email SMTP server.
        /// </summary>
        /// <value>
        /// The email SMTP server.
        /// </value>
        public string EmailSmtpServer
        {
            get
            {
                return this.emailSmtpServer;
            }

            set
            {
                this.emailSmtpServer = value;
            }
        }

        /// <summary>
        /// Gets or sets the SMTP port.
        /// </summary>
        /// <value>
        /// The SMTP port.
        /// </value>
        public int EmailPort
        {
            get
            {
                return this.emailPort;
            }

            set
            {
                this.emailPort = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use SSL for SMTP communications.
        /// </summary>
        /// <value>
        ///   <c>true</c> if SSL should be used for SMTP communication; otherwise, <c>false</c>.
        /// </value>
        public bool EmailUseSSL
        {
            get
            {
                return this.emailUseSSL;
            }

            set
            {
                this.emailUseSSL = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [email default recipient].
        /// </summary>
        /// <value>
        /// <c>true</c> if [email default recipient]; otherwise, <c>false</c>.
        /// </value>
        public bool EmailDefaultRecipient
        {
            get
            {
                return this.emailDefaultRecipient;
            }
            set
            {
                this.emailDefaultRecipient = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not web services are enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [web enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool WebEnabled
        {
            get
            {
                return this.webEnabled;
            }

            set
            {
                this.webEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the house id used for authorization in the web services.
        /// </summary>
        /// <value>
        /// The houes id.
        /// </value>
        public int WebHouseId
        {
            get
            {
                return this.webHouseId;
            }

            set
            {
                this.webHouseId = value;
            }
        }

        /// <summary>
        /// Gets or sets the name/login used for authorization in the web services.
        /// </summary>
        /// <value>
        /// The name/login for the web services.
        /// </value>
        public string WebName
        {
            get
            {
                return this.webName;
            }

            set
            {
                this.webName = value;
            }
        }

        /// <summary>
        /// Gets or sets the password used for authorization in the web services.
        /// </summary>
        /// <value>
        /// The password for the web services.
        /// </value>
        public string WebPassword
        {
            get
            {
                return this.webPassword;
            }

            set
            {
                this.webPassword = value;
            }
        }

        /// <summary>
        /// Gets or sets the group new devices get.
        /// </summary>
        /// <value>The group new devices gets.</value>
        public int NextDeviceGroup
        {
            get
            {
                return this.nextDeviceGroup;
            }

            set
            {
                this.nextDeviceGroup = value;
            }
        }

        #endregion
    }
}
