/*
 * A WinForms dialog that moves a local Windows service to another agent port and changes the
 * account that service logs on as. The constructor reads settings through WebConfig and fills the
 * port list with reserved ports that can currently be bound on the loopback address. It also reads
 * the service name from init.xml. Restart stops whichever of the named service and its
 * "LocalSystem"-suffixed twin are running, writes the chosen port to config, may move the server
 * port, and starts them again, rolling the port back if start fails. Save-and-restart runs sc to
 * change the logon account and then runs the restart path. Messages travel as resource keys
 * resolved for CurrentLang.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Xml;

using System.ServiceProcess;
using System.ComponentModel;
using Motorola.CommonTool.ResourceManager;
using CMT.Utility;

namespace CMT.Web.ServiceManager
{
    /// <summary>
    /// CurrentPort, CurrentServerPort and CurrentService are shared by all handlers; the
    /// constructor sets them once and RestartService and ValidateCPSServerPort update them after
    /// successful config writes.
    /// </summary>
    public class ServiceManager : Form
    {
        /// <summary>
        /// These constants are resource keys, not display text; resService.GetString turns each
        /// into text for CurrentLang, and STRSTARTERROR and STRUPDATEFIELDERROR resolve to the same
        /// key.
        /// </summary>
        private const string STRLABELSM = "TSmTip";
        private const string STRLABELSMPORT = "TSmPort";
        private const string STRBTNSTOP = "TSmStopSerivce";
        private const string STRBTNRESTART = "TSmRestartService";
        private const string STRBTNEXIT = "FExit";
        private const string STRBTNADVSETTING = "TSmAdvancedSetting";
        private const string STRGROUPLOGON = "TSmLogonAs";
        private const string STRRADIOLOCALSYS = "TSmLocalSys";
        private const string STRRADIOACCOUNT = "TSmAccount";
        private const string STRLABELPWD = "TSmPassword";
        private const string STRBTNSAVEANDRESTART = "TSmSaveAndRestart";
        
        private const string STRTITLE = "TSmTitle";
        private const string STRSELECTINVALIDPORT = "TSmSelectInvalidPort";
        private const string STRSAVECONFIG = "TSmSave";
        private const string STRSAVESUCCESS = "TSmSaveSuccess";

        private const string STREXITCONFIRM = "TSmExitConfirm";
        
        private const string STRSTOPERROR = "TErrStopError";
        private const string STRSTARTERROR = "TErrGuiData";
        private const string STRUPDATEFIELDERROR = "TErrGuiData";
        private const string STRLOGONFAILED = "TErrLogonFailed";
        
        private const string STRACCOUNTNOTEXIST = "TErrAccountNotExist";
        private const string STRACCOUNTEMPTY = "TErrAccountEmpty";
        private const string STRCHANGEACCOUNTERROR = "TErrChangeAccountError";
        private const string STRACCOUNTFORMATERROR = "TErrDomainAccountFormatError";

        private const string IPADDRESS = "127.0.0.1";
        private const string DEFAULTPORT = "9998";
        private const string DEFAULTSERVERPORT = "9989";
        private const string LOCALSYSTEM = "LocalSystem";

        private const string XMLPATHSERVICE = "./config/service";

        /// <summary>
        /// Stop and start poll once per second and give up when retryCount exceeds this, so a wait
        /// lasts about 61 seconds before failing.
        /// </summary>
        private const int RETRYCOUNT = 60;
        private const char IPSPLIT = ':';

        private static IResourceService resService = ResourceServiceSingleton.LanguageResource();

        /// <summary>
        /// Starts as DEFAULTPORT and keeps it when the configured agent value cannot be split into
        /// host and port; later it tracks the port last written to config.
        /// </summary>
        private string CurrentPort = DEFAULTPORT;
        private string CurrentLang = "Fen_us";
        /// <summary>
        /// Resolves to a data folder beside the executable's folder, one level up from
        /// BaseDirectory.
        /// </summary>
        private static string INITXML = System.AppDomain.CurrentDomain.BaseDirectory + "..\\data\\config\\init.xml";
        /// <summary>
        /// Kept as the default when init.xml cannot be read or lacks the service node.
        /// </summary>
        private string CurrentService = "WebCPSService";
        private string CurrentServerPort = DEFAULTSERVERPORT;

        /// <summary>
        /// Server ports 9980–9989 are searched in order by ValidateCPSServerPort; agent ports
        /// 9990–9999 feed the port combo box.
        /// </summary>
        private string[] cpsServerPortsReserve = { "9980", "9981", "9982", "9983", "9984", "9985", "9986", "9987", "9988", "9989" };
        private string[] cpsAgentPortReserve = { "9990", "9991", "9992", "9993", "9994", "9995", "9996", "9997", "9998", "9999" };


        /// <summary>
        /// Tracks whether the logon group is shown; lklAdvancedSetting_LinkClicked flips it.
        /// </summary>
        private bool Expand = false;

        private System.ComponentModel.IContainer components = null;
        private Label labelSm;
        private ComboBox comboBoxPort;
        private Label labelSmPort;
        private Button buttonRestartService;
        private Button buttonExitSm;
        private LinkLabel lklAdvancedSetting;
        private GroupBox groupLogon;
        private RadioButton radioUserAcc;
        private RadioButton radioLocalSys;
        private TextBox textAccount;
        private Button buttonSaveRestart;
        private TextBox textPassword;
        private Label labelPassword;


        public ServiceManager()
        {
            InitializeComponent();

            // Starts collapsed at the same height the link handler uses, so groupLogon (top at
            // 216) stays off-screen.
            this.Height = 235;
            // WebConfig.Start runs before any GetFieldValue or Update call below.
            WebConfig.Start();
            CurrentLang = WebConfig.GetFieldValue(WebConfig.IDCLANGUAGE);

            labelSm.Text = resService.GetString(STRLABELSM, CurrentLang);
            labelSmPort.Text = resService.GetString(STRLABELSMPORT, CurrentLang);

            buttonExitSm.Text = resService.GetString(STRBTNEXIT, CurrentLang);
            buttonRestartService.Text = resService.GetString(STRBTNRESTART, CurrentLang);
            
            this.Text = resService.GetString(STRTITLE,CurrentLang) ;
            lklAdvancedSetting.Text = resService.GetString(STRBTNADVSETTING, CurrentLang);
            groupLogon.Text = resService.GetString(STRGROUPLOGON, CurrentLang);
            radioLocalSys.Text = resService.GetString(STRRADIOLOCALSYS, CurrentLang); 
            radioUserAcc.Text = resService.GetString(STRRADIOACCOUNT, CurrentLang);
            labelPassword.Text = resService.GetString(STRLABELPWD, CurrentLang);
            buttonSaveRestart.Text = resService.GetString(STRBTNSAVEANDRESTART, CurrentLang);

            string[] cpsAgent = WebConfig.GetFieldValue(WebConfig.IDCAGENT).Split(IPSPLIT);

            // A malformed value is replaced with the loopback address and the default port, and
            // CurrentPort keeps DEFAULTPORT.
            if (cpsAgent.Length != 2)
            {
                string message = string.Empty;
                WebConfig.Update(WebConfig.IDCAGENT, IPADDRESS + IPSPLIT + CurrentPort, CurrentLang, ref message);
                LogManager.GetLogger("GUI_Logger").Error("[SM] Found wrong agent config [{0}].", WebConfig.GetFieldValue(WebConfig.IDCAGENT));
            }
            else
            {
                CurrentPort = cpsAgent[1];
            }

            
            // Drops the designer's fixed list so only ports passing the check below are offered.
            comboBoxPort.Items.Clear();
            

            // The current port is always listed even though the running service may hold it; other
            // ports appear only if they bind now. The current port's entry becomes the selection,
            // and if CurrentPort lies outside 9990–9999 nothing is selected.
            for (int i = 0; i < cpsAgentPortReserve.Length; i++)
            {
                if (cpsAgentPortReserve[i] != CurrentPort)
                {
                    if (IsPortFree(cpsAgentPortReserve[i]))
                    {
                        comboBoxPort.Items.Add(cpsAgentPortReserve[i]);
                    }
                }
                else
                {
                    comboBoxPort.Items.Add(cpsAgentPortReserve[i]);

                    comboBoxPort.SelectedIndex = comboBoxPort.Items.Count - 1;
                }
            }

            

            // Failure here is only logged; a missing node makes serviceNode null and InnerText
            // throws, which lands in this catch with CurrentService unchanged.
            try
            {
                XmlDocument initXml = new XmlDocument();
                initXml.Load(INITXML);

                XmlNode serviceNode = initXml.SelectSingleNode(XMLPATHSERVICE);
                CurrentService = serviceNode.InnerText;
            }
            catch (Exception ex)
            {
                LogManager.GetLogger("GUI_Logger").Error("[SM] load init.xml error [{0}].", ex.ToString());
            }

            // Read here and checked again by ValidateCPSServerPort during each restart.
            CurrentServerPort = WebConfig.GetFieldValue(WebConfig.IDCPORT);
           
        }

        private void buttonExitSm_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only when the selection differs from CurrentPort, meaning a
            // chosen port has not been applied; Cancel keeps the dialog open.
            if (comboBoxPort.SelectedItem != null && comboBoxPort.SelectedItem.ToString() != CurrentPort)
            {
                if (MessageBox.Show(this, resService.GetString(STREXITCONFIRM,CurrentLang), resService.GetString(STRTITLE,CurrentLang), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    Application.Exit();
            }
            else
            {
                Application.Exit();
            }
        }

        private void buttonRestartService_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // Controls are disabled for the synchronous restart; the catch repeats
                // UpdateStatus(false) so an exception does not leave them disabled.
                UpdateStatus(true);

                string message = string.Empty;
                // RestartService fills message with a resource key in both outcomes, so the same
                // GetString call serves the info and error dialogs.
                bool success = RestartService(ref message);

                UpdateStatus(false);

                if (success)
                {
                    MessageBox.Show(this, resService.GetString(message,CurrentLang), resService.GetString(STRTITLE,CurrentLang));
                }
                else
                {
                    MessageBox.Show(this, resService.GetString(message, CurrentLang), resService.GetString(STRTITLE, CurrentLang), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception ex)
            {
                UpdateStatus(false);
                MessageBox.Show(this, resService.GetString(STRSTARTERROR,CurrentLang) ,resService.GetString(STRTITLE,CurrentLang), MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogManager.GetLogger("GUI_Logger").Error("[SM] Restart Service error [{0}]", ex.ToString());
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Returns true only when StartService succeeds. message starts as STRSAVESUCCESS and keeps
        /// any key set by the port steps even when start succeeds; for example, picking 9995 after
        /// it became bound sets STRSELECTINVALIDPORT, leaves the port unchanged, restarts the
        /// service, and returns true.
        /// </summary>
        private bool RestartService(ref string message)
        {
            // With no selection, SelectedItem is null and this throws;
            // buttonRestartService_Click's catch then shows the start error.
            string selectedPort = comboBoxPort.SelectedItem.ToString();
            string oldPort = CurrentPort;
            bool ret = false;
            message = STRSAVESUCCESS;

            if (StopService())
            {
                // Checked after stopping so a port the service just released counts as free, e.g.
                // re-selecting the current port.
                if (IsPortFree(selectedPort))
                {
                    string updateConfigMessage = string.Empty;

                    if (WebConfig.Update(WebConfig.IDCAGENT,  IPADDRESS + IPSPLIT + selectedPort,CurrentLang, ref updateConfigMessage))
                    {
                        CurrentPort = selectedPort;
                    }
                    else
                    {
                        message = STRUPDATEFIELDERROR;
                    }
                    
                }
                else
                {
                    message = STRSELECTINVALIDPORT;
                }

                // Runs while the service is stopped, for the same reason the agent port is checked
                // after the stop.
                ValidateCPSServerPort();

                if (StartService(ref message))
                {
                    ret = true;
                }
                else
                {
                    // Rollback happens only when this call changed the port: config and
                    // CurrentPort go back to oldPort, and the error key from StartService stays.
                    if (oldPort != CurrentPort)
                    {
                        string updateConfigMessage = string.Empty;
                        WebConfig.Update(WebConfig.IDCAGENT, IPADDRESS + IPSPLIT + oldPort, CurrentLang, ref updateConfigMessage);
                        CurrentPort = oldPort;
                    }
                    
                }
            }
            else
            {
                // A service stopped before the failure is started again; the stop error is shown.
                StartService(ref message);
                message = STRSTOPERROR;
            }

            return ret;
        }

        /// <summary>
        /// Tests a port by briefly starting and stopping a TcpListener on the loopback address. A
        /// bind failure returns false silently, while a parse or range error is logged and also
        /// returns false.
        /// </summary>
        private bool IsPortFree(string port)
        {
            bool isPortFree = false;

            try
            {

                IPAddress ipAddress = IPAddress.Parse(IPADDRESS);
                // A non-numeric port makes Convert throw, and a value outside 0–65535 makes the
                // TcpListener constructor throw; the outer catch logs both.
                int iPort = Convert.ToInt32(port);

                TcpListener tcpListener = new TcpListener(ipAddress, iPort);

                try
                {
                    tcpListener.Start();
                    isPortFree = true;
                    tcpListener.Stop();
                }
                catch
                {
                }

            }
            catch (Exception ex)
            {
                LogManager.GetLogger("GUI_Logger").Error("[SM] Check Port[{0}] error [{1}]", port, ex.ToString());
            }

            return isPortFree;
        }

        /// <summary>
        /// Services that are not running are skipped. The first timeout or exception returns false,
        /// leaving later names untouched, and a name with no installed service makes Status throw,
        /// which is logged and returns false.
        /// </summary>
        private bool StopService()
        {
            string[] services = { CurrentService, CurrentService+LOCALSYSTEM };

            for (int i = 0; i < services.Length; i++)
            {
                try
                {
                    ServiceController controller = new ServiceController(services[i]);

                    if (controller.Status == ServiceControllerStatus.Running)
                    {
                        controller.Stop();

                        int retryCount = 0;
                        while (controller.Status != ServiceControllerStatus.Stopped)
                        {
                            Thread.Sleep(1000);
                            controller.Refresh();
                            retryCount++;

                            if (retryCount > RETRYCOUNT)
                            {
                                return false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogManager.GetLogger("GUI_Logger").Error("[SM] Stop Service [{0}] error [{1}]", services[i], ex.ToString());
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike StopService, every name is attempted even after a failure; ret ends false if any
        /// failed and message holds the key of the last failure.
        /// </summary>
        private bool StartService(ref string message)
        {
            bool ret = true;

            string[] services = { CurrentService, CurrentService + LOCALSYSTEM };

            for (int i = 0; i < services.Length; i++)
            {
                try
                {
                    ServiceController controller = new ServiceController(services[i]);

                    if (controller.Status == ServiceControllerStatus.Stopped || controller.Status == ServiceControllerStatus.StopPending)
                    {                        
                        controller.Start();

                        int retryCount = 0;
                        while (controller.Status != ServiceControllerStatus.Running)
                        {
                            Thread.Sleep(1000);
                            controller.Refresh();
                            retryCount++;
                            // On timeout only the wait loop ends; the next service name is still
                            // tried.
                            if (retryCount > RETRYCOUNT)
                            {
                                message = STRSTARTERROR;
                                ret = false;
                                break;
                            }
                        }
                    }
                }

                catch (System.InvalidOperationException ex)
                {
                    // ServiceController.Start wraps the native error in InvalidOperationException;
                    // native code 1069 selects the logon-failed key and any other case the generic
                    // start key.
                    Win32Exception win32Ex = ex.InnerException as Win32Exception;
                    if (win32Ex != null && win32Ex.NativeErrorCode == 1069)
                    {
                        message = STRLOGONFAILED;
                    }
                    else
                    {
                        message = STRSTARTERROR;
                    }
                    LogManager.GetLogger("GUI_Logger").Error("[SM] Start Service [{0}] error [{1}]", services[i], ex.ToString());
                    ret = false;
                }
                catch (Exception ex)
                {
                    message = STRSTARTERROR;
                    LogManager.GetLogger("GUI_Logger").Error("[SM] Start Service [{0}] error [{1}]", services[i], ex.ToString());
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Acts only when the configured server port cannot be bound. It then writes the first
        /// reserved port that binds and whose config update succeeds, e.g. 9989 busy and 9980 free
        /// gives 9980. With none usable, config and CurrentServerPort stay as they were.
        /// </summary>
        private void ValidateCPSServerPort()
        {
            if (!IsPortFree(CurrentServerPort))
            {
                for (int i = 0; i < cpsServerPortsReserve.Length; i++)
                {
                    if (IsPortFree(cpsServerPortsReserve[i]))
                    {
                        string message = string.Empty;

                        if (WebConfig.Update(WebConfig.IDCPORT, cpsServerPortsReserve[i], CurrentLang, ref message))
                        {
                            CurrentServerPort = cpsServerPortsReserve[i];
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// true disables the input controls and false enables them; layout is suspended so the
        /// batch of changes triggers one layout pass.
        /// </summary>
        private void UpdateStatus(bool status)
        {
            SuspendLayout();
            
            buttonRestartService.Enabled = !status;
            
            buttonExitSm.Enabled = !status;
            buttonSaveRestart.Enabled = !status;
            textAccount.Enabled = !status;
            textPassword.Enabled = !status;
            radioLocalSys.Enabled = !status;
            radioUserAcc.Enabled = !status;
            comboBoxPort.Enabled = !status; 
            labelPassword.Enabled = !status;

            ResumeLayout(false);
            PerformLayout();
        }

        private void lklAdvancedSetting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Expand = !Expand;

            if (Expand)
            {
                groupLogon.Visible = true;

                // 520 is tall enough to show groupLogon, which spans 216 to 463.
                Height = 520;
            }
            else
            {
                groupLogon.Visible = false;
                
                Height = 235;
            }
        }

        private void radioLocalSys_CheckedChanged(object sender, EventArgs e)
        {
            // Account and password apply only to a named account; the designer checks
            // radioUserAcc, so both start enabled.
            textAccount.Enabled = !radioLocalSys.Checked;
            textPassword.Enabled = !radioLocalSys.Checked;
        }

        private void buttonSaveRestart_Click(object sender, EventArgs e)
        {
            string arg = string.Empty;

            if (radioLocalSys.Checked)
            {
                // sc requires a space after "obj=" and "password="; LocalSystem takes an empty
                // quoted password.
                arg = "config " + CurrentService + " obj= localsystem password= \"\"";
            }
            else
            {
                string account = textAccount.Text.Trim();
                string password = textPassword.Text;
                Regex reg = new Regex(@"^[\w\W]+\\[\w\W]+$");

                if (string.IsNullOrEmpty(account))
                {
                    MessageBox.Show(this, resService.GetString(STRACCOUNTEMPTY, CurrentLang), resService.GetString(STRTITLE, CurrentLang), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else if(!reg.IsMatch(account))
                {
                    MessageBox.Show(this,resService.GetString(STRACCOUNTFORMATERROR,CurrentLang) , resService.GetString(STRTITLE,CurrentLang), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    // Both values go through QuoteArgument so spaces, quotes and backslashes
                    // survive command-line parsing.
                    arg = "config " + CurrentService + " obj= " + QuoteArgument(account) + " password= " + QuoteArgument(password);
                }

            }

            string message = string.Empty;
            if (!ChangeServiceConfig(arg,ref message))
            {
               
                MessageBox.Show(this, resService.GetString(message, CurrentLang), resService.GetString(STRTITLE, CurrentLang), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Runs the whole restart handler, so the new logon takes effect and the currently
            // selected port is applied too.
            buttonRestartService.PerformClick();
        }

        /// <summary>
        /// Escapes per Windows command-line rules: backslashes before a quote are doubled and the
        /// quote escaped, and trailing backslashes are doubled so they do not escape the closing
        /// quote. Example: a"b becomes "a\"b", and dir\ becomes "dir\\".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }

        /// <summary>
        /// Runs sc with the given arguments and judges the outcome only from standard output.
        /// Output is read before WaitForExit so a full pipe cannot block the child. message
        /// receives a resource key for the caller's dialog.
        /// </summary>
        protected bool ChangeServiceConfig(string arg,ref string message)
        {
            Process proc = new Process();

            proc.StartInfo.FileName = "sc";
            proc.StartInfo.Arguments = arg;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.RedirectStandardError = true;
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            proc.Start();


            string output = proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();
            proc.Close();
            proc.Dispose();

            // The lookahead can match zero characters, so the pattern finds the first run of
            // digits anywhere in the output; any digits at all count as failure.
            Regex reg = new Regex(@"(?=[^0-9]*)[0-9]+"
                                , RegexOptions.Multiline);
            Match m = reg.Match(output);
            if (m.Success)
            {
                // 1057 selects the account-not-exist key; any other number gives the generic
                // change-account key.
                if (m.Value == "1057")
                {
                    message = STRACCOUNTNOTEXIST;
                    LogManager.GetLogger("GUI_Logger").Error("[SM] Change Service Log on :[{0}]", output);
                }
                else
                {
                    message = STRCHANGEACCOUNTERROR;
                    LogManager.GetLogger("GUI_Logger").Error("[SM] Change Service Log on error [{0}]", output);
                }
                return false;
            }
            else
            {
                message = STRSAVESUCCESS;
                return true;
            }

           
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the designer defaults; the constructor later replaces the visible texts with
        /// localized strings and rebuilds the combo items.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceManager));
            this.labelSm = new System.Windows.Forms.Label();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.labelSmPort = new System.Windows.Forms.Label();
            this.buttonRestartService = new System.Windows.Forms.Button();
            this.buttonExitSm = new System.Windows.Forms.Button();
            this.lklAdvancedSetting = new System.Windows.Forms.LinkLabel();
            this.groupLogon = new System.Windows.Forms.GroupBox();
            this.textPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.buttonSaveRestart = new System.Windows.Forms.Button();
            this.textAccount = new System.Windows.Forms.TextBox();
            this.radioUserAcc = new System.Windows.Forms.RadioButton();
            this.radioLocalSys = new System.Windows.Forms.RadioButton();
            this.groupLogon.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSm
            // 
            this.labelSm.Location = new System.Drawing.Point(12, 9);
            this.labelSm.Name = "labelSm";
            this.labelSm.Size = new System.Drawing.Size(434, 40);
            this.labelSm.TabIndex = 0;
            this.labelSm.Text = "You can select one CPS Service port and click button Restart Service to reset it.";
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPort.FormattingEnabled = true;
            this.comboBoxPort.Items.AddRange(new object[] {
            "9990",
            "9991",
            "9992",
            "9993",
            "9994",
            "9995",
            "9996",
            "9997",
            "9998",
            "9999"});
            this.comboBoxPort.Location = new System.Drawing.Point(232, 58);
            this.comboBoxPort.MaxDropDownItems = 10;
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(180, 21);
            this.comboBoxPort.TabIndex = 1;
            // 
            // labelSmPort
            // 
            this.labelSmPort.Location = new System.Drawing.Point(12, 61);
            this.labelSmPort.Name = "labelSmPort";
            this.labelSmPort.Size = new System.Drawing.Size(200, 40);
            this.labelSmPort.TabIndex = 2;
            this.labelSmPort.Text = "CPS Service Port Number";
            // 
            // buttonRestartService
            // 
            this.buttonRestartService.AutoSize = true;
            this.buttonRestartService.Location = new System.Drawing.Point(15, 110);
            this.buttonRestartService.Name = "buttonRestartService";
            this.buttonRestartService.Size = new System.Drawing.Size(150, 30);
            this.buttonRestartService.TabIndex = 2;
            this.buttonRestartService.Text = "Restart CPS Service";
            this.buttonRestartService.UseVisualStyleBackColor = true;
            this.buttonRestartService.Click += new System.EventHandler(this.buttonRestartService_Click);
            // 
            // buttonExitSm
            // 
            this.buttonExitSm.AutoSize = true;
            this.buttonExitSm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonExitSm.Location = new System.Drawing.Point(262, 110);
            this.buttonExitSm.Name = "buttonExitSm";
            this.buttonExitSm.Size = new System.Drawing.Size(150, 30);
            this.buttonExitSm.TabIndex = 3;
            this.buttonExitSm.Text = "Exit";
            this.buttonExitSm.UseVisualStyleBackColor = true;
            this.buttonExitSm.Click += new System.EventHandler(this.buttonExitSm_Click);
            // 
            // lklAdvancedSetting
            // 
            this.lklAdvancedSetting.AutoSize = true;
            this.lklAdvancedSetting.Location = new System.Drawing.Point(12, 167);
            this.lklAdvancedSetting.Name = "lklAdvancedSetting";
            this.lklAdvancedSetting.Size = new System.Drawing.Size(97, 13);
            this.lklAdvancedSetting.TabIndex = 4;
            this.lklAdvancedSetting.TabStop = true;
            this.lklAdvancedSetting.Text = "Advanced Settings";
            this.lklAdvancedSetting.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklAdvancedSetting_LinkClicked);
            // 
            // groupLogon
            // 
            this.groupLogon.Controls.Add(this.textPassword);
            this.groupLogon.Controls.Add(this.labelPassword);
            this.groupLogon.Controls.Add(this.buttonSaveRestart);
            this.groupLogon.Controls.Add(this.textAccount);
            this.groupLogon.Controls.Add(this.radioUserAcc);
            this.groupLogon.Controls.Add(this.radioLocalSys);
            this.groupLogon.Location = new System.Drawing.Point(15, 216);
            this.groupLogon.Name = "groupLogon";
            this.groupLogon.Size = new System.Drawing.Size(397, 247);
            this.groupLogon.TabIndex = 5;
            this.groupLogon.TabStop = false;
            this.groupLogon.Text = "Log on as";
            this.groupLogon.Visible = false;
            // 
            // textPassword
            // 
            this.textPassword.Location = new System.Drawing.Point(48, 161);
            this.textPassword.Name = "textPassword";
            this.textPassword.Size = new System.Drawing.Size(216, 20);
            this.textPassword.TabIndex = 9;
            this.textPassword.UseSystemPasswordChar = true;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(45, 134);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 9;
            this.labelPassword.Text = "Password:";
            // 
            // buttonSaveRestart
            // 
            this.buttonSaveRestart.AutoSize = true;
            this.buttonSaveRestart.Location = new System.Drawing.Point(48, 200);
            this.buttonSaveRestart.Name = "buttonSaveRestart";
            this.buttonSaveRestart.Size = new System.Drawing.Size(150, 30);
            this.buttonSaveRestart.TabIndex = 10;
            this.buttonSaveRestart.Text = "Save and Restart";
            this.buttonSaveRestart.UseVisualStyleBackColor = true;
            this.buttonSaveRestart.Click += new System.EventHandler(this.buttonSaveRestart_Click);
            // 
            // textAccount
            // 
            this.textAccount.Location = new System.Drawing.Point(48, 102);
            this.textAccount.Name = "textAccount";
            this.textAccount.Size = new System.Drawing.Size(216, 20);
            this.textAccount.TabIndex = 8;
            // 
            // radioUserAcc
            // 
            this.radioUserAcc.AutoSize = true;
            this.radioUserAcc.Checked = true;
            this.radioUserAcc.Location = new System.Drawing.Point(28, 79);
            this.radioUserAcc.Name = "radioUserAcc";
            this.radioUserAcc.Size = new System.Drawing.Size(90, 17);
            this.radioUserAcc.TabIndex = 7;
            this.radioUserAcc.TabStop = true;
            this.radioUserAcc.Text = "This account:";
            this.radioUserAcc.UseVisualStyleBackColor = true;
            // 
            // radioLocalSys
            // 
            this.radioLocalSys.AutoSize = true;
            this.radioLocalSys.Location = new System.Drawing.Point(28, 38);
            this.radioLocalSys.Name = "radioLocalSys";
            this.radioLocalSys.Size = new System.Drawing.Size(130, 17);
            this.radioLocalSys.TabIndex = 6;
            this.radioLocalSys.Text = "Local System account";
            this.radioLocalSys.UseVisualStyleBackColor = true;
            this.radioLocalSys.CheckedChanged += new System.EventHandler(this.radioLocalSys_CheckedChanged);
            // 
            // ServiceManager
            // 
            this.AcceptButton = this.buttonRestartService;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonExitSm;
            this.ClientSize = new System.Drawing.Size(428, 492);
            this.ControlBox = false;
            this.Controls.Add(this.groupLogon);
            this.Controls.Add(this.lklAdvancedSetting);
            this.Controls.Add(this.buttonExitSm);
            this.Controls.Add(this.buttonRestartService);
            this.Controls.Add(this.labelSmPort);
            this.Controls.Add(this.comboBoxPort);
            this.Controls.Add(this.labelSm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServiceManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Service Manager";
            this.groupLogon.ResumeLayout(false);
            this.groupLogon.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
