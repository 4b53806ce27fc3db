/*
 * Runs three steps in turn. It fills a TaskListParam, shows the task-list dialog through
 * ShowDialog and prints what DataOut returns, then does the same with a CommentsParam and the
 * comments dialog. Only when a URL is given does it send one request and report the status and the
 * newest response file. Variable builds the variable rows, and ShowDialog presses OK by itself in
 * --auto mode. The exit code is 1 only when the request's status code is negative.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Commander.Managed;

namespace Commander
{
    /// <summary>
    /// Does the native host's part for Commander.Managed: hands data to the Task-List Options and
    /// Comments dialogs, shows them and prints what they give back after OK, then sends one HTTP
    /// request. Arguments: [--auto] [URL [METHOD [CONTENT [CONTENT-TYPE]]]]; --auto presses OK by itself.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // --auto may appear anywhere among the arguments and is removed, so rest holds only
            // the positional values; for example "--auto URL POST" gives rest = {URL, POST}.
            bool auto = args.Contains("--auto");
            string[] rest = args.Where(a => a != "--auto").ToArray();

            // The task list starts on index 1 with the popup checked and two variable rows,
            // Printer and Copies.
            TaskListOptionsForm.TaskListParam taskList = new TaskListOptionsForm.TaskListParam();
            taskList.nSelectedIndex = 1;
            taskList.sTaskListComments = "Check the label stock before printing.";
            taskList.cbPopup = CheckState.Checked;
            taskList.listVariables = new List<TaskListOptionsForm.TaskListParam.RowVariable>();
            taskList.listVariables.Add(Variable("Printer", "Warehouse"));
            taskList.listVariables.Add(Variable("Copies", "2"));
            using (TaskListOptionsForm form = new TaskListOptionsForm())
            {
                // DataIn loads the form before it is shown, and DataOut is read only after OK, so
                // a cancel leaves taskList as it was set above.
                form.DataIn(taskList);
                if (ShowDialog(form, auto) == DialogResult.OK)
                {
                    form.DataOut(ref taskList);
                    Console.WriteLine("Task list: tab {0}, popup {1}, comments \"{2}\"", taskList.nSelectedIndex, taskList.cbPopup, taskList.sTaskListComments);
                    foreach (TaskListOptionsForm.TaskListParam.RowVariable variable in taskList.listVariables)
                        Console.WriteLine("  {0} = {1}", variable.sName, variable.sValue);
                }
                else
                    Console.WriteLine("Task list: cancelled");
            }

            CommentsControl.CommentsParam comments = new CommentsControl.CommentsParam();
            comments.sTaskListComments = "Reprint damaged labels.";
            comments.cbPopup = CheckState.Unchecked;
            using (CommentsDialog dialog = new CommentsDialog())
            {
                // Follows the same pattern as the task list: the comments values are read back
                // only after OK.
                dialog.DataIn(comments);
                if (ShowDialog(dialog, auto) == DialogResult.OK)
                {
                    dialog.DataOut(ref comments);
                    Console.WriteLine("Comments: popup {0}, \"{1}\"", comments.cbPopup, comments.sTaskListComments);
                }
                else
                    Console.WriteLine("Comments: cancelled");
            }

            if (rest.Length > 0)
            {
                string folder = Path.Combine(Path.GetTempPath(), "commander");
                Directory.CreateDirectory(folder);
                // Files written from one second before the send onward count as this run's
                // response.
                DateTime before = DateTime.Now.AddSeconds(-1);
                SendHttpRequestCommand command = new SendHttpRequestCommand(rest[0]);
                command.ResponseFileName = Path.Combine(folder, "response.txt");
                // Missing arguments fall back to GET, empty content and "text/plain;
                // charset=utf-8".
                SendHttpRequestResult result = command.SendRequest(rest.Length > 1 ? rest[1] : "GET",
                    rest.Length > 2 ? rest[2] : string.Empty, rest.Length > 3 ? rest[3] : "text/plain; charset=utf-8");
                Console.WriteLine("HTTP: {0} {1}", result.StatusCode, result.Description);
                // Any file whose name starts with "response" qualifies, not only ResponseFileName.
                // The newest one written since before is reported, and with none the output shows
                // "(none)".
                FileInfo saved = new DirectoryInfo(folder).GetFiles("response*")
                    .Where(f => f.LastWriteTime >= before).OrderByDescending(f => f.LastWriteTime).FirstOrDefault();
                Console.WriteLine("Response saved to: {0}", saved != null ? saved.FullName : "(none)");
                // A negative status code gives exit code 1; any other, such as 404, gives 0.
                return result.StatusCode < 0 ? 1 : 0;
            }
            return 0;
        }

        static TaskListOptionsForm.TaskListParam.RowVariable Variable(string name, string value)
        {
            TaskListOptionsForm.TaskListParam.RowVariable variable = new TaskListOptionsForm.TaskListParam.RowVariable();
            variable.sName = name;
            variable.sValue = value;
            return variable;
        }

        /// <summary>
        /// Without auto this is a plain modal ShowDialog. With auto, once the form is shown,
        /// BeginInvoke queues a click on the first control named m_buttonOK, nested controls
        /// included. The dialog then closes through its own OK handling and returns its result.
        /// </summary>
        static DialogResult ShowDialog(Form form, bool auto)
        {
            if (auto)
                form.Shown += delegate { form.BeginInvoke((MethodInvoker)delegate { ((Button)form.Controls.Find("m_buttonOK", true)[0]).PerformClick(); }); };
            return form.ShowDialog();
        }
    }
}
