/*
 * Checks how the card-reading form reports a card's status from the validation server, run through
 * FormHarness with the server from ValidationServerFixture. Each case sets the server address in
 * Settings.Default, opens the form, inserts a card or clicks a menu item, and pumps the UI until
 * the status label or page shows the expected result. The server address can also be pointed at a
 * missing path or a closed port to cover failures. Validation is checked in three cases: in the
 * background while the page is shown, before the page is shown, and as a connectivity check.
 */
using System;
using System.Windows.Forms;
using GALBENO.SELRODEX.Smartcard.eRevealer.Properties;
using Xunit;

namespace Tests
{
    public class ValidationTests
    {
        [Theory]
        [InlineData("SN1001", "850101234", "/BIDCSNValidatorService", "Card Status :ACTIVE", "ACTIVE")]
        [InlineData("SN1002", "900202345", "/BIDCSNValidatorService", "Card Status :NOT-ACTIVE", "NOT-ACTIVE")]
        [InlineData("SN1001", "850101234", "/NoSuchService", "Communication error occurred during card validation process!", null)]
        // A full address replaces the fixture's: nothing listens on port 1, the server is down.
        [InlineData("SN1001", "850101234", "http://localhost:1/BIDCSNValidatorService", "Communication error occurred during card validation process!", null)]
        public void BackgroundCheckShowsTheCardStatus(string serial, string idNumber, string servicePath, string label, string pageStatus)
        {
            using (FormHarness run = new FormHarness("Reader A"))
            {
                Settings.Default.ValidateCardSatusWithServer = true;
                // A relative path such as "/NoSuchService" replaces only the fixture address's
                // path, while an absolute URI replaces the address entirely.
                Settings.Default.CardValidationServerAddress = new Uri(new Uri(ValidationServerFixture.Address), servicePath).ToString();
                run.Open();
                run.InsertCard("Reader A", "BAH", idNumber, serial, "Card Holder");
                // Pump processes UI events until the condition holds and returns false if it never
                // does.
                Assert.True(run.Pump(() => run.StatusText == label));
                run.WaitIdle();
                // On a failed check the page carries no status row at all. On success the row
                // shows the label's status, so "NOTACTIVE" from the server appears as
                // "NOT-ACTIVE".
                if (pageStatus == null) Assert.DoesNotContain("Card Status", run.Page);
                else Assert.Matches("<th>Card Status</th>\\s*<td>" + pageStatus + "</td>", run.Page);
            }
        }

        [Theory]
        [InlineData("SN1001", "850101234", true)]
        [InlineData("SN1002", "900202345", false)]
        public void WaitForValidationChecksBeforeTheView(string serial, string idNumber, bool active)
        {
            using (FormHarness run = new FormHarness("Reader A"))
            {
                Settings.Default.ValidateCardSatusWithServer = true;
                // The view waits for the server's answer before the card holder's page is shown.
                Settings.Default.WaitForValidation = true;
                run.Open();
                run.InsertCard("Reader A", "BAH", idNumber, serial, "Card Holder");
                if (active)
                {
                    Assert.True(run.Pump(() => run.Page.Contains("Card Holder")));
                    Assert.Matches("<th>Card Status</th>\\s*<td>Active</td>", run.Page);
                }
                else
                {
                    Assert.True(run.Pump(() => run.Messages.Contains("This Card is not active.")));
                    run.WaitIdle();
                    // An inactive card only raises the message; the page stays empty.
                    Assert.Equal("", run.Page);
                }
            }
        }

        [Theory]
        [InlineData("/BIDCSNValidatorService", "Server Version Info :1.0.0.0")]
        [InlineData("/NoSuchService", "Unable to connect with validation server,check log for details")]
        [InlineData("http://localhost:1/BIDCSNValidatorService", "Unable to connect with validation server,check log for details")]
        public void ConnectivityCheckShowsTheServerVersionOrTheFailure(string servicePath, string label)
        {
            using (FormHarness run = new FormHarness("Reader A"))
            {
                Settings.Default.CardValidationServerAddress = new Uri(new Uri(ValidationServerFixture.Address), servicePath).ToString();
                run.Open();
                run.Get<ToolStripMenuItem>("checkSELRODEXServerConnectivityToolStripMenuItem").PerformClick();
                // Clicking a second time while the first check is still running must still leave
                // the expected label. The assert message reports the actual label if it does not
                // match.
                run.Get<ToolStripMenuItem>("checkSELRODEXServerConnectivityToolStripMenuItem").PerformClick(); // while the first check runs
                Assert.True(run.Pump(() => run.StatusText == label), run.StatusText);
            }
        }
    }
}
