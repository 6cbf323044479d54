using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using GALBENO.SELRODEX.Smartcard.eRevealer.Gcc.ViewGenerator;
using GALBENO.SELRODEX.Smartcard.eRevealer.Gcc.Validation.Remoting.Client;
using GALBENO.SELRODEX.Smartcard.IDCardManager;
using GALBENO.SELRODEX.Smartcard.SharedLogger;
using log4net;
using GALBENO.SELRODEX.Smartcard.eRevealer;
using GALBENO.SELRODEX.Smartcard.eRevealer.Properties;


namespace GALBENO.SELRODEX.Smartcard.eRevealer.Gcc
{
    public partial class SCViewverForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// log manager
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static string currentStatus = string.Empty;
        /// <summary>
        /// Directory of the running executable. The XSLT path below is built from it, so the html
        /// folder must sit next to the executable.
        /// </summary>
        private static String appCurrentPath = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// Created in the constructor from the CardValidationServerAddress setting. Used by both
        /// validation workers and by the synchronous check inside ReadInsertedSC.
        /// </summary>
        private BIDCSNValidationClient bid;
        /// <summary>
        /// Its handlers are attached in initalizeValidationWorker. Its argument is a string array
        /// of card serial number then id number, and its result is the status string returned by
        /// VerifyCardStatusEx.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bidValidationWorker = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// Holds the last exception caught by ReadInsertedSC and is reset to null at the start of
        /// each read. Clicking the operation label shows its message. It is static, so every
        /// instance of the form shares it.
        /// </summary>
        private static System.Exception applicationException = null;
        /// <summary>
        /// Path under the roaming application data folder. The Open Log File menu item opens it,
        /// and the constructor logs it.
        /// </summary>
        private static string applicationLogFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "selrodex\\eRevealer\\Logs\\eRevealer.log");
        /// <summary>
        /// Set by FormClosing on a real close. Both worker completion handlers read it to call
        /// Application.Exit once the run that blocked the close has ended.
        /// </summary>
        private Boolean mClosePending;
        private CardManager smartCardManager;
        private const string AUTOUPDATE = "NONE";
        private static String outputTempFolder = String.Format("{0}", Path.GetTempPath());
        
        /// <summary>
        /// Its handlers are attached in initalizeWorker. Its argument is a string array of reader
        /// name then ATR, and its result is the Boolean returned by ReadInsertedSC.
        /// </summary>
        private System.ComponentModel.BackgroundWorker smartCardManagerWorker = new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// XSLT that turns the serialized card XML into the HTML view. It is loaded again on every
        /// render.
        /// </summary>
        private String xsltFilePath = Path.Combine(appCurrentPath,"html\\SCTransform-V01.xslt");
        /// <summary>
        /// Writer settings shared by transformXMLUsingXSLT and the XML save. Each one sets its own
        /// fields before use, but Indent, which only the render sets, stays true for later XML
        /// saves.
        /// </summary>
        private System.Xml.XmlWriterSettings xws = new System.Xml.XmlWriterSettings();

        /// <summary>
        /// Temp XML and HTML paths, set on the first render. FormClosing deletes only the paths
        /// that are not empty, so a close before any card was read deletes nothing.
        /// </summary>
        private string outputTempPath = String.Empty;
        private string outputHTMLPath = String.Empty;
        
        /// <summary>
        /// Temp JPEG paths for the card photo and signature. They stay empty until a card with that
        /// image has been rendered.
        /// </summary>
        private string photoImageLocation = String.Empty;
        private string signImageLocation = String.Empty;
        /// <summary>
        /// Filled by ListReaders in loadSCReadersIntoMenu. Entry i of this list is combo box item
        /// i+1, because "Auto Detect" takes combo index 0.
        /// </summary>
        static ArrayList readersList = new ArrayList();

        /// <summary>
        /// Set after the first automatic redirect to the registration page built from the card, so
        /// the page reloading itself does not trigger another navigation. Cleared when any other
        /// page loads.
        /// </summary>
        private bool isRedirectDone;

        public SCViewverForm()
        {
            // Must run first, because every control used below is created there.
            InitializeComponent();

            // Any exception in setup lands in the catch below, which leaves the Read button
            // disabled and reports the error.
            try
            {
                //check if the build is SELRODEX BUILD
                if (Properties.Settings.Default.RunningMode.Equals("gdn", StringComparison.OrdinalIgnoreCase)) { uxSaveButton.Text = "Register (F11)"; }
                // Kiosk modes 1 and 2 make the window full-screen, borderless and topmost, and
                // hide every button and the menu, so a card insert is the only way to start a
                // read.
                if(Properties.Settings.Default.KioskMode.Equals(1) 
                    || Properties.Settings.Default.KioskMode.Equals(2) ){
                    this.StartPosition = FormStartPosition.CenterScreen;
                    this.WindowState = FormWindowState.Maximized;
                    this.TopMost = true;
                    this.FormBorderStyle = FormBorderStyle.None;
                    this.uxMinimizeButton.Visible = false;
                    this.uxPrintButton.Visible=false;
                    this.uxReadSmartCardButton.Visible = false;
                    this.uxValidationOperationStatusLabel.Visible =false;
                    this.uxValidationPictureBox.Visible = false;
                    this.uxSaveButton.Visible= false;
                    this.btneKeyUpdate.Visible = false;
                    this.menuStrip1.Visible = false;
                    
                }
                
                // This changes the setting only in memory. Because initalizeApplicationEnvironment
                // copies it into the Keep Data View menu check, in kiosk mode 2 a card removal
                // always clears the view.
                if (Properties.Settings.Default.KioskMode.Equals(2))
                {
                    Properties.Settings.Default.KeepDataViewDisplayed = false;
                }



                log.InfoFormat("App Version  is: {0}", System.Windows.Forms.Application.ProductVersion);
                log.InfoFormat("App Executable Path {0}", appCurrentPath);
              
                log.InfoFormat("Output Temp Folder={0}", outputTempFolder);


                // The workers get their handlers before the card manager's insert event is hooked,
                // because that handler starts smartCardManagerWorker.
                initalizeWorker();
                initalizeValidationWorker();

                // Save and Print stay disabled until a rendered card page finishes loading;
                // DocumentCompleted enables them.
                uxReadSmartCardButton.Enabled = false;
                uxPrintButton.Enabled = false;
                uxSaveButton.Enabled = false;
                smartCardManager = new CardManager();
                
             

                // When the reader library does not initialize, no readers are listed and no card
                // events are hooked. The rest of setup still runs after the warning.
                if (!smartCardManager.InitializesSCReaderLibrary())
                {
                    log.Warn("No PC/SC smartcard reader found. Cannot continue without smartcard readers");
                    uxReadSmartCardButton.Enabled = false;
                    uxPrintButton.Enabled = false;
                    uxSaveButton.Enabled = false;
                    uxERevealerGreenNotifyIcon.ShowBalloonTip(3000, "eRevealer", "No PC/SC Smartcard reader found on the system.\n Cannot continue without smartcard readers", ToolTipIcon.Warning);
                    MessageBox.Show("No PC/SC Smartcard reader found on the system.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Readers must be listed before setConfiguredReaderIdOrName, which indexes
                    // readersList.
                    loadSCReadersIntoMenu();
                    log.InfoFormat("repos {0}", applicationLogFile);
                    log.Info(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                   
                    // Inserted and removed events call the handlers further down, which hand the
                    // read to smartCardManagerWorker.
                    smartCardManager.OnCardInserted += new CardInsertedEventHandler(smartCardManager_OnSmartcardInserted);
                    smartCardManager.OnCardRemovedEvent += new OnCardRemovedEventHandler(smartCardManager_OnSmartcardRemoved);
                   
                    // Selects the preferred reader from settings, and disables then re-enables
                    // card events around the change.
                    setConfiguredReaderIdOrName();
                    
                }

                initalizeApplicationEnvironment();
                bid = new BIDCSNValidationClient(Properties.Settings.Default.CardValidationServerAddress);
                // The saved preference replaces the designer default, which is checked.
                minimizeToSystemTrayOnCloseToolStripMenuItem.Checked = Properties.Settings.Default.MinimizeToSystemOnClose;
                uxViewverWebBrowser.Visible = false;
                // about:blank is what Url = null sets on .NET; Mono's WebBrowser throws on null.
                uxViewverWebBrowser.Url = new Uri("about:blank");


           
                log.InfoFormat("Log File Location [{0}]", applicationLogFile);

              
               

                // Reached only when nothing above threw.
                uxReadSmartCardButton.Enabled = true;

                // These values are the ones that stay in effect. AllowWebBrowserDrop, for example,
                // is set false in the designer and again in initalizeWorker, and ends up true
                // because this line runs last.
                uxViewverWebBrowser.IsWebBrowserContextMenuEnabled = true ;
                uxViewverWebBrowser.AllowWebBrowserDrop = true;
                uxViewverWebBrowser.AllowNavigation = true;
                log.InfoFormat("IE {0}", uxViewverWebBrowser.Version);
         

            }
            catch (Exception exception)
            {
                // Leaves the form open but unable to start a read from the button.
                uxReadSmartCardButton.Enabled = false;
                log.Error("Exception", exception);
                MessageBox.Show("Oops! Critical Error. Application may not function properly. Please Check log file for details more details.\n Error: "+exception.Message);


            }
        }


        /// <summary>
        /// about the application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            uxProductAboutForm aboutProductForm = new uxProductAboutForm();
            aboutProductForm.ShowDialog(this);
        }


        /// <summary>
        /// DO WORK for validation of card
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
       private void bidValidationWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
       {
           // Runs on the worker thread, so control changes go through the thread-safe helper.
           UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationPictureBox, "Image", Resources.greenarrows);
           UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationOperationStatusLabel, "Text", "Checking card status with server");

           // The order is serial number, then id number, as built in
           // smartCardManagerWorker_RunWorkerCompleted.
           String[] validationParameters = (string[])e.Argument;
           log.InfoFormat("Card Sno[{0}],CPR[{1}] ", validationParameters[0], validationParameters[1]);
          
          
           // A blocking server call. CancelAsync cannot interrupt it; cancellation is only checked
           // once it returns, and a cancelled run's result is never read.
           e.Result = bid.VerifyCardStatusEx(validationParameters[0], validationParameters[1]);
           if (bidValidationWorker.CancellationPending) { e.Cancel = true; return; }
       }

       /// <summary>
       /// Completed work for validation of card
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
       private void bidValidationWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
       {
           if (e.Cancelled || mClosePending)
           {
               // Set by FormClosing when this worker was still busy. The close was cancelled to
               // wait for this run, so the application exits here, also when the run failed.
               if (mClosePending) /// Cancellation for form close and worker busy case
               {
                   Application.Exit();
               }
               return;
           }

           #region verifyAfterCompletion
           // Logs the error when the run failed, otherwise the returned status.
           log.Info("Card Validation Status " + (e.Error ?? e.Result)?.ToString());
           String verificationResult = e.Error == null ? e.Result as string : null;
           // A failed run, or a null or empty result, is treated as a failed exchange with the
           // server. No status is added to the view.
           if (String.IsNullOrEmpty(verificationResult))
           {
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationOperationStatusLabel, "Text", "Communication error occurred during card validation process!");
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationOperationStatusLabel, "ForeColor", Color.DarkRed);
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationPictureBox, "Image", Resources.Alert16);
               return;
           }

           // Only a case-insensitive "ACTIVE" gets the OK icon; any other status, "NOTACTIVE"
           // included, gets the alert icon.
           if ("ACTIVE".Equals(verificationResult,StringComparison.CurrentCultureIgnoreCase))
           {
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationPictureBox, "Image", Resources.OK16);
           }
           else
           {
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationPictureBox, "Image", Resources.Alert16);
           }

           // Only changes the text shown in the label and stored for the view. The icon was
           // already chosen above.
           if ("NOTACTIVE".Equals(verificationResult, StringComparison.CurrentCultureIgnoreCase))
               verificationResult = "NOT-ACTIVE";
       

           // Runs on the UI thread, because the worker was started from smartCardManagerWorker's
           // completion handler.
           UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationOperationStatusLabel, "Text", "Card Status :" + verificationResult);
           //Add this to dictionary for display in view
           smartCardManager.SmartcardData.MiscellaneousTextData.Add("CardVerificationStatus", verificationResult);
           // Renders the view again so the page shows the status just added.
           transformXMLUsingXSLT();

           
           #endregion


       }

       private void checkSELRODEXServerConnectivityToolStripMenuItem_Click(object sender, EventArgs e)
       {
           // Shows the checking state. The Refresh inside paints it before the background check
           // starts.
           displayValidationHealthStatus();


           // serverValidationWorker_DoWork unboxes this as bool; true requests the health check.
           // A click while a check still runs leaves that check to finish.
           if (!this.serverValidationWorker.IsBusy) this.serverValidationWorker.RunWorkerAsync(true);

       }

      private void dataViewLayoutConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
      {
      }

      private void exitToolStripMenuItem_Click(object sender, EventArgs e)
      {
          // Application.Exit below raises FormClosing with a reason other than UserClosing, so the
          // window is not sent to the tray. If a worker is still busy, that close is cancelled and
          // the worker's completion handler exits later through mClosePending.
          log.WarnFormat("worker Status (1) Validation {0},Card Manager {1}", bidValidationWorker.IsBusy, smartCardManagerWorker.IsBusy);
          if (smartCardManager != null)
          {
              // Stops new insert events before cancelling, so no new read starts during exit.
              smartCardManager.DisableSmartcardEvents();
              smartCardManagerWorker.CancelAsync();
          }
          if (bidValidationWorker != null)
          {
              bidValidationWorker.CancelAsync();
          }
          Application.Exit();
      }

      /// <summary>
      /// Only logs how automatic updates are configured; no update is started here. It then copies
      /// two settings into their menu checks and always returns true.
      /// </summary>
      bool initalizeApplicationEnvironment()
      {
          if (!Properties.Settings.Default.AutoUpdate)
          {
              log.Warn("Auto update feature disabled from configuration file.");
          }
          else if (!String.IsNullOrEmpty(Properties.Settings.Default.ApplicationUpdateServerLocation))
          {
              log.InfoFormat("Custom Update Location [{0}]", Properties.Settings.Default.ApplicationUpdateServerLocation);
          }
          else
          {
              log.Info("Using preconfigured update location");
          }
          // Sets whether a read of a "BAH" card is checked with the server.
          autoVerifyToolStripMenuItem.Checked = Properties.Settings.Default.ValidateCardSatusWithServer;
          // Sets whether a card removal leaves the last view on screen.
          keepDataViewToolStripMenuItem.Checked = Properties.Settings.Default.KeepDataViewDisplayed;
          return true;
      }

      void initalizeValidationWorker()
      {
          // The validation worker reports no progress; cancellation is only checked after the
          // server call returns.
          bidValidationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(bidValidationWorker_DoWork);
          bidValidationWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bidValidationWorker_RunWorkerCompleted);
          bidValidationWorker.WorkerReportsProgress = false;
          bidValidationWorker.WorkerSupportsCancellation = true;
      }

      void initalizeWorker()
      {
          // The read worker's argument and result are described at its field.
          smartCardManagerWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(smartCardManagerWorker_DoWork);
          smartCardManagerWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(smartCardManagerWorker_RunWorkerCompleted);
          smartCardManagerWorker.WorkerReportsProgress = false;
          smartCardManagerWorker.WorkerSupportsCancellation = true;
          uxViewverWebBrowser.AllowWebBrowserDrop = false;
          uxViewverWebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(uxViewverWebBrowser_DocumentCompleted);
          uxViewverWebBrowser.Navigating += new WebBrowserNavigatingEventHandler(uxViewverWebBrowser_Navigating);
      }

      void KOBSCReaderIO_OnCardInserted()
      {
          // Uses the thread-safe helper, so it can run on a thread other than the UI thread.
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxProcessGroupBox, "Visible", true);
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxViewverWebBrowser, "Visible", false);
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxCurrentOperationLabel, "Text", "Smartcard Detected In Reader");
          log.Debug("CARD INSERTED EVENT TRIGGERED");
          smartCardManagerWorker.RunWorkerAsync();
      }

      void KOBSCReaderIO_OnCardRemoved()
      {
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxProcessGroupBox, "Visible", false);
          log.Debug("CARD REMOVED EVENT TRIGGERED");
          // With Keep Data View checked, the last card's page stays displayed after removal.
          if (!keepDataViewToolStripMenuItem.Checked)
          {
              uxViewverWebBrowser.Url = new Uri("about:blank");
              uxViewverWebBrowser.Visible = false;
          }
      }

       /// <summary>
       /// Runs on smartCardManagerWorker's thread. It returns true when the card data was read,
       /// even when the synchronous status check then stops the view from being shown, and false
       /// when the read failed or threw.
       /// </summary>
       private Boolean ReadInsertedSC(string readerName, string atr)
       {
           // A new read starts with no stored error, so clicking the operation label shows nothing
           // until this read fails.
           applicationException = null;
           UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxProcessGroupBox, "Visible", true);
           UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxCurrentOperationLabel, "Visible", true);
           UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxProgressPictureBox, "Visible", true);
           // Tells the user not to remove the card until the read below returns.
           updateSmartCardRemovelLabel(false);

           try
           {
               // Selects which data groups the read includes: every group except biometric
               // support.
               smartCardManager.ToIncludeAddressInfo = true;
               smartCardManager.ToIncludeEmploymentInfo = true;
               smartCardManager.ToIncludePassportInfo = true;
               smartCardManager.ToIncludePersonalInfo = true;
               smartCardManager.ToIncludePhoto = true;
               smartCardManager.ToIncludeSignature = true;
               smartCardManager.ToIncludeDisabilityInfo = true;
               smartCardManager.ToIncludeBiometricSupportInfo = false;

               Boolean status = smartCardManager.ReadKnownInsertedCardFromReader(readerName, atr);
               log.Info("Card Data Read Status = " + status.ToString());
               // Shown as soon as the read returns, whether or not it succeeded.
               updateSmartCardRemovelLabel(true);

               // On a failed read the progress panel is hidden and no view is rendered; the
               // completion handler then only re-enables the Read button.
               if (!status)
               {
                   UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxCurrentOperationLabel, "Visible", false);
                   UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxProgressPictureBox, "Visible", false);
                   UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxProcessGroupBox, "Visible", false);
                   return false;
               }


               // A synchronous check happens only when auto-verify is checked, WaitForValidation
               // is true and the card country is "BAH" in any letter case. Otherwise any check is
               // started after the read by the completion handler.
               if (autoVerifyToolStripMenuItem.Checked && Properties.Settings.Default.WaitForValidation && ("BAH".Equals(smartCardManager.SmartcardData.CardCountry, StringComparison.InvariantCultureIgnoreCase)))
               {
                   String identificationNumber = smartCardManager.SmartcardData.IdNumber.ToString();

                   String SNO = smartCardManager.SmartcardData.CardSerialNumber.ToString();
                   // Blocks this worker thread until the server answers.
                   String validationTestResult = bid.VerifyCardStatus(SNO, identificationNumber);
                   log.Info(validationTestResult);

                   // Any answer without the text "true" means not active: the user is warned and
                   // the method returns true without rendering, so no card page is shown for this
                   // card.
                   if (!validationTestResult.Contains("true"))
                   {
                       // The message box is owned by the form, so it is shown through Invoke on
                       // the UI thread.
                       this.Invoke(new Action(() =>
                       {
                           MessageBox.Show(this, "This Card is not active.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                       }));
                       return true;
                   }
                   // Stored with the other data so the XSLT can show the status.
                   smartCardManager.SmartcardData.MiscellaneousTextData.Add("CardVerificationStatus", "Active");
               }
               // Rendering happens on this worker thread; the browser's Url is set through the
               // thread-safe helper.
               transformXMLUsingXSLT();
               return true;
           }
           catch (Exception e)
           {
               log.Error("Exception", e);
               // The warning label's text is set here and replaced by the exception message a few
               // steps below.
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxSCRemovalWarningLabel, "Text", "Error reading inserted smartcard");
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxSCRemovalWarningLabel, "ForeColor", Color.DarkRed);
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxCurrentOperationLabel, "Text", "Please check log file for detailed message of this error.");
               // Kept so that clicking the operation label can show the message again.
               applicationException = e;
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxReadSmartCardButton, "Enabled", true);
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxCurrentOperationLabel, "ForeColor", Color.DarkBlue);

               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxProgressPictureBox, "Visible", false);

               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxSCRemovalWarningLabel, "Text", e.Message);

               // The completion handler sees false and only re-enables the Read button, so the
               // error stays on the panel.
               return false;

           }
       }

      private void saveToolStripMenuItem_Click(object sender, EventArgs e)
      {
         showSaveDialog();
        
      }


      /// <summary>
      /// Close events of the form, clean up and close all worker
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void SCViewverForm_FormClosing(object sender, FormClosingEventArgs e)
      {
          // Temp files are deleted only when the window really closes: one that goes to the
          // tray below still shows them. An empty path means nothing has been written yet.
          bool minimizeToTray = WindowState!=FormWindowState.Minimized &&  e.CloseReason == CloseReason.UserClosing && minimizeToSystemTrayOnCloseToolStripMenuItem.Checked;
          // Without braces this if governs only the try block, so files are deleted only on a real
          // close.
          if (!minimizeToTray)
          try
          {
              // Each render writes to the same fixed temp names, so at most these four files exist
              // at close.
              if (!outputTempPath.Trim().Equals("")) File.Delete(outputTempPath);
              if (!outputHTMLPath.Trim().Equals("")) File.Delete(outputHTMLPath);
              if (!photoImageLocation.Trim().Equals("")) File.Delete(photoImageLocation);
              if (!signImageLocation.Trim().Equals("")) File.Delete(signImageLocation);

          }
          catch (Exception e1)
          {
              log.Error("Error in deleting temp files ", e1);
          }


           log.Info("Closing application: " + e.CloseReason.ToString());

           // Going to the tray cancels the close. The tray icon's double-click shows the window
           // again and restores ShowInTaskbar.
           if(minimizeToTray)
           {
               e.Cancel = true;
               WindowState = FormWindowState.Minimized;
               this.ShowInTaskbar = false;
               this.uxERevealerGreenNotifyIcon.ShowBalloonTip(3000, "BID Smartcard Explorer", "Application has been moved to tray.\n Right click on the icon to exit", ToolTipIcon.Info);
           
           }
           else
           {
               // Shown while the close waits for busy workers.
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationPictureBox, "Image", Resources.Wheel_Red);
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationOperationStatusLabel, "Text", "Please Wait...cloasing application");
               UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationOperationStatusLabel, "ForeColor", Color.DarkRed);

               /// final Cleanup
               if (smartCardManager != null)
               {
                   smartCardManager.DisableSmartcardEvents();
                   smartCardManagerWorker.CancelAsync();
                   bidValidationWorker.CancelAsync();
                   // Set before the busy check. From here on, any later completion of the
                   // validation worker exits the application.
                   mClosePending = true;
                   // A busy worker keeps the form open. CancelAsync only raises a flag, and each
                   // completion handler calls Application.Exit when it sees mClosePending.
                   if (bidValidationWorker.IsBusy || smartCardManagerWorker.IsBusy)
                   {
                       log.Warn("Some threads are still active...closing all threads");
                       e.Cancel = true;
                       mClosePending = true;
                   }
                   else
                   {
                       e.Cancel = false;
                   }
               }
               else
               {
                   e.Cancel = false;
               }
           }
      }

      /// <summary>
      /// SmartCard View Key handler functination capture key 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void SCViewverForm_KeyDown(object sender, KeyEventArgs e)
      {
         // KeyPreview is on, so these keys reach the form before the focused control. PerformClick
         // does nothing while the button is disabled or hidden, so in kiosk mode the keys have no
         // effect.
         if (e.KeyCode == Keys.F4) /// Read Smartcard Operation 
         {
            uxReadSmartCardButton.PerformClick();
         }
         else if (e.KeyCode == Keys.F11) /// Save/Print Button
         {
            uxSaveButton.PerformClick();
         }
         else if (e.KeyCode == Keys.F12)
         {
            uxPrintButton.PerformClick();
         }
         
         if (e.KeyCode == Keys.F10 )
         {
             log.Debug("F10 pressed");
         }




         log.DebugFormat("Key Pressed down {0},{1}",e.KeyCode,e.Modifiers);
      }

      private void SCViewverForm_KeyPress(object sender, KeyPressEventArgs e)
      {
         log.DebugFormat("Key Pressed ", e.KeyChar);
      }

      private void SCViewverForm_Load(object sender, EventArgs e)
      {
          // Center the process group box
          uxProcessGroupBox.Left = (this.ClientSize.Width - uxProcessGroupBox.Width) / 2;
          uxProcessGroupBox.Top = (this.ClientSize.Height - uxProcessGroupBox.Height) / 2;

         // Title of form
         this.Text = Application.ProductName.Length > 0 ? Application.ProductName : "eRevealer";
         this.Text = this.Text + " v" + Application.ProductVersion;
         
      }

      private void SCViewverForm_Shown(object sender, EventArgs e)
      {
          // for first run, run the registration wizard and activate the SELRODEX validation feature only after the SELRODEX authenticity is verified
          if (Properties.Settings.Default.RunningMode.Equals(""))
          {
              /// For first time, run only in public mode
              Properties.Settings.Default.RunningMode = "public";
              Properties.Settings.Default.Save();

              var dlgResult = MessageBox.Show("Do you want to register as a SELRODEX User?", "First Run Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
              if (dlgResult == System.Windows.Forms.DialogResult.Yes)
              {
                  // Opens the registration page in the browser. DocumentCompleted switches the
                  // mode to "gdn" once that page loads without a login element.
                  this.activateSELRODEXRegisteration();
              }

          }

 


      }

      private void SCViewverForm_Resize(object sender, EventArgs e)
      {
          // Center the process group box
          uxProcessGroupBox.Left = (this.ClientSize.Width - uxProcessGroupBox.Width) / 2;
          uxProcessGroupBox.Top = (this.ClientSize.Height - uxProcessGroupBox.Height) / 2;
      }

      private void serverValidationWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
      {
          // Only the value true is ever passed, from the connectivity menu item. With false,
          // e.Result stays null and the completion handler reports a failed connection.
          bool CheckHealth = (bool)e.Argument;
          if (CheckHealth == true)
          {
              if (bid.CheckValidationServerHealth())
              {
                  // Progress value 50 tells the UI thread that the health check passed, before the
                  // version request.
                  serverValidationWorker.ReportProgress(50);
                  e.Result = bid.GetValidationServiceVersion();
              }
              else
              {
                  // An empty result makes the completion handler report a failed connection.
                  e.Result = String.Empty;
              }

      }
           
      }

      private void serverValidationWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
      {
          // Runs on the UI thread, so controls are set directly. Only the value 50 is used.
          switch (e.ProgressPercentage)
          {
              case 50:
                  uxValidationPictureBox.Image = Resources.OK16;
                  uxValidationOperationStatusLabel.Text = "Server is Active, getting Service version";
                    break;
              default:
                  break;
          }
      }

      private void serverValidationWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
      {
          // A failed check, or no version (the service's fault is logged by the client), is a
          // failed connection.
          if (e.Error != null) log.Error("Server connectivity check failed", e.Error);
          if (e.Error != null || String.IsNullOrEmpty(e.Result as string))
          {
              uxValidationOperationStatusLabel.ForeColor = Color.Red;
              uxValidationPictureBox.Image = Resources.Alert16;
              uxValidationOperationStatusLabel.Text = "Unable to connect with validation server,check log for details";
              return;
          }
          else
          {
              
              // Reached only when a non-empty version string came back.
              uxValidationOperationStatusLabel.ForeColor = Color.DarkGreen;
              uxValidationOperationStatusLabel.Text = "Server Version Info :" + e.Result.ToString();
          }

      }

      /// <summary>
      /// set the preferred reader to the App
      /// </summary>
      void setConfiguredReaderIdOrName()
      { 
          // Load config file vars
          int prefId = Properties.Settings.Default.PreferedSmartcardReaderId;
          // With no readers there is nothing to prefer, and the card manager keeps its own reader
          // choice.
          if (readersList.Count == 0)
          {
              MessageBox.Show("No PC/SC Compatible Smartcard readers found.");
              return;
          }

          // The setting counts readers from 1. For example, with 2 readers a setting of 3 becomes
          // index 2, is clamped to 1 and selects the second reader; a setting of 0 selects the
          // first.
          if (prefId > 0)
              prefId = prefId - 1;
          if (readersList.Count <= prefId)
              prefId = readersList.Count - 1;


          string scReaderName = (string)readersList[prefId];
          smartCardManager.SetPreferedReader(scReaderName);
          // Events are switched off and on again so that the card manager picks up the new reader.
          // The menu combo box is left on "Auto Detect".
          smartCardManager.DisableSmartcardEvents();
          log.InfoFormat("Reader Changed :[{0}]", scReaderName);
          smartCardManager.EnableSmartcardEvents();

          displaySelectedReaderName();
      }

      void smartCardManager_OnSmartcardInserted(string readerName, string insertedCardATR)
      {
          // An insert event with no ATR is ignored.
          if (!String.IsNullOrEmpty(insertedCardATR))
          {
              UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxProcessGroupBox, "Visible", true);
              UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxViewverWebBrowser, "Visible", false);
              UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxCurrentOperationLabel, "Text", "Smartcard Detected In Reader");
              log.Debug("CARD INSERTED EVENT TRIGGERED");
              // An insert event during a running read leaves that read to finish.
              if (!smartCardManagerWorker.IsBusy) smartCardManagerWorker.RunWorkerAsync(new string[] { readerName, insertedCardATR });
          }
      }

      void smartCardManager_OnSmartcardRemoved(string readerName)
      {
          log.Debug("CARD Removed Event TRIGGERED");
          if (!keepDataViewToolStripMenuItem.Checked)
          {
              // Set through the helper because this event may arrive off the UI thread. The
              // progress panel is left as it is.
              UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxViewverWebBrowser, "Url", new Uri("about:blank"));
              UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxViewverWebBrowser, "Visible", false);
          }

      }

      private void smartCardManagerWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
      {
          if (smartCardManagerWorker.CancellationPending == true)
          {
              e.Cancel = true;
          }
          // Hides the previous card's status and view and disables Save and Print, so the previous
          // data cannot be saved or printed while the new card is read.
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationPictureBox, "Visible", false);
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationOperationStatusLabel, "Visible", false);
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxViewverWebBrowser, "Visible", false);
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxProcessGroupBox, "Visible", true);
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxSaveButton, "Enabled", false);
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxPrintButton, "Enabled", false);

          /// Check the argument
          String[] readerArguments = (String[])e.Argument;

          String readerName = readerArguments[0];
          String detectedATR = readerArguments[1];
          // Blocks until the read, any synchronous check and the render have finished.
          e.Result = ReadInsertedSC(readerName, detectedATR);



          if (smartCardManagerWorker.CancellationPending == true)
          {
              e.Cancel = true;
          }
      }

      private void smartCardManagerWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
      {
          // Cancellation is only flagged during a close, so when mClosePending is set the
          // application exits here.
          if (e.Cancelled)
          {
              if (mClosePending) /// Cancellation for form close and worker busy case
              {
                  Application.Exit();
              }
              uxReadSmartCardButton.Enabled = true;
          }
          else
          {
              // The Read button comes back on after every finished read, successful or not.
              UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxReadSmartCardButton, "Enabled", true);
              // Only a successful read goes on to validation.
              if (e.Result != null && (Boolean)e.Result)
              {
                  log.Info("reading completed, checking validation");
                  UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxProcessGroupBox, "Visible", false);

                  try
                  {
                      // Cards of other countries are not checked with the server. "N/A" fills the
                      // status field used by the view, which is rendered again to show it.
                      if (!smartCardManager.SmartcardData.CardCountry.Equals("BAH"))
                      {
                          smartCardManager.SmartcardData.MiscellaneousTextData.Add("CardVerificationStatus", "N/A");
                          transformXMLUsingXSLT();
                      }
                      else
                      {
                          String cprStr = smartCardManager.SmartcardData.IdNumber;
                          String snoStr = smartCardManager.SmartcardData.CardSerialNumber;

                          // Shows the status area that the validation worker fills in.
                          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationOperationStatusLabel, "Visible", true);
                          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationPictureBox, "Visible", true);

                    // Starts a background check only when auto-verify is on and WaitForValidation
                    // is false. With WaitForValidation true, the check already ran inside
                    // ReadInsertedSC.
                    if (autoVerifyToolStripMenuItem.Checked && Properties.Settings.Default.WaitForValidation == false)
                    {
                        String[] validationParameters = new String[] { snoStr, cprStr };
                        UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxReadSmartCardButton, "Enabled", true);
                        // A check still running for an earlier card is left to finish, and this
                        // card is not checked.
                        if (bidValidationWorker.IsBusy)
                        {
                            UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxValidationOperationStatusLabel, "Text", "Please wait....still checking with server");
                        }
                        else
                        {
                            bidValidationWorker.RunWorkerAsync(validationParameters);
                        }
                    }
                      }

                  }
                  catch (System.Collections.Generic.KeyNotFoundException ex)
                  {
                      // Only this exception type is caught here; any other exception propagates
                      // from the handler.
                      log.Warn("Key Not Found Exception", ex);
                      UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxReadSmartCardButton, "Enabled", true);
                  }
              }
          }

      }

      private void toolStripDropDownButton1_Click(object sender, EventArgs e)
      {

      }

      /// <summary>
      /// Called on the read worker's thread from ReadInsertedSC, and on the UI thread from both
      /// completion handlers. UI changes go through the helper so both callers work.
      /// </summary>
      void transformXMLUsingXSLT()
      {
          // Optimize XML
          xws.CloseOutput = true;
          xws.OmitXmlDeclaration = true;
          xws.ConformanceLevel = ConformanceLevel.Auto;
          // UTF-8 without a byte order mark, throwing on characters it cannot encode.
          xws.Encoding = new UTF8Encoding(false, true);
          xws.Indent = true;
          
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxCurrentOperationLabel, "Text", "Please wait updating view");
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxSCRemovalWarningLabel, "ForeColor", Color.DarkGreen);

          // GetTempPath ends with a separator, so a temp path of C:\Temp\ gives
          // C:\Temp\eRevealerGcc.xml. The names are fixed, so each render overwrites the last.
          outputTempPath = String.Format("{0}eRevealerGcc.xml", Path.GetTempPath());
          outputHTMLPath = String.Format("{0}eRevealer.html", Path.GetTempPath());

          log.DebugFormat("File Name {0}", outputTempPath);
          log.DebugFormat("{0}", uxViewverWebBrowser.ProductVersion);
          
          log.Info("Using Fallback mechanism for old IE");
          // write photo into file and to the xml
          if (smartCardManager.SmartcardData.Photo != null)
          {
              photoImageLocation = String.Format("{0}eRevealerGccPhoto.jpg", Path.GetTempPath());
              File.WriteAllBytes(photoImageLocation, smartCardManager.SmartcardData.Photo);
              // Removing before adding keeps a single location entry when the same card is
              // rendered again, for example after its status was added.
              smartCardManager.SmartcardData.MiscellaneousTextData.Remove("PHOTO_IMG_LOCATION");
              smartCardManager.SmartcardData.MiscellaneousTextData.Add("PHOTO_IMG_LOCATION", photoImageLocation);
              log.DebugFormat("Photo Image Location: [{0}]", photoImageLocation);


          }
          if (smartCardManager.SmartcardData.Signature != null)
          {
              signImageLocation = String.Format("{0}eRevealerGccSign.jpg", Path.GetTempPath());
              File.WriteAllBytes(signImageLocation, smartCardManager.SmartcardData.Signature);
              smartCardManager.SmartcardData.MiscellaneousTextData.Remove("SIGN_IMG_LOCATION");
              smartCardManager.SmartcardData.MiscellaneousTextData.Add("SIGN_IMG_LOCATION", signImageLocation);
              log.DebugFormat("Sign Image Location: [{0}]", signImageLocation);
          }


              // The writer must be closed before the transform reads the file; Close flushes it,
              // and CloseOutput also releases the file.
              XmlWriter xr = XmlWriter.Create(outputTempPath, xws);
              smartCardManager.SmartcardData.SeralizeObject(xr);
              xr.Close();
              log.DebugFormat("XSLT File Path :={0},HTML={1}", xsltFilePath,outputHTMLPath);
              XSLTTransformer.loadXSLT(xsltFilePath);
              XSLTTransformer.transformXML(outputTempPath, outputHTMLPath);
              // Save is disabled for "BAH" cards; DocumentCompleted disables it again after the
              // page loads.
              if (smartCardManager.SmartcardData.CardCountry.Equals("BAH", StringComparison.OrdinalIgnoreCase))
              { UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxSaveButton, "Enabled", false); }
              // Starts navigation to the new page. DocumentCompleted sees a file URL and shows the
              // view.
              UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxViewverWebBrowser, "Url", new Uri(outputHTMLPath));


      }

      void updateSmartCardRemovelLabel(Boolean canRemove)
      {
         // True once the card is no longer being read, false while it is.
         if (canRemove)
         {
            UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxSCRemovalWarningLabel, "Text", "You can now safely remove smartcard from reader");
            UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxSCRemovalWarningLabel, "ForeColor", Color.DarkGreen);
         }
         else
         {
            UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxSCRemovalWarningLabel, "Text", "Do not remove smartcard from reader while reading");
            UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxSCRemovalWarningLabel, "ForeColor", Color.DarkRed);
         }
      }
      
      private void uxAvaliableReadersListToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
          log.DebugFormat("Reader Selection changed {0}", e.ToString());
          
          string selReaderDisplayName = string.Empty;
          // Combo index 0 is "Auto Detect", so index i maps to readersList[i-1]. With two readers,
          // index 2 selects readersList[1]. With one reader, or with "Auto Detect", the reader is
          // not changed.
          if (readersList.Count > 1 && uxAvaliableReadersListToolStripComboBox.SelectedIndex >= 1)
          {
              selReaderDisplayName = (string)readersList[uxAvaliableReadersListToolStripComboBox.SelectedIndex - 1];
              smartCardManager.SetPreferedReader(selReaderDisplayName);
              smartCardManager.DisableSmartcardEvents();
              // The library is reinitialized between disabling and enabling events, so the card
              // manager picks up the newly chosen reader.
              smartCardManager.InitializesSCReaderLibrary();
              smartCardManager.EnableSmartcardEvents();
              log.InfoFormat("Reader Changed :[{0}]", selReaderDisplayName);
          }
        
          
          displaySelectedReaderName();

      }

      void displaySelectedReaderName()
      {
          uxValidationPictureBox.Visible = true;
          uxValidationPictureBox.Image = Resources.CardReader;
          uxValidationOperationStatusLabel.ForeColor = Color.DarkBlue;
          uxValidationOperationStatusLabel.Visible = true;
          // Shows the reader the card manager reports, whether it was changed here or not.
          uxValidationOperationStatusLabel.Text = "Using Reader " + smartCardManager.getSelectedReader();
      }

      void displayValidationHealthStatus()
      {
          uxValidationPictureBox.Visible = true;
          uxValidationPictureBox.Image = Resources.Wheel_Red;
          uxValidationOperationStatusLabel.ForeColor = Color.DarkSlateBlue;
          uxValidationOperationStatusLabel.Visible = true;
          uxValidationOperationStatusLabel.Text = "Checking SELRODEX Validation server's connectivity health";
          // Paints the checking state at once, before the worker is started.
          this.Refresh();
         
      }

      private void uxCurrentOperationLabel_Click(object sender, EventArgs e)
      {
         // Shows the error from the last failed read, if any.
         if (applicationException != null)
            MessageBox.Show(this, applicationException.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }


      private void uxERevealerGreenNotifyIcon_Click(object sender, EventArgs e)
      {

      }

    

      private void dp_OnDataProcessorEvent(Object sender, ViewManagerEventArgs e)
      {
         UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxCurrentOperationLabel, "Text", e.CurrentViewOperationStatus.ToString());
         log.DebugFormat("^^^ {0}", e.CurrentViewOperationStatus);
      }

      /// <summary>
      /// load in the menu for selecting reader
      /// </summary>
      void loadSCReadersIntoMenu()
      {
          // Appends to the static list, which the combo box and setConfiguredReaderIdOrName both
          // index.
          smartCardManager.KOBSCReaderIO.ListReaders(readersList);
         
          uxAvaliableReadersListToolStripComboBox.Items.Add("Auto Detect");
          foreach (Object obj in readersList)
          {
              
              uxAvaliableReadersListToolStripComboBox.Items.Add(obj);
              
          }
          // Setting the index raises SelectedIndexChanged. Index 0 changes no reader but shows the
          // current reader name.
          uxAvaliableReadersListToolStripComboBox.SelectedIndex = 0;
      }


      private void newToolStripMenuItem_Click(object sender, EventArgs e)
      {
          // Clears the view but keeps the card data, so Save can still write XML from it.
          uxViewverWebBrowser.Url= new Uri("about:blank");
          uxViewverWebBrowser.Visible = false;
      }

      private void openLogFileToolStripMenuItem_Click(object sender, EventArgs e)
      {
          try
          {
              log.DebugFormat("Opening log file {0}", applicationLogFile);
              // Opens the log in Notepad. A failure to start Notepad is reported and logged.
              System.Diagnostics.Process.Start("notepad.exe", applicationLogFile);
          }
          catch (Exception e1)
          {
              MessageBox.Show("Error in opening log file, please verify your configuration file\n" + e1.Message);
              log.Warn("LogOpenError",e1);
              
          }
      }

      private void pageSetupToolStripMenuItem_Click_1(object sender, EventArgs e)
      {
          // These dialogs act on whatever page the browser currently holds.
          uxViewverWebBrowser.ShowPageSetupDialog();
      }

      private void preferenceToolStripMenuItem_Click(object sender, EventArgs e)
      {
          ConfigurationEditorForm newconfigEditor = new ConfigurationEditorForm();
          newconfigEditor.ShowDialog(this);
      }

      private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
      {
          uxViewverWebBrowser.ShowPrintPreviewDialog();
      }

      private void printToolStripMenuItem_Click(object sender, EventArgs e)
      {
          uxViewverWebBrowser.ShowPrintDialog();
      }




      private void uxERevealerGreenNotifyIcon_DoubleClick(object sender, EventArgs e)
      {
          // Undoes the tray minimize: shows the window again and restores it to the taskbar.
          if (this.WindowState == FormWindowState.Minimized)
          {
              this.Show();
              this.ShowInTaskbar = true;
              this.WindowState = FormWindowState.Normal;
          }

          // Bring it to front layer
          this.Activate();
          this.Focus();


      }

      private void uxERevealerGreenNotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
      {
      }

      private void uxMinimizeButton_Click(object sender, EventArgs e)
      {
         // Unlike close-to-tray, this leaves the window in the taskbar.
         WindowState = FormWindowState.Minimized;
         this.uxERevealerGreenNotifyIcon.ShowBalloonTip(3000, "eRevealer", "Application has been moved to tray.\n Right click on the icon to exit", ToolTipIcon.Info);
      }

      private void uxPrintButton_Click(object sender, EventArgs e)
      {
          uxViewverWebBrowser.ShowPrintDialog();
         
      }

      private void uxPrintButton_MouseEnter(object sender, EventArgs e)
      {
         uxPrintButton.Image = Resources.Printer_Picture32;
      }

      private void uxPrintButton_MouseLeave(object sender, EventArgs e)
      {
         uxPrintButton.Image = Resources.Printer32; 
      }

      private void uxReadSmartCardButton_Click(object sender, EventArgs e)
      {
         uxViewverWebBrowser.Visible = false;

         // Reader 0 is asked for an inserted card. SelectedReaderName and DetectedATR below are
         // read from the card manager after this call.
         if (smartCardManager.ReadInsertedCardFromReaderId(0))
         {
            log.Debug("Smartcard detected in the reader");

            if (!smartCardManagerWorker.IsBusy)
            {
                // Disabled until smartCardManagerWorker's completion handler enables it again. A
                // press while a read runs does nothing.
                uxReadSmartCardButton.Enabled = false;
                
                String[] readerParameters = new String[] { smartCardManager.SelectedReaderName, smartCardManager.DetectedATR };
                smartCardManagerWorker.RunWorkerAsync(readerParameters);
            }
         }
      }

      private void uxReadSmartCardButton_MouseEnter(object sender, EventArgs e)
      {
         uxReadSmartCardButton.Image = Resources.BH_SC_SELRODEX32x32Ok;
      }

      private void uxReadSmartCardButton_MouseLeave(object sender, EventArgs e)
      {
          uxReadSmartCardButton.Image = Resources.gcclogo32x49;
      }

      private void uxSaveButton_Click(object sender, EventArgs e)
      {
          // In "gdn" mode this button is labelled Register and opens the registration page filled
          // from the card data, instead of saving.
          if (Properties.Settings.Default.RunningMode.Equals("gdn", StringComparison.OrdinalIgnoreCase))
          {
              redirectToRegisterURL();
          }
          else
          {

              showSaveDialog();
          }
         
      }

      void showSaveDialog()
      {
          SaveFileDialog save = new SaveFileDialog();
          save.Filter = "PDF Files (*.pdf)|*.pdf| XML File (*.xml) | *.xml| Html Pages (*.html)|*.html|All files (*.*)|*.*";
          save.Title = "Save Smartcard data to file";
          if (save.ShowDialog() == DialogResult.OK)
          {
              FileFormats fileFormat=FileFormats.PDF;
              // FilterIndex counts from 1 over the four filter entries. For example, choosing Html
              // Pages gives 3, which is HTML; "All files" (4) falls back to PDF.
              switch (save.FilterIndex)
              {
                  case 1:
                      fileFormat = FileFormats.PDF;
                      break;
                  case 2:
                      fileFormat = FileFormats.XML;
                      break;
                  case 3:
                      fileFormat = FileFormats.HTML;
                      break;
                  default:
                      fileFormat = FileFormats.PDF;
                      break;
              }
              saveFileInSelectedFormat(fileFormat,save.FileName);
              
          }
      }


      enum FileFormats  { PDF, XML, HTML}

      private void saveFileInSelectedFormat(SCViewverForm.FileFormats selectedFileFormat, string fileName)
      {
          if (selectedFileFormat == FileFormats.PDF)
          {
              Codaxy.WkHtmlToPdf.PdfDocument pdfFile = new Codaxy.WkHtmlToPdf.PdfDocument();
              // Converts the HTML file the browser currently shows, through the WkHtmlToPdf
              // library.
              pdfFile.Url = uxViewverWebBrowser.Url.LocalPath;


              Codaxy.WkHtmlToPdf.PdfOutput output = new Codaxy.WkHtmlToPdf.PdfOutput();
              output.OutputFilePath = fileName;
              Codaxy.WkHtmlToPdf.PdfConvert.ConvertHtmlToPdf(pdfFile, output);

              MessageBox.Show("PDF File saved sucessfully in the specified location");
          }
          else if (selectedFileFormat == FileFormats.XML)
          {
              // Serializes the card data held in memory, not the rendered page. Encoding.UTF8
              // writes a byte order mark, unlike the render, and Indent is left as the last render
              // set it.
              xws.CloseOutput = true;
              xws.OmitXmlDeclaration = true;
              xws.ConformanceLevel = ConformanceLevel.Auto;
              xws.Encoding = System.Text.Encoding.UTF8;
              // The using block disposes the writer, which flushes and closes the file.
              using (XmlWriter xr = XmlWriter.Create(fileName, xws))
              {
                  smartCardManager.SmartcardData.SeralizeObject(xr);
              }
              MessageBox.Show("XML File saved sucessfully in the specified location");
              log.DebugFormat("XML File Path :={0}", fileName);
          }
          else if (selectedFileFormat == FileFormats.HTML)
          {
              string sourceFilePath = uxViewverWebBrowser.Url.LocalPath;
              // For about:blank, LocalPath is "blank", so nothing is copied when no card page
              // is loaded.
              if (sourceFilePath != null && sourceFilePath.CompareTo("blank") == 0) { return; }
              try
              {
                  // Overwrites an existing target. Only a missing source file is caught; other
                  // copy errors propagate.
                  File.Copy(sourceFilePath, fileName, true);
              }
              catch (FileNotFoundException fe)
              {
                  log.WarnFormat("Source HTML File not found, Path={0},Error={1}",sourceFilePath,fe);
                  MessageBox.Show("Error in saving file, Check your log file for more details");
              }
          }
      }

    
      private void uxSaveButton_MouseEnter(object sender, EventArgs e)
      {
         uxSaveButton.Image = Resources.Save32ok;
      }

      private void uxSaveButton_MouseLeave(object sender, EventArgs e)
      {
         uxSaveButton.Image = Resources.Save32;
      }

      private void uxViewverWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
      {
         log.Debug("Document loading completed"+uxViewverWebBrowser.Url?.ToString());
         // A file URL means a rendered card page. Anything else is a web page or about:blank.
         if (uxViewverWebBrowser.Url.IsFile == true)
         {
            uxViewverWebBrowser.Visible = true;
            uxSaveButton.Enabled = true;
            uxPrintButton.Enabled = true;
            UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxCurrentOperationLabel, "Text", "Loading Completed");
            UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxProcessGroupBox, "Visible", false);

            // Save stays off for "BAH" cards even after the page has loaded.
            if ("BAH".Equals(smartCardManager.SmartcardData.CardCountry, StringComparison.InvariantCultureIgnoreCase)) { uxSaveButton.Enabled = false; return; }
         }
         else
         {
             // A page with an element whose id is "login" is treated as not yet authenticated, and
             // none of the steps below run for it.
             object loginElement = uxViewverWebBrowser.Document.GetElementById("login");
             Boolean isBlankPage = uxViewverWebBrowser.Url.AbsoluteUri.Equals("about:blank",StringComparison.OrdinalIgnoreCase);
             Boolean isSELRODEXBuild = Properties.Settings.Default.RunningMode.Equals("gdn", StringComparison.OrdinalIgnoreCase);
             if (!isBlankPage)
             {
                 if (isSELRODEXBuild)
                 {
                     // The URL built from the current card must match the loaded page exactly,
                     // ignoring case, for the redirect to happen.
                     Uri registerValidURL = new Uri(getFormatURL());
                 if (loginElement == null && uxViewverWebBrowser.Url.AbsoluteUri.Equals(registerValidURL.AbsoluteUri, StringComparison.OrdinalIgnoreCase))
                 {
                     // Redirects only once. The flag is cleared as soon as any other page loads.
                     if (!isRedirectDone)
                     {
                         isRedirectDone = true;
                         redirectToRegisterURL();
                     }
                 }
                 else isRedirectDone = false;
                 }
                 else if (isSELRODEXBuild == false && (loginElement == null && uxViewverWebBrowser.Url.AbsoluteUri.Equals(Properties.Settings.Default.RegistrationURL, StringComparison.OrdinalIgnoreCase)))
                 {
                     Properties.Settings.Default.RunningMode = "gdn";
                     Properties.Settings.Default.Save();
                     uxSaveButton.Text = "Register (F11)";


                     // Clears the registration page from the viewer.
                     uxViewverWebBrowser.Navigate("about:blank");
                     UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxViewverWebBrowser, "Visible", false);
                     MessageBox.Show("Successfully authenticated as SELRODEX USER.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                  }
             }

             // Web pages and about:blank cannot be saved or printed from the viewer.
             uxSaveButton.Enabled = false;
             uxPrintButton.Enabled = false;
         }
      }

      private void uxViewverWebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
      {
         UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxCurrentOperationLabel, "Text", "Loading Data into Viewer");
      }

      private void uxViewverWebBrowser_VisibleChanged(object sender, EventArgs e)
      {
      }

      private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
      {
          showSaveDialog();
      }

      private void uxExportButton_Click(object sender, EventArgs e)
      {
                 
      }

      private void uxAutomaticUpdater_UpdateAvailable(object sender, EventArgs e) { log.Info("uxAutomaticUpdater_UpdateAvailable"); }

      /// <summary>
      /// Built from the data of the last card read. Values are taken as they come, so an empty
      /// field gives an empty parameter.
      /// </summary>
      string getFormatURL()
      {
          // The Arabic fields and the free-text English ones are URL-encoded. The other values are
          // appended exactly as they come from the card data.
          StringBuilder gdnRegistrationURI = new StringBuilder();
          gdnRegistrationURI.Append(Properties.Settings.Default.RegistrationURL);
          gdnRegistrationURI.Append("?");
          gdnRegistrationURI.Append("IdNumber=");
          gdnRegistrationURI.Append(smartCardManager.SmartcardData.IdNumber);
          gdnRegistrationURI.Append("&arabicname=");
          gdnRegistrationURI.Append(getArabicStringEncoded(smartCardManager.SmartcardData.ArabicFullName));
          gdnRegistrationURI.Append("&englishname=");
          gdnRegistrationURI.Append(getArabicStringEncoded(smartCardManager.SmartcardData.EnglishFullName));
          gdnRegistrationURI.Append("&gender=");
          gdnRegistrationURI.Append(smartCardManager.SmartcardData.Gender);
          gdnRegistrationURI.Append("&nationality=");
          gdnRegistrationURI.Append(smartCardManager.SmartcardData.NationalityCode);
          gdnRegistrationURI.Append("&dateofbirth=");
          gdnRegistrationURI.Append(smartCardManager.SmartcardData.BirthDate);
          gdnRegistrationURI.Append("&expirydate=");
          gdnRegistrationURI.Append(smartCardManager.SmartcardData.CardexpiryDate);
          gdnRegistrationURI.Append("&employmentnameenglish=");
          gdnRegistrationURI.Append(getArabicStringEncoded(smartCardManager.SmartcardData.EmploymentNameEnglish));
          gdnRegistrationURI.Append("&employmentnamearabic=");
          gdnRegistrationURI.Append(getArabicStringEncoded(smartCardManager.SmartcardData.EmploymentNameArabic));
          gdnRegistrationURI.Append("&issuedate=");
          gdnRegistrationURI.Append(smartCardManager.SmartcardData.CardIssueDate);
          gdnRegistrationURI.Append("&pno=");
          gdnRegistrationURI.Append(smartCardManager.SmartcardData.PassportNumber);

          gdnRegistrationURI.Append("&occupationenglish=");
          gdnRegistrationURI.Append(getArabicStringEncoded(smartCardManager.SmartcardData.OccupationEnglish));
          gdnRegistrationURI.Append("&occupationarabic=");
          gdnRegistrationURI.Append(getArabicStringEncoded(smartCardManager.SmartcardData.OccupationArabic));
          return gdnRegistrationURI.ToString();
      }

      string getArabicStringEncoded(String str)
      {
          // Null and empty input both give an empty string.
          if (str == null)
          {
              return String.Empty;
          }
          if (str.Equals(""))
          {
              return string.Empty; 
          }
          else
          {
              // UrlEncode turns a space into "+", and the replace makes it "%20". For example,
              // "Sales Manager" becomes "Sales%20Manager".
              return HttpUtility.UrlEncode(str,Encoding.UTF8).Replace("+","%20");
          }
      }

      void redirectToRegisterURL()
      {
          String gdnRegistrationURI = getFormatURL();
          log.InfoFormat("redirect URL :{0}", gdnRegistrationURI);

          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxViewverWebBrowser, "Visible", true);
          // The Uri constructor throws when the built string is not an absolute URI, for example
          // when RegistrationURL is empty.
          Uri registrationGDNURI = new Uri(gdnRegistrationURI);
          uxViewverWebBrowser.Navigate(registrationGDNURI.AbsoluteUri);
      }

      private void activateSELRODEXRegisterationToolStripMenuItem_Click(object sender, EventArgs e)
      {
          // A user already in "gdn" mode is not sent to the registration page again.
          if (Properties.Settings.Default.RunningMode.Equals("gdn", StringComparison.OrdinalIgnoreCase))
          {
              MessageBox.Show("You are already Registered", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
              
          }
          else
          {
              activateSELRODEXRegisteration();
          }
      }

      void activateSELRODEXRegisteration()
      {
          UIThreadSafeControlUpdate.SetControlPropertyThreadSafe(uxViewverWebBrowser, "Visible", true);
          // Loads the bare registration URL; DocumentCompleted recognizes it when it finishes
          // loading.
          uxViewverWebBrowser.Navigate(Properties.Settings.Default.RegistrationURL);
      }

      private void keepDataViewToolStripMenuItem_Click(object sender, EventArgs e)
      {

      }
    
        private void btneKeyUpdate_Click(object sender, EventArgs e)
        {
            eRevealer.Forms.eKeyUpdate eKeyform = new Forms.eKeyUpdate();
            // Prefills the dialog with the id and names of the last card read. The dialog is
            // modal.
            eKeyform.txtCPRNumber.Text = smartCardManager.SmartcardData.IdNumber;
            eKeyform.txtNameEng.Text = smartCardManager.SmartcardData.EnglishFullName;
            eKeyform.txtNameArb.Text = smartCardManager.SmartcardData.ArabicFullName;

            eKeyform.ShowDialog();
        }

    }
}
