/*
 * Checks the service manager dialog's startup and controls through FormDriver. Each test first
 * writes the config XML (language, agent, server port), then opens the real dialog on its own UI
 * thread and reads or drives private controls by field name. Files written inside a test, the
 * config and the log, are checked after the dialog has closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace CMT.Web.ServiceManager.Tests
{
    public class DialogTests
    {
        [Fact]
        public void OpensWithLanguageTextsFreePortsAndRepairedAgentSetting()
        {
            // A language of its own with three keys proves that these texts are read from
            // data\language and not built into the form.
            File.WriteAllText(Path.Combine(FormDriver.Data, "language", "Ftest.xml"),
                "<language><string key=\"TSmTitle\">Title from file</string><string key=\"TSmTip\">Tip from file</string><string key=\"TSmRestartService\">Restart from file</string></language>");
            FormDriver.WriteConfig("Ftest", "9998", "9989");
            string log = Path.Combine(FormDriver.Data, "log", "GUI_Logger.log");
            // Deleted first so the final check sees only entries written by this run.
            File.Delete(log);
            // Holding 9993 on loopback makes it busy, so the dialog's port list is expected to
            // leave it out while the free 9990 stays.
            TcpListener held = new TcpListener(IPAddress.Loopback, 9993);
            held.Start();
            try
            {
                FormDriver.WithDialog(form =>
                {
                    Assert.Equal("Title from file", form.Text);
                    Assert.Equal("Tip from file", FormDriver.Get<Label>(form, "labelSm").Text);
                    Assert.Equal("Restart from file", FormDriver.Get<Button>(form, "buttonRestartService").Text);
                    ComboBox ports = FormDriver.Get<ComboBox>(form, "comboBoxPort");
                    Assert.Equal("9998", ports.SelectedItem);
                    Assert.Contains("9990", ports.Items.Cast<object>());
                    Assert.DoesNotContain("9993", ports.Items.Cast<object>());
                });
            }
            finally
            {
                // Stopped in finally so the port is freed even when an assertion fails, leaving it
                // bindable for later tests.
                held.Stop();
            }
            // Read after the dialog is gone: the repaired agent value must already have been saved
            // to the config file.
            Assert.Contains("<IDCAGENT>127.0.0.1:9998</IDCAGENT>", File.ReadAllText(FormDriver.ConfigFile));
            Assert.Contains("[SM] Found wrong agent config [127.0.0.1:9998].", File.ReadAllText(log));
        }

        [Fact]
        public void AdvancedSettingsLinkTogglesTheLogonGroup()
        {
            FormDriver.WriteConfig("Fen_us", "127.0.0.1:9998", "9989");
            FormDriver.WithDialog(form =>
            {
                GroupBox group = FormDriver.Get<GroupBox>(form, "groupLogon");
                // The handler is invoked directly with a null sender and args; each call flips the
                // logon group, and the form height follows it, 520 when shown and 235 when hidden.
                FormDriver.Call(form, "lklAdvancedSetting_LinkClicked", null, null);
                Assert.True(group.Visible);
                Assert.Equal(520, form.Height);
                FormDriver.Call(form, "lklAdvancedSetting_LinkClicked", null, null);
                Assert.False(group.Visible);
                Assert.Equal(235, form.Height);
            });
        }

        [Fact]
        public void LocalSystemDisablesTheAccountBoxes()
        {
            FormDriver.WriteConfig("Fen_us", "127.0.0.1:9998", "9989");
            FormDriver.WithDialog(form =>
            {
                // Setting Checked raises the radio buttons' change events, which enable or disable
                // both account boxes.
                FormDriver.Get<RadioButton>(form, "radioLocalSys").Checked = true;
                Assert.False(FormDriver.Get<TextBox>(form, "textAccount").Enabled);
                Assert.False(FormDriver.Get<TextBox>(form, "textPassword").Enabled);
                FormDriver.Get<RadioButton>(form, "radioUserAcc").Checked = true;
                Assert.True(FormDriver.Get<TextBox>(form, "textAccount").Enabled);
                Assert.True(FormDriver.Get<TextBox>(form, "textPassword").Enabled);
            });
        }

        [Fact]
        public void ExitAsksOnlyWhenAnotherPortIsSelected()
        {
            FormDriver.WriteConfig("Fen_us", "127.0.0.1:9998", "9989");
            FormDriver.WithDialog(form =>
            {
                FormDriver.Get<ComboBox>(form, "comboBoxPort").SelectedItem = "9990";
                // A port other than the configured 9998 makes Exit ask for confirmation; answering
                // Cancel must leave the form open.
                string asked = FormDriver.AnswerMessageBox(DialogResult.Cancel, () => FormDriver.Get<Button>(form, "buttonExitSm").PerformClick());
                Assert.Equal(FormDriver.Text("TSmExitConfirm"), asked);
                Assert.True(form.Visible);

                FormDriver.Get<ComboBox>(form, "comboBoxPort").SelectedItem = "9998";
                // With the configured port selected again, Esc closes without any message box, so
                // AnswerMessageBox returns null.
                Assert.Null(FormDriver.AnswerMessageBox(DialogResult.Cancel, () => FormDriver.Call(form, "ProcessDialogKey", Keys.Escape)));
                Assert.True(form.IsDisposed);
            });

            // A configured port outside the reserve list leaves nothing selected: Esc still exits.
            FormDriver.WriteConfig("Fen_us", "127.0.0.1:8080", "9989");
            // With 8080 configured, no port in the list is selected, and Esc still closes the
            // dialog without asking.
            FormDriver.WithDialog(form =>
            {
                Assert.Null(FormDriver.AnswerMessageBox(DialogResult.Cancel, () => FormDriver.Call(form, "ProcessDialogKey", Keys.Escape)));
                Assert.True(form.IsDisposed);
            });
        }
    }
}
