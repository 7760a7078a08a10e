using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Motorola.CommonTool.ResourceManager;
using Xunit;

// The tests bind ports and write the data files, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CMT.Web.ServiceManager.Tests
{
    /// <summary>
    /// Opens the real dialog on a UI thread of its own and reaches its private controls and handlers.
    /// </summary>
    static class FormDriver
    {
        public static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "data");
        public static readonly string ConfigFile = Path.Combine(Data, "config", "webconfig.xml");

        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// The runner names the test folder without the closing separator that a program's own
        /// folder has, and the dialog appends its relative path to it: Mono's setup is given one.
        /// </summary>
        static FormDriver()
        {
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", Private).GetValue(AppDomain.CurrentDomain);
            setup.ApplicationBase += Path.DirectorySeparatorChar;
        }

        public static void WriteConfig(string language, string agent, string serverPort)
        {
            File.WriteAllText(ConfigFile, string.Format("<webconfig><IDCLANGUAGE>{0}</IDCLANGUAGE><IDCAGENT>{1}</IDCAGENT><IDCPORT>{2}</IDCPORT></webconfig>", language, agent, serverPort));
        }

        /// <summary>
        /// Runs the body with the dialog shown, on a new STA thread as the program's own.
        /// </summary>
        public static void WithDialog(Action<ServiceManager> body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    using (ServiceManager form = new ServiceManager())
                    {
                        form.Show();
                        Application.DoEvents();
                        body(form);
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static string Text(string key)
        {
            return ResourceServiceSingleton.LanguageResource().GetString(key, "Fen_us");
        }

        public static T Get<T>(ServiceManager form, string field)
        {
            return (T)typeof(ServiceManager).GetField(field, Private).GetValue(form);
        }

        public static object Call(ServiceManager form, string method, params object[] args)
        {
            return typeof(ServiceManager).GetMethod(method, Private).Invoke(form, args);
        }

        /// <summary>
        /// Runs the action, answers the message box it shows and returns the box's text (null when
        /// none was shown).
        /// </summary>
        public static string AnswerMessageBox(DialogResult answer, Action action)
        {
            string text = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box != null)
                    {
                        timer.Stop();
                        text = (string)box.GetType().GetField("msgbox_text", Private).GetValue(box);
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return text;
        }
    }
}
