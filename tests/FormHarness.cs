/*
 * Runs the reader window in the test process on a temp folder of reader subfolders named by
 * EREVEALER_READERS, where InsertCard and RemoveCard add and delete card.txt. Open creates and
 * shows the form and counts the runs of its three background workers. Pump keeps the test thread's
 * message loop turning so the form's events and the message-box timer run, and WaitIdle uses Pump
 * to wait for the workers. The page path and Settings are shared by every harness, so the
 * attribute below runs tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GALBENO.SELRODEX.Smartcard.eRevealer.Gcc;
using GALBENO.SELRODEX.Smartcard.eRevealer.Properties;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs SCViewverForm as Main does, on a readers folder of its own: pumps the test thread's
    /// messages, answers message boxes (keeping their texts) and drops or takes card files.
    /// </summary>
    public sealed class FormHarness : IDisposable
    {
        /// <summary>
        /// The tests expect the form's page at this fixed path; the constructor deletes it so that
        /// Page never returns a previous test's page.
        /// </summary>
        public static readonly string HtmlPage = Path.Combine(Path.GetTempPath(), "eRevealer.html");
        /// <summary>
        /// Each harness gets its own folder, and each subfolder made from readerNames is one
        /// reader.
        /// </summary>
        public readonly string Readers = Path.Combine(Path.GetTempPath(), "readers-" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Messages = new List<string>();
        public SCViewverForm Form;
        private static readonly string[] Workers = { "smartCardManagerWorker", "bidValidationWorker", "serverValidationWorker" };
        /// <summary>
        /// Counts workers whose DoWork has begun and whose completion handler has not yet run;
        /// DoWork runs on pool threads, hence Interlocked.
        /// </summary>
        private int running;
        /// <summary>
        /// A Windows Forms timer ticks only while this thread pumps messages, as in Pump.
        /// </summary>
        private readonly System.Windows.Forms.Timer boxCloser = new System.Windows.Forms.Timer { Interval = 100 };

        public FormHarness(params string[] readerNames)
        {
            Directory.CreateDirectory(Readers);
            foreach (string reader in readerNames) Directory.CreateDirectory(Path.Combine(Readers, reader));
            Environment.SetEnvironmentVariable("EREVEALER_READERS", Readers);
            // Reload drops settings a previous test changed in memory; the server addresses are
            // then pointed at the shared fixture.
            Settings.Default.Reload();
            Settings.Default.RunningMode = "public";
            Settings.Default.CardValidationServerAddress = ValidationServerFixture.Address + "/BIDCSNValidatorService";
            Settings.Default.CardStatusServerAddress = ValidationServerFixture.Address + "/api/v2";
            boxCloser.Tick += (sender, e) =>
            {
                // ToArray copies the matches first, since closing a box changes
                // Application.OpenForms while it is enumerated; the text comes from a private
                // field of the box's form.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            boxCloser.Start();
            if (File.Exists(HtmlPage)) File.Delete(HtmlPage);
        }

        public SCViewverForm Open()
        {
            Form = new SCViewverForm();
            // Under the test runner the executable's folder is the runner's: the XSLT is beside this assembly.
            Set("xsltFilePath", Path.Combine(Path.GetDirectoryName(typeof(FormHarness).Assembly.Location), "html", "SCTransform-V01.xslt"));
            foreach (string name in Workers)
            {
                // Added after the form's own handlers, so these run when the form's have finished.
                Get<BackgroundWorker>(name).DoWork += (sender, e) => Interlocked.Increment(ref running);
                Get<BackgroundWorker>(name).RunWorkerCompleted += (sender, e) => Interlocked.Decrement(ref running);
            }
            Form.Show();
            Pump(() => Form.Visible);
            return Form;
        }

        public T Get<T>(string field)
        {
            return (T)typeof(SCViewverForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(Form);
        }

        public void Set(string field, object value)
        {
            typeof(SCViewverForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(SCViewverForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
        }

        public string StatusText => Get<Label>("uxValidationOperationStatusLabel").Text;

        public string Page => File.Exists(HtmlPage) ? File.ReadAllText(HtmlPage) : "";

        /// <summary>
        /// Processes the test thread's messages until the condition holds; false after 15 s.
        /// </summary>
        public bool Pump(Func<bool> until, int milliseconds = 15000)
        {
            // With the default 15000 ms and 20 ms sleeps, the condition is checked at most about
            // 750 times; it is checked before the deadline, so a condition that is already true
            // returns at once.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!until())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Application.DoEvents();
            return true;
        }

        /// <summary>
        /// Waits until the form's workers, with their completion handlers, are done.
        /// </summary>
        public bool WaitIdle()
        {
            // The pause lets a worker that was just started reach its DoWork, where running is
            // raised, before both running and IsBusy are checked.
            Thread.Sleep(300);
            return Pump(() => running == 0 && Workers.All(name => !Get<BackgroundWorker>(name).IsBusy));
        }

        /// <summary>
        /// Puts a card into a reader: photo and signature first, the card file last, in one move.
        /// </summary>
        public void InsertCard(string reader, string country, string idNumber, string serial, string englishName, string atr = "3B6800000073C84013009000")
        {
            string folder = Path.Combine(Readers, reader);
            // The images are written before the card file appears, so a read started by it finds
            // them; SmartcardData.Load reads them only if they exist.
            File.WriteAllBytes(Path.Combine(folder, "photo.jpg"), new byte[] { 0xFF, 0xD8, 1, 2, 3 });
            File.WriteAllBytes(Path.Combine(folder, "signature.jpg"), new byte[] { 0xFF, 0xD8, 4, 5, 6 });
            string card = Path.Combine(folder, "card.tmp");
            File.WriteAllLines(card, new[] { "ATR=" + atr, "CardCountry=" + country, "IdNumber=" + idNumber, "CardSerialNumber=" + serial,
                "EnglishFullName=" + englishName, "ArabicFullName=اسم", "Gender=M", "NationalityCode=" + country, "BirthDate=01/01/1985",
                "CardIssueDate=01/01/2020", "CardexpiryDate=01/01/2030", "PassportNumber=P123", "OccupationEnglish=Engineer" });
            // Writing card.tmp and then renaming it makes card.txt appear complete, with every
            // line in the Key=Value form ReadCardFile splits.
            File.Move(card, Path.Combine(folder, "card.txt"));
        }

        public void RemoveCard(string reader)
        {
            File.Delete(Path.Combine(Readers, reader, "card.txt"));
        }

        public void Dispose()
        {
            boxCloser.Dispose();
            if (Form != null)
            {
                // Card events are turned off first so that no new read starts, running reads are
                // waited for, and the folder is deleted last, after the form is gone.
                Get<GALBENO.SELRODEX.Smartcard.IDCardManager.CardManager>("smartCardManager")?.DisableSmartcardEvents();
                WaitIdle();
                Get<NotifyIcon>("uxERevealerGreenNotifyIcon").Visible = false; // Mono's balloon tip outlives the form otherwise
                Form.Dispose();
            }
            Directory.Delete(Readers, true);
        }
    }
}
