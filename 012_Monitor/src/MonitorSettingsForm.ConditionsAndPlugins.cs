using System;
using System.Data;
using System.Collections.Generic;
using System.Web.Services;
using System.ServiceModel;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using ELLEDEX.Monitor.Service.Configuration;
using MonitorAgent.Monitor.Types;
using MonitorAgent.Monitor.Configuration;

public sealed partial class MonitorSettingsForm : System.Windows.Forms.Form
{
    #region Private methods
    #region GetOrAddChildNode
    /// <summary>
    /// Finds the child of parent whose Tag equals name, or adds one. A null or whitespace-only name
    /// is replaced by a resource string before lookup, so every blank name collapses into one
    /// shared child node rather than producing several unnamed siblings.
    /// </summary>
    private TreeNode GetOrAddChildNode(TreeNode parent, string name)
    {
        if (name == null || name.Trim().Length == 0)
        {
            name = StringResources.bpr(-1342509656);
        }

        // Matching is on Tag, not Text, and is an exact, case-sensitive string comparison; a node
        // whose Tag is not a string makes the cast throw.
        foreach (TreeNode node in parent.Nodes)
        {
            if ((string)node.Tag == name)
            {
                return node;
            }
        }

        TreeNode child = new TreeNode(name);
        child.Tag = name;
        // New child nodes use image 17 for both normal and selected state, so the icon does not
        // change on selection.
        child.ImageIndex = child.SelectedImageIndex = 17;
        parent.Nodes.Add(child);
        return child;
    }
    #endregion
    #region GetOrAddRootNode
    /// <summary>
    /// Same find-or-add rule as GetOrAddChildNode but at the tree's top level, with image 16.
    /// Unlike the child version, a null or blank name is not replaced here.
    /// </summary>
    private TreeNode GetOrAddRootNode(string name)
    {
        foreach (TreeNode node in this.conditionTree.Nodes)
        {
            if ((string)node.Tag == name)
            {
                return node;
            }
        }

        TreeNode root = new TreeNode(name);
        root.Tag = name;
        root.ImageIndex = root.SelectedImageIndex = 16;
        this.conditionTree.Nodes.Add(root);
        return root;
    }
    #endregion
    #region OnConditionTreeSelect
    private void OnConditionTreeSelect(object sender, TreeViewEventArgs e)
    {
        UpdateTreeButtonState();
    }
    #endregion
    #region OnRemoveNodeClick
    /// <summary>
    /// Removes the selected node and then prunes ancestors left empty, up to two levels: an emptied
    /// parent is removed, and if that empties the grandparent, the grandparent is removed from the
    /// root collection too. This keeps the tree from showing group nodes with nothing under them.
    /// </summary>
    private void OnRemoveNodeClick(object sender, System.EventArgs e)
    {
        if (this.conditionTree.SelectedNode != null)
        {
            if (this.conditionTree.SelectedNode.Parent == null)
            {
                this.conditionTree.Nodes.Remove(this.conditionTree.SelectedNode);
            }
            else
            {
                TreeNode parent = this.conditionTree.SelectedNode.Parent;
                parent.Nodes.Remove(this.conditionTree.SelectedNode);
                // Pruning only runs when the removal left the parent with no children; a parent
                // that still has siblings stays.
                if (parent.Nodes.Count == 0)
                {
                    TreeNode grandParent = parent.Parent;
                    if (grandParent == null)
                    {
                        this.conditionTree.Nodes.Remove(parent);
                    }
                    else
                    {
                        grandParent.Nodes.Remove(parent);
                        if (grandParent.Nodes.Count == 0)
                        {
                            // The grandparent is removed from the tree's root collection, which
                            // only matches when it is itself a root; a deeper grandparent stays in
                            // place.
                            this.conditionTree.Nodes.Remove(grandParent);
                        }
                    }
                }
            }

            // Only flagged as changed when a node was actually selected and removed; the button
            // state is refreshed either way.
            MarkChanged();
        }

        UpdateTreeButtonState();
    }
    #endregion
    #region OnTreeAddClick
    private void OnTreeAddClick(object sender, System.EventArgs e)
    {
        UpdateTabFlags();
    }
    #endregion
    #region OnTreeEditClick
    private void OnTreeEditClick(object sender, System.EventArgs e)
    {
        UpdateTabFlags();
    }
    #endregion
    #region OnAddCounterClick2
    private void OnAddCounterClick2(object sender, System.EventArgs e)
    {
        using (EditPerformanceCounterCondition editCondition = new EditPerformanceCounterCondition())
            if (editCondition.ShowDialog() == DialogResult.OK)
            {
                AddCounterCondition(editCondition.CounterCondition);
                UpdateCounterButtons();
                MarkChanged();
            }
    }

