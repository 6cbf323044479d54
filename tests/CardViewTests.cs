/*
 * Tests the reader window end to end through FormHarness. Reader folders and Settings are set up
 * before Open, and card files are then inserted or removed. Results are read from the written HTML
 * page, from controls found by field name, from the status label and from the texts of the message
 * boxes the harness closed. The last test calls SeralizeObject and XSLTTransformer directly to
 * check the rendered rows.
 */
using System;
using System.Linq;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using GALBENO.SELRODEX.Smartcard.eRevealer.Gcc.ViewGenerator;
using GALBENO.SELRODEX.Smartcard.eRevealer.Properties;
using GALBENO.SELRODEX.Smartcard.IDCardManager;
using Xunit;

namespace Tests
{
    public class CardViewTests
    {
        [Fact]
        public void StartListsTheReadersAndReportsTheSelectedOne()
        {
            // With two reader folders, the form is expected to list them after an Auto Detect
            // entry and to pick the first on start.
            using (FormHarness run = new FormHarness("Reader A", "Reader B"))
            {
                run.Open();
                Assert.Equal("Using Reader Reader A", run.StatusText);
                ToolStripComboBox readers = run.Get<ToolStripComboBox>("uxAvaliableReadersListToolStripComboBox");
                Assert.Equal(new object[] { "Auto Detect", "Reader A", "Reader B" }, readers.Items.Cast<object>());
                // Index 2 is the second reader, since index 0 is Auto Detect; the status label is
                // expected to change at once, without pumping.
                readers.SelectedIndex = 2;
                Assert.Equal("Using Reader Reader B", run.StatusText);
                Assert.True(run.Get<Button>("uxReadSmartCardButton").Enabled);
            }
        }

        [Fact]
        public void StartWithoutReadersWarnsAndStillOpens()
        {
            // With no reader folders at all, the warning is expected as a message box, which the
            // harness's timer closes and records, so the form still becomes visible.
            using (FormHarness run = new FormHarness())
            {
                run.Open();
                Assert.Contains("No PC/SC Smartcard reader found on the system.", run.Messages);
                Assert.True(run.Form.Visible);
            }
        }

        [Fact]
        public void KioskModeHidesButtonsAndMenuAndDropsKeepDataView()
        {
            using (FormHarness run = new FormHarness("Reader A"))
            {
                // Settings are changed after the harness constructor has reloaded them and before
                // Open, so the form reads these values while starting and the next test starts
                // from the stored ones again.
                Settings.Default.KioskMode = 2;
                Settings.Default.KeepDataViewDisplayed = true;
                run.Open();
                Assert.Equal(FormBorderStyle.None, run.Form.FormBorderStyle);
                foreach (string button in new[] { "uxReadSmartCardButton", "uxSaveButton", "uxPrintButton", "uxMinimizeButton", "btneKeyUpdate" })
                    Assert.False(run.Get<Button>(button).Visible, button);
                Assert.False(run.Get<MenuStrip>("menuStrip1").Visible);
                Assert.False(run.Get<ToolStripMenuItem>("keepDataViewToolStripMenuItem").Checked);
            }
        }

        [Fact]
        public void ClosingWithMinimizeToTrayMinimizesInstead()
        {
            using (FormHarness run = new FormHarness("Reader A"))
            {
                run.Open();
                FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                run.Call("SCViewverForm_FormClosing", run.Form, closing); // what the window's close box raises
                Assert.True(closing.Cancel);
                Assert.False(run.Form.ShowInTaskbar); // and minimised, where a window manager runs
            }
        }

