/*
 * Wraps a TaskForm window so callers can queue, cancel and report on tasks through one object. The
 * constructor builds the form with the access token, the completion and report callbacks and two
 * fixed values of 2, and every other member forwards to that form. AddMessage writes to both the
 * window and the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;

namespace BusinessTask
{
    public class TaskRunner
    {
        private TaskForm taskform;

        private string user_id;

        public int ResidueTaskCount
        {
            get 
            {
                // Counts the entries currently held in the form's task dictionary.
                return this.taskform.TaskDictionary.Count();
            }
        }

        public TaskRunner(string access_token, string user_id, TransferCompletedCallBack TransferTaskComplete, TransferReport TransferReport)
        {
            this.taskform = new TaskForm(access_token, 2, 2, TransferTaskComplete, TransferReport);
            this.user_id = user_id;
        }

        public void ShowDialog(IWin32Window owner)
        {
            this.taskform.Visible = false;
            this.taskform.Show(owner);
            this.taskform.Activate();
        }

        public void CloseDialog()
        {
            try
            {
                this.taskform.Close();
                this.taskform.Dispose();
            }
            catch (Exception exception)
            {
                // Any failure from Close or Dispose is rethrown with this message, and the
                // original exception is kept as the inner exception.
                throw new Exception("关闭任务窗体异常", exception);
            }
        }

        public bool AddTask(Task task)
        {
            return this.taskform.AddTask(task);
        }

        public bool CancelAllTask()
        {
            return this.taskform.CancelAllTask();
        }

        public void AddMessage(string message)
        {
            // "H" gives a 24-hour hour without a leading zero. For example, "done" at 9:05:07
            // becomes " [9:05:07] done", while the log gets the unstamped message.
            string info = " [" + DateTime.Now.ToString("H:mm:ss") + "] " + message;
            this.taskform.AddMessage(info);
            MisayaLog.LogHelper.WriteInfo(typeof(TaskRunner), message);
        }

        public void RefreshList()
        {
            this.taskform.RefreshList();
        }

    }
}
