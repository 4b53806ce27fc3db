/*
 * Carries the dialog's variable list to OnTrigger handlers; the list reference is stored, not
 * copied.
 */
using System;
using System.Collections.Generic;

namespace Commander.Managed {
	public class TaskListVariablesTriggerEventArgs : EventArgs {
		public List<TaskListOptionsForm.TaskListParam.RowVariable> variableList;

		public TaskListVariablesTriggerEventArgs(List<TaskListOptionsForm.TaskListParam.RowVariable> variables) {
			variableList = variables;
		}
	}
}
