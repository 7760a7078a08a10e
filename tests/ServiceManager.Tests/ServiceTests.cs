/*
 * Runs restart and logon changes through the dialog against services kept as files and an sc
 * command found on PATH. A static constructor points both the service folder variable and PATH at
 * test folders once. Each test gets a fresh config and fresh service files, then presses Enter or
 * the save button and compares the message-box text with the language text. Afterwards it reads
 * the config XML and the service files, whose first line is the status and whose second line is
 * the logon account sc recorded.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace CMT.Web.ServiceManager.Tests
{
    /// <summary>
    /// Restart and logon change against the stand-in services and sc in stubs/.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// This folder sits beside data; ServiceController reads SERVICEMANAGER_SERVICES when it is
        /// constructed and falls back to services in the current directory.
        /// </summary>
        private static readonly string Services = Path.Combine(FormDriver.Data, "..", "services");
        private static readonly string[] Names = { "WebCPSService", "WebCPSServiceLocalSystem" };

        /// <summary>
        /// Runs once before any test, so every ServiceController the dialog creates sees these
        /// variables.
        /// </summary>
        static ServiceTests()
        {
            Environment.SetEnvironmentVariable("SERVICEMANAGER_SERVICES", Services);
            // Goes five levels up from the test binaries to the stubs folder and puts it first on
            // PATH, so its sc is found ahead of any other.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with the default config
        /// and both services Running.
        /// </summary>
        public ServiceTests()
        {
            FormDriver.WriteConfig("Fen_us", "127.0.0.1:9998", "9989");
            if (Directory.Exists(Services))
            {
                Directory.Delete(Services, true);
            }
            Directory.CreateDirectory(Services);
            foreach (string name in Names)
            {
                File.WriteAllText(Path.Combine(Services, name), "Running\n");
                // Backdating by an hour lets a test detect a rewrite, a stop or start, by a write
                // time within the last minute.
                File.SetLastWriteTime(Path.Combine(Services, name), DateTime.Now.AddHours(-1));
            }
        }

        /// <summary>
        /// Index 0 is the status word; index 1 exists only once a logon account has been recorded.
        /// </summary>
        private static string[] Service(string name)
        {
            return File.ReadAllLines(Path.Combine(Services, name));
        }

        /// <summary>
        /// Selects the port, presses Enter through ProcessDialogKey and answers OK, returning the
        /// shown message text or null when no box appeared.
        /// </summary>
        private static string Restart(ServiceManager form, string port)
        {
            FormDriver.Get<ComboBox>(form, "comboBoxPort").SelectedItem = port;
            return FormDriver.AnswerMessageBox(DialogResult.OK, () => FormDriver.Call(form, "ProcessDialogKey", Keys.Enter));
        }

        [Fact]
        public void RestartSavesTheFreePortAndMovesAHeldServerPort()
        {
            // Both 9989, the configured server port, and 9980 are held; the test expects the saved
            // server port to move to 9981.
            TcpListener[] held = { new TcpListener(IPAddress.Loopback, 9989), new TcpListener(IPAddress.Loopback, 9980) };
            Array.ForEach(held, l => l.Start());
            try
            {
                FormDriver.WithDialog(form => Assert.Equal(FormDriver.Text("TSmSaveSuccess"), Restart(form, "9990")));
            }
            finally
            {
                Array.ForEach(held, l => l.Stop());
            }
            string config = File.ReadAllText(FormDriver.ConfigFile);
            Assert.Contains("<IDCAGENT>127.0.0.1:9990</IDCAGENT>", config);
            Assert.Contains("<IDCPORT>9981</IDCPORT>", config);
            foreach (string name in Names)
            {
                Assert.Equal("Running", Service(name)[0]);
                // A fresh write time together with Running shows each service file was rewritten
                // by a stop and start.
                Assert.True(File.GetLastWriteTime(Path.Combine(Services, name)) > DateTime.Now.AddMinutes(-1));
            }
        }

        [Fact]
        public void RestartWithATakenPortKeepsTheOldSetting()
        {
            FormDriver.WithDialog(form =>
            {
                // Taken only after the dialog opened, so 9990 is still listed but is expected to
                // fail the check on restart.
                TcpListener taken = new TcpListener(IPAddress.Loopback, 9990);
                taken.Start();
                try
                {
                    Assert.Equal(FormDriver.Text("TSmSelectInvalidPort"), Restart(form, "9990"));
                }
                finally
                {
                    taken.Stop();
                }
            });
            Assert.Contains("<IDCAGENT>127.0.0.1:9998</IDCAGENT>", File.ReadAllText(FormDriver.ConfigFile));
            // The agent setting is unchanged, yet the first service's file was still rewritten.
            Assert.True(File.GetLastWriteTime(Path.Combine(Services, Names[0])) > DateTime.Now.AddMinutes(-1));
        }

        [Fact]
        public void RestartOfAServiceThatIsNotInstalledAnswersTheStopError()
        {
            // Without its file, ServiceController.Status throws InvalidOperationException for this
            // service, which the dialog is expected to report as the stop error.
            File.Delete(Path.Combine(Services, Names[1]));
            FormDriver.WithDialog(form => Assert.Equal(FormDriver.Text("TErrStopError"), Restart(form, "9998")));
        }

        [Fact]
        public void RestartWithNoPortSelectedAnswersTheErrorAndEnablesTheDialogAgain()
        {
            // 8080 is not in the port list, so nothing is selected and Restart passes a null item.
            FormDriver.WriteConfig("Fen_us", "127.0.0.1:8080", "9989");
            FormDriver.WithDialog(form =>
            {
                Assert.Equal(FormDriver.Text("TErrGuiData"), Restart(form, null));
                // After the error the dialog must be usable again, shown by the Exit button being
                // enabled.
                Assert.True(FormDriver.Get<Button>(form, "buttonExitSm").Enabled);
            });
        }

        /// <summary>
        /// Local system records localsystem and a valid domain account is recorded as typed; each
        /// rejected account leaves the file without a second line.
        /// </summary>
        [Theory]
        [InlineData(true, "", "TSmSaveSuccess", "localsystem")]
        [InlineData(false, "WORKGROUP\\root", "TSmSaveSuccess", "WORKGROUP\\root")]
        [InlineData(false, "WORKGROUP\\nosuchuser", "TErrAccountNotExist", null)]
        [InlineData(false, " ", "TErrAccountEmpty", null)]
        [InlineData(false, "root", "TErrDomainAccountFormatError", null)]
        public void SaveAndRestartChangesTheLogonThroughSc(bool localSystem, string account, string answer, string recorded)
        {
            FormDriver.WithDialog(form =>
            {
                // The link opens the logon group first, so the account controls are in use for the
                // save.
                FormDriver.Call(form, "lklAdvancedSetting_LinkClicked", null, null);
                FormDriver.Get<RadioButton>(form, "radioLocalSys").Checked = localSystem;
                FormDriver.Get<TextBox>(form, "textAccount").Text = account;
                FormDriver.Get<TextBox>(form, "textPassword").Text = "secret";
                Assert.Equal(FormDriver.Text(answer), FormDriver.AnswerMessageBox(DialogResult.OK, () => FormDriver.Get<Button>(form, "buttonSaveRestart").PerformClick()));
            });
            string[] service = Service(Names[0]);
            // Each file starts as the single line Running, so a missing second line means sc
            // recorded nothing.
            Assert.Equal(recorded, service.Length > 1 ? service[1] : null);
        }
    }
}
