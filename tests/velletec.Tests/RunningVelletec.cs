using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace velletec.Tests
{
    /// <summary>
    /// Runs velletec's Program.Main on a UI thread of its own, as the program starts, and closes it
    /// again together with the obtenia it starts when there is no licence.
    /// </summary>
    public sealed class RunningVelletec : IDisposable
    {
        private readonly Thread ui;

        public RunningVelletec(params string[] args)
        {
            Program.mainForm = null;
            Program.closeWithoutAsking = false;
            ui = new Thread(() => Run(args));
            ui.SetApartmentState(ApartmentState.STA);
            // Mono's message loop at times sleeps on after the main window has gone; it must not
            // keep the test run alive.
            ui.IsBackground = true;
            ui.Start();
            for (int i = 0; i < 200 && (Program.mainForm == null || !Program.mainForm.IsHandleCreated || !Ui(() => Program.mainForm.Visible)); i++)
            {
                Thread.Sleep(100);
            }
            Ui(() => Program.mainForm.Visible);
        }

        public static void Run(params string[] args)
        {
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        public T Ui<T>(Func<T> read)
        {
            return (T)Program.mainForm.Invoke(read);
        }

        public void Later(Action act)
        {
            Program.mainForm.BeginInvoke(act);
        }

        /// <summary>
        /// A field of the owner's class or of one of its base classes.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Polls on the UI thread until the condition holds or about ten seconds have passed.
        /// </summary>
        public bool WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100; i++)
            {
                if (Ui(condition))
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        public void Dispose()
        {
            Program.closeWithoutAsking = true;
            Later(() => Program.mainForm.Close());
            ui.Join(10000);
            KillObtenia();
        }

        public static void KillObtenia()
        {
            foreach (Process process in Process.GetProcesses())
            {
                string commandLine = Path.Combine("/proc", process.Id.ToString(), "cmdline");
                if (File.Exists(commandLine) && File.ReadAllText(commandLine).Contains("obtenia.exe"))
                {
                    process.Kill();
                }
            }
        }
    }
}
