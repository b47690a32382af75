using System.Collections.Generic;
using System.Windows.Forms;
using MonitorAgent.Monitor.Types;

namespace MonitorAgent.Monitor.Configuration
{
    /// <summary>
    /// The list of notification rules; a rule is named in place when added or edited.
    /// </summary>
    public class RulesControl : UserControl
    {
        public delegate void ValueChanged();

        public delegate void Selection(int size);

        public event ValueChanged OnValueChanged;

        public event Selection OnSelection;

        private readonly ListView ruleList = new ListView();

        public RulesControl()
        {
            this.ruleList.Dock = DockStyle.Fill;
            this.ruleList.View = View.List;
            this.ruleList.LabelEdit = true;
            this.ruleList.AfterLabelEdit += OnAfterLabelEdit;
            this.ruleList.SelectedIndexChanged += (sender, e) => RaiseSelection();
            this.Controls.Add(this.ruleList);
            this.Size = new System.Drawing.Size(300, 120);
        }

        public List<Rule> GetRules()
        {
            List<Rule> rules = new List<Rule>();
            foreach (ListViewItem item in this.ruleList.Items)
            {
                rules.Add((Rule)item.Tag);
            }
            return rules;
        }

        public void SetRules(List<Rule> rules)
        {
            this.ruleList.Items.Clear();
            foreach (Rule rule in rules)
            {
                this.ruleList.Items.Add(rule.Name).Tag = rule;
            }
            RaiseSelection();
        }

        /// <summary>
        /// Adds the rule unless one of the same name is listed.
        /// </summary>
        public bool AddRule(Rule rule)
        {
            foreach (ListViewItem item in this.ruleList.Items)
            {
                if (((Rule)item.Tag).Name == rule.Name)
                {
                    return false;
                }
            }
            this.ruleList.Items.Add(rule.Name).Tag = rule;
            RaiseValueChanged();
            return true;
        }

        /// <summary>
        /// Adds a new rule and lets the user name it.
        /// </summary>
        public void AddRule()
        {
            Rule rule = new Rule();
            rule.Name = "Rule " + (this.ruleList.Items.Count + 1);
            ListViewItem item = this.ruleList.Items.Add(rule.Name);
            item.Tag = rule;
            item.BeginEdit();
            RaiseValueChanged();
        }

        public void EditSelectedRule()
        {
            if (this.ruleList.SelectedItems.Count == 1)
            {
                this.ruleList.SelectedItems[0].BeginEdit();
            }
        }

        public void DeleteSelectedRules()
        {
            foreach (ListViewItem item in this.ruleList.SelectedItems)
            {
                this.ruleList.Items.Remove(item);
            }
            RaiseValueChanged();
            RaiseSelection();
        }

        private void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label != null)
            {
                ((Rule)this.ruleList.Items[e.Item].Tag).Name = e.Label;
                RaiseValueChanged();
            }
        }

        private void RaiseValueChanged()
        {
            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }

        private void RaiseSelection()
        {
            if (OnSelection != null)
            {
                OnSelection(this.ruleList.SelectedItems.Count);
            }
        }
    }
}
