/*
 * Runs a six-step wizard for renewing, upgrading or buying an account, inside a fixed dialog. On
 * load it asks the server for a PaymentContext and fills the status page. It then sets the
 * computer-count slider and expiry calendar from the account and rate data, and every later step
 * reads that same context. The Next button validates the current step, advances currentPage and
 * calls update, which swaps the single visible tab page. Arriving on step 5 previews the payment
 * and arriving on step 6 submits it; both send the PaymentRequest that getResponse builds from
 * every page's controls, while the initializing flag stops control events from repricing during
 * setup.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using MonitorAgent.Framework.Utils;
using MonitorAgent.Framework.Utils.Net;
using ELLEDEX.Monitor.Service.Configuration;
using MonitorAgent.Monitor.Service.Manager.VATCheck;
using MonitorAgent.Monitor.Types;
using Application = System.Windows.Forms.Application;
using Label = System.Windows.Forms.Label;
using TabPage = System.Windows.Forms.TabPage;
using TextBox = System.Windows.Forms.TextBox;

#endregion

public sealed class PaymentWizardForm : Form
{
    /// <summary>
    ///   Internal logic
    /// </summary>
    private bool initializing;

    /// <summary>
    ///   True if this is a new subscriber, non-registered
    /// </summary>
    private readonly bool isNew;

    /// <summary>
    ///   The correct VAT number that was checked
    /// </summary>
    private VATNumber correctVatNumber;

    /// <summary>
    /// Account credentials and proxy choices kept from the constructor; the three
    /// ComputerQuery.Connect calls (status query, preview and payment) each receive this same set.
    /// </summary>
    private string username;
    private SecureString password;
    private bool proxyDefaultCredentials;
    private ProxySettings proxy;
    private bool useIntegratedWindowsAuthentication;
    private string proxyFileName;

    /// <summary>
    ///   The context for this form
    /// </summary>
    private PaymentContext paymentContext;

    /// <summary>
    ///   Auth reply, if present
    /// </summary>
    private string authReply;

    /// <summary>
    /// Component container released in Dispose; Dispose skips it while it is null.
    /// </summary>
    private IContainer components;

    /// <summary>
    ///   Section heading
    /// </summary>
    private Label headerTitle;

    /// <summary>
    ///   The logo
    /// </summary>
    private PictureBox icon;

    /// <summary>
    ///   Bulk of the control
    /// </summary>
    private TabControl tabControl;

    /// <summary>
    ///   Page step 1
    /// </summary>
    private TabPage TabPage1;

    /// <summary>
    ///   Calendar indicator
    /// </summary>
    private MonthCalendar calendarTop;

    private Label pleaseWait;
    private ProgressBar progressBar1;
    private Label checkingStatus;
    private TabPage TabPage2;
    private TabPage TabPage3;
    private TabPage TabPage4;
    private Label currentComputersLimit;
    private Label currentComputersInUse;
    private TabPage TabPage5;
    /// <summary>
    /// Single forward button; its caption and enabled state change per step, and
    /// disableButtonWhilePaymentIsProcessed switches it off whenever a step cannot proceed.
    /// </summary>
    private Button butFunction;
    private Button butCancel;
    private Label tabPage2SelectComputersLabel;
    private Label tabPage2SelectDateLabel;
    /// <summary>
    /// Expiry date chooser on the selection step; getCalendarDate reads it as a midnight date for
    /// pricing and for the request.
    /// </summary>
    private MonthCalendar monthCalendar1;
    private Label minimum;
    private Label maximum;
    /// <summary>
    /// Slider for the requested computer count; doPageOneStuff sets its Minimum and Maximum from
    /// the account and rates, and its Value is sent as NewNumberOfComputers.
    /// </summary>
    private TrackBar trackBar1;
    private Label statusSummary;
    private Label label17;
    private Label labelAboutAutomaticRenewal;
    private Label label25;
    private TextBox userAddress;
    private TextBox userOrganization;
    private Label label14;
    private TextBox userFullName;
    private Label label16;
    private Label label11;
    private TextBox userEmail;
    private Label label13;
    private ComboBox countryList;
    private Label label22;
    /// <summary>
    /// VAT number typed by the user, paired with textBoxVATCountryCode, which is read-only and
    /// filled from the selected country.
    /// </summary>
    private TextBox textBoxVATNumber;
    private Label label19;
    private Label label24;
    private ComboBox creditCardIssuerComboBox;
    private Label label23;
    private Label label34;
    private Label label33;
    private TextBox textBoxCardholdersName;
    private Label label27;
    private Label label35;
    private Label label30;
    /// <summary>
    /// Renewal choice group, made visible only for subscribers whose subscription has not yet
    /// reached its expiry day.
    /// </summary>
    private GroupBox panel2sub3;
    private RadioButton radioButtonWaitRenewal;
    private RadioButton radioButtonImmediateRenewal;
    private Label paymentOverview;
    private TextBox textBoxVATCountryCode;
    private Label labelVATWarning;
    private Label label29;
    private Label label31;
    private TextBox textBoxSecurityNumber;
    private TextBox textBoxExpiryMonth;
    private TextBox textBoxCardNumber;
    private Label label28;
    private Button paginatePrevious;
    private Label label36;

    /// <summary>
    /// Wizard step: 1 status, 2 count and date, 3 invoice details, 4 card details, 5 payment
    /// preview, 6 payment result; steps 5 and 6 share TabPage4.
    /// </summary>
    private int currentPage = 1;

    /// <summary>
    /// Set once step 2 has prefilled the invoice fields, so moving back and forth keeps whatever
    /// the user typed there.
    /// </summary>
    private bool invoiceDetailsLoaded;

    /// <summary>
    /// Caption for the forward button on step 1; doPageOneStuff sets it to the buy, renew or
    /// upgrade text, and update puts it back when returning to step 1.
    /// </summary>
    private string butFunctionPreviousText = string.Empty;

    /// <summary>
    /// Stores the credentials and proxy choice for later server calls and builds the controls; no
    /// server call happens here, because the status query waits for the Load event.
    /// </summary>
    public PaymentWizardForm(bool createNew, string newUsername, SecureString newPassword,
        bool newProxyDefaultCredentials, ProxySettings newProxy, bool newIntegratedWindowsAuthentication,
        string newProxyFileName)
    {
        isNew = createNew;
        username = newUsername;
        password = newPassword;
        proxyDefaultCredentials = newProxyDefaultCredentials;
        proxy = newProxy;
        useIntegratedWindowsAuthentication = newIntegratedWindowsAuthentication;
        proxyFileName = newProxyFileName;

        InitializeComponent();
        // Drops the five tab pages added during layout so that update can add back only the page
        // for the current step; the tab strip never shows more than one page.
        tabControl.TabPages.Clear();

        update();

        // New sign-ups get their own window title and header; doPageOneStuff changes the header
        // while loading and restores the new-account title at the end.
        if (createNew)
        {
            Text = Language.GetText("NEWSUBACCOUNT_TITLE");
            headerTitle.Text = Language.GetText("NEWSUBACCOUNT_TITLE");
        }
    }

    /// <summary>
    ///   Close the form
    /// </summary>
    /// <param name="sender"> </param>
    /// <param name="e"> </param>
    private void exitDialog(object sender, EventArgs e)
    {
        Close();
    }

    private void doBack(object sender, EventArgs e)
    {
        doBack();
    }

    private void doNext(object sender, EventArgs e)
    {
        doNext();
    }

    /// <summary>
    /// Advances one step. Validation only blocks steps 3 and 4; checkReplyAndProceed runs before
    /// the increment so it still sees step 2, the only step it acts on.
    /// </summary>
    private void doNext()
    {
        if (currentPage < 6 && validateCurrentPage())
        {
            checkReplyAndProceed(paymentContext.AuthCode);
            currentPage++;
            update();
        }

        // Checked after the move, so arriving on step 5 runs the server preview and arriving on
        // step 6 submits the payment; when validation fails on step 4 the page stays at 4 and
        // neither call runs.
        if (currentPage == 5)
        {
            confirmSubscription();
        }
        else if (currentPage == 6)
        {
            executePayment();
        }
    }

    /// <summary>
    /// Step 1 has no previous page, so nothing happens there.
    /// </summary>
    private void doBack()
    {
        if (currentPage > 1)
        {
            // Step 6 returns to step 4, skipping the preview page, so the next forward move
            // reaches step 5 again and fetches a fresh preview for any changed card data.
            if (currentPage == 6)
            {
                currentPage -= 2;
            }
            else
            {
                currentPage -= 1;
            }
            update();
        }
    }

    /// <summary>
    /// Rebuilds the tab control with the one page for currentPage and sets the forward button's
    /// caption and enabled state for it; doNext, doBack and the constructor call it after each
    /// change of step.
    /// </summary>
    private void update()
    {
        paginatePrevious.Visible = currentPage > 1;
        tabControl.TabPages.Clear();

        if (currentPage == 1)
        {
            butFunction.Enabled = true;
            tabControl.TabPages.Add(TabPage1);
            tabControl.SelectedTab = TabPage1;
            butFunction.Text = butFunctionPreviousText;
        }
        else if (currentPage == 2)
        {
            butFunction.Enabled = true;
            tabControl.TabPages.Add(TabPage5);
            tabControl.SelectedTab = TabPage5;
            butFunction.Text = Language.GetText("NEXT");
            enableDateSelection();
            // Invoice fields of step 3 are prefilled from the account the first time step 2 is
            // shown; later visits skip this so edits survive.
            if (!invoiceDetailsLoaded)
            {
                updateForm();
                invoiceDetailsLoaded = true;
            }
        }
        else if (currentPage == 3)
        {
            butFunction.Enabled = true;
            tabControl.TabPages.Add(TabPage2);
            tabControl.SelectedTab = TabPage2;
            butFunction.Text = Language.GetText("NEXT");
            // Sets the card fields' enabled state ahead of step 4, so it matches any issuer
            // already selected on an earlier visit.
            updatePage4();
        }
        else if (currentPage == 4)
        {
            butFunction.Enabled = true;
            tabControl.TabPages.Add(TabPage3);
            tabControl.SelectedTab = TabPage3;
            butFunction.Text = Language.GetText("PLACE_ORDER");
        }
        else if (currentPage == 5)
        {
            butFunction.Enabled = true;
            tabControl.TabPages.Add(TabPage4);
            tabControl.SelectedTab = TabPage4;
            butFunction.Text = Language.GetText("PLACE_ORDER_CONFIRM");
        }
        else if (currentPage == 6)
        {
            // Step 6 reuses the preview page and leaves the forward button as executePayment sets
            // it.
            tabControl.TabPages.Add(TabPage4);
            tabControl.SelectedTab = TabPage4;
        }
    }

    /// <summary>
    /// Only the invoice step (3) and card step (4) have checks; every other step passes.
    /// </summary>
    private bool validateCurrentPage()
    {
        if (currentPage == 3)
        {
            return validateAllInputInformationErrorIfNot();
        }
        if (currentPage == 4)
        {
            return IsCreditCardDataOk();
        }
        return true;
    }

    private void hideNavigationButtons()
    {
        butFunction.Visible = false;
        paginatePrevious.Visible = false;
    }

    /// <summary>
    /// Slider and calendar handlers reprice through enableDateSelection unless doPageOneStuff is
    /// still setting values.
    /// </summary>
    private void trackBarScrollSelection(object sender, EventArgs e)
    {
        if (!initializing)
        {
            enableDateSelection();
        }
    }

    private void calendarSelectionDateChanged(object sender, DateRangeEventArgs e)
    {
        if (!initializing)
        {
            enableDateSelection();
        }
    }

    private void label27_Click(object sender, EventArgs e)
    {
    }

    private void formLoad(object sender, EventArgs e)
    {
        // Shows the form and pumps pending messages first, so the dialog is painted before the
        // blocking status query in doPageOneStuff.
        Visible = true;
        Application.DoEvents();
        doPageOneStuff();
    }

    /// <summary>
    /// Loads the account state from the server and prepares steps 1 and 2. Any exception, including
    /// the no-prices case, ends in an error box with the forward button disabled; the finally block
    /// resets the header and re-enables the form in every case.
    /// </summary>
    private void doPageOneStuff()
    {
        // Suppresses the slider and calendar handlers while the values below are set in code;
        // cleared at the end of the try block.
        initializing = true;

        try
        {
            if (isNew)
            {
                headerTitle.Text = Language.GetText("NEWSUBACCOUNT_SIGNUP_COMPUTERS_REQUIRED_NEW");
                pleaseWait.Visible = false;
                calendarTop.Visible = false;
                disableButtonWhilePaymentIsProcessed();
            }
            else
            {
                headerTitle.Text = Language.GetText("RENEWAL_RENEWING");
            }

            // The form is disabled and repainted for the duration of the server query, then
            // re-enabled in the finally block.
            Enabled = false;
            Application.DoEvents();

            // Query the status of that user
            paymentContext = ComputerQuery.Connect(username, password, string.Empty, proxyDefaultCredentials, proxy, useIntegratedWindowsAuthentication, proxyFileName).GetPaymentContext();
            // A VAT number already on the account counts as checked, so step 3 validation does not
            // query it again while the fields still match it.
            if ((paymentContext.Account.VATNumber != null) && paymentContext.Account.VATNumber.HasValue)
            {
                correctVatNumber = paymentContext.Account.VATNumber;
            }

            // Fills the card issuer list now, from the card codes in the context.
            updatePage2();

            maximum.Text = Language.GetText("MAXIMUM") + paymentContext.Rates.MaximumNumberOfComputers;
            trackBar1.Maximum = paymentContext.Rates.MaximumNumberOfComputers;

            butFunction.Visible = true;

            // A context with no rates cannot be priced; the exception is handled by the catch
            // below, which shows its message and disables the forward button.
            if ((paymentContext.Rates.SubscriptionRates == null) || (paymentContext.Rates.SubscriptionRates.Count == 0))
            {
                throw new Exception(Language.GetText("ERR_NO_PRICES"));
            }

            // Accounts that cannot buy online, or a server without subscription support, get no
            // forward button at all.
            if (paymentContext.SubscriptionsSupported == false || paymentContext.Account.CanBuyOnline == false)
            {
                butFunction.Visible = false;
                disableButtonWhilePaymentIsProcessed();
            }

            int computersInUse;
            int limit = paymentContext.Account.ComputersLimit;
            computersInUse = paymentContext.Account.ComputersInUse;

            currentComputersInUse.Text = Language.GetText("COMPUTERS_IN_USE") + computersInUse;
            // A limit of zero or less reads as not applicable; for example a limit of 10 with 7 in
            // use shows 10 as the limit and 7 as in use.
            currentComputersLimit.Text = Language.GetText("CURRENT_COMPUTERS_LIMIT") + ((limit <= 0) ? Language.GetText("NON_APPLICABLE") : limit.ToString());

            progressBar1.Minimum = 0;

            // With no positive limit the bar is empty on a 0..100 scale and the forward button is
            // disabled.
            if (limit <= 0)
            {
                progressBar1.Maximum = 100;
                progressBar1.Value = 0;
                disableButtonWhilePaymentIsProcessed();
            }
            else
            {
                // The bar's maximum is the larger of limit and in-use count, so the value never
                // exceeds it; for a limit of 10 with 12 in use the maximum becomes 12, the bar is
                // full and both labels turn bold red.
                if (limit >= computersInUse)
                {
                    progressBar1.Maximum = limit;
                }
                else
                {
                    progressBar1.Maximum = computersInUse;
                    currentComputersLimit.Font = new Font(currentComputersLimit.Font, FontStyle.Bold);
                    currentComputersLimit.ForeColor = Color.Red;
                    currentComputersInUse.Font = new Font(currentComputersLimit.Font, FontStyle.Bold);
                    currentComputersInUse.ForeColor = Color.Red;
                }

                progressBar1.Value = computersInUse;

                // An account already at or above the rate maximum cannot add computers, so the
                // forward button is disabled.
                if (computersInUse >= paymentContext.Rates.MaximumNumberOfComputers)
                {
                    disableButtonWhilePaymentIsProcessed();
                }
            }

            if (paymentContext.Account.IsSubscriber)
            {
                if (paymentContext.Account.SubscriptionExpiryDate.HasValue)
                {
                    calendarTop.TodayDate = calendarTop.SelectionStart = paymentContext.Account.SubscriptionExpiryDate.Value;

                    // Whole days until expiry, from the date-only value; a positive count means
                    // still active and offers renewal, zero or less means expired and offers an
                    // upgrade with a new date.
                    TimeSpan days = paymentContext.Account.SubscriptionExpiryDateNoTime.Value - DateTime.Today;

                    int dayCount = (int)days.TotalDays;
                    int newTrackBarValue = computersInUse;

                    if (dayCount > 0)
                    {
                        // Renewal starts the slider at the current limit, so the count cannot drop
                        // below what is already held.
                        newTrackBarValue = paymentContext.Account.ComputersLimit;
                        butFunctionPreviousText = TabPage5.Text = butFunction.Text = Language.GetText("RENEWAL_BUTTON");
                        panel2sub3.Visible = true; // Renewal option

                        DateTime dateToSetOnCalendar = paymentContext.Account.SubscriptionExpiryDate.Value;

                        radioButtonImmediateRenewal.Checked = true;

                        // An expiry less than three months away defaults to keeping the existing
                        // date and moves the calendar a year past it. Immediate renewal stays
                        // available only if expiry is more than two months out. For an expiry 45
                        // days away it is disabled; at 75 days both choices stay enabled.
                        if (dateToSetOnCalendar < DateTime.Today.AddMonths(3))
                        {
                            radioButtonImmediateRenewal.Enabled = dateToSetOnCalendar > DateTime.Today.AddMonths(2);
                            radioButtonWaitRenewal.Checked = true; // Renew after the expiration date
                            dateToSetOnCalendar = dateToSetOnCalendar.AddYears(1);
                        }

                        // Set after the radio buttons, whose CheckedChanged handlers also move the
                        // calendar, so this value is the one that stands.
                        monthCalendar1.TodayDate = monthCalendar1.SelectionStart = dateToSetOnCalendar;
                    }
                    else
                    {
                        // Expired subscribers get the upgrade caption, no renewal choice and a
                        // calendar one year from today.
                        butFunctionPreviousText = TabPage5.Text = butFunction.Text = Language.GetText("UPGRADE_BUTTON");
                        panel2sub3.Visible = false; // No renewal option needed
                        monthCalendar1.TodayDate = monthCalendar1.SelectionStart = DateTime.Today.AddYears(1);
                    }

                    // The starting count is raised to the rate minimum when lower; with 3 in use
                    // and a minimum of 5 the slider starts at 5 and cannot go below it.
                    if (newTrackBarValue < paymentContext.Rates.MinimumNumberOfComputers)
                    {
                        newTrackBarValue = paymentContext.Rates.MinimumNumberOfComputers;
                    }

                    minimum.Text = Language.GetText("NUMBER_COMPUTERS") + newTrackBarValue;
                    // Minimum is set before Value because a TrackBar rejects a Value below its
                    // Minimum.
                    trackBar1.Minimum = newTrackBarValue;
                    trackBar1.Value = newTrackBarValue;
                }
                else
                {
                    // A subscriber without an expiry date gets no purchase path: the calendar and
                    // the forward button are hidden.
                    pleaseWait.Visible = false;
                    calendarTop.Visible = false;
                    disableButtonWhilePaymentIsProcessed();
                    butFunction.Visible = false;
                }
            }
            else // No subscriber
            {
                pleaseWait.Visible = false;
                calendarTop.Visible = false;
                monthCalendar1.TodayDate = monthCalendar1.SelectionStart = DateTime.Today.AddYears(1);
                // New customers start from the suggested count, raised to the rate minimum when
                // lower, with an expiry one year from today.
                int newTrackBarValue = paymentContext.Rates.DefaultSuggestedNumberOfComputers;

                if (newTrackBarValue < paymentContext.Rates.MinimumNumberOfComputers)
                {
                    newTrackBarValue = paymentContext.Rates.MinimumNumberOfComputers;
                }

                trackBar1.Minimum = paymentContext.Rates.MinimumNumberOfComputers;
                trackBar1.Value = newTrackBarValue;
                minimum.Text = Language.GetText("MINIMUM") + paymentContext.Rates.MinimumNumberOfComputers;
                butFunctionPreviousText = TabPage5.Text = butFunction.Text = Language.GetText("NEWSUBACCOUNT_BUY_BUTTON");
                panel2sub3.Visible = false; // Renewal option not present
            }

            // Writes the step 1 summary from the values just loaded.
            checkCalendarCondition(computersInUse, limit, paymentContext.Account.IsSubscriber, paymentContext.Account.SubscriptionExpiryDateNoTime);

            initializing = false;
        }
        catch (Exception ex)
        {
            disableButtonWhilePaymentIsProcessed();
            MessageBox.Show(ex.Message, Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
            if (isNew)
            {
                headerTitle.Text = Language.GetText("NEWSUBACCOUNT_TITLE");
            }
            else
            {
                headerTitle.Text = "Account Status";
            }

            Enabled = true;
        }
    }

    /// <summary>
    /// Builds the step 1 summary from the activated count, the expiry wording and a discount hint.
    /// Day counts are whole days from today to the date-only expiry: 5 reads as expires in 5 days,
    /// 1 as tomorrow, 0 as today and -1 as yesterday. A count of -5 is negated to read expired 5
    /// days ago.
    /// </summary>
    private void checkCalendarCondition(int computersInUse, int maximumNumberOfComputers, bool isSubscriber, DateTime? subscriptionExpiryDate)
    {
        // The plural suffix is added for every count except exactly 1.
        string msg = Language.GetText("CURRENT_STATUS") + computersInUse + Language.GetText("COMPUTERS_CURRENTLY_ACTIVATED_") + ((computersInUse == 1) ? string.Empty : Language.GetText("COMPUTERS_S_"));
        bool isPast = false;

        if (isSubscriber)
        {
            if (subscriptionExpiryDate.HasValue)
            {
                TimeSpan days = subscriptionExpiryDate.Value - DateTime.Today;
                int dayCount = (int)days.TotalDays;

                if (dayCount > 1)
                {
                    msg += Language.GetText("SUBSCRIPTION_EXPIRES_IN_") + dayCount + Language.GetText("_DAYS_ON_THE_CHOSEN_EXPIRY_DATE");
                }
                else if (dayCount == 1)
                {
                    msg += Language.GetText("SUBSCRIPTION_EXPIRES_TOMORROW_ON_THE_CHOSEN_EXPIRY_DATE_");
                }
                else if (dayCount == 0)
                {
                    msg += Language.GetText("SUBSCRIPTION_EXPIRES_TODAY_ON_THE_CHOSEN_EXPIRY_DATE");
                }
                else if (dayCount == -1)
                {
                    msg += Language.GetText("SUBSCRIPTION_EXPIRED_YESTERDAY_ON_THE_CHOSEN_EXPIRY_DATE");
                    isPast = true;
                }
                else
                {
                    dayCount *= -1;
                    isPast = true;
                    msg += Language.GetText("SUBSCRIPTION_EXPIRED_") + dayCount + Language.GetText("_DAYS_AGO_ON_THE_CHOSEN_EXPIRY_DATE");
                }
            }
            else
            {
                msg += Language.GetText("BUT_SUBSCRIPTION_DATE_NEVER_EXPIRES");
            }
        }
        msg += Language.GetText("NEXT_LINE");

        // The discount line appears only with a positive percentage and subscription support; its
        // follow-up text depends on whether the subscription has lapsed (isPast) or the account is
        // not a subscriber.
        if ((paymentContext.Account.DiscountPercentage > 0) && paymentContext.SubscriptionsSupported)
        {
            msg += Language.GetText("MINIMUM_COMPUTERS_FOR_THE_CHOSEN_EXPIRY_DATE_DISCOUNT") + paymentContext.Account.DiscountPercentage + Language.GetText("_DISCOUNT_PERCENT_");

            if (isSubscriber)
            {
                if (isPast)
                {
                    msg += Language.GetText("CHANGE_YEAR_END_DATE");
                }
                else
                {
                    msg += Language.GetText("UPGRADE_BASED_ON_NEW_YEAR_END_DATE");
                }
            }
            else
            {
                msg += Language.GetText("UPGRADE_ONLY");
            }
            msg += Language.GetText("NEXT_LINE");
        }

        statusSummary.Text = msg;
    }

    /// <summary>
    /// Only disables the forward button; callers use it for every reason a step cannot proceed, not
    /// just during payment.
    /// </summary>
    private void disableButtonWhilePaymentIsProcessed()
    {
        butFunction.Enabled = false;
    }

    /// <summary>
    /// Fills the country list and selects the account's country, falling back to
    /// Country.DefaultCountry when the stored value does not parse.
    /// </summary>
    private void _initializePage2Components()
    {
        countryList.Items.Clear();
        // Add countries
        foreach (Country country in Country.AllCountries)
        {
            countryList.Items.Add(country);
        }
        Country ctr = Country.Parse(paymentContext.Account.Country);

        if (ctr != null)
        {
            countryList.SelectedItem = ctr;
        }
        else
        {
            countryList.SelectedItem = Country.DefaultCountry;
        }
    }

    /// <summary>
    /// Prefills the invoice page from the account and the checked VAT number, focuses the first
    /// empty field among name, organisation, address and e-mail, then refreshes the VAT controls.
    /// </summary>
    private void updateForm()
    {
        _initializePage2Components();

        userFullName.Text = paymentContext.Account.FullName;
        userOrganization.Text = paymentContext.Account.Organization;
        userAddress.Text = paymentContext.Account.OrganizationAddress;
        userEmail.Text = paymentContext.Account.Email;
        textBoxVATNumber.Text = (correctVatNumber == null) ? string.Empty : correctVatNumber.Number;

        // Give focus to the "empty" entry
        if (userFullName.Text.Trim().Length == 0)
        {
            userFullName.Focus();
        }
        else if (userOrganization.Text.Trim().Length == 0)
        {
            userOrganization.Focus();
        }
        else if (userAddress.Text.Trim().Length == 0)
        {
            userAddress.Focus();
        }
        else if (userEmail.Text.Trim().Length == 0)
        {
            userEmail.Focus();
        }

        comboBoxVatThing();
    }

    private void updatePage4()
    {
        updateCreditCardData();
    }

    /// <summary>
    /// Card codes that CreditCardType.Parse does not recognise are left out of the issuer list.
    /// </summary>
    private void updatePage2()
    {
        creditCardIssuerComboBox.Items.Clear();

        foreach (string cardCode in paymentContext.SupportedCreditCards)
        {
            CreditCardType cardType = CreditCardType.Parse(cardCode);

            if (cardType != null)
            {
                creditCardIssuerComboBox.Items.Add(cardType);
            }
        }
    }

    /// <summary>
    /// Selected calendar date at midnight, so it compares equal to the account's date-only expiry
    /// and carries no time into the request.
    /// </summary>
    private DateTime getCalendarDate()
    {
        DateTime value = monthCalendar1.SelectionStart;

        return new DateTime(value.Year, monthCalendar1.SelectionStart.Month, monthCalendar1.SelectionStart.Day, 0, 0, 0);
    }

    /// <summary>
    /// Refreshes step 2's labels and price text for the current slider value and date. It sets
    /// initializing itself so that control changes it causes do not re-enter it, and it returns at
    /// once while doPageOneStuff holds the flag.
    /// </summary>
    private void enableDateSelection()
    {
        if (initializing)
        {
            return;
        }

        initializing = true;

        tabPage2SelectComputersLabel.Text = Language.GetText("SELECT_NUMBER_COMPUTERS") + trackBar1.Value;
        tabPage2SelectDateLabel.Text = Language.GetText("SELECT_EXPIRY_DATE") + getCalendarDate().ToLongDateString();

        string priceFormatString = Language.GetText("PRICE_FORMAT");
        string newPayment;
        int computers = trackBar1.Value;
        // Same count and same expiry as now means there is nothing to buy, so the price is hidden
        // and the forward button disabled.
        if ((paymentContext.Account.IsSubscriber) && (paymentContext.Account.ComputersLimit == computers)
            && paymentContext.Account.SubscriptionExpiryDate.HasValue &&
            (paymentContext.Account.SubscriptionExpiryDateNoTime.Value.Equals(getCalendarDate())))
        {
            // no change required
            paymentOverview.Visible = false;
            labelAboutAutomaticRenewal.Text = Language.GetText("WARN_NO_PAYMENT_REQUIRED_CHANGE_DATE_OR_COMPUTERS");
            butFunction.Enabled = false;
            initializing = false;
            return;
        }

        // Re-enabled on every recalculation; the minimum-payment check below may disable it again.
        butFunction.Enabled = true;
        paymentOverview.Visible = true;
        paymentOverview.Text = string.Empty;

        newPayment = Language.GetText("NEW_LIMIT_OF") + computers + Language.GetText("_COMPUTERS_WITH_A_NEW_EXPIRATION_DATE_OF_") + getCalendarDate().ToLongDateString() + Language.GetText("NEXT_LINE");

        SubscriptionOperations subscriptionOperations = new SubscriptionOperations(paymentContext);
        SubscriptionOperations.SubscriptionPrice price = subscriptionOperations.CalculatePrice(computers, getCalendarDate());

        // The two-part breakdown is added only for a renewal (not upgrade-only) that includes an
        // upgrade charge and meets the minimum payment. computersToPay is the slider value minus
        // the current limit: 15 chosen against a limit of 10 gives 5.
        if ((price.UpgradeOnly == false) && (price.UpgradePrice > 0) && (price.TotalPrice >= paymentContext.Rates.MinimumAcceptedPayment))
        {
            int computersToPay = trackBar1.Value - paymentContext.Account.ComputersLimit;

            newPayment += Language.GetText("TO_UPGRADE_THE_EXISTING_") + computersToPay + Language.GetText("_NEW_COMPUTERS") + ((computersToPay == 1) ? string.Empty : Language.GetText("COMPUTERS_S_")) + Language.GetText("_MUST_BE_PAID_WITHOUT_CHANGING_THE_EXPIRATION_DATE__WHICH_IS_") + paymentContext.Account.SubscriptionExpiryDate.Value.ToLongDateString() + Language.GetText("._THE_COST_OF_UPGRADING_") + price.UpgradePrice.ToString(priceFormatString) + Language.GetText("._THE_OTHER_") + trackBar1.Value + Language.GetText("_COMPUTERS_WITH_A_NEW_EXPIRATION_DATE_OF_") + getCalendarDate().ToLongDateString() + Language.GetText("._THE_COST_OF_UPGRADING_") + price.OneYearPriceForAllComputers.ToString(priceFormatString) + Language.GetText("NEXT_LINE");
        }

        paymentOverview.Text = (price.UpgradeOnly ? Language.GetText("UPGRADING_") : Language.GetText("RENEWING_")) + Language.GetText("THE_TOTAL_PRICE_FOR_THIS_ACTIVATION_WILL_BE_") + price.TotalPrice.ToString(priceFormatString);

        if (paymentContext.Account.DiscountPercentage > 0)
        {
            paymentOverview.Text += Language.GetText("_TODAY_ONLY_HAS_A_NO__DISCOUNT_") + paymentContext.Account.DiscountPercentage + Language.GetText("_WAS_APPLIED_");
        }

        // A total under MinimumAcceptedPayment is explained in the text and blocks the forward
        // button.
        if (price.TotalPrice < paymentContext.Rates.MinimumAcceptedPayment)
        {
            newPayment = newPayment + Language.GetText("_THE_TOTAL_MUST_BE_AT_LEAST_") + paymentContext.Rates.MinimumAcceptedPayment.ToString(priceFormatString) + Language.GetText("_TO_SIGN_UP_OR_RENEW.");
            disableButtonWhilePaymentIsProcessed();
        }

        labelAboutAutomaticRenewal.Text = newPayment;
        initializing = false;
    }

    /// <summary>
    /// When leaving step 2 it derives authReply from the chosen count, the chosen date and the
    /// server auth code; other steps leave it unchanged. The date text joins year, month and day
    /// without padding, so month 3 and day 7 add "37" after the year, and 25 computers put "25" in
    /// front. That text and the auth code with "@@" appended go to the hashing helper, and
    /// getResponse sends the result as AuthReply.
    /// </summary>
    private void checkReplyAndProceed(string checkCode)
    {
        if (currentPage == 2)
        {
            string axuComputerNumber, qwa;
            int comp = trackBar1.Value;
            axuComputerNumber = comp.ToString();
            qwa = monthCalendar1.SelectionStart.Year + monthCalendar1.SelectionStart.Month.ToString() + monthCalendar1.SelectionStart.Day;

            authReply = Encryption.HashStringMD5(axuComputerNumber + qwa, checkCode + "@@");
        }
    }

    private void notifyCountrySelection(object sender, EventArgs e)
    {
        comboBoxVatThing();
    }

    /// <summary>
    /// Runs on country, organisation and address changes. VAT fields show only for an EU country
    /// with organisation and address filled, and the VAT-rate note shows for EU countries other
    /// than the default one. The VAT country code is copied from the entry at the same index as the
    /// selected country in the context's parallel code arrays, matching case-insensitively.
    /// </summary>
    private void comboBoxVatThing()
    {
        bool shouldRevealVatCodes = isEuropeCountry() && userOrganization.Text.Trim().Length > 0 && userAddress.Text.Trim().Length > 0;

        textBoxVATCountryCode.Visible = label19.Visible = textBoxVATNumber.Visible = shouldRevealVatCodes;

        labelVATWarning.Visible = isEuropeCountry() && !isDefaultCountry();

        labelVATWarning.Text = Language.GetText("VAT_WARNING") + paymentContext.Rates.VATRate + Language.GetText("VAT_WARNING_END");

        // Discover the VAT equivalent of the country to use
        Country c = (Country)countryList.SelectedItem;
        if (c == null)
        {
            return;
        }
        for (int i = 0; i < paymentContext.EUCountryCodes.Length; i++)
        {
            if (paymentContext.EUCountryCodes[i].ToLower() == c.Code.ToLower())
            {
                textBoxVATCountryCode.Text = paymentContext.EUVATCountryCodes[i];
                break;
            }
        }
    }

    /// <summary>
    ///   Check whether a specific selected country's in the check list of member europe countries
    /// </summary>
    private bool isEuropeCountry()
    {
        bool isEuropeCountry = false;

        // Matching is against the context's EU code list, so a country counts as European only if
        // the server included it.
        if (countryList.SelectedItem != null)
        {
            isEuropeCountry = paymentContext.EUCountryCodes.Contains(((Country)countryList.SelectedItem).Code);
        }
        return isEuropeCountry;
    }

    /// <summary>
    ///   Check whether the selected country is the default country
    /// </summary>
    private bool isDefaultCountry()
    {
        bool isDefault = false;

        if (countryList.SelectedItem != null)
        {
            // Compares references, so it holds only when Country.Parse returns the very object
            // held in the list.
            isDefault = (object)countryList.SelectedItem == (object)Country.Parse(Language.GetText("USER_DEFAULT_COUNTRY"));
        }
        return isDefault;
    }

    /// <summary>
    /// VAT number from the two boxes, trimmed; compared against correctVatNumber to decide whether
    /// a new check is needed.
    /// </summary>
    private VATNumber getVatNumber()
    {
        VATNumber vat = new VATNumber(textBoxVATCountryCode.Text.Trim(), textBoxVATNumber.Text.Trim());
        return vat;
    }

    /// <summary>
    /// Validates step 3 in order, stopping at the first failure with a message and focus on that
    /// field. Name and address each need at least 5 characters after trimming, a country must be
    /// chosen, and the e-mail must pass DNS.IsValidEmailAddress.
    /// </summary>
    private bool validateAllInputInformationErrorIfNot()
    {
        // Validate form
        if (userFullName.Text.Trim().Length < 5)
        {
            MessageBox.Show(Language.GetText("WARN_VAT_USER_FULL_NAME"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            userFullName.Focus();
            return false;
        }
        if (userAddress.Text.Trim().Length < 5)
        {
            MessageBox.Show(Language.GetText("WARN_VAT_USER_ADDRESS"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            userAddress.Focus();
            return false;
        }
        if (countryList.SelectedItem == null)
        {
            MessageBox.Show(Language.GetText("WARN_VAT_USER_COUNTRY"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            countryList.Focus();
            return false;
        }
        if (DNS.IsValidEmailAddress(userEmail.Text.Trim()) == false)
        {
            MessageBox.Show(Language.GetText("WARN_VAT_USER_EMAIL"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            userEmail.Focus();
            return false;
        }

        // The online VAT check runs only for an EU country other than the default, when the
        // context asks for it and both organisation and VAT number are filled, and only if the
        // number differs from the last one that passed.
        ProgressDialog vatChecker;
        // The VAT number must be checked
        if (isEuropeCountry() && !isDefaultCountry() && paymentContext.CheckVATNumber && userOrganization.Text.Trim().Length > 0 && textBoxVATNumber.Text.Trim().Length > 0)
        {
            // Vat country code and number is different from the one that was checked before
            if ((correctVatNumber == null) || correctVatNumber.Equals(getVatNumber()) == false)
            {
                // A progress dialog is shown and the form disabled during the web service call;
                // the finally block hides and closes it and re-enables the form.
                vatChecker = new ProgressDialog(Language.GetText("WINDOW_TITLE_HIT_FOR_VAT_CODES"));
                try
                {
                    vatChecker.Show();
                    Enabled = false;
                    Application.DoEvents();
                    checkVatService cs = new checkVatService();
                    cs.Url = Language.GetText("EUROPA_CHECK_VAT_ENDPOINT");
                    // Discover the VAT equivalent of the country to use
                    string code = ((Country)countryList.SelectedItem).Code;
                    string code2 = string.Empty;

                    // Here the country code must match exactly, with no case folding.
                    for (int i = 0; i < paymentContext.EUCountryCodes.Length; i++)
                    {
                        if (paymentContext.EUCountryCodes[i] == code)
                        {
                            code2 = paymentContext.EUVATCountryCodes[i];
                            break;
                        }
                    }

                    string vatNumber = textBoxVATNumber.Text.Trim();

                    if (vatNumber.Length == 0)
                    {
                        vatChecker.Hide();
                        vatChecker.Close();
                        Enabled = true;
                        return true;
                    }
                    // Numbers shorter than 5 characters are refused before the service is called.
                    if (vatNumber.Length < 5)
                    {
                        Enabled = true;
                        vatChecker.Hide();
                        vatChecker.Close();
                        textBoxVATNumber.Focus();
                        MessageBox.Show(Language.GetText("WARN_CHECK_VAT_NUMBER"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    bool ok = false;
                    string address = string.Empty;
                    string name = string.Empty;
                    // The service reports validity through ok; the returned name and address are
                    // not used.
                    cs.checkVat(ref code2, ref vatNumber, out ok, out address, out name);

                    if (ok == false)
                    {
                        Enabled = true;
                        vatChecker.Hide();
                        vatChecker.Close();
                        textBoxVATNumber.Focus();
                        MessageBox.Show(Language.GetText("WARN_CHECK_VAT_NUMBER"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // Remembering the number that passed lets a later Next skip the check while
                    // the fields are unchanged.
                    correctVatNumber = getVatNumber();
                }
                catch
                {
                }
                finally
                {
                    vatChecker.Hide();
                    vatChecker.Close();
                    Enabled = true;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Handler for the immediate-renewal radio button's CheckedChanged, which fires on both check
    /// and uncheck: puts the calendar back on the current expiry date and reprices. The renewal
    /// group is shown only when the account has an expiry date, which this reads.
    /// </summary>
    private void todayButton_Click(object sender, EventArgs e)
    {
        monthCalendar1.TodayDate = monthCalendar1.SelectionStart = paymentContext.Account.SubscriptionExpiryDateNoTime.Value;
        enableDateSelection();
    }

    /// <summary>
    /// Handler for the keep-date radio button: moves the calendar to one year after the current
    /// expiry and reprices.
    /// </summary>
    private void tomorrowButton_Click(object sender, EventArgs e)
    {
        monthCalendar1.SelectionStart = paymentContext.Account.SubscriptionExpiryDate.Value.AddYears(1);
        enableDateSelection();
    }

    private void validateInfoText(object sender, EventArgs e)
    {
        comboBoxVatThing();
    }

    private void validateAddressText(object sender, EventArgs e)
    {
        comboBoxVatThing();
    }

    private void notifyCreditSelection(object sender, EventArgs e)
    {
        updateCreditCardData();
    }

    /// <summary>
    /// Number, name, expiry and security fields are enabled only once an issuer is chosen.
    /// </summary>
    private void updateCreditCardData()
    {
        textBoxCardNumber.Enabled = textBoxCardholdersName.Enabled = textBoxExpiryMonth.Enabled = textBoxSecurityNumber.Enabled = creditCardIssuerComboBox.SelectedItem != null;
    }

    /// <summary>
    /// Validates step 4 in order, stopping at the first failure with a message and focus on that
    /// field.
    /// </summary>
    private bool IsCreditCardDataOk()
    {
        if (creditCardIssuerComboBox.SelectedItem == null)
        {
            MessageBox.Show(Language.GetText("WARN_CREDIT_CARD_SELECT"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            creditCardIssuerComboBox.Focus();
            return false;
        }

        // Spaces are removed before the digit check, so grouped entry such as four blocks of four
        // is accepted.
        string cardNumber = textBoxCardNumber.Text.Trim().Replace(" ", null);

        if (IsValidCardNumber(cardNumber) == false)
        {
            MessageBox.Show(Language.GetText("WARN_CREDIT_CARD_NUMBER"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            textBoxCardNumber.Focus();
            return false;
        }
        if (textBoxCardholdersName.Text.Trim().Length < 5)
        {
            MessageBox.Show(Language.GetText("WARN_CREDIT_CARD_CARDHOLDERS_NAME"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            textBoxCardholdersName.Focus();
            return false;
        }
        // Expiry must be four characters whose number lies between 100 and 1299: "0406" parses to
        // 406 and passes, "0099" gives 99 and fails, and "1300" fails. A non-number also fails,
        // through the catch.
        if (textBoxExpiryMonth.Text.Trim().Length != 4)
        {
            MessageBox.Show(Language.GetText("WARN_CREDIT_CARD_EXPIRY_DATE"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            textBoxExpiryMonth.Focus();
            return false;
        }
        try
        {
            int m = int.Parse(textBoxExpiryMonth.Text);

            if (m > 1299 || m < 100)
            {
                throw new Exception();
            }
        }
        catch
        {
            MessageBox.Show(Language.GetText("WARN_CREDIT_CARD_EXPIRY_DATE"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            textBoxExpiryMonth.Focus();
            return false;
        }
        // At least three characters (the box holds at most three) that parse as an integer.
        if (textBoxSecurityNumber.Text.Trim().Length < 3)
        {
            MessageBox.Show(Language.GetText("WARN_CREDIT_CARD_SECURITY_NUMBER"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            textBoxSecurityNumber.Focus();
            return false;
        }
        try
        {
            int.Parse(textBoxSecurityNumber.Text);
        }
        catch
        {
            MessageBox.Show(Language.GetText("WARN_CREDIT_CARD_SECURITY_NUMBER"), Language.GetText("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            textBoxSecurityNumber.Focus();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Keeps the characters found in the localised digit set and requires 13 to 16 of them; then,
    /// unless the context turns it off, applies the Luhn mod-10 check.
    /// </summary>
    public bool IsValidCardNumber(string creditCardNumber)
    {
        int i;

        System.Text.StringBuilder cardNumberBuilder = new System.Text.StringBuilder();

        // Just get digits
        for (i = 0; i < creditCardNumber.Length; i++)
        {
            if (Language.GetText("CREDIT_CARD_NUMBER_DECIMAL_DIGITS").IndexOf(creditCardNumber.Substring(i, 1)) >= 0)
            {
                cardNumberBuilder.Append(creditCardNumber.Substring(i, 1));
            }
        }
        if (cardNumberBuilder.Length < 13 || cardNumberBuilder.Length > 16)
        {
            return false;
        }
        // if luhn algorithm is not to be checked
        if (paymentContext.CheckCreditCardNumberLuhnAlgorithm == false)
        {
            return true;
        }
        bool bRval = false;

        // Left-pads with zeros to 16 digits so that position 16 is always the rightmost digit; a
        // 13-digit number gets three zeros, which add nothing to the total.
        for (i = cardNumberBuilder.Length + 1; i <= 16; i++)
        {
            cardNumberBuilder.Insert(0, '0');
        }

        int nMod10 = 0;
        int nTotal = 0;

        string cardNumber = cardNumberBuilder.ToString();

        for (i = 1; i <= 16; i++)
        {
            // Weight 2 for odd positions from the left and 1 for even ones, so the rightmost digit
            // at position 16 is never doubled.
            int nTemp1 = 1 + (i % 2);
            int nTemp2 = int.Parse(cardNumber.Substring(i - 1, 1));

            nMod10 = nTemp2 * nTemp1;

            // Subtracting 9 sums a two-digit product's digits: 7 doubled is 14, counted as 5.
            if (nMod10 > 9)
            {
                nMod10 = nMod10 - 9;
            }
            nTotal = nTotal + nMod10;
        }

        // Example: 4111111111111111 doubles the eight odd-position digits for 8+2×7=22, adds the
        // other eight ones for 8, and the total of 30 is a multiple of 10, so it passes.
        if ((nTotal % 10) == 0)
        {
            bRval = true;
        }
        return bRval;
    }

    /// <summary>
    /// Submits the payment on step 6. All buttons are disabled and the screen repainted during the
    /// call. Success hides navigation and leaves only Exit, while a refusal or an exception
    /// re-enables Back, which leads to step 4 for corrections. The forward button ends disabled in
    /// every case.
    /// </summary>
    private void executePayment()
    {
        label30.Text = Language.GetText("PROCESSING_STEP_2");
        label28.Text = Language.GetText("PROCESSING_ORDER_SORTING");
        paginatePrevious.Enabled = false;
        butFunction.Enabled = false;
        butCancel.Enabled = false;
        Application.DoEvents();

        try
        {
            PaymentConfirmation confirmation = ComputerQuery.Connect(username, password, string.Empty, proxyDefaultCredentials, proxy, useIntegratedWindowsAuthentication, proxyFileName).PayAccount(getResponse());

            if (confirmation.Successful)
            {
                butCancel.Enabled = true;
                label30.Text = Language.GetText("PROCESSING_ORDER_ACCEPTED");
                hideNavigationButtons();
            }
            else
            {
                // Sorry. Try again
                butCancel.Enabled = true;
                paginatePrevious.Enabled = true;
                label30.Text = Language.GetText("PROCESSING_ORDER_REFUSED");
            }
            // The server's own message is shown for both acceptance and refusal.
            label28.Text = confirmation.Message;
        }
        catch (Exception exc)
        {
            butCancel.Enabled = true;
            paginatePrevious.Enabled = true;
            label30.Text = Language.GetText("PROCESSING_ORDER_REFUSED");
            label28.Text = Language.GetText("ERROR_TRYING_PROCESS_THE_ORDER") + exc.Message;
        }
        disableButtonWhilePaymentIsProcessed();
    }

    /// <summary>
    /// Asks the server to preview the request on arrival at step 5 and shows its messages, one per
    /// line. A preview with HasError, or a failed call, disables the forward button so step 6
    /// cannot be reached.
    /// </summary>
    private void confirmSubscription()
    {
        label30.Text = Language.GetText("PROCESSING_STEP_1");
        label28.Text = Language.GetText("PROCESSING_LAST_CHECK");
        this.Enabled = false;
        Application.DoEvents();

        try
        {
            PaymentPreview response = ComputerQuery.Connect(username, password, string.Empty, proxyDefaultCredentials, proxy, useIntegratedWindowsAuthentication, proxyFileName).PreviewPayment(getResponse());

            string foo = string.Empty;

            foreach (string message in response.Message)
            {
                foo += message;
                foo += Environment.NewLine;
            }
            label28.Text = foo;

            if (response.HasError)
            {
                disableButtonWhilePaymentIsProcessed();
            }
        }
        catch (Exception exc)
        {
            label28.Text = Language.GetText("ERROR_TRYING_PROCESS_THE_ORDER") + exc.Message;
            disableButtonWhilePaymentIsProcessed();
        }
        this.Enabled = true;
    }

    /// <summary>
    /// Gathers every step's inputs into one PaymentRequest; both the preview and the payment send
    /// what it returns, so each reflects the controls at the moment of its call. Country and card
    /// type stay unset when nothing is selected.
    /// </summary>
    private PaymentRequest getResponse()
    {
        PaymentRequest resp = new PaymentRequest();

        resp.AuthReply = authReply;
        resp.NewNumberOfComputers = trackBar1.Value;
        resp.NewExpirationDateTime = getCalendarDate();
        resp.InvoiceDetails = new InvoiceDetails();

        resp.InvoiceDetails.Name = userFullName.Text;
        resp.InvoiceDetails.CompanyName = userOrganization.Text;
        resp.InvoiceDetails.Address = userAddress.Text;

        Country c = (Country)countryList.SelectedItem;

        if (c != null)
        {
            resp.InvoiceDetails.Country = c.Code;
        }
        resp.InvoiceDetails.Email = userEmail.Text;

        // VAT
        resp.InvoiceDetails.VATNumber = new VATNumber(textBoxVATCountryCode.Text, textBoxVATNumber.Text);

        // credit card
        resp.PaymentDetails = new PaymentDetails();

        CreditCardType t = (CreditCardType)creditCardIssuerComboBox.SelectedItem;

        if (t != null)
        {
            resp.PaymentDetails.CreditCardType = t.Code;
        }
        resp.PaymentDetails.CreditCardNumber = textBoxCardNumber.Text.Trim();
        resp.PaymentDetails.CreditCardCardholderName = textBoxCardholdersName.Text;
        resp.PaymentDetails.CreditCardExpiryDate = textBoxExpiryMonth.Text;
        resp.PaymentDetails.CreditCardCVNCode = textBoxSecurityNumber.Text;

        return resp;
    }

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Lays out the controls and wires the events the wizard depends on. Load goes to formLoad,
    /// slider Scroll and calendar DateChanged to repricing, the two radio buttons to the calendar
    /// handlers, and country, organisation and address changes to comboBoxVatThing. Issuer changes
    /// go to the card-field toggle, and the three buttons to Next, Back and Exit. All five tab
    /// pages are added here and removed again by the constructor.
    /// </summary>
    private void InitializeComponent()
    {
        this.headerTitle = new System.Windows.Forms.Label();
        this.tabControl = new System.Windows.Forms.TabControl();
        this.TabPage1 = new System.Windows.Forms.TabPage();
        this.statusSummary = new System.Windows.Forms.Label();
        this.label17 = new System.Windows.Forms.Label();
        this.pleaseWait = new System.Windows.Forms.Label();
        this.currentComputersLimit = new System.Windows.Forms.Label();
        this.currentComputersInUse = new System.Windows.Forms.Label();
        this.calendarTop = new System.Windows.Forms.MonthCalendar();
        this.progressBar1 = new System.Windows.Forms.ProgressBar();
        this.checkingStatus = new System.Windows.Forms.Label();
        this.TabPage5 = new System.Windows.Forms.TabPage();
        this.panel2sub3 = new System.Windows.Forms.GroupBox();
        this.radioButtonWaitRenewal = new System.Windows.Forms.RadioButton();
        this.radioButtonImmediateRenewal = new System.Windows.Forms.RadioButton();
        this.paymentOverview = new System.Windows.Forms.Label();
        this.labelAboutAutomaticRenewal = new System.Windows.Forms.Label();
        this.label25 = new System.Windows.Forms.Label();
        this.tabPage2SelectComputersLabel = new System.Windows.Forms.Label();
        this.minimum = new System.Windows.Forms.Label();
        this.maximum = new System.Windows.Forms.Label();
        this.trackBar1 = new System.Windows.Forms.TrackBar();
        this.tabPage2SelectDateLabel = new System.Windows.Forms.Label();
        this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
        this.TabPage2 = new System.Windows.Forms.TabPage();
        this.labelVATWarning = new System.Windows.Forms.Label();
        this.textBoxVATCountryCode = new System.Windows.Forms.TextBox();
        this.textBoxVATNumber = new System.Windows.Forms.TextBox();
        this.label19 = new System.Windows.Forms.Label();
        this.userEmail = new System.Windows.Forms.TextBox();
        this.label13 = new System.Windows.Forms.Label();
        this.countryList = new System.Windows.Forms.ComboBox();
        this.label22 = new System.Windows.Forms.Label();
        this.userAddress = new System.Windows.Forms.TextBox();
        this.userOrganization = new System.Windows.Forms.TextBox();
        this.label14 = new System.Windows.Forms.Label();
        this.userFullName = new System.Windows.Forms.TextBox();
        this.label16 = new System.Windows.Forms.Label();
        this.label11 = new System.Windows.Forms.Label();
        this.TabPage3 = new System.Windows.Forms.TabPage();
        this.label24 = new System.Windows.Forms.Label();
        this.creditCardIssuerComboBox = new System.Windows.Forms.ComboBox();
        this.label23 = new System.Windows.Forms.Label();
        this.label35 = new System.Windows.Forms.Label();
        this.label29 = new System.Windows.Forms.Label();
        this.label31 = new System.Windows.Forms.Label();
        this.label34 = new System.Windows.Forms.Label();
        this.textBoxSecurityNumber = new System.Windows.Forms.TextBox();
        this.textBoxExpiryMonth = new System.Windows.Forms.TextBox();
        this.textBoxCardNumber = new System.Windows.Forms.TextBox();
        this.textBoxCardholdersName = new System.Windows.Forms.TextBox();
        this.label27 = new System.Windows.Forms.Label();
        this.label33 = new System.Windows.Forms.Label();
        this.TabPage4 = new System.Windows.Forms.TabPage();
        this.label28 = new System.Windows.Forms.Label();
        this.label30 = new System.Windows.Forms.Label();
        this.butFunction = new System.Windows.Forms.Button();
        this.butCancel = new System.Windows.Forms.Button();
        this.paginatePrevious = new System.Windows.Forms.Button();
        this.icon = new System.Windows.Forms.PictureBox();
        this.label36 = new System.Windows.Forms.Label();
        this.tabControl.SuspendLayout();
        this.TabPage1.SuspendLayout();
        this.TabPage5.SuspendLayout();
        this.panel2sub3.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
        this.TabPage2.SuspendLayout();
        this.TabPage3.SuspendLayout();
        this.TabPage4.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.icon)).BeginInit();
        this.SuspendLayout();
        // 
        // headerTitle
        // 
        this.headerTitle.AutoSize = true;
        this.headerTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.headerTitle.Location = new System.Drawing.Point(50, 18);
        this.headerTitle.Name = "headerTitle";
        this.headerTitle.Size = new System.Drawing.Size(196, 25);
        this.headerTitle.TabIndex = 33;
        this.headerTitle.Text = "Account Status";
        // 
        // tabControl
        // 
        this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.tabControl.Controls.Add(this.TabPage1);
        this.tabControl.Controls.Add(this.TabPage5);
        this.tabControl.Controls.Add(this.TabPage2);
        this.tabControl.Controls.Add(this.TabPage3);
        this.tabControl.Controls.Add(this.TabPage4);
        this.tabControl.ItemSize = new System.Drawing.Size(43, 18);
        this.tabControl.Location = new System.Drawing.Point(12, 58);
        this.tabControl.Name = "tabControl1";
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new System.Drawing.Size(512, 415);
        this.tabControl.TabIndex = 35;
        // 
        // TabPage1
        // 
        this.TabPage1.Controls.Add(this.statusSummary);
        this.TabPage1.Controls.Add(this.label17);
        this.TabPage1.Controls.Add(this.pleaseWait);
        this.TabPage1.Controls.Add(this.currentComputersLimit);
        this.TabPage1.Controls.Add(this.currentComputersInUse);
        this.TabPage1.Controls.Add(this.calendarTop);
        this.TabPage1.Controls.Add(this.progressBar1);
        this.TabPage1.Controls.Add(this.checkingStatus);
        this.TabPage1.Location = new System.Drawing.Point(4, 22);
        this.TabPage1.Name = "TabPage1";
        this.TabPage1.Padding = new System.Windows.Forms.Padding(3);
        this.TabPage1.Size = new System.Drawing.Size(504, 389);
        this.TabPage1.TabIndex = 0;
        this.TabPage1.Text = "1";
        this.TabPage1.UseVisualStyleBackColor = true;
        // 
        // statusSummary
        // 
        this.statusSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.statusSummary.Location = new System.Drawing.Point(28, 298);
        this.statusSummary.Name = "statusSummary";
        this.statusSummary.Size = new System.Drawing.Size(450, 81);
        this.statusSummary.TabIndex = 14;
        this.statusSummary.Text = "Label";
        // 
        // label17
        // 
        this.label17.AutoSize = true;
        this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label17.Location = new System.Drawing.Point(27, 283);
        this.label17.Name = "label17";
        this.label17.Size = new System.Drawing.Size(62, 13);
        this.label17.TabIndex = 13;
        this.label17.Text = "Statistics:";
        // 
        // pleaseWait
        // 
        this.pleaseWait.AutoSize = true;
        this.pleaseWait.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.pleaseWait.Location = new System.Drawing.Point(28, 103);
        this.pleaseWait.Name = "pleaseWait";
        this.pleaseWait.Size = new System.Drawing.Size(167, 13);
        this.pleaseWait.TabIndex = 3;
        this.pleaseWait.Text = "Choose end-of-year date:";
        // 
        // currentComputersLimit
        // 
        this.currentComputersLimit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.currentComputersLimit.ForeColor = System.Drawing.SystemColors.ControlText;
        this.currentComputersLimit.Location = new System.Drawing.Point(313, 66);
        this.currentComputersLimit.Name = "currentComputersLimit";
        this.currentComputersLimit.Size = new System.Drawing.Size(165, 13);
        this.currentComputersLimit.TabIndex = 7;
        this.currentComputersLimit.Text = "Getting current status...";
        this.currentComputersLimit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // currentComputersInUse
        // 
        this.currentComputersInUse.AutoSize = true;
        this.currentComputersInUse.ForeColor = System.Drawing.SystemColors.ControlText;
        this.currentComputersInUse.Location = new System.Drawing.Point(27, 66);
        this.currentComputersInUse.Name = "currentComputersInUse";
        this.currentComputersInUse.Size = new System.Drawing.Size(94, 13);
        this.currentComputersInUse.TabIndex = 6;
        this.currentComputersInUse.Text = "Number Activated:";
        this.currentComputersInUse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // calendarTop
        // 
        this.calendarTop.Enabled = false;
        this.calendarTop.Location = new System.Drawing.Point(29, 120);
        this.calendarTop.MaxSelectionCount = 1;
        this.calendarTop.Name = "calendarTop";
        this.calendarTop.ShowToday = false;
        this.calendarTop.TabIndex = 5;
        // 
        // progressBar1
        // 
        this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.progressBar1.Location = new System.Drawing.Point(29, 40);
        this.progressBar1.MarqueeAnimationSpeed = 0;
        this.progressBar1.Name = "progressBar1";
        this.progressBar1.Size = new System.Drawing.Size(445, 22);
        this.progressBar1.TabIndex = 1;
        // 
        // checkingStatus
        // 
        this.checkingStatus.AutoSize = true;
        this.checkingStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.checkingStatus.Location = new System.Drawing.Point(27, 22);
        this.checkingStatus.Name = "checkingStatus";
        this.checkingStatus.Size = new System.Drawing.Size(130, 13);
        this.checkingStatus.TabIndex = 0;
        this.checkingStatus.Text = "Checking the status...";
        // 
        // TabPage5
        // 
        this.TabPage5.Controls.Add(this.panel2sub3);
        this.TabPage5.Controls.Add(this.paymentOverview);
        this.TabPage5.Controls.Add(this.labelAboutAutomaticRenewal);
        this.TabPage5.Controls.Add(this.label25);
        this.TabPage5.Controls.Add(this.tabPage2SelectComputersLabel);
        this.TabPage5.Controls.Add(this.minimum);
        this.TabPage5.Controls.Add(this.maximum);
        this.TabPage5.Controls.Add(this.trackBar1);
        this.TabPage5.Controls.Add(this.tabPage2SelectDateLabel);
        this.TabPage5.Controls.Add(this.monthCalendar1);
        this.TabPage5.Location = new System.Drawing.Point(4, 22);
        this.TabPage5.Name = "TabPage5";
        this.TabPage5.Padding = new System.Windows.Forms.Padding(3);
        this.TabPage5.Size = new System.Drawing.Size(504, 389);
        this.TabPage5.TabIndex = 4;
        this.TabPage5.Text = "Renew";
        this.TabPage5.UseVisualStyleBackColor = true;
        // 
        // panel2sub3
        // 
        this.panel2sub3.Controls.Add(this.radioButtonWaitRenewal);
        this.panel2sub3.Controls.Add(this.radioButtonImmediateRenewal);
        this.panel2sub3.Location = new System.Drawing.Point(274, 120);
        this.panel2sub3.Name = "panel2sub3";
        this.panel2sub3.Size = new System.Drawing.Size(204, 154);
        this.panel2sub3.TabIndex = 2;
        this.panel2sub3.TabStop = false;
        this.panel2sub3.Text = "End of Year Date";
        // 
        // radioButtonWaitRenewal
        // 
        this.radioButtonWaitRenewal.Location = new System.Drawing.Point(14, 84);
        this.radioButtonWaitRenewal.Name = "radioButtonWaitRenewal";
        this.radioButtonWaitRenewal.Size = new System.Drawing.Size(185, 51);
        this.radioButtonWaitRenewal.TabIndex = 1;
        this.radioButtonWaitRenewal.Text = "Keep my existing expiry date, which is the 28May2006";
        this.radioButtonWaitRenewal.UseVisualStyleBackColor = true;
        this.radioButtonWaitRenewal.CheckedChanged += new System.EventHandler(this.tomorrowButton_Click);
        // 
        // radioButtonImmediateRenewal
        // 
        this.radioButtonImmediateRenewal.Checked = true;
        this.radioButtonImmediateRenewal.Location = new System.Drawing.Point(14, 29);
        this.radioButtonImmediateRenewal.Name = "radioButtonImmediateRenewal";
        this.radioButtonImmediateRenewal.Size = new System.Drawing.Size(185, 50);
        this.radioButtonImmediateRenewal.TabIndex = 0;
        this.radioButtonImmediateRenewal.TabStop = true;
        this.radioButtonImmediateRenewal.Text = "Renew end-of-year date to the date selected in the calendar on the right";
        this.radioButtonImmediateRenewal.UseVisualStyleBackColor = true;
        this.radioButtonImmediateRenewal.CheckedChanged += new System.EventHandler(this.todayButton_Click);
        // 
        // paymentOverview
        // 
        this.paymentOverview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.paymentOverview.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.paymentOverview.Location = new System.Drawing.Point(26, 360);
        this.paymentOverview.Name = "paymentOverview";
        this.paymentOverview.Size = new System.Drawing.Size(450, 23);
        this.paymentOverview.TabIndex = 12;
        // 
        // labelAboutAutomaticRenewal
        // 
        this.labelAboutAutomaticRenewal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.labelAboutAutomaticRenewal.Location = new System.Drawing.Point(28, 298);
        this.labelAboutAutomaticRenewal.Name = "labelAboutAutomaticRenewal";
        this.labelAboutAutomaticRenewal.Size = new System.Drawing.Size(450, 60);
        this.labelAboutAutomaticRenewal.TabIndex = 12;
        this.labelAboutAutomaticRenewal.Text = "Label";
        // 
        // label25
        // 
        this.label25.AutoSize = true;
        this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label25.Location = new System.Drawing.Point(27, 283);
        this.label25.Name = "label25";
        this.label25.Size = new System.Drawing.Size(62, 13);
        this.label25.TabIndex = 11;
        this.label25.Text = "Statistics:";
        // 
        // tabPage2SelectComputersLabel
        // 
        this.tabPage2SelectComputersLabel.AutoSize = true;
        this.tabPage2SelectComputersLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tabPage2SelectComputersLabel.Location = new System.Drawing.Point(27, 22);
        this.tabPage2SelectComputersLabel.Name = "tabPage2SelectComputersLabel";
        this.tabPage2SelectComputersLabel.Size = new System.Drawing.Size(145, 13);
        this.tabPage2SelectComputersLabel.TabIndex = 0;
        this.tabPage2SelectComputersLabel.Text = "Choose number of computers:";
        // 
        // minimum
        // 
        this.minimum.AutoSize = true;
        this.minimum.ForeColor = System.Drawing.SystemColors.GrayText;
        this.minimum.Location = new System.Drawing.Point(28, 76);
        this.minimum.Name = "minimum";
        this.minimum.Size = new System.Drawing.Size(66, 13);
        this.minimum.TabIndex = 10;
        this.minimum.Text = "Minimum: 0";
        this.minimum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // maximum
        // 
        this.maximum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.maximum.ForeColor = System.Drawing.SystemColors.GrayText;
        this.maximum.Location = new System.Drawing.Point(348, 76);
        this.maximum.Name = "maximum";
        this.maximum.Size = new System.Drawing.Size(130, 13);
        this.maximum.TabIndex = 9;
        this.maximum.Text = "Maximum: 65,535";
        this.maximum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // trackBar1
        // 
        this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.trackBar1.AutoSize = false;
        this.trackBar1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
        this.trackBar1.LargeChange = 10;
        this.trackBar1.Location = new System.Drawing.Point(23, 35);
        this.trackBar1.Maximum = 200;
        this.trackBar1.Minimum = 78;
        this.trackBar1.Name = "trackBar1";
        this.trackBar1.Size = new System.Drawing.Size(459, 38);
        this.trackBar1.TabIndex = 1;
        this.trackBar1.TickFrequency = 20;
        this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.Both;
        this.trackBar1.Value = 78;
        this.trackBar1.Scroll += new System.EventHandler(this.trackBarScrollSelection);
        // 
        // tabPage2SelectDateLabel
        // 
        this.tabPage2SelectDateLabel.AutoSize = true;
        this.tabPage2SelectDateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tabPage2SelectDateLabel.Location = new System.Drawing.Point(28, 103);
        this.tabPage2SelectDateLabel.Name = "tabPage2SelectDateLabel";
        this.tabPage2SelectDateLabel.Size = new System.Drawing.Size(279, 13);
        this.tabPage2SelectDateLabel.TabIndex = 6;
        this.tabPage2SelectDateLabel.Text = "Choose end-of-year date:    (hover mouse for details)";
        // 
        // monthCalendar1
        // 
        this.monthCalendar1.Enabled = false;
        this.monthCalendar1.Location = new System.Drawing.Point(29, 120);
        this.monthCalendar1.MaxSelectionCount = 1;
        this.monthCalendar1.Name = "monthCalendar1";
        this.monthCalendar1.ShowToday = false;
        this.monthCalendar1.TabIndex = 7;
        this.monthCalendar1.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.calendarSelectionDateChanged);
        // 
        // TabPage2
        // 
        this.TabPage2.Controls.Add(this.labelVATWarning);
        this.TabPage2.Controls.Add(this.textBoxVATCountryCode);
        this.TabPage2.Controls.Add(this.textBoxVATNumber);
        this.TabPage2.Controls.Add(this.label19);
        this.TabPage2.Controls.Add(this.userEmail);
        this.TabPage2.Controls.Add(this.label13);
        this.TabPage2.Controls.Add(this.countryList);
        this.TabPage2.Controls.Add(this.label22);
        this.TabPage2.Controls.Add(this.userAddress);
        this.TabPage2.Controls.Add(this.userOrganization);
        this.TabPage2.Controls.Add(this.label14);
        this.TabPage2.Controls.Add(this.userFullName);
        this.TabPage2.Controls.Add(this.label16);
        this.TabPage2.Controls.Add(this.label11);
        this.TabPage2.Location = new System.Drawing.Point(4, 22);
        this.TabPage2.Name = "TabPage2";
        this.TabPage2.Padding = new System.Windows.Forms.Padding(3);
        this.TabPage2.Size = new System.Drawing.Size(504, 389);
        this.TabPage2.TabIndex = 1;
        this.TabPage2.Text = "2";
        this.TabPage2.UseVisualStyleBackColor = true;
        // 
        // labelVATWarning
        // 
        this.labelVATWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.labelVATWarning.ForeColor = System.Drawing.SystemColors.GrayText;
        this.labelVATWarning.Location = new System.Drawing.Point(6, 354);
        this.labelVATWarning.Name = "labelVATWarning";
        this.labelVATWarning.Size = new System.Drawing.Size(492, 35);
        this.labelVATWarning.TabIndex = 12;
        this.labelVATWarning.Text = "Label";
        // 
        // textBoxVATCountryCode
        // 
        this.textBoxVATCountryCode.Location = new System.Drawing.Point(117, 224);
        this.textBoxVATCountryCode.Name = "textBoxVATCountryCode";
        this.textBoxVATCountryCode.ReadOnly = true;
        this.textBoxVATCountryCode.Size = new System.Drawing.Size(40, 21);
        this.textBoxVATCountryCode.TabIndex = 11;
        this.textBoxVATCountryCode.TabStop = false;
        this.textBoxVATCountryCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // textBoxVATNumber
        // 
        this.textBoxVATNumber.Location = new System.Drawing.Point(163, 224);
        this.textBoxVATNumber.MaxLength = 20;
        this.textBoxVATNumber.Name = "textBoxVATNumber";
        this.textBoxVATNumber.Size = new System.Drawing.Size(153, 21);
        this.textBoxVATNumber.TabIndex = 12;
        this.textBoxVATNumber.Visible = false;
        // 
        // label19
        // 
        this.label19.AutoSize = true;
        this.label19.Location = new System.Drawing.Point(25, 227);
        this.label19.Name = "label19";
        this.label19.Size = new System.Drawing.Size(70, 13);
        this.label19.TabIndex = 10;
        this.label19.Text = "VAT CE Number";
        this.label19.Visible = false;
        // 
        // userEmail
        // 
        this.userEmail.Location = new System.Drawing.Point(117, 197);
        this.userEmail.Name = "userEmail";
        this.userEmail.Size = new System.Drawing.Size(354, 21);
        this.userEmail.TabIndex = 9;
        // 
        // label13
        // 
        this.label13.AutoSize = true;
        this.label13.Location = new System.Drawing.Point(25, 200);
        this.label13.Name = "label13";
        this.label13.Size = new System.Drawing.Size(35, 13);
        this.label13.TabIndex = 8;
        this.label13.Text = "E-mail";
        // 
        // countryList
        // 
        this.countryList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.countryList.FormattingEnabled = true;
        this.countryList.Location = new System.Drawing.Point(117, 170);
        this.countryList.Name = "countryList";
        this.countryList.Size = new System.Drawing.Size(354, 21);
        this.countryList.Sorted = true;
        this.countryList.TabIndex = 7;
        this.countryList.SelectedIndexChanged += new System.EventHandler(this.notifyCountrySelection);
        // 
        // label22
        // 
        this.label22.AutoSize = true;
        this.label22.Location = new System.Drawing.Point(25, 173);
        this.label22.Name = "label22";
        this.label22.Size = new System.Drawing.Size(50, 13);
        this.label22.TabIndex = 6;
        this.label22.Text = "Country:";
        // 
        // userAddress
        // 
        this.userAddress.Location = new System.Drawing.Point(117, 85);
        this.userAddress.Multiline = true;
        this.userAddress.Name = "userAddress";
        this.userAddress.Size = new System.Drawing.Size(354, 79);
        this.userAddress.TabIndex = 5;
        this.userAddress.TextChanged += new System.EventHandler(this.validateAddressText);
        // 
        // userOrganization
        // 
        this.userOrganization.Location = new System.Drawing.Point(117, 58);
        this.userOrganization.Name = "userOrganization";
        this.userOrganization.Size = new System.Drawing.Size(354, 21);
        this.userOrganization.TabIndex = 3;
        this.userOrganization.TextChanged += new System.EventHandler(this.validateInfoText);
        // 
        // label14
        // 
        this.label14.AutoSize = true;
        this.label14.Location = new System.Drawing.Point(25, 88);
        this.label14.Name = "label14";
        this.label14.Size = new System.Drawing.Size(50, 13);
        this.label14.TabIndex = 4;
        this.label14.Text = "Address";
        // 
        // userFullName
        // 
        this.userFullName.Location = new System.Drawing.Point(117, 31);
        this.userFullName.Name = "userFullName";
        this.userFullName.Size = new System.Drawing.Size(354, 21);
        this.userFullName.TabIndex = 1;
        // 
        // label16
        // 
        this.label16.AutoSize = true;
        this.label16.Location = new System.Drawing.Point(25, 61);
        this.label16.Name = "label16";
        this.label16.Size = new System.Drawing.Size(86, 13);
        this.label16.TabIndex = 2;
        this.label16.Text = "Your Organization";
        // 
        // label11
        // 
        this.label11.AutoSize = true;
        this.label11.Location = new System.Drawing.Point(25, 34);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(38, 13);
        this.label11.TabIndex = 0;
        this.label11.Text = "Your name:";
        // 
        // TabPage3
        // 
        this.TabPage3.Controls.Add(this.label36);
        this.TabPage3.Controls.Add(this.label24);
        this.TabPage3.Controls.Add(this.creditCardIssuerComboBox);
        this.TabPage3.Controls.Add(this.label23);
        this.TabPage3.Controls.Add(this.label35);
        this.TabPage3.Controls.Add(this.label29);
        this.TabPage3.Controls.Add(this.label31);
        this.TabPage3.Controls.Add(this.label34);
        this.TabPage3.Controls.Add(this.textBoxSecurityNumber);
        this.TabPage3.Controls.Add(this.textBoxExpiryMonth);
        this.TabPage3.Controls.Add(this.textBoxCardNumber);
        this.TabPage3.Controls.Add(this.textBoxCardholdersName);
        this.TabPage3.Controls.Add(this.label27);
        this.TabPage3.Controls.Add(this.label33);
        this.TabPage3.Location = new System.Drawing.Point(4, 22);
        this.TabPage3.Name = "TabPage3";
        this.TabPage3.Padding = new System.Windows.Forms.Padding(3);
        this.TabPage3.Size = new System.Drawing.Size(504, 389);
        this.TabPage3.TabIndex = 2;
        this.TabPage3.Text = "3";
        this.TabPage3.UseVisualStyleBackColor = true;
        // 
        // label24
        // 
        this.label24.AutoSize = true;
        this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label24.Location = new System.Drawing.Point(27, 22);
        this.label24.Name = "label24";
        this.label24.Size = new System.Drawing.Size(70, 13);
        this.label24.TabIndex = 6;
        this.label24.Text = "Credit Card:";
        // 
        // creditCardIssuerComboBox
        // 
        this.creditCardIssuerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.creditCardIssuerComboBox.FormattingEnabled = true;
        this.creditCardIssuerComboBox.Location = new System.Drawing.Point(175, 45);
        this.creditCardIssuerComboBox.Name = "creditCardIssuerComboBox";
        this.creditCardIssuerComboBox.Size = new System.Drawing.Size(247, 21);
        this.creditCardIssuerComboBox.TabIndex = 1;
        this.creditCardIssuerComboBox.SelectedIndexChanged += new System.EventHandler(this.notifyCreditSelection);
        // 
        // label23
        // 
        this.label23.AutoSize = true;
        this.label23.Location = new System.Drawing.Point(76, 48);
        this.label23.Name = "label23";
        this.label23.Size = new System.Drawing.Size(35, 13);
        this.label23.TabIndex = 0;
        this.label23.Text = "Type:";
        // 
        // label35
        // 
        this.label35.AutoSize = true;
        this.label35.Location = new System.Drawing.Point(76, 156);
        this.label35.Name = "label35";
        this.label35.Size = new System.Drawing.Size(59, 13);
        this.label35.TabIndex = 8;
        this.label35.Text = "Security Number:";
        // 
        // label29
        // 
        this.label29.AutoSize = true;
        this.label29.ForeColor = System.Drawing.SystemColors.GrayText;
        this.label29.Location = new System.Drawing.Point(237, 156);
        this.label29.Name = "label29";
        this.label29.Size = new System.Drawing.Size(185, 13);
        this.label29.TabIndex = 2;
        this.label29.Text = "e.g. 138 or 219 (3 rightmost digits CV2)";
        // 
        // label31
        // 
        this.label31.AutoSize = true;
        this.label31.ForeColor = System.Drawing.SystemColors.GrayText;
        this.label31.Location = new System.Drawing.Point(237, 129);
        this.label31.Name = "label31";
        this.label31.Size = new System.Drawing.Size(43, 13);
        this.label31.TabIndex = 2;
        this.label31.Text = "e.g. 0406";
        // 
        // label34
        // 
        this.label34.AutoSize = true;
        this.label34.Location = new System.Drawing.Point(76, 129);
        this.label34.Name = "label34";
        this.label34.Size = new System.Drawing.Size(67, 13);
        this.label34.TabIndex = 6;
        this.label34.Text = "Expiry Month:";
        // 
        // textBoxSecurityNumber
        // 
        this.textBoxSecurityNumber.Enabled = false;
        this.textBoxSecurityNumber.Location = new System.Drawing.Point(175, 153);
        this.textBoxSecurityNumber.MaxLength = 3;
        this.textBoxSecurityNumber.Name = "textBoxSecurityNumber";
        this.textBoxSecurityNumber.Size = new System.Drawing.Size(55, 21);
        this.textBoxSecurityNumber.TabIndex = 9;
        // 
        // textBoxExpiryMonth
        // 
        this.textBoxExpiryMonth.Enabled = false;
        this.textBoxExpiryMonth.Location = new System.Drawing.Point(175, 126);
        this.textBoxExpiryMonth.MaxLength = 4;
        this.textBoxExpiryMonth.Name = "textBoxExpiryMonth";
        this.textBoxExpiryMonth.Size = new System.Drawing.Size(55, 21);
        this.textBoxExpiryMonth.TabIndex = 7;
        // 
        // textBoxCardNumber
        // 
        this.textBoxCardNumber.Enabled = false;
        this.textBoxCardNumber.Location = new System.Drawing.Point(175, 72);
        this.textBoxCardNumber.Name = "textBoxCardNumber";
        this.textBoxCardNumber.Size = new System.Drawing.Size(247, 21);
        this.textBoxCardNumber.TabIndex = 3;
        // 
        // textBoxCardholdersName
        // 
        this.textBoxCardholdersName.Enabled = false;
        this.textBoxCardholdersName.Location = new System.Drawing.Point(175, 99);
        this.textBoxCardholdersName.Name = "textBoxCardholdersName";
        this.textBoxCardholdersName.Size = new System.Drawing.Size(247, 21);
        this.textBoxCardholdersName.TabIndex = 5;
        // 
        // label27
        // 
        this.label27.AutoSize = true;
        this.label27.Location = new System.Drawing.Point(75, 102);
        this.label27.Name = "label27";
        this.label27.Size = new System.Drawing.Size(94, 13);
        this.label27.TabIndex = 4;
        this.label27.Text = "Cardholder\'s:";
        this.label27.Click += new System.EventHandler(this.label27_Click);
        // 
        // label33
        // 
        this.label33.AutoSize = true;
        this.label33.Location = new System.Drawing.Point(76, 75);
        this.label33.Name = "label33";
        this.label33.Size = new System.Drawing.Size(48, 13);
        this.label33.TabIndex = 2;
        this.label33.Text = "Number";
        // 
        // TabPage4
        // 
        this.TabPage4.Controls.Add(this.label28);
        this.TabPage4.Controls.Add(this.label30);
        this.TabPage4.Location = new System.Drawing.Point(4, 22);
        this.TabPage4.Name = "TabPage4";
        this.TabPage4.Padding = new System.Windows.Forms.Padding(3);
        this.TabPage4.Size = new System.Drawing.Size(504, 389);
        this.TabPage4.TabIndex = 3;
        this.TabPage4.Text = "4";
        this.TabPage4.UseVisualStyleBackColor = true;
        // 
        // label28
        // 
        this.label28.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.label28.Location = new System.Drawing.Point(28, 46);
        this.label28.Name = "label28";
        this.label28.Size = new System.Drawing.Size(449, 314);
        this.label28.TabIndex = 8;
        this.label28.Text = "Retrieving data...";
        // 
        // label30
        // 
        this.label30.AutoSize = true;
        this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label30.Location = new System.Drawing.Point(27, 22);
        this.label30.Name = "label30";
        this.label30.Size = new System.Drawing.Size(68, 13);
        this.label30.TabIndex = 7;
        this.label30.Text = "Processing:";
        // 
        // butFunction
        // 
        this.butFunction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.butFunction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.butFunction.Location = new System.Drawing.Point(299, 483);
        this.butFunction.Name = "butFunction";
        this.butFunction.Size = new System.Drawing.Size(144, 23);
        this.butFunction.TabIndex = 0;
        this.butFunction.Text = "Renew for another year";
        this.butFunction.UseVisualStyleBackColor = true;
        this.butFunction.Visible = false;
        this.butFunction.Click += new System.EventHandler(this.doNext);
        // 
        // butCancel
        // 
        this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.butCancel.Location = new System.Drawing.Point(449, 483);
        this.butCancel.Name = "butCancel";
        this.butCancel.Size = new System.Drawing.Size(75, 23);
        this.butCancel.TabIndex = 1;
        this.butCancel.Text = "&Exit";
        this.butCancel.UseVisualStyleBackColor = true;
        this.butCancel.Click += new System.EventHandler(this.exitDialog);
        // 
        // paginatePrevious
        // 
        this.paginatePrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.paginatePrevious.Location = new System.Drawing.Point(218, 483);
        this.paginatePrevious.Name = "paginatePrevious";
        this.paginatePrevious.Size = new System.Drawing.Size(75, 23);
        this.paginatePrevious.TabIndex = 2;
        this.paginatePrevious.Text = "<< &Back";
        this.paginatePrevious.UseVisualStyleBackColor = true;
        this.paginatePrevious.Click += new System.EventHandler(this.doBack);
        // 
        // icon
        // 
        this.icon.Image = ((System.Drawing.Image)(AppResources.GetBitmap04()));
        this.icon.Location = new System.Drawing.Point(12, 14);
        this.icon.Name = "icon";
        this.icon.Size = new System.Drawing.Size(32, 32);
        this.icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.icon.TabIndex = 32;
        this.icon.TabStop = false;
        // 
        // label36
        // 
        this.label36.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.label36.ForeColor = System.Drawing.SystemColors.GrayText;
        this.label36.Location = new System.Drawing.Point(6, 367);
        this.label36.Name = "label36";
        this.label36.Size = new System.Drawing.Size(492, 18);
        this.label36.TabIndex = 13;
        this.label36.Text = "This form uses SSL data encryption for your personal safety.";
        // 
        // PaymentWizardForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(536, 518);
        this.ControlBox = false;
        this.Controls.Add(this.paginatePrevious);
        this.Controls.Add(this.butCancel);
        this.Controls.Add(this.butFunction);
        this.Controls.Add(this.tabControl);
        this.Controls.Add(this.headerTitle);
        this.Controls.Add(this.icon);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "PaymentWizardForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Account Status";
        this.Load += new System.EventHandler(this.formLoad);
        this.tabControl.ResumeLayout(false);
        this.TabPage1.ResumeLayout(false);
        this.TabPage1.PerformLayout();
        this.TabPage5.ResumeLayout(false);
        this.TabPage5.PerformLayout();
        this.panel2sub3.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
        this.TabPage2.ResumeLayout(false);
        this.TabPage2.PerformLayout();
        this.TabPage3.ResumeLayout(false);
        this.TabPage3.PerformLayout();
        this.TabPage4.ResumeLayout(false);
        this.TabPage4.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.icon)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
