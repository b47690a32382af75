/*
 * Lets a user create or edit an event log filter in a modal dialog. The constructor fills the
 * template list, and when given an existing filter it copies that filter's name, checked
 * templates, event types, comma-joined term lists, priority and repeat flag into the controls.
 * BuildFilter reads the same controls back into a new EventLogFilter, splitting each text box with
 * one shared comma-tokenizing rule. Closing is gated by _closing: OnFormClosing vetoes a close
 * until Cancel is pressed or an OK click passes ValidateInput. BuildFilter does not validate, so
 * its output meets ValidateInput's rules only when the dialog ended with OK.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using MonitorAgent.Monitor.Types;
using MonitorAgent.Framework.Utils.UI;

public sealed partial class EventLogFilterForm : Form
{
    /// <summary>
    /// Set to true only by Cancel, or by an OK click whose input validates. OnFormClosing reads it
    /// to decide whether the form may close, so any new close path must set it first.
    /// </summary>
    bool _closing = false;
    /// <summary>
    /// Sources shown as list items. If this is null the list stays empty, and validation can never
    /// pass the template check.
    /// </summary>
    List<EventLogSource> _eventSources;
    ListViewAutoSize _autoSize = new ListViewAutoSize();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="eventSources">List of event sources available for filter defintion</param>
    /// <param name="allowRepeatingNotifications">True to hide the repeating notifications warning, false to show it</param>
    public EventLogFilterForm(List<EventLogSource> eventSources, bool allowRepeatingNotifications)
        : this(eventSources, null, allowRepeatingNotifications)
    {
        
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="eventSources">List of event sources available for filter defintion</param>
    /// <param name="filter">Filter to display</param>
    /// <param name="allowRepeatingNotifications">True to hide the repeating notifications warning, false to show it</param>
    public EventLogFilterForm(List<EventLogSource> eventSources, EventLogFilter filter, bool allowRepeatingNotifications)
    {            
        this.InitializeComponent();

        _eventSources = eventSources;
        // The warning icon and its tooltip show only when the caller passes false.
        m_warningPb.Visible = !allowRepeatingNotifications;   

        _autoSize.Add(m_eventSourcesLV);
        this.LoadEventSources();
        // Medium (index 1) is the default for a new filter; an existing filter overrides it
        // further down.
        this.MapPriorityNumberToControl(NotificationPriority.Medium);

        if (filter != null)
        {
            this.m_nameTB.Text = filter.Name;

            // Each stored identifier checks the first list item whose source has the same
            // Identifier. An identifier with no matching template is dropped silently and will be
            // missing from the filter BuildFilter returns.
            foreach (string sourceIdentifier in filter.SourceIdentifiers)
            {
                foreach (ListViewItem item in this.m_eventSourcesLV.Items)
                {
                    EventLogSource source = (EventLogSource)item.Tag;

                    if (source.Identifier == sourceIdentifier)
                    {
                        item.Checked = true;
                        break;
                    }
                }
            }
            // Types other than the five with checkboxes are ignored and are lost when the filter
            // is rebuilt.
            foreach (EventLogEntryType type in filter.EventTypes)
            {
                if (type == EventLogEntryType.Error)
                {
                    m_errorsChkBox.Checked = true;
                    continue;
                }
                if (type == EventLogEntryType.Warning)
                {
                    m_warningsChkBox.Checked = true;
                    continue;
                }
                if (type == EventLogEntryType.Information)
                {
                    m_infoChkBox.Checked = true;
                    continue;
                }
                if (type == EventLogEntryType.SuccessAudit)
                {
                    m_successChkBox.Checked = true;
                    continue;
                }
                if (type == EventLogEntryType.FailureAudit)
                {
                    m_failureChkBox.Checked = true;
                    continue;
                }
            }
            // Rebuilds the comma-separated text the tokenizers parse back; e.g. keywords Stopped
            // and Access Denied give "Stopped,Access Denied". A keyword that itself contains a
            // comma would come back as two.
            foreach (string keyword in filter.Keywords)
            {
                if (this.m_keywordsTB.Text.Trim().Length > 0)
                {
                    this.m_keywordsTB.Text += ",";
                }
                this.m_keywordsTB.Text += keyword;
            }
            // Unlike the other lists, a null ExcludedKeywords is accepted and leaves the box
            // empty.
            if (filter.ExcludedKeywords != null)
            {
                foreach (string keyword in filter.ExcludedKeywords)
                {
                    if (m_excludedKeywordList.Text.Trim().Length > 0)
                    {
                        m_excludedKeywordList.Text += ",";
                    }
                    m_excludedKeywordList.Text += keyword;
                }
            }
            foreach (string id in filter.EventIDs)
            {
                if (m_includedIDList.Text.Trim().Length > 0)
                {
                    m_includedIDList.Text += ",";
                }
                m_includedIDList.Text += id;
            }
            foreach (string source in filter.Sources)
            {
                if (m_includedSourceList.Text.Trim().Length > 0)
                {
                    m_includedSourceList.Text += ",";
                }
                m_includedSourceList.Text += source;
            }

            this.MapPriorityNumberToControl(filter.NotificationPriority);
            this.m_customUrgencyCB.Checked = filter.AllowRepeatingNotifications;
        }
    }

    /// <summary>
    /// Event filter built from users choices from this form
    /// </summary>
    /// <returns>Event log filter</returns>
    public EventLogFilter BuildFilter()
    {
        // Reads the controls without validating them. The name is taken untrimmed, even though
        // ValidateInput checks the trimmed text.
        EventLogFilter filter = new EventLogFilter();

        filter.Name = this.m_nameTB.Text;
        foreach (ListViewItem item in this.m_eventSourcesLV.CheckedItems)
        {
            EventLogSource source = (EventLogSource)item.Tag;
            filter.SourceIdentifiers.Add(source.Identifier);
        }
        // Event types are added in the fixed order Error, Warning, Information, SuccessAudit,
        // FailureAudit, whatever order the boxes were checked in.
        if (m_errorsChkBox.Checked)
        {
            filter.EventTypes.Add(EventLogEntryType.Error);
        }
        if (m_warningsChkBox.Checked)
        {
            filter.EventTypes.Add(EventLogEntryType.Warning);
        }
        if (m_infoChkBox.Checked)
        {
            filter.EventTypes.Add(EventLogEntryType.Information);
        }
        if (m_successChkBox.Checked)
        {
            filter.EventTypes.Add(EventLogEntryType.SuccessAudit);
        }
        if (m_failureChkBox.Checked)
        {
            filter.EventTypes.Add(EventLogEntryType.FailureAudit);
        }

        // Excluded keywords are collected here, although ValidateInput does not count them toward
        // the required search terms.
        filter.Keywords = this.GetTokenizedKeywordList();
        filter.ExcludedKeywords = this.GetTokenizedExcludedKeywordList();
        filter.EventIDs = this.GetTokenizedIncludedIDList();
        filter.Sources = this.GetTokenizedIncludedSourceList();
        filter.AllowRepeatingNotifications = this.m_customUrgencyCB.Checked;
        filter.NotificationPriority = this.MapControlToPriorityNumber();

        return filter;
    }

    /// <summary>
    /// Maps combo index 0..3 to Low, Medium, High, Critical, matching the order of the designer's
    /// item list. No selection (index -1) falls through to High, not the Medium default that the
    /// reverse mapping uses.
    /// </summary>
    private NotificationPriority MapControlToPriorityNumber()
    {
        if (m_priorityCB.SelectedIndex == 0)
        {
            return NotificationPriority.Low;
        }

        if (m_priorityCB.SelectedIndex == 1)
        {
            return NotificationPriority.Medium;
        }

        if (m_priorityCB.SelectedIndex == 2)
        {
            return NotificationPriority.High;
        }

        if (m_priorityCB.SelectedIndex == 3)
        {
            return NotificationPriority.Critical;
        }

        return NotificationPriority.High;
    }

    /// <summary>
    /// Inverse of MapControlToPriorityNumber; any other value selects index 1 (Medium). Reordering
    /// the combo items requires changing both methods together.
    /// </summary>
    private void MapPriorityNumberToControl(NotificationPriority priority)
    {
        if (priority == NotificationPriority.Low)
        {
            m_priorityCB.SelectedIndex = 0;
        }
        else if (priority == NotificationPriority.Medium)
        {
            m_priorityCB.SelectedIndex = 1;
        }
        else if (priority == NotificationPriority.High)
        {
            m_priorityCB.SelectedIndex = 2;
        }
        else if (priority == NotificationPriority.Critical)
        {
            m_priorityCB.SelectedIndex = 3;
        }
        else
        {
            m_priorityCB.SelectedIndex = 1;
        }
    }

    /// <summary>
    /// Clears first, so calling it again does not duplicate items.
    /// </summary>
    private void LoadEventSources()
    {
        this.m_eventSourcesLV.Items.Clear();

        if (_eventSources != null)
        {
            foreach (EventLogSource source in _eventSources)
            {
                // Image index 0 is the single image in the small image list. The source itself
                // goes in Tag, which the constructor and BuildFilter cast back to EventLogSource.
                ListViewItem item = this.m_eventSourcesLV.Items.Add(source.Name, 0);
                item.Tag = source;

                // Sources whose Additional flag is false are shown in bold.
                if (source.Additional == false)
                {
                    item.Font = new Font(item.Font, FontStyle.Bold);
                }
            }
        }
    }

    /// <summary>
    /// The ControlBox is hidden, so OK and Cancel are the shown ways to set _closing; Enter and
    /// Escape reach them as AcceptButton and CancelButton.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        //Keep the form open until the input has been validated or the dialog has been cancelled.
        e.Cancel = !_closing;
    }

    /// <summary>
    /// _closing must be set before DialogResult, because assigning DialogResult starts a close that
    /// OnFormClosing would otherwise cancel.
    /// </summary>
    private void OnCancelBtnClick(object sender, EventArgs e)
    {
        _closing = true;
        this.DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// When validation fails, _closing stays false. The close started by the button's DialogResult
    /// is then vetoed, and the user stays on the form after the message box.
    /// </summary>
    private void OnOkBtnClick(object sender, EventArgs e)
    {
        //This boolean is used to validate the user's input
        _closing = this.ValidateInput();
        // Mono closes (and vetoes) as the button sets DialogResult, before this handler runs.
        if (_closing) this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Validate whether required fields have been filled
    /// </summary>
    /// <returns>true if the forms state is valid, false otherwise</returns>
    private bool ValidateInput()
    {
        // Checks run in order and stop at the first failure, so only one message appears per
        // click.
        if (this.m_nameTB.Text.Trim().Length == 0)
        {
            MessageBox.Show("You must supply a filter name.", "Filter Definition Incomplete", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.m_nameTB.Focus();
            return false;
        }
        // Focus does not move here or for the event-type check, unlike the name and search-term
        // checks.
        if (this.m_eventSourcesLV.CheckedItems.Count == 0)
        {
            MessageBox.Show("You must choose at least one log monitoring template from which this filter will derive messages.", "Filter Definition Incomplete", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        if (!m_errorsChkBox.Checked && !m_warningsChkBox.Checked && !m_infoChkBox.Checked && !m_successChkBox.Checked && !m_failureChkBox.Checked)
        {
            MessageBox.Show("You must select at least one event type.", "Filter Definition Incomplete", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        // At least one of keywords, event IDs or event sources must be non-empty; excluded
        // keywords alone do not satisfy this.
        List<string> keywordList = this.GetTokenizedKeywordList();
        List<string> includedIDs = this.GetTokenizedIncludedIDList();
        List<string> includedSources = this.GetTokenizedIncludedSourceList();
        if (keywordList.Count == 0 && includedIDs.Count == 0 && includedSources.Count == 0)
        {
            MessageBox.Show("You must enter at least one search term or event ID or event source.", "Filter Definition Incomplete", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.m_keywordsTB.Focus();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Shared tokenizing rule: line breaks are removed, not turned into commas, then the text is
    /// split on commas, each piece is trimmed and empty pieces are dropped. Example: " Stopped,
    /// ,Access\r\nDenied" gives "Stopped" and "AccessDenied".
    /// </summary>
    private List<string> GetTokenizedKeywordList()
    {
        string text = this.m_keywordsTB.Text;
        // Environment.NewLine is removed first, then stray \n and \r, so CRLF, LF and lone CR are
        // all stripped on any platform.
        text = text.Replace(Environment.NewLine, "");
        text = text.Replace("\n", "");
        text = text.Replace("\r", "");

        List<string> keywords = new List<string>();

        string[] words = text.Split(',');
        foreach (string word in words)
        {
            if (word.Trim().Length > 0)
            {
                keywords.Add(word.Trim());
            }
        }
        return keywords;
    }

    /// <summary>
    /// Same rules as GetTokenizedKeywordList, applied to the excluded keyword box.
    /// </summary>
    private List<string> GetTokenizedExcludedKeywordList()
    {
        string text = this.m_excludedKeywordList.Text;
        text = text.Replace(Environment.NewLine, "");
        text = text.Replace("\n", "");
        text = text.Replace("\r", "");

        List<string> keywords = new List<string>();

        string[] words = text.Split(',');
        foreach (string word in words)
        {
            if (word.Trim().Length > 0)
            {
                keywords.Add(word.Trim());
            }
        }
        return keywords;
    }

    /// <summary>
    /// IDs stay strings, and nothing here checks that they are numeric, so "12a" passes through as
    /// typed.
    /// </summary>
    private List<string> GetTokenizedIncludedIDList()
    {
        string text = this.m_includedIDList.Text;
        text = text.Replace(Environment.NewLine, "");
        text = text.Replace("\n", "");
        text = text.Replace("\r", "");

        List<string> ids = new List<string>();

        string[] words = text.Split(',');
        foreach (string word in words)
        {
            if (word.Trim().Length > 0)
            {
                ids.Add(word.Trim());
            }
        }
        return ids;
    }

    /// <summary>
    /// Same rules, applied to the event source box; an empty box gives an empty list, never null.
    /// </summary>
    private List<string> GetTokenizedIncludedSourceList()
    {
        string text = this.m_includedSourceList.Text;
        text = text.Replace(Environment.NewLine, "");
        text = text.Replace("\n", "");
        text = text.Replace("\r", "");

        List<string> sources = new List<string>();

        string[] words = text.Split(',');
        foreach (string word in words)
        {
            if (word.Trim().Length > 0)
            {
                sources.Add(word.Trim());
            }
        }
        return sources;
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
    }
}
