using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Seagull.Framework.Controls;

namespace EventSystem.Configuration
{
    /// <summary>
    /// Lets the user pick the event field a new criterion tests. The fields are those of
    /// MessageVariables, grouped by their object (computer, printer, job, ...); SelectedField is the
    /// field's key, e.g. "Severity" or "Printer.Name".
    /// </summary>
    internal class NewFilterForm : FrameworkForm
    {
        protected readonly TreeView fieldTree = new TreeView();
        private readonly Button okButton = new Button();
        private string selectedField;

        public NewFilterForm()
        {
            Text = Properties.Resources.filterFormTitle;
            ClientSize = new System.Drawing.Size(300, 380);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            Dictionary<string, string> groupNames = new Dictionary<string, string>();
            groupNames.Add("Message", Properties.Resources.filterFieldMessage);
            groupNames.Add("Computer", Properties.Resources.computer);
            groupNames.Add("Printer", Properties.Resources.printer);
            groupNames.Add("Job", Properties.Resources.job);
            groupNames.Add("Inventory", Properties.Resources.inventory);

            // A field "Group.Name" goes under its group's node; the others stay at the top.
            foreach (MessageVariables.VariableName variable in MessageVariables.VariableNames)
            {
                TreeNodeCollection nodes = fieldTree.Nodes;
                int dot = variable.Variable.IndexOf('.');
                if (dot > 0)
                {
                    string group = variable.Variable.Substring(0, dot);
                    if (!fieldTree.Nodes.ContainsKey(group))
                    {
                        fieldTree.Nodes.Add(group, groupNames[group]);
                    }
                    nodes = fieldTree.Nodes[group].Nodes;
                }
                nodes.Add(variable.Variable, variable.Name).Tag = variable.Variable;
            }
            fieldTree.ExpandAll();
            fieldTree.HideSelection = false;
            fieldTree.Dock = DockStyle.Fill;
            fieldTree.AfterSelect += delegate { okButton.Enabled = fieldTree.SelectedNode.Tag != null; };
            fieldTree.NodeMouseDoubleClick += delegate { if (okButton.Enabled) okButton.PerformClick(); };

            okButton.Enabled = false;
            okButton.DialogResult = DialogResult.OK;
            okButton.Click += delegate { selectedField = (string)fieldTree.SelectedNode.Tag; };
            Controls.Add(fieldTree);
            AddOkCancel(this, okButton);
        }

        /// <summary>Puts OK and Cancel at the bottom right of a dialog; Cancel closes it.</summary>
        internal static void AddOkCancel(Form dialog, Button okButton)
        {
            okButton.Text = "OK";
            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Bottom;
            buttons.AutoSize = true;
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            dialog.Controls.Add(buttons);
            dialog.AcceptButton = okButton;
            dialog.CancelButton = cancelButton;
        }

        /// <summary>The key of the chosen field; null until OK.</summary>
        public string SelectedField
        {
            get { return selectedField; }
        }
    }

    /// <summary>
    /// Picks an event field to insert into a message template. SelectedName is the field as the
    /// template shows it, in braces: its display name, e.g. "{Severity}", or its key where another
    /// field shares that name, e.g. "{Printer.Name}".
    /// </summary>
    internal class InsertVariableForm : NewFilterForm
    {
        public InsertVariableForm()
        {
            Text = Properties.Resources.eventFields;
            fieldTree.Nodes.RemoveByKey("UserDefined");
        }

        public string SelectedName
        {
            get { return "{" + MessageVariables.TemplateName(SelectedField) + "}"; }
        }
    }
}