    /// <summary>
    /// Adds a counter condition to the alert list and reports whether it was added. Null and
    /// duplicates return false, which the import handler counts as skipped.
    /// </summary>
    private bool AddCounterCondition(MonitorAgent.Monitor.Types.CounterCondition condition)
    {
        if (condition == null)
        {
            return false;
        }

        // Duplicates are judged by GetHash, so two conditions with equal hashes are treated as the
        // same even if they differ in other fields.
        if (ContainsCounterCondition(condition))
        {
            return false;
        }

        ListViewItem item = this.alertsList.Items.Add(condition.ToString());
        item.ImageIndex = 18;
        item.Tag = condition;
        return true;
    }

    private bool ContainsCounterCondition(MonitorAgent.Monitor.Types.CounterCondition condition)
    {
        foreach (ListViewItem item in this.alertsList.Items)
        {
            // Every item in alertsList is assumed to carry a CounterCondition in its Tag; any
            // other Tag type makes the cast throw.
            MonitorAgent.Monitor.Types.CounterCondition tag = (MonitorAgent.Monitor.Types.CounterCondition)item.Tag;
            if (tag.GetHash() == condition.GetHash())
            {
                return true;
            }
        }

        return false;
    }
    #endregion
    #region OnCountersChanged
    private void OnCountersChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
        UpdateCounterButtons();
    }
    #endregion
    #region UpdateCounterButtons
    /// <summary>
    /// The list and Add follow the enable checkbox alone; Edit needs exactly one selected item,
    /// while Remove accepts any non-empty selection.
    /// </summary>
    private void UpdateCounterButtons()
    {
        this.alertsList.Enabled = this.counterEnabledCheckBox.Checked;
        this.counterAddButton.Enabled = this.counterEnabledCheckBox.Checked;
        this.counterEditButton.Enabled = this.counterEnabledCheckBox.Checked && this.alertsList.SelectedItems.Count == 1;
        this.counterRemoveButton.Enabled = this.counterEnabledCheckBox.Checked && this.alertsList.SelectedItems.Count > 0;
    }
    #endregion
    #region OnCounterEnabledChanged
    private void OnCounterEnabledChanged(object sender, System.EventArgs e)
    {
        UpdateCounterButtons();
    }
    #endregion
    #region OnCounterEditClick
    private void OnCounterEditClick(object sender, System.EventArgs e)
    {
        EditSelectedCounter();
    }
    #endregion
    #region EditCounterItem
    /// <summary>
    /// The dialog receives the existing condition; both Text and Tag are replaced only on OK, so
    /// Cancel leaves the item untouched.
    /// </summary>
    private void EditCounterItem(ListViewItem item)
    {
        using (EditPerformanceCounterCondition editCondition = new EditPerformanceCounterCondition((MonitorAgent.Monitor.Types.CounterCondition)item.Tag))
            if (editCondition.ShowDialog() == DialogResult.OK)
            {
                item.Text = editCondition.CounterCondition.ToString();
                item.Tag = editCondition.CounterCondition;

                MarkChanged();
            }
    }
    #endregion
    #region OnCounterListDoubleClick
    private void OnCounterListDoubleClick(object sender, System.EventArgs e)
    {
        EditSelectedCounter();
    }
    #endregion
    #region EditSelectedCounter
    private void EditSelectedCounter()
    {
        if (this.alertsList.SelectedItems.Count == 1)
        {
            EditCounterItem(this.alertsList.SelectedItems[0]);
        }
    }
    #endregion
    #region OnRemoveCounterClick
    /// <summary>
    /// Selected items are copied into a separate list first, because removing from Items while
    /// enumerating SelectedItems would change the collection being iterated.
    /// </summary>
    private void OnRemoveCounterClick(object sender, System.EventArgs e)
    {
        System.Collections.Generic.List<System.Windows.Forms.ListViewItem> itemsToRemove =
            new System.Collections.Generic.List<ListViewItem>();

        foreach (ListViewItem item in alertsList.SelectedItems)
        {
            itemsToRemove.Add(item);
        }

        foreach (ListViewItem item in itemsToRemove)
        {
            this.alertsList.Items.Remove(item);
        }

        // Nothing is marked changed when the selection was empty.
        if (itemsToRemove.Count > 0)
        {
            MarkChanged();
        }
    }
    #endregion
    #region OnCounterItemsChanged
    private void OnCounterItemsChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnCounterOptionChanged2
    private void OnCounterOptionChanged2(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnAddProcessClick
    private void OnAddProcessClick(object sender, System.EventArgs e)
    {
        using (EditProcessCondition addCondition = new EditProcessCondition(false))
            if (addCondition.ShowDialog() == DialogResult.OK)
            {
                AddProcessCondition(addCondition.Condition);
                UpdateProcessButtons();
                MarkChanged();
            }
    }
    #endregion
    #region AddProcessCondition
    /// <summary>
    /// Unlike AddCounterCondition, this does no null or duplicate check, so the same process
    /// condition can appear more than once. A null condition throws on ToString.
    /// </summary>
    private void AddProcessCondition(ProcessCondition condition)
    {
        ListViewItem item = this.processListView.Items.Add(condition.ToString());
        item.Tag = condition;
        item.ImageIndex = 19;
    }
    #endregion
    #region OnProcessListChanged
    private void OnProcessListChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
        UpdateProcessButtons();
    }
    #endregion
    #region UpdateProcessButtons
    private void UpdateProcessButtons()
    {
        this.processListView.Enabled = this.processEnabledCheckBox.Checked;
        this.processAddButton.Enabled = this.processEnabledCheckBox.Checked;
        this.processEditButton.Enabled = this.processEnabledCheckBox.Checked && this.processListView.SelectedItems.Count == 1;
        this.processRemoveButton.Enabled = this.processEnabledCheckBox.Checked && this.processListView.SelectedItems.Count > 0;
    }
    #endregion
    #region OnEditProcessClick
    private void OnEditProcessClick(object sender, System.EventArgs e)
    {
        EditSelectedProcess();
    }
    #endregion
    #region OnRemoveProcessClick
    /// <summary>
    /// Same copy-then-remove pattern as counter removal, for the same enumeration reason.
    /// </summary>
    private void OnRemoveProcessClick(object sender, System.EventArgs e)
    {
        System.Collections.Generic.List<System.Windows.Forms.ListViewItem> itemsToRemove =
            new System.Collections.Generic.List<ListViewItem>();

        foreach (ListViewItem item in processListView.SelectedItems)
        {
            itemsToRemove.Add(item);
        }

        foreach (ListViewItem item in itemsToRemove)
        {
            this.processListView.Items.Remove(item);
        }

        if (itemsToRemove.Count > 0)
        {
            MarkChanged();
        }
    }
    #endregion
    #region OnProcessItemDoubleClick
    private void OnProcessItemDoubleClick(object sender, System.EventArgs e)
    {
        EditSelectedProcess();
    }
    #endregion
    #region EditSelectedProcess
    private void EditSelectedProcess()
    {
        if (this.processListView.SelectedItems.Count == 1)
        {
            ListViewItem item = processListView.SelectedItems[0];

            // The false argument is passed in both the add and the edit paths.
            using (EditProcessCondition editProcess = new EditProcessCondition((ProcessCondition)item.Tag, false))
                if (editProcess.ShowDialog() == DialogResult.OK)
                {
                    item.Tag = editProcess.Condition;
                    item.Text = editProcess.Condition.ToString();
                    UpdateProcessButtons();

                    MarkChanged();
                }
        }
    }
    #endregion
    #region SaveProcessSettings
    /// <summary>
    /// The checkbox and list contents are written back in the order they sit in the list.
    /// </summary>
    private void SaveProcessSettings()
    {
        RuntimeSettings.SendNotificationOnProcesses = this.processEnabledCheckBox.Checked;
        RuntimeSettings.ProcessConditions = this.GetProcessConditions();
    }
    #endregion
    #region LoadProcessSettings
    /// <summary>
    /// The list is cleared first so reloading does not append to items already shown.
    /// </summary>
    private void LoadProcessSettings()
    {
        this.processListView.Items.Clear();

        // The checkbox is set before the items are added, and UpdateProcessButtons runs last so
        // the enabled state reflects both.
        this.processEnabledCheckBox.Checked = RuntimeSettings.SendNotificationOnProcesses;

        this.AddProcessConditions(RuntimeSettings.ProcessConditions);
        UpdateProcessButtons();
    }
    private void AddProcessConditions(List<ProcessCondition> conditions)
    {
        foreach (ProcessCondition condition in conditions)
        {
            this.AddProcessCondition(condition);
        }
    }
    private List<ProcessCondition> GetProcessConditions()
    {
        List<ProcessCondition> conditions = new List<ProcessCondition>();
        foreach (ListViewItem item in this.processListView.Items)
        {
            conditions.Add((ProcessCondition)item.Tag);
        }
        return conditions;
    }
    #endregion
    #region OnProcessSelectionChanged
    private void OnProcessSelectionChanged(object sender, System.EventArgs e)
    {
        UpdateProcessButtons();
    }
    #endregion
    #region OnAddRuleClick
    private void OnAddRuleClick(object sender, System.EventArgs e)
    {
        rulesControl.AddRule();
    }
    #endregion
    #region OnRulesChanged
    private void OnRulesChanged()
    {
        MarkChanged();
    }
    #endregion
    #region UpdateRuleButtons
    /// <summary>
    /// size is the number of selected rules: Edit needs exactly one, Delete needs at least one.
    /// </summary>
    private void UpdateRuleButtons(int size)
    {
        ruleEditButton.Enabled = size == 1;
        ruleDeleteButton.Enabled = size > 0;
    }
    #endregion
    #region OnEditRuleClick
    private void OnEditRuleClick(object sender, System.EventArgs e)
    {
        rulesControl.EditSelectedRule();
    }
    #endregion
    #region OnDeleteRuleClick
    private void OnDeleteRuleClick(object sender, System.EventArgs e)
    {
        rulesControl.DeleteSelectedRules();
    }
    #endregion
    #region OnRuleItemDoubleClick
    private void OnRuleItemDoubleClick(object sender, System.EventArgs e)
    {
        rulesControl.EditSelectedRule();
    }
    #endregion
    #region OnRuleSelectionChanged
    /// <summary>
    /// A selection change alone flags the settings as changed.
    /// </summary>
    private void OnRuleSelectionChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnRuleListChanged
    private void OnRuleListChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnDebugLogClick
    /// <summary>
    /// Switching debug logging on asks for confirmation first, with No as the default button;
    /// switching it off needs no confirmation. The toggle applies immediately and does not go
    /// through MarkChanged.
    /// </summary>
    private void OnDebugLogClick(object sender, System.EventArgs e)
    {
        if (!RuntimeSettings.DebugLog && MessageBox.Show(StringResources.bpr(-1342554958), StringResources.bpr(-1342536638),
            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
        {
            return;
        }

        RuntimeSettings.DebugLog = !RuntimeSettings.DebugLog;
        UpdateControlStates();
    }
    #endregion
    #region OnGeneralOptionChanged2
    private void OnGeneralOptionChanged2(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnMonitorOptionChanged
    private void OnMonitorOptionChanged(object sender, System.EventArgs e)
    {
        // suppressEvents lets code that sets these controls programmatically do so without
        // flagging the settings as changed.
        if (this.suppressEvents)
        {
            return;
        }

        MarkChanged();
    }
    #endregion
    #region OnExportRulesClick
    /// <summary>
    /// Only the rules the user picks in the ImportExport dialog are written, serialized as one
    /// Rules XML document. Cancelling either dialog writes nothing.
    /// </summary>
    private void OnExportRulesClick(object sender, System.EventArgs e)
    {
        List<ImportExport.Item> tags = new List<ImportExport.Item>();
        foreach (MonitorAgent.Monitor.Types.Rule rule in this.rulesControl.GetRules())
        {
            tags.Add(new ImportExport.Item(rule, rule.Name));
        }

        using (ImportExport dialog = new ImportExport(StringResources.bpr(-1342555212), false, tags))
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Rules rules = new Rules();
                foreach (MonitorAgent.Monitor.Types.Rule rule in dialog.SelectedTags)
                {
                    rules.RuleList.Add(rule);
                }

                this.exportSaveDialog.Title = StringResources.bpr(-1342555201);
                this.exportSaveDialog.FileName = StringResources.bpr(-1342555222);
                this.exportSaveDialog.Filter = StringResources.bpr(-1342555193);
                // OverwritePrompt makes the save dialog ask before replacing an existing file.
                this.exportSaveDialog.OverwritePrompt = true;

                if (this.exportSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        MonitorAgent.Framework.Utils.IOOperations.Write(this.exportSaveDialog.FileName, Rules.ToXml(rules));
                        MessageBox.Show(StringResources.bpr(-1342555369) + this.exportSaveDialog.FileName,
                            StringResources.bpr(-1342555201), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        // Write and serialization failures are reported in a message box instead of
                        // propagating out of the click handler.
                        MessageBox.Show("Error: " + ex.Message, StringResources.bpr(-1342555201), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
    }
    #endregion
    #region OnImportRulesClick
    /// <summary>
    /// Reads and parses the whole file before showing the picker, so a bad file is reported and
    /// nothing is added. Each picked rule that rulesControl.AddRule rejects is counted as skipped.
    /// </summary>
    private void OnImportRulesClick(object sender, System.EventArgs e)
    {
        this.importOpenDialog.Title = StringResources.bpr(-1342555331);
        this.importOpenDialog.Filter = StringResources.bpr(-1342555193);
        if (this.importOpenDialog.ShowDialog() == DialogResult.OK)
        {
            List<ImportExport.Item> tags = new List<ImportExport.Item>();
            try
            {
                Rules rules = Rules.FromXml(MonitorAgent.Framework.Utils.IOOperations.Read(this.importOpenDialog.FileName));
                foreach (MonitorAgent.Monitor.Types.Rule rule in rules.RuleList)
                {
                    tags.Add(new ImportExport.Item(rule, rule.Name));
                }

                // The true argument is passed on every import and false on every export.
                using (ImportExport dialog = new ImportExport(StringResources.bpr(-1342555212), true, tags))
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        int added = 0;
                        int skipped = 0;
                        foreach (MonitorAgent.Monitor.Types.Rule rule in dialog.SelectedTags)
                        {
                            if (this.rulesControl.AddRule(rule))
                            {
                                added++;
                                this.MarkChanged();
                            }
                            else
                            {
                                skipped++;
                            }
                        }

                        // The "s " suffix only follows a count other than one, giving a plural such as
                        // "2 rules have been imported" versus "1 rule" plus the resource text.
                        MessageBox.Show(String.Concat(added.ToString(), StringResources.bpr(-1342555352), added == 1 ? String.Empty : "s ", "have been imported", Environment.NewLine, skipped, " skipped."),
                            StringResources.bpr(-1342555331), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message, StringResources.bpr(-1342555331), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
    #endregion
    #region OnImportCountersClick
    /// <summary>
    /// Same flow as rule import. Rejections come from AddCounterCondition, so null conditions and
    /// hash duplicates of existing alerts are counted as skipped.
    /// </summary>
    private void OnImportCountersClick(object sender, System.EventArgs e)
    {
        this.importOpenDialog.Title = StringResources.bpr(-1342555266);
        this.importOpenDialog.Filter = StringResources.bpr(-1342555496);
        if (this.importOpenDialog.ShowDialog() == DialogResult.OK)
        {
            List<ImportExport.Item> tags = new List<ImportExport.Item>();
            try
            {
                CounterConditions conditions = CounterConditions.FromXml(MonitorAgent.Framework.Utils.IOOperations.Read(this.importOpenDialog.FileName));
                foreach (MonitorAgent.Monitor.Types.CounterCondition condition in conditions.Conditions)
                {
                    tags.Add(new ImportExport.Item(condition, condition.Name));
                }

                using (ImportExport dialog = new ImportExport(StringResources.bpr(-1342555427), true, tags))
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        int added = 0;
                        int skipped = 0;
                        foreach (MonitorAgent.Monitor.Types.CounterCondition condition in dialog.SelectedTags)
                        {
                            if (this.AddCounterCondition(condition))
                            {
                                added++;
                                this.MarkChanged();
                            }
                            else
                            {
                                skipped++;
                            }
                        }

                        MessageBox.Show(String.Concat(added.ToString(), StringResources.bpr(-1342555401), added == 1 ? String.Empty : "s ", "have been imported", Environment.NewLine, skipped, " skipped."),
                            StringResources.bpr(-1342555266), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message, StringResources.bpr(-1342555266), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
    #endregion
    #region OnExportCountersClick
    /// <summary>
    /// Every item in alertsList is offered for export, whether or not the counter checkbox is
    /// enabled.
    /// </summary>
    private void OnExportCountersClick(object sender, System.EventArgs e)
    {
        List<ImportExport.Item> tags = new List<ImportExport.Item>();
        foreach (ListViewItem item in this.alertsList.Items)
        {
            MonitorAgent.Monitor.Types.CounterCondition condition = (MonitorAgent.Monitor.Types.CounterCondition)item.Tag;
            tags.Add(new ImportExport.Item(condition, condition.Name));
        }

        using (ImportExport dialog = new ImportExport(StringResources.bpr(-1342555427), false, tags))
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                CounterConditions conditions = new CounterConditions();
                foreach (MonitorAgent.Monitor.Types.CounterCondition condition in dialog.SelectedTags)
                {
                    conditions.Conditions.Add(condition);
                }

                this.exportSaveDialog.Title = StringResources.bpr(-1342555413);
                this.exportSaveDialog.FileName = StringResources.bpr(-1342555595);
                this.exportSaveDialog.Filter = StringResources.bpr(-1342555496);
                this.exportSaveDialog.OverwritePrompt = true;

                if (this.exportSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        MonitorAgent.Framework.Utils.IOOperations.Write(this.exportSaveDialog.FileName, CounterConditions.ToXml(conditions));
                        MessageBox.Show(StringResources.bpr(-1342555561) + this.exportSaveDialog.FileName,
                            StringResources.bpr(-1342555413), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error: " + ex.Message, StringResources.bpr(-1342555413), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
    }
    #endregion
    #region OnIntervalChanged
    private void OnIntervalChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnThresholdChanged
    private void OnThresholdChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnLoggingChanged
    private void OnLoggingChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnNotifyChanged
    private void OnNotifyChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnFilterChanged2
    private void OnFilterChanged2(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnScopeChanged
    private void OnScopeChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnModeChanged
    private void OnModeChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnCounterItemChecked
    private void OnCounterItemChecked(object sender, ItemCheckedEventArgs e)
    {
        // trackItemChecks gates this because ItemChecked also fires when items are checked in
        // code, such as while the list is being filled.
        if (this.trackItemChecks)
        {
            MarkChanged();
        }
    }
    #endregion
    #region OnDeviceOptionChanged
    private void OnDeviceOptionChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnSelectAllDevicesClick
    /// <summary>
    /// Setting Checked on each item raises ItemChecked, so any change tracking hooked to that event
    /// sees every item.
    /// </summary>
    private void OnSelectAllDevicesClick(object sender, System.EventArgs e)
    {
        foreach (ListViewItem item in this.selectableDeviceListView.Items)
        {
            item.Checked = true;
        }
    }
    #endregion
    #region OnClearDevicesClick
    private void OnClearDevicesClick(object sender, System.EventArgs e)
    {
        foreach (ListViewItem item in this.selectableDeviceListView.Items)
        {
            item.Checked = false;
        }
    }
    #endregion
    #region OnShowOptionsToggled
    private void OnShowOptionsToggled(object sender, System.EventArgs e)
    {
        this.optionsGroupBox.Visible = this.showOptionsCheckBox.Checked;
        MarkChanged();
    }
    #endregion
    #region OnAdvancedOptionChanged
    private void OnAdvancedOptionChanged(object sender, System.EventArgs e)
    {
        this.MarkChanged();
    }
    #endregion
    #region OnLimitChanged
    private void OnLimitChanged(object sender, System.EventArgs e)
    {
        this.MarkChanged();
    }
    #endregion
    #region OnFormatChanged
    private void OnFormatChanged(object sender, System.EventArgs e)
    {
        this.MarkChanged();
    }
    #endregion
    #region OnImportEventFiltersClick
    /// <summary>
    /// Mirrors rule import for event log filters; AddEventFilter decides what is skipped.
    /// </summary>
    private void OnImportEventFiltersClick(object sender, System.EventArgs e)
    {
        this.importOpenDialog.Title = "Import Event Log Filters";
        this.importOpenDialog.Filter = "EventLogFilters files (*.ef)|*.ef";
        if (this.importOpenDialog.ShowDialog() == DialogResult.OK)
        {
            List<ImportExport.Item> tags = new List<ImportExport.Item>();
            try
            {
                EventLogFilters ruleSets = EventLogFilters.FromXml(MonitorAgent.Framework.Utils.IOOperations.Read(this.importOpenDialog.FileName));
                foreach (EventLogFilter ruleSet in ruleSets.Filters)
                {
                    tags.Add(new ImportExport.Item(ruleSet, ruleSet.Name));
                }

                using (ImportExport dialog = new ImportExport("Event Log Filters", true, tags))
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        int added = 0;
                        int skipped = 0;
                        foreach (EventLogFilter ruleSet in dialog.SelectedTags)
                        {
                            if (this.AddEventFilter(ruleSet))
                            {
                                added++;
                                this.MarkChanged();
                            }
                            else
                            {
                                skipped++;
                            }
                        }

                        MessageBox.Show(String.Concat(added.ToString(), " filter", added == 1 ? " " : "s ", "have been imported", Environment.NewLine, skipped, " skipped."), 
                            "Import Event Log Filters", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message, "Import Event Log Filters", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
    #endregion
    #region OnExportEventFiltersClick
    private void OnExportEventFiltersClick(object sender, System.EventArgs e)
    {
        List<ImportExport.Item> tags = new List<ImportExport.Item>();
        foreach (ListViewItem item in this.eventLogFilterListView.Items)
        {
            EventLogFilter ruleSet = (EventLogFilter)item.Tag;
            tags.Add(new ImportExport.Item(ruleSet, ruleSet.Name));
        }

        using (ImportExport dialog = new ImportExport("Event Log Filters", false, tags))
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                EventLogFilters ruleSets = new EventLogFilters();
                foreach (EventLogFilter ruleSet in dialog.SelectedTags)
                {
                    ruleSets.Filters.Add(ruleSet);
                }

                this.exportSaveDialog.Title = "Export Event Log Filters";
                this.exportSaveDialog.FileName = "Untitled";
                this.exportSaveDialog.Filter = "EventLogFilters files (*.ef)|*.ef";
                this.exportSaveDialog.OverwritePrompt = true;

                if (this.exportSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        MonitorAgent.Framework.Utils.IOOperations.Write(this.exportSaveDialog.FileName, EventLogFilters.ToXml(ruleSets));
                        MessageBox.Show("The rules were successfully exported to " + this.exportSaveDialog.FileName, 
                            "Export Event Log Filters", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error: " + ex.Message, "Export Event Log Filters", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
    }
    #endregion
    #region OnEventOptionChanged
    private void OnEventOptionChanged(object sender, System.EventArgs e)
    {
        this.MarkChanged();
    }
    #endregion
    #region OnNoOpClick
    private void OnNoOpClick(object sender, System.EventArgs e)
    {
    }
    #endregion
    #region OnSubOptionToggled
    /// <summary>
    /// When the parent option is off, the child is both disabled and unchecked, so it can never
    /// remain checked while unavailable.
    /// </summary>
    private void OnSubOptionToggled(object sender, System.EventArgs e)
    {
        this.childOptionCheckBox.Enabled = this.parentOptionCheckBox.Checked;
        if (!this.parentOptionCheckBox.Checked)
        {
            this.childOptionCheckBox.Checked = false;
        }
        MarkChanged();
    }
    #endregion
    #region OnNotifyOptionChanged
    private void OnNotifyOptionChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnRetryChanged
    private void OnRetryChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnHostChanged
    private void OnHostChanged(object sender, System.EventArgs e)
    {
        MarkChanged();
    }
    #endregion
    #region OnAboutLinkClicked
    private void OnAboutLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        using (AboutDialog about = new AboutDialog())
            about.ShowDialog();
    }
    #endregion
    #region OnHelpLinkClicked
    private void OnHelpLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        OpenHelpPage();
    }
    #endregion
    #region OnAddMobileDeviceClick
    /// <summary>
    /// Validates the entered mobile account before opening the assignment dialog. A non-null
    /// message from bzd is treated as a failure.
    /// </summary>
    private void OnAddMobileDeviceClick(object sender, EventArgs e)
    {
        using (CredentialsForm dialog = new CredentialsForm())
        {
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // The form is disabled while the query runs and re-enabled afterwards.
            this.DisableFormDuringWork();

            try
            {
                ComputerQuery query = ComputerQuery.Connect(dialog.GetName(), SecureTextBox.SetSecureString(dialog.GetPassword()), String.Empty, this.directConnectRadioButton.Checked,
                    this.useProxyRadioButton.Checked ? new MonitorAgent.Framework.Utils.Net.ProxySettings(this.proxyHostTextBox.Text, (int)this.proxyPortNumeric.Value, this.proxyUserTextBox.Text, SecureTextBox.GetSecureText(proxyPasswordBox.SecureText)) : null, 
                    secureConnectionCheckBox.Checked, this.agentTextBox.Text);
                string message = query.ValidateAccount();

                if (message != null)
                {
                    MessageBox.Show(message, "Check Mobile Accounts", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.EnableForm();
                    return;
                }
            }
            catch (Exception ex)
            {
                // After an exception the code still re-enables the form and goes on to open the
                // assignment dialog.
                MessageBox.Show(ex.Message, "Check Mobile Accounts", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            this.EnableForm();

            // Devices already in the list are passed to the dialog.
            List<MobileDevice> devices = new List<MobileDevice>();
            foreach (ListViewItem item in deviceListView.Items)
            {
                devices.Add((MobileDevice)item.Tag);
            }

            // The proxy settings are built only when the proxy option is selected; otherwise null is
            // passed. The password is read from the credentials dialog again here.
            using (DeviceAssignmentDialog editDevices = new DeviceAssignmentDialog(devices, dialog.GetName(), SecureTextBox.SetSecureString(dialog.GetPassword()), this.directConnectRadioButton.Checked,
                this.useProxyRadioButton.Checked ? new MonitorAgent.Framework.Utils.Net.ProxySettings(this.proxyHostTextBox.Text, (int)this.proxyPortNumeric.Value, this.proxyUserTextBox.Text, SecureTextBox.GetSecureText(proxyPasswordBox.SecureText)) : null, 
                secureConnectionCheckBox.Checked, this.agentTextBox.Text, true))
                if (editDevices.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (MobileDevice device in editDevices.GetChosenDevices())
                    {
                        this.AddMobileDeviceItem(device);
                        // MarkChanged runs once per added device, so nothing is flagged when the dialog
                        // returns no devices.
                        MarkChanged();
                    }
                }
        }
    }
    #endregion
    #region OnConnectClick
    /// <summary>
    /// When cba() is false, a login dialog is shown first; cba() is checked again afterwards, so
    /// the payment wizard opens only if that check now passes.
    /// </summary>
    private void OnConnectClick(object sender, EventArgs e)
    {
        if (!cba())
            using (LoginDialog login = new LoginDialog(this.serverPasswordBox.SecureText))
                if (login.ShowDialog() == DialogResult.OK)
                {
                    // filterText holds the trimmed, lower-cased server text.
                    this.filterText = this.serverTextBox.Text.Trim().ToLower();
                }

        if (cba())
        {
            using (PaymentWizardForm wizard = new PaymentWizardForm(avr(), this.serverTextBox.Text, this.serverPasswordBox.SecureText, this.directConnectRadioButton.Checked,
                this.useProxyRadioButton.Checked ? new MonitorAgent.Framework.Utils.Net.ProxySettings(this.proxyHostTextBox.Text, (int)this.proxyPortNumeric.Value, this.proxyUserTextBox.Text, SecureTextBox.GetSecureText(proxyPasswordBox.SecureText)) : null,
                this.secureConnectionCheckBox.Checked, this.agentTextBox.Text))
                wizard.ShowDialog();
        }
    }
    #endregion
    #region OnSaveClick
    /// <summary>
    /// Flags the settings as changed and refreshes control states.
    /// </summary>
    private void OnSaveClick(object sender, EventArgs e)
    {
        MarkChanged();
        UpdateControlStates();
    }
    #endregion
    #region ApplyEnabledState
    private void ApplyEnabledState(bool enabled)
    {
    }
    #endregion
    #region OnAddPluginClick
    /// <summary>
    /// Loads plugins from the chosen file and adds the ones picked in PluginDialog. A load or
    /// dialog failure is caught and shown instead of propagating.
    /// </summary>
    private void OnAddPluginClick(object sender, EventArgs e) {
        if (this.pluginOpenDialog.ShowDialog() != DialogResult.OK)
        {
            return;
        }

        try
        {
            using (PluginDialog addDialog = new PluginDialog(this.pluginOpenDialog.FileName, PluginLoader.LoadFromFile(this.pluginOpenDialog.FileName)))
                if (addDialog.ShowDialog() == DialogResult.OK)
                {
                    // add them to the list
                    Boolean added = false;
                    foreach (PluginInfo plugin in addDialog.GetChosenPlugins())
                    {
                        if (this.AddPlugin(plugin))
                        {
                            added = true;
                        }
                    }
                    // AddPlugin also returns true for a plugin that is already listed, so a re-added
                    // duplicate still marks the settings changed.
                    if (added)
                    {
                        this.MarkChanged();
                        this.UpdatePluginButtons();
                    }
                }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Check Mobile Accounts", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

    }
    #endregion
    #region LoadPlugins
    /// <summary>
    /// The list is cleared before reloading so plugins are not shown twice; entries go through
    /// AddPlugin, so duplicates in the settings appear once.
    /// </summary>
    private void LoadPlugins()
    {
        this.pluginListView.Items.Clear();

        foreach (PluginInfo plugin in RuntimeSettings.Plugins)
        {
            this.AddPlugin(plugin);
        }

        this.UpdatePluginButtons();
    }
    #endregion
    #region SavePlugins
    /// <summary>
    /// The saved order is the list's display order, which the move up and move down buttons change.
    /// </summary>
    private void SavePlugins()
    {
        List<PluginInfo> plugins = new List<PluginInfo>();
        foreach (ListViewItem item in this.pluginListView.Items)
        {
            plugins.Add((PluginInfo)item.Tag);
        }

        RuntimeSettings.Plugins = plugins;
    }
    #endregion
    #region AddPlugin
    /// <summary>
    /// Returns false only for null. An existing plugin returns true without being added again.
    /// </summary>
    private bool AddPlugin(PluginInfo plugin)
    {
        if (plugin == null)
        {
            return false;
        }

        if (ContainsPlugin(plugin))
        {
            return true;
        }

        // Unvalidated plugins are validated here. On success the validated instance replaces the
        // original and keeps image 20; if validation throws, the original instance is still
        // listed, marked with image 21.
        int imageIndex = 20;
        if (!plugin.Validated)
        {
            try
            {
                plugin = PluginLoader.ValidatePlugin(plugin);
            }
            catch
            {
                imageIndex = 21;
            }
        }

        ListViewItem item = this.pluginListView.Items.Add(plugin.Name, imageIndex);
        item.SubItems.Add(plugin.Version);
        item.SubItems.Add(plugin.FileName);
        item.SubItems.Add(plugin.Description);
        item.Tag = plugin;
        return true;
    }
    #endregion
    #region ContainsPlugin
    /// <summary>
    /// Equality is PluginInfo.Equals, not reference identity.
    /// </summary>
    private bool ContainsPlugin(PluginInfo plugin)
    {
        foreach (ListViewItem item in this.pluginListView.Items)
        {
            PluginInfo pi = (PluginInfo)item.Tag;
            if (pi.Equals(plugin))
            {
                return true;
            }
        }

        return false;
    }
    #endregion
    #region OnPluginSelectionChanged
    private void OnPluginSelectionChanged(object sender, EventArgs e) {
        UpdatePluginButtons();
    }
    #endregion
    #region UpdatePluginButtons
    /// <summary>
    /// Configure, Remove and Info need exactly one selected plugin. Move Down is disabled on the
    /// last item and Move Up on the first, with the bounds checked against the current index.
    /// </summary>
    private void UpdatePluginButtons()
    {
        this.pluginConfigureButton.Enabled = this.pluginRemoveButton.Enabled = this.pluginInfoButton.Enabled = 
            this.pluginListView.SelectedItems.Count == 1;

        this.pluginMoveDownButton.Enabled = this.pluginListView.SelectedItems.Count == 1 &&
        this.pluginListView.SelectedItems[0].Index < this.pluginListView.Items.Count - 1;

        this.pluginMoveUpButton.Enabled = this.pluginListView.SelectedItems.Count == 1 &&
        this.pluginListView.SelectedItems[0].Index > 0;
    }
    #endregion
    #region OnRemovePluginClick
    private void OnRemovePluginClick(object sender, EventArgs e)
    {
        // Only a single selected plugin is removed.
        if (this.pluginListView.SelectedItems.Count == 1)
        {
            this.pluginListView.Items.Remove(this.pluginListView.SelectedItems[0]);
            this.MarkChanged();
            this.UpdatePluginButtons();
        }
    }
    #endregion
    #endregion
}