        [Fact]
        public void InsertedCardIsShownAndASecondCardReplacesIt()
        {
            using (FormHarness run = new FormHarness("Reader A"))
            {
                run.Open();
                // The name reaching the page shows that both the read and the rendering ran.
                run.InsertCard("Reader A", "BAH", "850101234", "SN1001", "Ali Hassan");
                Assert.True(run.Pump(() => run.Page.Contains("Ali Hassan")));
                run.WaitIdle();
                Assert.Contains("850101234", run.Page);
                Assert.Contains("eRevealerGccPhoto.jpg", run.Page);
                Assert.Contains("eRevealerGccSign.jpg", run.Page);
                Assert.Equal("You can now safely remove smartcard from reader", run.Get<Label>("uxSCRemovalWarningLabel").Text);
                Assert.False(run.Get<Button>("uxSaveButton").Enabled);

                run.RemoveCard("Reader A");
                // The new card reuses the name card.txt, so the pause keeps its removal and the
                // next insert apart as two changes in the reader folder.
                Thread.Sleep(500);
                run.InsertCard("Reader A", "BAH", "900202345", "SN1002", "Sara Ahmed");
                Assert.True(run.Pump(() => run.Page.Contains("Sara Ahmed")));
                Assert.DoesNotContain("Ali Hassan", run.Page);

                // A second insert event while a read still runs leaves that read to finish.
                run.WaitIdle();
                // The handler is called directly, with the ATR the harness writes by default,
                // twice in a row so the second call meets a busy read; an exception from it would
                // arrive through Call wrapped in TargetInvocationException and fail the test.
                run.Call("smartCardManager_OnSmartcardInserted", "Reader A", "3B6800000073C84013009000");
                run.Call("smartCardManager_OnSmartcardInserted", "Reader A", "3B6800000073C84013009000");
                Assert.True(run.WaitIdle());
                Assert.Contains("Sara Ahmed", run.Page);
            }
        }

        [Fact]
        public void ReadButtonReadsTheCardInTheReaderAndNothingWhenEmpty()
        {
            using (FormHarness run = new FormHarness("Reader A"))
            {
                run.Open();
                run.Get<Button>("uxReadSmartCardButton").PerformClick();
                run.WaitIdle();
                // The reader has no card file yet and the constructor deleted any old page, so a
                // missing page shows the click read nothing.
                Assert.False(File.Exists(FormHarness.HtmlPage));

                // With card events off, inserting the card starts no read of its own, so the page
                // can come only from the button.
                run.Get<CardManager>("smartCardManager").DisableSmartcardEvents();
                run.InsertCard("Reader A", "BAH", "850101234", "SN1001", "Ali Hassan");
                run.Get<Button>("uxReadSmartCardButton").PerformClick();
                Assert.True(run.Pump(() => run.Page.Contains("Ali Hassan")));
            }
        }

        [Fact]
        public void CardOfAnotherCountryIsNotAskedAndShowsNA()
        {
            using (FormHarness run = new FormHarness("Reader A"))
            {
                // Server validation is on, but a KSA card is expected to be shown with N/A as its
                // status and with no status line in the label.
                Settings.Default.ValidateCardSatusWithServer = true;
                run.Open();
                run.InsertCard("Reader A", "KSA", "1234567890", "SN9", "Omar Saleh");
                Assert.True(run.Pump(() => run.Page.Contains("N/A")));
                Assert.Contains("Omar Saleh", run.Page);
                Assert.DoesNotContain("Card Status :", run.StatusText);
            }
        }

        /// <summary>
        /// Each InlineData row is one case: without KeepDataView the view is expected hidden after
        /// removal, and with it the view stays shown.
        /// </summary>
        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void RemovingTheCardHidesTheViewUnlessKeepDataViewIsChecked(bool keepDataView, bool visibleAfter)
        {
            using (FormHarness run = new FormHarness("Reader A"))
            {
                Settings.Default.KeepDataViewDisplayed = keepDataView;
                run.Open();
                run.InsertCard("Reader A", "BAH", "850101234", "SN1001", "Ali Hassan");
                Assert.True(run.Pump(() => run.Page.Contains("Ali Hassan")));
                run.WaitIdle();
                WebBrowser view = run.Get<WebBrowser>("uxViewverWebBrowser");
                view.Visible = true; // what DocumentCompleted does where a browser engine renders the page
                run.RemoveCard("Reader A");
                // The result is ignored: in the keep case the view stays visible and Pump gives up
                // after 2000 ms, which is the expected outcome.
                run.Pump(() => !view.Visible, 2000);
                Assert.Equal(visibleAfter, view.Visible);
            }
        }

