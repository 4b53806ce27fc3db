/*
 * A modal dialog for one maintenance plan. SetValue copies a DataServiceMaintenanceTasksTask into
 * the controls, clamping its numbers into the controls' ranges and turning type, recurrence and
 * weekday into list positions. GetValue builds a new task back from those positions and texts. The
 * recurrence choice decides which of the weekday list and the day-of-month spinner is enabled,
 * both when a plan is shown and whenever the choice changes. OK closes the dialog only after
 * m_ok_Click accepts the name and time, and GetValue's time parse relies on that check, so
 * GetValue is read after ShowDialog returns OK.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Setup.Properties;
using Seagull.BtSystem.Support;
using Seagull.Framework.Controls;

namespace Seagull.BtSystem.Setup
{
    /// <summary>
    /// Edits a maintenance plan (DataServiceMaintenanceTasksTask): its name, what it does, when it
    /// runs (daily, weekly on a day, monthly on a day of the month, at a time), where it backs up to
    /// and how old the records it purges are. SetValue gives the plan, GetValue after OK a new one.
    /// </summary>
    public class MaintenanceSetupForm : FrameworkForm
    {
        /// <summary>The program the plan is for.</summary>
        public enum CallingApps { LOGDB }

        /// <summary>
        /// Both directions map the type list's position through this array, so its order is the
        /// order of the entries; a plan of any other type is shown as, and saved back as, the first
        /// entry.
        /// </summary>
        private static readonly EMaintenanceTypes[] PlanTypes = { EMaintenanceTypes.Maintenance, EMaintenanceTypes.UpdateStatistics };

        private readonly TextBox m_name = new TextBox(), m_time = new TextBox(), m_backupFile = new TextBox();
        private readonly ComboBox m_type = new ComboBox(), m_recurrence = new ComboBox(), m_weekday = new ComboBox();
        /// <summary>
        /// SetValue clamps a stored day into 1 to 31, since setting a NumericUpDown value outside
        /// its range throws.
        /// </summary>
        private readonly NumericUpDown m_dayOfMonth = new NumericUpDown { Minimum = 1, Maximum = 31 };
        /// <summary>
        /// Purge age in days: 0 is allowed, and SetValue clamps stored values into 0 to 3650.
        /// </summary>
        private readonly NumericUpDown m_purgeDays = new NumericUpDown { Minimum = 0, Maximum = 3650 };
        private readonly Button m_ok = new Button(), m_cancel = new Button();

        public MaintenanceSetupForm(CallingApps callingApp, bool bIsRemote)
        {
            Text = Resources.IDS_DBSETUP_PLAN_TITLE;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // Drop-down lists take no typed text, so every selection is one of the added items and
            // SelectedIndex is all that SetValue and GetValue use.
            foreach (ComboBox box in new[] { m_type, m_recurrence, m_weekday })
                box.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (EMaintenanceTypes type in PlanTypes)
                m_type.Items.Add(Utils.NameFromPlanType(type));
            // The position of a name is cast to and from EMaintenancePeriods, which matches only
            // while each member's value equals its position in declaration order.
            m_recurrence.Items.AddRange(Enum.GetNames(typeof(EMaintenancePeriods)));
            // DayNames is indexed by DayOfWeek with Sunday at 0 in every culture, so the position
            // casts straight to DayOfWeek; for example, position 3 is Wednesday.
            m_weekday.Items.AddRange(CultureInfo.CurrentCulture.DateTimeFormat.DayNames);
            m_recurrence.SelectedIndexChanged += (sender, e) => UpdateDayControls();
            m_name.Width = m_backupFile.Width = 260;

            TableLayoutPanel panel = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8), Dock = DockStyle.Fill };
            AddRow(panel, Resources.IDS_DBSETUP_PLAN_NAME, m_name);
            AddRow(panel, Resources.IDS_DBSETUP_PLAN_TYPE, m_type);
            AddRow(panel, Resources.IDS_DBSETUP_PLAN_RECURRENCE, m_recurrence);
            AddRow(panel, Resources.IDS_DBSETUP_PLAN_DAY, m_weekday);
            // The day-of-month spinner has no prompt of its own and sits in the row under the
            // weekday list, sharing the Day prompt.
            panel.Controls.Add(m_dayOfMonth, 1, panel.RowCount++);
            AddRow(panel, Resources.IDS_DBSETUP_PLAN_TIME, m_time);
            AddRow(panel, Resources.IDS_DBSETUP_PLAN_BACKUP, m_backupFile);
            AddRow(panel, Resources.IDS_DBSETUP_PLAN_PURGE, m_purgeDays);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
            m_ok.Text = Resources.IDS_DBSETUP_OK;
            m_cancel.Text = Resources.IDS_DBSETUP_CANCEL;
            m_cancel.DialogResult = DialogResult.Cancel;
            m_ok.Click += m_ok_Click;
            buttons.Controls.Add(m_cancel);
            buttons.Controls.Add(m_ok);
            panel.Controls.Add(buttons, 0, panel.RowCount);
            panel.SetColumnSpan(buttons, 2);
            panel.RowCount++;
            Controls.Add(panel);
            // Enter runs the same checks as clicking OK; Escape closes with Cancel.
            AcceptButton = m_ok;
            CancelButton = m_cancel;
        }

        private static void AddRow(TableLayoutPanel panel, string prompt, Control value)
        {
            panel.Controls.Add(new Label { Text = prompt, AutoSize = true, Anchor = AnchorStyles.Left }, 0, panel.RowCount);
            panel.Controls.Add(value, 1, panel.RowCount++);
        }

        private void UpdateDayControls()
        {
            // With Daily chosen, both day controls are disabled, but GetValue still copies
            // whatever they hold.
            m_weekday.Enabled = m_recurrence.SelectedIndex == (int)EMaintenancePeriods.Weekly;
            m_dayOfMonth.Enabled = m_recurrence.SelectedIndex == (int)EMaintenancePeriods.Monthly;
        }

        /// <summary>Shows the plan (a DataServiceMaintenanceTasksTask); null shows a new daily plan.</summary>
        public void SetValue(object value)
        {
            // Null or any other object shows a new task with the default plan name and the task's
            // own default fields.
            DataServiceMaintenanceTasksTask task = value as DataServiceMaintenanceTasksTask ?? new DataServiceMaintenanceTasksTask { Name = ServiceClientHelper.DefaultPlanName };
            m_name.Text = task.Name;
            // IndexOf gives -1 for a type not in PlanTypes, and Math.Max turns that into the first
            // entry.
            m_type.SelectedIndex = Math.Max(0, Array.IndexOf(PlanTypes, task.Type));
            m_recurrence.SelectedIndex = (int)task.Recurrence;
            m_weekday.SelectedIndex = (int)task.Weekday;
            // Out-of-range stored days are clamped rather than allowed to throw: 0 shows as 1, and
            // 40 shows as 31.
            m_dayOfMonth.Value = Math.Min(Math.Max(task.DayOfMonth, 1), 31);
            // Only hours and minutes are shown: a stored 06:05:30 shows as 06:05, and its seconds
            // are lost once GetValue runs.
            m_time.Text = task.TimeOfDay.ToString(@"hh\:mm");
            m_backupFile.Text = task.BackupFile ?? string.Empty;
            m_purgeDays.Value = Math.Min(Math.Max(task.PurgeDays, 0), 3650);
            // Setting SelectedIndex to the value it already had raises no SelectedIndexChanged, so
            // the enabled states are set here as well.
            UpdateDayControls();
        }

        /// <summary>The plan as edited: a new DataServiceMaintenanceTasksTask.</summary>
        public object GetValue()
        {
            // Each call builds a new task, and the one given to SetValue is left unchanged. The
            // Math.Max guards turn an unselected list (-1) into its first entry.
            return new DataServiceMaintenanceTasksTask
            {
                Name = m_name.Text.Trim(),
                Type = PlanTypes[Math.Max(0, m_type.SelectedIndex)],
                Recurrence = (EMaintenancePeriods)Math.Max(0, m_recurrence.SelectedIndex),
                Weekday = (DayOfWeek)Math.Max(0, m_weekday.SelectedIndex),
                DayOfMonth = (int)m_dayOfMonth.Value,
                Time = TimeSpan.Parse(m_time.Text.Trim()).ToString(@"hh\:mm"),
                BackupFile = m_backupFile.Text.Trim().Length == 0 ? null : m_backupFile.Text.Trim(),
                PurgeDays = (int)m_purgeDays.Value
            };
        }

        /// <summary>OK needs a name and a time of day.</summary>
        private void m_ok_Click(object sender, EventArgs e)
        {
            TimeSpan time;
            // Returning without setting DialogResult keeps the dialog open, with focus on the
            // field to correct.
            if (m_name.Text.Trim().Length == 0)
            {
                m_name.Focus();
                return;
            }
            // The time must parse and lie within one day: "-1:00" is negative and "1.00:00" is a
            // whole day, so both are refused.
            if (!TimeSpan.TryParse(m_time.Text.Trim(), out time) || time < TimeSpan.Zero || time.TotalDays >= 1)
            {
                m_time.Focus();
                return;
            }
            // Setting DialogResult on a modal form closes it, and ShowDialog returns OK.
            DialogResult = DialogResult.OK;
        }
    }
}