        [Fact]
        public void SaveAsXmlWritesTheCardData()
        {
            using (FormHarness run = new FormHarness("Reader A"))
            {
                run.Open();
                run.InsertCard("Reader A", "KSA", "1234567890", "SN9", "Omar Saleh");
                Assert.True(run.Pump(() => run.Page.Contains("N/A")));
                string file = Path.Combine(run.Readers, "saved.xml");
                // FileFormats is a private enum nested in the form, so its XML member is reached
                // by reflection and Enum.Parse.
                Type formats = run.Form.GetType().GetNestedType("FileFormats", System.Reflection.BindingFlags.NonPublic);
                run.Call("saveFileInSelectedFormat", Enum.Parse(formats, "XML"), file);
                XmlDocument saved = new XmlDocument();
                saved.Load(file);
                Assert.Equal("Omar Saleh", saved.SelectSingleNode("/SmartcardData/EnglishFullName").InnerText);
                // The N/A status is expected as an Item element keyed CardVerificationStatus, the
                // layout SeralizeObject gives MiscellaneousTextData.
                Assert.Equal("N/A", saved.SelectSingleNode("/SmartcardData/MiscellaneousTextData/Item[@Key='CardVerificationStatus']").InnerText);
                Assert.Contains("XML File saved sucessfully in the specified location", run.Messages);
            }
        }

        [Fact]
        public void XsltViewShowsTheFieldsAndTheStatusOnlyWhenPresent()
        {
            string dir = Path.Combine(Path.GetTempPath(), "xslt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The data is built directly, not read from a card file, so only these fields and the
            // item below reach the XML, and Photo and Signature stay null.
            SmartcardData data = new SmartcardData { CardCountry = "BAH", IdNumber = "850101234", EnglishFullName = "Ali Hassan", OccupationArabic = "مهندس" };
            data.MiscellaneousTextData.Add("PHOTO_IMG_LOCATION", "/tmp/p.jpg");
            // Render serializes the current data each time, so items added later appear in the
            // next page; the stylesheet is taken from the html folder beside the test assembly.
            string Render()
            {
                string xml = Path.Combine(dir, "card.xml"), html = Path.Combine(dir, "card.html");
                using (XmlWriter writer = XmlWriter.Create(xml)) data.SeralizeObject(writer);
                Assert.True(XSLTTransformer.loadXSLT(Path.Combine(Path.GetDirectoryName(typeof(CardViewTests).Assembly.Location), "html", "SCTransform-V01.xslt")));
                Assert.True(XSLTTransformer.transformXML(xml, html));
                return File.ReadAllText(html);
            }
            string page = Render();
            Assert.Matches("<th>ID Number</th>\\s*<td>850101234</td>", page);
            Assert.Matches("<th>Name \\(English\\)</th>\\s*<td>Ali Hassan</td>", page);
            Assert.Matches("<th>Occupation \\(Arabic\\)</th>\\s*<td>مهندس</td>", page);
            Assert.Contains("src=\"/tmp/p.jpg\"", page);
            Assert.DoesNotContain("signature", page);
            Assert.DoesNotContain("Card Status", page);
            data.MiscellaneousTextData.Add("CardVerificationStatus", "NOT-ACTIVE");
            Assert.Matches("<th>Card Status</th>\\s*<td>NOT-ACTIVE</td>", Render());
            // A stylesheet that cannot be loaded leaves the one loaded before in use.
            Assert.ThrowsAny<Exception>(() => XSLTTransformer.loadXSLT(Path.Combine(dir, "none.xslt")));
            Assert.True(XSLTTransformer.transformXML(Path.Combine(dir, "card.xml"), Path.Combine(dir, "card.html")));
            Directory.Delete(dir, true);
        }
    }
}
