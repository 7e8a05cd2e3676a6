/*
 * Shows a window with four tabs (messages, uploads, downloads, finished) that starts file
 * transfers and follows them until they end. AddTask checks a Task, gives it an id, draws a row
 * for it and queues StartTask on the thread pool. StartTask hands the task to an upload or
 * download client, picking the client by file size. The clients' progress and completion events
 * come back into the handlers at the end of the class, which build a TransferStatus and pass it to
 * ReportUI. ReportUI moves to the window's thread, updates the row found by task id, and on 100 or
 * -1 calls FinishedItem, which moves the row to the finished tab and drops the task from
 * TaskDictionary. Successful transfers go to the TransferCompleted callback, and after each start
 * and each report that passes ReportUI's filter, the number of open tasks goes to TransferReport.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CCWin;
using LayeredSkin.Controls;
using static QuaneTix.IxrarixResourses;
using LayeredSkin.DirectUI;
using BusinessEntity;

using static BusinessEntity.ResponseGenericModule;
using MisayaLog;

using System.Text;
using System.Net.Sockets;
using System.IO.Pipes;
using BusinessEntity.Helper;
using BusinessDataWork.FileSystem;
using static BusinessDataWork.FileSystemTransfer;
using BusinessDataWork;


namespace BusinessTask
{
    /// <summary>
    /// 任务列表窗口
    /// </summary>
    public class TaskForm : CCSkinMain
    {

        #region 私有变量
        /// <summary>
        /// Built from the access token in the constructor, alongside the two transfer clients.
        /// </summary>
        private iFile ifile;
        private TransferCompletedCallBack TransferCompleted;//文件传输完成通知
        private TransferReport TransferReport;//总体任务状态报告

        /// <summary>
        /// Both clients are created once in the constructor and shared by every task. Their events
        /// are routed to the handlers in the callback region, which tell tasks apart by the Task in
        /// UserState or by a TaskId string.
        /// </summary>
        private AsyncDownloadClient asyncDownloadClient;
        private AsyncUploadClient asyncUploadClient;

        /// <summary>
        /// These pool limits are passed to ThreadPool.SetMaxThreads when the window loads. That
        /// setting applies to the whole process, not just to this form.
        /// </summary>
        private int workerThreads;
        private int completionPortThreads;
        /// <summary>
        /// Incremented by StartTask and decremented when a task leaves TaskDictionary, either in
        /// FinishedItem or in largeFileclient_DownloadCompleted. It is only changed through
        /// Interlocked.
        /// </summary>
        private int currentThreads;

        #endregion
        #region 公共变量
        /// <summary>
        /// Holds the tasks still in progress, keyed by the string id from RecordTask. An entry is
        /// added in RecordTask and removed when the task finishes or fails. CheckTaskIsLegal scans
        /// it for duplicate paths, CancelAllTask flags its entries, and its Count goes to
        /// TransferReport.
        /// </summary>
        public ConcurrentDictionary<string, Task> TaskDictionary = new ConcurrentDictionary<string, Task>();
        #endregion
        #region 常量
        private string access_token = String.Empty;
        #endregion

        /// <summary>
        /// Supplies the icon image drawn in each transfer row. The image is chosen from the file
        /// name.
        /// </summary>
        FileIcons icon = new FileIcons();
        //用户的上传下载项字典，为了快速找到文件
        private ConcurrentDictionary<string, DuiBaseControl> UploadItemsDictionary = new ConcurrentDictionary<string, DuiBaseControl>();
        /// <summary>
        /// Entries are added in DrawItem under the task id. ReportUI uses them to reach a row
        /// directly instead of searching the list boxes.
        /// </summary>
        private ConcurrentDictionary<string, DuiBaseControl> DownloadItemsDictionary = new ConcurrentDictionary<string, DuiBaseControl>();


        public string tempFileExtension = BusinessDataWork.Transfer.TempExtension;//临时文件下载扩展名
        /// <summary>
        /// Only changed through Interlocked.Increment in RecordTask. The first accepted task
        /// therefore gets the id "1", and each later one gets the next number.
        /// </summary>
        private int TaskIndex = 0;//任务ID
        /// <summary>
        /// A plain increment is enough here, because AddMessage only runs this on the window's
        /// thread.
        /// </summary>
        private int MessageIndex = 0;//信息ID

        /// <summary>
        /// These counters follow adds and removals, but the tab captions are built from each list's
        /// Items.Count, not from these fields.
        /// </summary>
        private int task_count = 0;
        private int upload_task_count = 0;
        private int download_task_count = 0;
        private int complete_task_count = 0;



        #region 窗口初始化
        /// <summary>
        /// 窗口初始化，带参
        /// </summary>
        /// <param name="access_token"></param>
        /// <param name="workerThreads"></param>
        /// <param name="completionPortThreads"></param>
        /// <param name="callbackMethod"></param>
        public TaskForm(string access_token, int workerThreads, int completionPortThreads, TransferCompletedCallBack callbackMethod, TransferReport TransferReport)
        {
            // InitializeComponent creates the tab pages and lists that CreateHandle, ReportCount
            // and every row-building method rely on, so it must come first.
            InitializeComponent();
            CreateHandle();// ReportCount invokes on the tab pages before the window is first shown
            this.access_token = access_token;//口令
            this.workerThreads = workerThreads;
            this.completionPortThreads = completionPortThreads;
            this.TransferCompleted = callbackMethod;//fileobj回调方法
            this.TransferReport = TransferReport;//报告回调方法


            ifile = new iFile(access_token);

            //1.下载文件的异步类实例
            asyncDownloadClient = new AsyncDownloadClient(access_token);
            // Ordinary transfers report through WebClient event args whose UserState is the Task
            // object that StartTask passed in.
            asyncDownloadClient.Client_DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            asyncDownloadClient.Client_DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);

            // The large-download events carry only a task id, so their handlers fetch the Task
            // from TaskDictionary with the indexer.
            asyncDownloadClient.Client_DownloadLargeFileCompleted += new DownloadLagreFileCompletedEventHandler(largeFileclient_DownloadCompleted);
            asyncDownloadClient.Client_DownloadLargeFileProgressChanged += new DownloadLagreFileProgressChangedEvnetHandler(largeFileclient_DownloadProgressChanged);

            //2.上传文件的异步类实例
            asyncUploadClient = new AsyncUploadClient(access_token);
            asyncUploadClient.Client_UploadProgressChanged += new UploadProgressChangedEventHandler(client_UploadProgressChanged);
            // Completion of an ordinary upload arrives as UploadDataCompleted, with the server's
            // response bytes in Result. client_UploadFileCompleted parses those bytes as JSON.
            asyncUploadClient.Client_UploadFileCompleted += new UploadDataCompletedEventHandler(client_UploadFileCompleted);
            asyncUploadClient.Client_UploadLargeFileProgressChanged += new UploadLargeFileProgressChangedEventHandler(largeFileclient_UploadProgressChanged);
            // The large-upload completion event carries both a TaskId and the Task in UserState.
            asyncUploadClient.Client_UploadLargeFileCompleted += new UploadLargeFileCompletedEventHandler(largeFileclient_UploadCompleted);
         

        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TaskManager_Load(object sender, EventArgs e)
        {

            //窗口放置在主窗口旁
            this.Owner.Activate();
            // Load dereferences Owner, so the form must be shown with an owner. The window goes to
            // the owner's left with a 5 px gap, level with its top. For example, with the owner at
            // X = 400 and this form 644 px wide, x is 400 − 644 − 5 = −249. That is not above
            // zero, so the window is placed 10 px past the owner's right edge instead.
            int x = this.Owner.DesktopLocation.X - this.Width - 5;
            int y = this.Owner.DesktopLocation.Y;
            if (x <= 0)
            {
                x = this.Owner.DesktopLocation.X + this.Owner.Width + 10;
            }
            this.SetDesktopLocation(x, y);
            // Rows added before the window was first shown took the width of a list that was not
            // laid out yet.
            foreach (LayeredListBox list in new[] { listbox_upload, listbox_download, listbox_finished, listbox_task })
            {
                foreach (DuiBaseControl item in list.Items)
                {
                    item.Width = list.Width;
                    // A message row holds its label and its ✕ button, a transfer row its button at 5.
                    item.Controls[list == listbox_task ? 1 : 5].Left = item.Width - 25;
                    // Message labels keep 50 px free on the right for the 14 px ✕ button that sits
                    // 25 px from the edge. This matches the sizes AddMessage uses.
                    if (list == listbox_task) item.Controls[0].Width = item.Width - 50;
                }
            }

            // Set at load time rather than in the constructor. Transfers that AddTask queued
            // before the first show run under the pool limits that were in force then.
            ThreadPool.SetMaxThreads(workerThreads, completionPortThreads);//设定线程池中最大工作线程数


        }


        #endregion

        #region 事件

        /// <summary>
        /// 大小改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Resize(object sender, EventArgs e)
        {
            // The tab control is made 2 px wider than the form. Every page, list and row below
            // then takes that width, and the pages and lists take the form's height.
            this.TabControlsMain.Width = this.Width + 2;
            this.TabControlsMain.Height = this.Height;
            foreach (TabPage tp in this.TabControlsMain.Controls)
            {
                tp.Width = this.TabControlsMain.Width;
                tp.Height = this.Height;
                // The cast in this foreach assumes each tab page holds only LayeredListBox
                // controls. Any other child control would make it throw.
                foreach (LayeredListBox list in tp.Controls)
                {
                    list.Width=this.TabControlsMain.Width;
                    list.Height = this.Height;
                    foreach (DuiBaseControl item in list.Items)
                    {
                        item.Width = this.TabControlsMain.Width;
                        item.Controls[1].Left = item.Width - 25;
                    }
                    list.Refresh();
                }
                tp.Refresh();
            }
            this.TabControlsMain.Refresh();

        }


        #endregion

        #region  方法
        /// <summary>
        /// Entry point for a new transfer. Returns false without queuing anything when there is no
        /// network connection or CheckTaskIsLegal rejects the task. On success the steps run in a
        /// fixed order. RecordTask assigns Task_Id first, because DrawItem names the row with that
        /// id and StartTask passes it on to the transfer clients.
        /// </summary>
        public bool AddTask(Task task)//添加新任务
        {
            bool added = false;
            // Off the window's thread, OnWindowThread reruns the whole call there and the captured
            // added variable carries the result back. If the window is already closed, the action
            // is dropped and added stays false, so the caller gets false. On the window's thread
            // OnWindowThread returns false and the body below runs.
            if (OnWindowThread(() => added = AddTask(task))) return added;
            // This only asks the operating system whether any connection exists. It does not
            // contact the server.
            if (isConnected())
            {
                if (CheckTaskIsLegal(task))
                {
                    RecordTask(task);
                    DrawItem(task);
                    // The transfer runs on a thread-pool thread. Its progress and completion
                    // callbacks therefore reach ReportUI from outside the UI thread, which hands
                    // them to the window's thread.
                    ThreadPool.QueueUserWorkItem(StartTask, task);//开始上/下传文件任务

                    // ReportCount marshals each tab caption update through Invoke, so it can be
                    // called from any thread.
                    ReportCount();
                    return true;
                }
                else
                {
                   return false;
                }

            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 取消所有任务(驱动器卸载时调用)
        /// </summary>
        /// <returns></returns>
        public bool CancelAllTask()
        {
            try
            {
                // Values on a ConcurrentDictionary is a snapshot, so tasks added or removed during
                // the loop do not break it. Only the flag is set here. Each handler acts on
                // isCancel at its task's next progress or completion event.
                foreach (Task task in TaskDictionary.Values)
                {

                    task.isCancel = true;

                }
                // Returns true once every task in the snapshot has been flagged. False only comes
                // from an exception while flagging.
                return true;
            }
            catch (Exception ex)
            {
                MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "取消任务时异常:" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Adds a one-line entry to the task tab. Entries are inserted at index 0, so the newest
        /// message is shown first. Each row is named by its own MessageIndex counter, which is
        /// separate from the task ids.
        /// </summary>
        public void AddMessage(string message)
        {
            // When called from another thread, such as a transfer callback, the method reruns
            // itself on the window's thread and returns.
            if (OnWindowThread(() => AddMessage(message))) return;
            MessageIndex++;
            DuiBaseControl item = new DuiBaseControl();
            item.Height = 25;
            item.Width = this.listbox_task.Width;
            // The row name comes from the message counter, so it can equal a task id used as a row
            // name on the transfer tabs.
            item.Name = MessageIndex.ToString();
            //如果是第一个，添加上边框
            if (this.listbox_task.Items.Count == 0)
            {
                item.Borders.TopColor = Color.FromArgb(237, 235, 233);
            }
            item.Borders.BottomColor = Color.FromArgb(237, 235, 233);

            DuiLabel label = new DuiLabel();
            label.Text = message;
            label.Font = new Font("微软雅黑", 10);
            label.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            label.Height = 20;
            label.Width = this.listbox_task.Width - 50;
            label.Left = 10;
            label.Top = 2;

            DuiButton CancelTaskButton = new DuiButton();
            CancelTaskButton.Height = 14;
            CancelTaskButton.Width = 14;
            // Centers the 14 px button in the 25 px row. With integer division, 25 / 2 − 14 / 2 is
            // 12 − 7 = 5.
            CancelTaskButton.Top = item.Height / 2 - CancelTaskButton.Height / 2;
            CancelTaskButton.Left = item.Width - 25;
            CancelTaskButton.NormalImage = QuaneTix.IxrarixResourses.ExploerFunctionsIcon.Cancel_off;
            CancelTaskButton.PressedImage = QuaneTix.IxrarixResourses.ExploerFunctionsIcon.Cancel_on;
            CancelTaskButton.Cursor = Cursors.Hand;
            // Removing a message only removes its row. No task or counter is touched.
            CancelTaskButton.MouseClick += new EventHandler<MouseEventArgs>((sender, e) =>  //移除任务列表
            {
                // The lambda captures this row, so the click removes exactly this message wherever
                // it has moved in the list.
                listbox_task.Items.Remove(item);
                listbox_task.RefreshList();
                ReportCount();
            });


            // The label must be added before the button. Form_Resize repositions item.Controls[1],
            // and it assumes index 1 is this button.
            item.Controls.Add(label);
            item.Controls.Add(CancelTaskButton);
            this.listbox_task.Items.Insert(0, item);

        }
        /// <summary>
        /// Empties the upload and download tabs and resets their counters. Tasks in TaskDictionary
        /// keep running. Their later progress reports find no row and change nothing on screen.
        /// </summary>
        public void RefreshList()//刷新上传下载列表
        {
            // The method group is passed as the action. Off the window's thread it reruns
            // RefreshList there and returns.
            if (OnWindowThread(RefreshList)) return;


            listbox_upload.Items.Clear();
            listbox_upload.RefreshList();
            listbox_download.Items.Clear();
            listbox_download.RefreshList();

            // Only the upload and download counters go back to zero. task_count,
            // complete_task_count, the finished tab and the message tab are left as they are.
            upload_task_count = 0;
            download_task_count = 0;


            ReportCount();
        }

        /// <summary>
        /// Off the window's thread (the sync's worker, a transfer's callback) runs the action on
        /// it and returns true, so the lists change on one thread only; a closed window drops it.
        /// </summary>
        private bool OnWindowThread(Action action)
        {
            // InvokeRequired is false on the window's thread, and also while the form has no
            // handle. The constructor's CreateHandle makes the handle exist from the start.
            if (!InvokeRequired) return false;
            // Invoke blocks the calling thread until the action has run on the window's thread.
            // Any value the action sets is therefore ready when Invoke returns.
            try { Invoke(action); }
            catch (InvalidOperationException) { }
            return true;
        }
        #endregion

        /// <summary>
        /// 本地回调方法->检查任务是否合法
        /// </summary>
        /// <param name="task"></param>
        private bool CheckTaskIsLegal(Task task)
        {
            // Duplicates are detected by comparing Path across all tasks still in progress. Two
            // tasks for the same remote file with different local paths are both accepted.
            foreach (Task t in TaskDictionary.Values)
            {
                if (t.Path == task.Path)
                {
                    MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "相同任务已经存在. File_id=" + task.File.file_id + " File_name=" + task.File.file_name + " Task_path=" + task.Path);
                  
                    return false;
                }
            }

            // Downloads are checked against the target drive's free space and format. Uploads are
            // checked only against size limits.
            if (task.Type == TaskType.Download)
            {
                try
                {
                    // The drive letter is taken as the text before the first colon. For
                    // "D:\docs\a.txt" this gives "D". A path with no colon hands the whole path to
                    // DriveInfo. If DriveInfo throws, the catch below turns that into a rejection.
                    DriveInfo drive = new DriveInfo(task.Path.Split(':')[0]);
                    //磁盘空间是否充足
                    if (task.File.file_size > drive.TotalFreeSpace)
                    {
                        MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "盘磁盘空间不足! File_id=" + task.File.file_id + " File_name=" + task.File.file_name);
                       
                        return false;
                    }
                    //DOWNLOAD
                    //磁盘格式是否支持(文件大于4G或更大)
                    if (task.File.file_size / 1024 / 1024 > 4096)
                    {
                        if (drive.DriveFormat != "NTFS")
                        {
                            MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "格式磁盘不支持下载4G以上文件! File_id=" + task.File.file_id + " File_name=" + task.File.file_name);

                            return false;
                        }
                    }

                    // Reached only when the size fits and the format allows it. A failing
                    // DriveInfo call never gets here, because the catch below turns it into a
                    // rejection.
                    return true;
                }
                catch (Exception ex)
                {
                    MisayaLog.LogHelper.WriteLog(typeof(TaskForm), ex.Message + " File_id=" + task.File.file_id + " File_name=" + task.File.file_name);

                    return false;
                }
            }
            else
            {
                //UPLOAD
                double filesize = 0;
                // The size is converted to GB using floating point. For example, 1,610,612,736
                // bytes gives 1.5, which falls in the 1 GB to 5 GB band.
                filesize = task.File.file_size / 1024.00 / 1024.00 / 1024.00;

                //文件大于5G，提示
                if (filesize > 5.00)
                {
                    // The message goes to the task tab and to the log. AddTask has already moved
                    // onto the window's thread, so AddMessage runs directly here.
                    String msg = " [" + System.DateTime.Now.ToString("H:mm:ss") + "] 上传" + task.File.file_name + "出错。不支持超过5G的文件上传";
                    AddMessage(msg);
                    MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "添加上传操作出错：" + msg);
              
                    return false;
                }
                else if (filesize > 1.00)
                {
                    // A package_id of "0" is treated as the free plan. Every other plan may upload
                    // files of 1 GB to 5 GB.
                    if (BusinessEntity.Constant.packageInfo.package_id == "0")//免费用户
                    {
                        String msg = " [" + System.DateTime.Now.ToString("H:mm:ss") + "] 上传" + task.File.file_name + "出错。当前为免费套餐版本，不支持超过1G的文件上传";
                        AddMessage(msg);
                        MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "添加上传操作出错：" + msg);
                     
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return true;//小于1G，所有用户都支持
            }
        }
        /// <summary>
        /// 记录任务
        /// </summary>
        /// <param name="task"></param>
        private void RecordTask(Task task)
        {
            // Interlocked.Increment returns the new value, so the first id is "1", the second "2",
            // and so on.
            String task_id = Interlocked.Increment(ref TaskIndex).ToString();
            task.Task_Id = task_id;
            // isCancel and start_time are reset for every accepted task. The ordinary transfer
            // handlers measure their average speed from start_time.
            task.isCancel = false;
            task.start_time = DateTime.Now;
            // The same id is the key in TaskDictionary and in the item dictionaries, and it is the
            // row's Name. The cancel buttons use the row's Name to find the task again.
            TaskDictionary.TryAdd(task_id, task);
            // A plain increment is enough here, because AddTask calls this only on the window's
            // thread.
            task_count++;

        }
        /// <summary>
        /// 绘制UI项
        /// </summary>
        /// <param name="task"></param>
        private void DrawItem(Task task)
        {
            //任务id
            String task_id = task.Task_Id;
            // Both branches build rows with the same child order: icon, name, progress bar,
            // percent label, size label, ✕ button. ReportUI reads indices 2, 3 and 4, and
            // FinishedItem and TaskManager_Load read index 5, so the order must not change.
            String file_name = task.File.file_name;
            
            // Any task whose Type is not Download is drawn on the upload tab.
            if (task.Type == TaskType.Download)
            {
                try
                {
                    DuiBaseControl item = new DuiBaseControl();
                    item.Height = 54;
                    item.Name = task_id;
                    item.Width = this.listbox_download.Width;
                    //如果是第一个，添加上边框
                    if (this.listbox_download.Items.Count == 0)
                    {
                        item.Borders.TopColor = Color.FromArgb(237, 235, 233);
                    }
                    item.Borders.BottomColor = Color.FromArgb(237, 235, 233);

                    DuiBaseControl fileiconBox = new DuiBaseControl();
                    fileiconBox.Height = 40;
                    fileiconBox.Width = 40;

                    fileiconBox.BackgroundImage = icon.GetImageByFileName(file_name);
                    fileiconBox.BackgroundImageLayout = ImageLayout.Stretch;
                    fileiconBox.Top = 7;
                    fileiconBox.Left = 10;

                    DuiLabel fileNameLabel = new DuiLabel();
                    fileNameLabel.Text = file_name;
                    fileNameLabel.Height = 20;
                    fileNameLabel.Width = 800;
                    fileNameLabel.Left = 54;
                    fileNameLabel.Top = fileiconBox.Top;
                    fileNameLabel.Font = new Font("微软雅黑", 10);
                    fileNameLabel.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                    DuiBaseControl progressBarOutter = new DuiBaseControl();
                    DuiBaseControl progressBarInner = new DuiBaseControl();
                    progressBarOutter.Height = 14;
                    progressBarOutter.Width = 200;
                    progressBarOutter.Left = 56;
                    progressBarOutter.Top = 32;
                    progressBarOutter.Borders.LeftColor = Color.FromArgb(173, 205, 220);
                    progressBarOutter.Borders.RightColor = Color.FromArgb(173, 205, 220);
                    progressBarOutter.Borders.TopColor = Color.FromArgb(173, 205, 220);
                    progressBarOutter.Borders.BottomColor = Color.FromArgb(173, 205, 220);
                    progressBarInner.Height = progressBarOutter.Height;
                    // The inner bar starts 1 px wide. ReportUI later sets it to percent × 2,
                    // because the outer bar is 200 px wide. For example, 50% gives 100 px.
                    progressBarInner.Width = 1;
                    progressBarInner.Left = 0;
                    progressBarInner.Top = 0;
                    progressBarInner.BackColor = Color.FromArgb(0, 147, 211);
                    progressBarOutter.Controls.Add(progressBarInner);

                    DuiLabel progresser = new DuiLabel();
                    // The percent text starts 10 px past the bar's right end. The bar runs from 56
                    // to 256, and the label starts at 56 + 210 = 266.
                    progresser.Left = progressBarOutter.Left + 210;
                    progresser.Top = progressBarOutter.Top-2;
                    progresser.Height = 40;
                    progresser.Width = 150;
                    progresser.Text = "0.00%";
                    progresser.ForeColor = Color.FromArgb(154, 150, 145);
                    progresser.Font = new Font("微软雅黑", 10);
                    progresser.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                    DuiLabel speedLabel = new DuiLabel();
                    // Placeholder text until the first progress report replaces it with bytes done
                    // over total.
                    speedLabel.Text = "00MB/00MB";
                    speedLabel.Height = 40;
                    speedLabel.Width = 300;
                    speedLabel.Left = progressBarOutter.Left + 300;
                    speedLabel.Top = progressBarOutter.Top - 2;
                    speedLabel.ForeColor = Color.FromArgb(154, 150, 145);
                    speedLabel.Font = new Font("微软雅黑", 10);
                    speedLabel.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                    DuiButton CancelDownloadButton = new DuiButton();
                    CancelDownloadButton.Height = 14;
                    CancelDownloadButton.Width = 14;
                    // Centers the button in the 54 px row: 54 / 2 − 14 / 2 = 27 − 7 = 20.
                    CancelDownloadButton.Top = item.Height / 2 - CancelDownloadButton.Height / 2;
                    // The button is placed 25 px from the row's right edge. Form_Resize does not
                    // reposition it, because it only moves Controls[1].
                    CancelDownloadButton.Left = item.Width - 25;
                    CancelDownloadButton.NormalImage = QuaneTix.IxrarixResourses.ExploerFunctionsIcon.Cancel_off;
                    CancelDownloadButton.PressedImage = QuaneTix.IxrarixResourses.ExploerFunctionsIcon.Cancel_on;
                    CancelDownloadButton.Cursor = Cursors.Hand;
                    // The handler finds the task through the button's parent row, whose Name was
                    // set to the task id above.
                    CancelDownloadButton.MouseClick += new EventHandler<MouseEventArgs>(CancelDownloadButton_MouseClick);




                    item.Controls.Add(fileiconBox);
                    item.Controls.Add(fileNameLabel);
                    item.Controls.Add(progressBarOutter);
                    item.Controls.Add(progresser);
                    item.Controls.Add(speedLabel);
                    item.Controls.Add(CancelDownloadButton);

                    // Rows are appended, so the download list shows the oldest task first, unlike
                    // the message list.
                    listbox_download.Items.Add(item);
                    DownloadItemsDictionary.TryAdd(task_id, item);

                    download_task_count++;

                    // A list with rows gets a white background.
                    // TabControlsMain_SelectedIndexChanged makes empty lists transparent again.
                    if (listbox_download.BackColor == Color.Transparent)
                    { listbox_download.BackColor = Color.White; }
                }
                catch (Exception ex)
                {
                    // A failure here is only logged. AddTask still goes on to queue the transfer.
                    MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "新增下载项错误：" + ex.Message);
                }
            }
            else
            {
                try
                {
                    DuiBaseControl item = new DuiBaseControl();
                    item.Height = 54;
                    item.Name = task_id;
                    item.Width = this.listbox_upload.Width;
                    //如果是第一个，添加上边框
                    if (this.listbox_upload.Items.Count == 0)
                    {
                        item.Borders.TopColor = Color.FromArgb(237, 235, 233);
                    }
                    item.Borders.BottomColor = Color.FromArgb(237, 235, 233);
                    DuiBaseControl fileiconBox = new DuiBaseControl();
                    fileiconBox.Height = 40;
                    fileiconBox.Width = 40;
                    fileiconBox.BackgroundImage = icon.GetImageByFileName(file_name);
                    fileiconBox.BackgroundImageLayout = ImageLayout.Stretch;
                    fileiconBox.Top = 7;
                    fileiconBox.Left = 10;


                    DuiLabel fileNameLabel = new DuiLabel();
                    fileNameLabel.Text = file_name;
                    fileNameLabel.Height = 20;
                    fileNameLabel.Width = 300;
                    fileNameLabel.Left = 54;
                    fileNameLabel.Top = fileiconBox.Top;
                    fileNameLabel.Font = new Font("微软雅黑", 10);
                    fileNameLabel.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                    DuiBaseControl progressBarOutter = new DuiBaseControl();
                    DuiBaseControl progressBarInner = new DuiBaseControl();
                    progressBarOutter.Height = 14;
                    progressBarOutter.Width = 200;
                    progressBarOutter.Left = 56;
                    progressBarOutter.Top = 32;
                    progressBarOutter.Borders.LeftColor = Color.FromArgb(173, 205, 220);
                    progressBarOutter.Borders.RightColor = Color.FromArgb(173, 205, 220);
                    progressBarOutter.Borders.TopColor = Color.FromArgb(173, 205, 220);
                    progressBarOutter.Borders.BottomColor = Color.FromArgb(173, 205, 220);
                    progressBarInner.Height = progressBarOutter.Height;
                    progressBarInner.Width = 1;
                    progressBarInner.Left = 0;
                    progressBarInner.Top = 0;
                    progressBarInner.BackColor = Color.FromArgb(0, 147, 211);
                    progressBarOutter.Controls.Add(progressBarInner);

                    DuiLabel progresser = new DuiLabel();
                    progresser.Left = progressBarOutter.Left + 210;
                    progresser.Top = progressBarOutter.Top-2;
                    progresser.Height = 40;
                    progresser.Width = 150;
                    progresser.Text = "0.00%";
                    progresser.ForeColor = Color.FromArgb(154, 150, 145);
                    progresser.Font = new Font("微软雅黑", 10);
                    progresser.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                    DuiLabel speedLabel = new DuiLabel();
                    speedLabel.Text = "0MB/0MB";
                    speedLabel.Height = 40;
                    speedLabel.Width = 300;
                    speedLabel.Left = progressBarOutter.Left + 300;
                    speedLabel.Top = progressBarOutter.Top-2;
                    speedLabel.ForeColor = Color.FromArgb(154, 150, 145);
                    speedLabel.Font = new Font("微软雅黑", 10);
                    speedLabel.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;


                    DuiButton CancelUploadButton = new DuiButton();
                    CancelUploadButton.Height = 14;
                    CancelUploadButton.Width = 14;
                    CancelUploadButton.Top = item.Height / 2 - CancelUploadButton.Height / 2;
                    CancelUploadButton.Left = item.Width - 25;
                    CancelUploadButton.NormalImage = QuaneTix.IxrarixResourses.ExploerFunctionsIcon.Cancel_off;
                    CancelUploadButton.PressedImage = QuaneTix.IxrarixResourses.ExploerFunctionsIcon.Cancel_on;
                    CancelUploadButton.Cursor = Cursors.Hand;
                    // Cancelling uses the same lookup as downloads: the parent row's Name is the
                    // task id.
                    CancelUploadButton.MouseClick += new EventHandler<MouseEventArgs>(CancelUploadButton_MouseClick);

                    item.Controls.Add(fileiconBox);
                    item.Controls.Add(fileNameLabel);
                    item.Controls.Add(progressBarOutter);
                    item.Controls.Add(progresser);
                    item.Controls.Add(speedLabel);
                    item.Controls.Add(CancelUploadButton);

                    listbox_upload.Items.Add(item);
                    UploadItemsDictionary.TryAdd(task_id, item);
                    upload_task_count++;

                    if (listbox_upload.BackColor == Color.Transparent)
                    { listbox_upload.BackColor = Color.White; }
                }
                catch (Exception ex)
                {
                    MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "新增上传项错误：" + ex.Message);
                }
            }

            // Called directly to refresh the tab backgrounds, so a list that has just received its
            // first row turns white.
            TabControlsMain_SelectedIndexChanged(null, null);
        }
        /// <summary>
        /// 开始上/下传文件任务
        /// </summary>
        /// <param name="obj"></param>
        private void StartTask(object obj)
        {

            // Runs on a thread-pool thread and only starts the transfer through a client. Its
            // results come back through the event handlers wired in the constructor.
            Task t = (Task)obj;

            Interlocked.Increment(ref currentThreads);


            if (t.Type == TaskType.Download)//下载任务
            {
                // Downloads above 100 MB go to the large-file client, which is given the task id.
                // Smaller ones go to the ordinary client, which is given the Task object as
                // UserState.
                if (t.File.file_size / 1024 / 1024 > 100)//大于100mb
                {
                    asyncDownloadClient.DownloadLargeFileAsync(t.File.file_id, t.Path, t.File.file_size, t.Task_Id);
                }
                else//不大于100mb
                {
                    // Ordinary downloads are written to Path plus the temp extension.
                    // client_DownloadFileCompleted renames that file to Path once it finishes. The
                    // large-file client is given Path itself.
                    asyncDownloadClient.DownloadFileAsync(t.File.file_id, t.Path + tempFileExtension, t);
                }

            }
            else if (t.Type == TaskType.Upload)//上传任务
            {

                FileInfo fi = new FileInfo(t.Path);
                // For uploads the size is read from the local file, not from task.File.file_size.
                if (fi.Length / 1024 / 1024 > 300)//大于300mb
                {
                    // The large upload client receives both the id and the Task, and both come
                    // back in its completion event.
                    asyncUploadClient.UploadLargeFileAsync(t.Task_Id, t.File.folder_id, t.Path, t);
                }
                else
                {
                    // An empty file_id means the file is uploaded as new. Otherwise the overload
                    // that also takes the existing file id is used.
                    if (String.IsNullOrWhiteSpace(t.File.file_id))
                        asyncUploadClient.UploadFileAsync(t.File.folder_id, t.Path, t);
                    else
                        asyncUploadClient.UploadFileAsync(t.File.folder_id, t.File.file_id, t.Path, t);
                }

            }
            // Counts every task still in TaskDictionary, which includes this one unless it has
            // already finished.
            TransferReport(TaskDictionary.Count());
        }

        /// <summary>
        /// 通知UI线程，报告界面状态()
        /// </summary>
        /// <param name="task_id"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private void ReportUI(String task_id, TransferStatus status)
        {

            // Only nonzero multiples of 10 and the special values −1 (failure) and 99 (waiting
            // after a large transfer) pass. For example, 0 and 37 return here, while 40 and 100 go
            // on. −1 % 10 is −1, so −1 needs its own test to get through.
            if ((status.progress_percent % 10 != 0 || status.progress_percent == 0)
                && status.progress_percent != -1 && status.progress_percent != 99)
            {
                return;
            }
            // The filter runs first, on the calling thread, so dropped reports never cost an
            // Invoke.
            if (OnWindowThread(() => ReportUI(task_id, status))) return;


            Task t = null;
            // A task already removed from TaskDictionary is ignored. Late events for a finished
            // task therefore leave the finished row as it is.
            if (TaskDictionary.TryGetValue(task_id, out t))
            {
                if (t.Type == TaskType.Download)
                {
                    try
                    {
                        DuiBaseControl item;
                        if (DownloadItemsDictionary.TryGetValue(task_id, out item))
                        {
                            // These indices are the child order built in DrawItem: progress bar,
                            // percent label, size label.
                            DuiBaseControl progressInner = item.Controls[2].Controls[0];
                            DuiLabel progresser = item.Controls[3] as DuiLabel;
                            DuiLabel speedlabel = item.Controls[4] as DuiLabel;
                            //下载出错
                            if (status.progress_percent == -1)
                            {

                                speedlabel.Text = status.Message;
                                speedlabel.ForeColor = Color.Red;
                                // After an error the bar and percent keep their last values. Only
                                // the size label shows the message, in red.
                                FinishedItem(item, task_id, TaskType.Download);
                            }
                            else
                            {
                                // The bar width is percent × 2. For example, 99 gives 198 px with
                                // "99%", and 100 gives the full 200 px.
                                progressInner.Width = status.progress_percent * 2;

                                progresser.Text = status.progress_percent.ToString() + "%";
                                speedlabel.Text = status.Message;
                            }



                            // This check is a separate if, not an else. A status is either 100 or
                            // -1, so FinishedItem is still called at most once per status.
                            if (status.progress_percent == 100)
                            {
                                FinishedItem(item, task_id, TaskType.Download);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "报告下载任务状态时发生异常："+ex.Message);
                    }
                }
                else if (t.Type == TaskType.Upload)
                {
                    try
                    {
                        DuiBaseControl item;
                        if (UploadItemsDictionary.TryGetValue(task_id, out item))
                        {
                            DuiBaseControl progressInner = item.Controls[2].Controls[0];
                            DuiLabel progresser = item.Controls[3] as DuiLabel;
                            DuiLabel speedLabel = item.Controls[4] as DuiLabel;
                            //上传出错
                            if (status.progress_percent == -1)
                            {

                                speedLabel.Text = status.Message;
                                speedLabel.ForeColor = Color.Red;
                                // Same handling as downloads: the error text shows in red and the
                                // row moves to the finished tab.
                                FinishedItem(item, task_id, TaskType.Upload);
                            }
                            else
                            {
                                progressInner.Width = status.progress_percent * 2;

                                progresser.Text = status.progress_percent.ToString() + "%";
                                speedLabel.Text = status.Message;
                            }



                            if (status.progress_percent == 100)
                            {
                                FinishedItem(item, task_id, TaskType.Upload);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "报告上传任务状态时发生异常：" + ex.Message);
                    }
                }
            }
            // TransferReport receives the number of tasks still in TaskDictionary, including those
            // that just finished here, because FinishedItem has already removed them.
            TransferReport(TaskDictionary.Count());
        }
        /// <summary>
        /// 报告任务数目
        /// </summary>
        private void ReportCount()
        {
            // Each Invoke runs on the window's thread and blocks until the caption is set. On that
            // thread it runs directly. Captions show each list's live row count, and the message
            // tab's caption is never changed here.
            Upload_page.Invoke(new Action(() =>
            {
                Upload_page.Text = "正在上传(" + listbox_upload.Items.Count.ToString() + ")";
            }));
            download_page.Invoke(new Action(() =>
           {
               download_page.Text = "正在下载(" + listbox_download.Items.Count.ToString() + ")";
           }));
            finished_page.Invoke(new Action(() =>
            {
                finished_page.Text = "已经传输(" + listbox_finished.Items.Count.ToString() + ")";
            }));
        }
        /// <summary>
        /// 新增已传输项
        /// </summary>
        /// <param name="item"></param>
        /// <param name="task_id"></param>
        /// <param name="task_type"></param>
        private void FinishedItem(DuiBaseControl item, String task_id, TaskType task_type)
        {
            // Removing the task first makes ReportUI ignore any later status for this id, so a row
            // moves to the finished tab at most once.
            TaskDictionary.TryRemove(task_id, out _);
            // Balances the increment that StartTask made for this task.
            Interlocked.Decrement(ref currentThreads);

            // The row's ✕ button keeps its cancel handler and gains this one. After a finish, the
            // cancel handler finds no task, so only the removal takes effect.
            DuiButton deleteAction = (item.Controls[5]) as DuiButton;
            deleteAction.MouseClick += new EventHandler<MouseEventArgs>((sender, e) =>  //移除已传输列表
            {
                listbox_finished.Items.Remove(item);
                listbox_finished.RefreshList();
                ReportCount();
            });

            // The same row object moves to the finished list, keeping the bar, percent and size
            // text as they were last set.
            listbox_finished.Items.Add(item);

            if (listbox_finished.BackColor == Color.Transparent)
            { listbox_finished.BackColor = Color.White; }

            if (task_type == TaskType.Upload)
            {
                // Upload and download counters drop by one, matching the increment in DrawItem.
                listbox_upload.Items.Remove(item);
                listbox_upload.RefreshList();
                upload_task_count--;
            }
            else if (task_type == TaskType.Download)
            {
                listbox_download.Items.Remove(item);
                listbox_download.RefreshList();
                download_task_count--;
            }
            complete_task_count++;
            // Past 1000 rows the whole finished list is emptied at once, not trimmed.
            if (listbox_finished.Items.Count > 1000)
            {
                listbox_finished.Items.Clear();
            }
            ReportCount();
        }


        /// <summary>
        /// 取消上传任务按钮，事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CancelUploadButton_MouseClick(object sender, MouseEventArgs e)
        {
            // The sender is the ✕ button, and its parent is the row whose Name holds the task id.
            // Only the flag is set here. The transfer stops when its next progress event sees the
            // flag.
            DuiBaseControl item = (DuiBaseControl)((DuiButton)sender).Parent;
            try
            {

                String task_id = item.Name;

                Task task;
                // A finished task is no longer in TaskDictionary, so a click on its row does
                // nothing here.
                if (TaskDictionary.TryGetValue(task_id, out task))
                {
                    task.isCancel = true;
                }
            }
            catch (Exception ex)
            {
                MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "取消上传任务时异常:" + ex.Message);
            }
        }
        /// <summary>
        /// 取消下载任务按钮，事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CancelDownloadButton_MouseClick(object sender, MouseEventArgs e)
        {
            DuiBaseControl item = (DuiBaseControl)((DuiButton)sender).Parent;
            try
            {

                String task_id = item.Name;

                Task task;
                if (TaskDictionary.TryGetValue(task_id, out task))
                {
                    task.isCancel = true;
                }
            }
            catch (Exception ex)
            {
                MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "取消下载任务时异常:" + ex.Message);
            }
        }
        #region 回调方法

        /// <summary>
        /// 判断网络是否连通
        /// </summary>
        /// <returns></returns>
        private bool isConnected()
        {
            // Only the boolean result is used. The flags written to connectionDescription are
            // ignored.
            int connectionDescription = 0;
            return InternetGetConnectedState(out connectionDescription, 0);
        }

        /// <summary>
        /// Win32 wininet call. It returns true when the system reports a connection of any kind.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);
        
        //2.通用下载方法回调 
        void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // UserState is the Task that StartTask passed to DownloadFileAsync.
            Task t = (Task)e.UserState;

            if (!t.isCancel)
            {


                // Drops 0, 100 and any value that is not a multiple of 10, so only 10, 20 … 90
                // reach ReportUI. Completion at 100 is reported by client_DownloadFileCompleted
                // instead.
                if (e.ProgressPercentage == 100 || e.ProgressPercentage % 10 > 0 || e.ProgressPercentage == 0)
                {
                    return;
                }
               
                TransferStatus status = new TransferStatus();
                status.progress_percent = e.ProgressPercentage;
                // Speed is the average since start_time, not the current rate. For example, 50 MB
                // after 10 s is shown as 5 MB/s.
                double time_count = (DateTime.Now - t.start_time).TotalSeconds;
                // Elapsed seconds with two decimals, for example "12.35".
                status.time_count = time_count.ToString("F2");
                status.speed = FileSizeUnitConverter.GetAutoSizeString(e.BytesReceived / time_count, 3) + "/s";
                // Bytes received over the total, each in automatic units, become the row's size
                // text.
                status.Message = FileSizeUnitConverter.GetAutoSizeString(e.BytesReceived, 3) + "/" + FileSizeUnitConverter.GetAutoSizeString(e.TotalBytesToReceive, 3);

                //修改临时文件属性，为其增加临时属性
                try
                {
                    String path = t.Path + tempFileExtension;
                    if (File.Exists(path))
                    {
                        // SetAttributes replaces the previous attributes, so all three go in one call.
                        File.SetAttributes(path, FileAttributes.Hidden | FileAttributes.SparseFile | FileAttributes.Temporary);
                    }
                }
                catch (FileNotFoundException) { }

                ReportUI(t.Task_Id, status);
            }
            else
            {
                // On cancel the WebClient is told to stop, and the partial temp file is deleted.
                WebClient sendClient = (WebClient)sender;
                sendClient.CancelAsync();
                if (sendClient.IsBusy)
                {
                    sendClient.Dispose();
                }

                // ForceDeleteFile removes the partial temp file. isCancel stays set, so
                // client_DownloadFileCompleted reports the task as cancelled if a completion event
                // follows.
                MisayaLog.FileUtility.ForceDeleteFile(t.Path + tempFileExtension);

            }


        }

        /// <summary>
        /// Finishes an ordinary download. A temp file of the expected size is renamed over any
        /// existing file at Path; one of another size fails the task. Only when Path then exists
        /// is the file reported through TransferCompleted and added to the downloaded collection.
        /// Every path ends in ReportUI, so the row always moves to the finished tab.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Task t = e.UserState as Task;
            TransferStatus status = new TransferStatus();
            try
            {
                // A cancelled task is reported as a failure (−1) without touching any files.
                if (t.isCancel)
                {
                    status.progress_percent = -1;
                    status.Message = "已经取消!";
                }
                else
                {
                    String task_id = t.Task_Id;
                    //判断是否下载完成,临时文件(注意) 看临时文件文件大小是否是真实大小，以此判断是否完下载完成
                    if (File.Exists(t.Path + tempFileExtension))
                    {
                        FileInfo fi = new FileInfo(t.Path + tempFileExtension);
                        // The temp file must be exactly file_size bytes. For example, expecting
                        // 10,485,760 bytes and finding 10,485,000 fails the task and leaves the
                        // temp file in place.
                        if (fi.Length != t.File.file_size)
                        {
                            status.progress_percent = -1;
                            status.Message = "下载失败,下载文件后文件大小不一致";
                        }
                        else
                        {
                            // Clears the hidden, sparse and temporary attributes set during
                            // progress, before the file is renamed.
                            File.SetAttributes(t.Path + tempFileExtension, FileAttributes.Normal);
                            // Any file already at Path is deleted so File.Move can succeed, because
                            // Move does not overwrite.
                            File.Delete(t.Path);//删除掉重名文件

                            File.Move(t.Path + tempFileExtension, t.Path);//移动文件

                            if (File.Exists(t.Path))
                            {
                                // The callback receives the Task's own File object, not one built
                                // from the downloaded file.
                                TransferCompleted(t.File);

                                status.progress_percent = 100;
                                Constant.fileobjDownCollection.Add(t.File);
                                status.Message = "下载成功!";
                            }
                            else
                            {
                                status.progress_percent = -1;
                                status.Message = "下载失败!";
                            }
                        }
                    }
                    else
                    {
                        status.progress_percent = -1;
                        status.Message = "下载失败,未找到缓存文件";
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception from the attribute change, delete or move becomes a failure, with
                // the exception's message appended.
                status.progress_percent = -1;
                status.Message = "下载失败!" + ex.Message;
            }
            finally
            {
                if (status.progress_percent == -1)
                {
                    MisayaLog.LogHelper.WriteLog(typeof(TaskForm), status.Message + " File_id=" + t.File.file_id + " File_name=" + t.File.file_name);
                }
                else
                {
                    MisayaLog.LogHelper.WriteInfo(typeof(TaskForm), status.Message + " File_id=" + t.File.file_id + " File_name=" + t.File.file_name);
                }

                ReportUI(t.Task_Id, status);
            }

        }


        /// <summary>
        /// Progress for ordinary uploads. It follows the same throttle as downloads: 0, 100 and
        /// non-multiples of 10 are dropped, and completion comes from client_UploadFileCompleted.
        /// </summary>
        private void client_UploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            Task t = (Task)e.UserState;
            // The cancel check comes before the progress filter, so a cancel stops the WebClient
            // at its next event, at any percentage.
            if (t.isCancel)
            {
                WebClient sendClient = (WebClient)sender;
                sendClient.CancelAsync();
                if (sendClient.IsBusy)
                {
                    sendClient.Dispose();
                }
            }
            else
            {
                if (e.ProgressPercentage == 100 || e.ProgressPercentage % 10 > 0 || e.ProgressPercentage == 0)
                {
                    return;
                }

                TransferStatus status = new TransferStatus();
                status.progress_percent = e.ProgressPercentage;
                double time_count = (DateTime.Now - t.start_time).TotalSeconds;
                status.time_count = time_count.ToString("F2");
                // Average speed since start_time, computed the same way as for ordinary downloads.
                status.speed = FileSizeUnitConverter.GetAutoSizeString(e.BytesSent / time_count, 3) + "/s";
                status.Message = FileSizeUnitConverter.GetAutoSizeString(e.BytesSent, 3) + "/" + FileSizeUnitConverter.GetAutoSizeString(e.TotalBytesToSend, 3);

                ReportUI(t.Task_Id, status);
            }

        }
        /// <summary>
        /// 通用上传文件方法回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void client_UploadFileCompleted(object sender, UploadDataCompletedEventArgs e)
        {
            Task t = null;
            TransferStatus status = new TransferStatus();
            try
            {
                 t = (Task)e.UserState;
                // On cancel, a file at Path is deleted only when isLocalResource is false.
                if (e.Cancelled)
                {   if (!t.isLocalResource && File.Exists(t.Path)) File.Delete(t.Path); 
                    status.progress_percent = -1;
                    status.Message = "已经取消!";
                }
                else
                {
                    if (e.Error == null)
                    {
                        // Result holds the server's response body. It is decoded as UTF-8 and
                        // parsed as a Responese<FileObject>.
                        byte[] bytes = e.Result;
                        string json = System.Text.Encoding.UTF8.GetString(bytes);     //UTF-8
                        Responese<FileObject> response = JsonSerializeHelper.DeserializeFromJson<Responese<FileObject>>(json);
                        // Int32.Parse throws on a non-numeric statusCode. The outer catch then
                        // reports the upload as failed.
                        int sCode = Int32.Parse(response.statusCode);
                        // Only a statusCode of 200 counts as success. Any other code fails the
                        // task, with response.result appended to the message.
                        if (sCode == 200)
                        {

                            FileObject fileObject = response.result;
                            // Stores the path relative to the sync folder, with forward slashes.
                            // For example, with a setting path of C:\Sync, the file
                            // C:\Sync\a\b.txt becomes "a/b.txt".
                            fileObject.path = t.Path.Replace("\\", "/").Replace((Constant.setting.path + "\\").Replace("\\", "/"), "");
                            // The hash is carried over from the task, so the reported object
                            // matches the local file.
                            fileObject.hash = t.File.hash;
                            // TransferCompleted and the upload collection both receive the
                            // server's FileObject, carrying the local relative path and hash.
                            TransferCompleted(fileObject);
                            Constant.fileobjUpCollection.Add(fileObject);
                            status.progress_percent = 100;
                            status.Message = "上传成功!";
                        }
                        else
                        {
                            status.progress_percent = -1;
                            status.Message = "上传失败!获取信息异常" + response.result;
                        }
                    }
                    else
                    {
                        status.progress_percent = -1;
                        status.Message = "[上传失败] " + e.Error.Message;
                        // An error from the WebClient is also posted to the task tab, so the user
                        // sees it there as well as on the row.
                        String msg = " [" + System.DateTime.Now.ToString("H:mm:ss") + "] 上传" + t.File.file_name + "出错。" + e.Error.Message;
                        AddMessage(msg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse errors and other exceptions fail the task the same way and are also posted
                // to the task tab.
                status.progress_percent = -1;
                String msg = " [" + System.DateTime.Now.ToString("H:mm:ss") + "] 上传" + t.File.file_name + "出错。" + ex.Message;
                status.Message = msg;
                AddMessage(msg);
            }
            finally
            {
                if (status.progress_percent == -1)
                {
                    MisayaLog.LogHelper.WriteLog(typeof(TaskForm), status.Message + " File_id=" + t.File.file_id + " File_name=" + t.File.file_name);
                }
                else
                {
                    MisayaLog.LogHelper.WriteInfo(typeof(TaskForm), status.Message + " File_id=" + t.File.file_id + " File_name=" + t.File.file_name);
                }

                ReportUI(t.Task_Id, status);
            }
        }

        /// <summary>
        /// 3.大文件上传进度改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void largeFileclient_UploadProgressChanged(object sender, UploadLargeFileProgressChangedEventArgs e)
        {
            String task_id = e.TaskId;
            // The indexer throws KeyNotFoundException once the task has been removed from
            // TaskDictionary.
            if (!TaskDictionary[task_id].isCancel)
            {
                // Unlike the ordinary handler, this one lets 100 through.
                if (e.ProgressPercentage % 10 > 0 || e.ProgressPercentage == 0)
                {
                    return;
                }

                TransferStatus status = new TransferStatus();
                status.Message = FileSizeUnitConverter.GetAutoSizeString(e.BytesSent, 3) + "/" + FileSizeUnitConverter.GetAutoSizeString(e.TotalBytesToSend, 3);
                status.progress_percent = e.ProgressPercentage;

                // 100 is rewritten to 99 so that ReportUI fills the bar without finishing the row.
                // The row finishes only when largeFileclient_UploadCompleted reports.
                if (e.ProgressPercentage == 100)
                {
                    status.Message = "等待服务器合并完成...";
                    status.progress_percent = 99;
                }

                ReportUI(task_id, status);
            }
            else
            {
                // Large uploads are cancelled through the client by task id, not through a
                // WebClient.
                asyncUploadClient.CancelUploadLargeFile(task_id);
            }
        }
        /// <summary>
        /// 4.大文件上传方法回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void largeFileclient_UploadCompleted(object sender, UploadLargeFileCompletedEventArgs e)
        {
            Task t = e.UserState as Task;
            // The id, not the Task, is what ReportUI uses to find the row.
            String task_id = e.TaskId;
            TransferStatus status = new TransferStatus();
            // Starts as an empty FileObject, so the log lines in the catch and finally blocks have
            // something to read before any parse succeeds.
            FileObject fileObject = new FileObject();
            try
            {
                
                // A null Response means no server reply came back. e.Message becomes the row's
                // error text, and a file at Path is deleted when isLocalResource is false.
                if (e.Response==null)
                {
                    status.progress_percent = -1;
                    status.Message = e.Message.ToString();
                    if (!t.isLocalResource && File.Exists(t.Path)) File.Delete(t.Path);
                }
                else
                {
                    String result = e.Response;
                    
                    String errorDetail = String.Empty;
                    try
                    {
                        // If the body does not parse as a FileObject response, the inner catch
                        // parses it as a string response and shows that string as the error.
                        fileObject = JsonSerializeHelper.DeserializeFromJson<Responese<FileObject>>(result).result;
                        fileObject.path = t.Path.Replace("\\", "/").Replace((Constant.setting.path + "\\").Replace("\\", "/"), "");
                        fileObject.hash = t.File.hash;
                        TransferCompleted(fileObject);
                        Constant.fileobjUpCollection.Add(fileObject);
                        status.progress_percent = 100;
                        status.Message = "上传成功!";
                    }
                    catch
                    {
                        // If this second parse also throws, the outer catch reports "上传失败!" with
                        // that exception's message.
                        errorDetail = JsonSerializeHelper.DeserializeFromJson<Responese<String>>(result).result;
                        status.progress_percent = -1;
                        status.Message = errorDetail;
                    }

                }
            }
            catch (Exception ex)
            {
                  status.progress_percent = -1;
                  status.Message = "上传失败!" + ex.Message;
                  // Logged with the fields of fileObject, which are still empty if the parse never
                  // completed.
                  MisayaLog.LogHelper.WriteLog(typeof(TaskForm), "获取文件的相关信息异常: " + ex.Message+" File_id=" + fileObject.file_id + " File_name=" + fileObject.file_name);

            }
            finally
            {
                if (status.progress_percent == -1)
                {
                    MisayaLog.LogHelper.WriteLog(typeof(TaskForm), status.Message + " File_id=" + fileObject.file_id + " File_name=" + fileObject.file_name);
                }
                else
                {
                    MisayaLog.LogHelper.WriteInfo(typeof(TaskForm), status.Message + " File_id=" + fileObject.file_id + " File_name=" + fileObject.file_name);
                }

                ReportUI(task_id, status);
            }
        }

        /// <summary>
        /// 5.大文件下载传输中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void largeFileclient_DownloadProgressChanged(object sender, DownloadLargeFileProgressChangedEventArgs e)
        {
            String task_id = e.TaskId;
            // Uses the same indexer lookup as the large-upload handler, so it throws once the task
            // has left TaskDictionary.
            if (!TaskDictionary[task_id].isCancel)
            {
                if (e.ProgressPercentage % 10 > 0 || e.ProgressPercentage == 0)
                {
                    return;
                }

                TransferStatus status = new TransferStatus();
                status.Message = FileSizeUnitConverter.GetAutoSizeString(e.BytesReceived, 3) + "/" + FileSizeUnitConverter.GetAutoSizeString(e.TotalBytesToReceived, 3);
                status.progress_percent = e.ProgressPercentage;
                // As with large uploads, 100 is shown as 99 with a waiting message. The row
                // finishes only in largeFileclient_DownloadCompleted.
                if (e.ProgressPercentage == 100)
                {
                    status.Message = "等待最后处理...";
                    status.progress_percent = 99;
                }
                ReportUI(task_id, status);
            }
            else
            {
                // Large downloads are cancelled through the client by task id.
                asyncDownloadClient.CancelDownloadLargeFile(task_id);
            }
        }
        /// <summary>
        /// 6.大文件下载完成结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void largeFileclient_DownloadCompleted(object sender, DownloadLargeFieCompletedEventArgs e)
        {
            String task_id = e.TaskId;
            // The indexer throws KeyNotFoundException if the task is no longer in TaskDictionary.
            Task t = TaskDictionary[task_id];
            // A file at Path may be the earlier copy: only the client's success message means the
            // download replaced it.
            if (e.Message == "下载完成!" && File.Exists(t.Path))
            {
                // TransferCompleted runs before ReportUI, so the callback sees the file before the
                // row moves to the finished tab.
                TransferCompleted(t.File);
                TransferStatus status = new TransferStatus();
                status.progress_percent = 100;
                Constant.fileobjDownCollection.Add(t.File);
                status.Message = "下载成功!";
                ReportUI(task_id, status);
            }
            else
            {
                TransferStatus status = new TransferStatus();
                status.progress_percent = -1;
                status.Message = e.Message;
                // −1 passes ReportUI's filter, so the row moves to the finished tab with e.Message
                // in red.
                ReportUI(task_id, status);
            }

            // Only a task that ReportUI's FinishedItem has not removed (and counted) already.
            if (TaskDictionary.TryRemove(task_id, out _))
                Interlocked.Decrement(ref currentThreads);

        }




        #endregion

        #region 防止刷新
        /// <summary>
        /// These handlers keep the window from being resized and hide the system menu while the
        /// mouse moves over a list.
        /// </summary>
        private void listbox_download_MouseMove(object sender, MouseEventArgs e)
        {
            CausesValidation = false;
            base.CanResize = false;
            base.ShowSystemMenu = false;
        }

        private void listbox_task_MouseMove(object sender, MouseEventArgs e)
        {
            // AllowDrop is also turned off here, as in the upload and finished lists, but not in
            // the download list's handler.
            CausesValidation = false;
            base.CanResize = false;
            base.ShowSystemMenu = false;
            base.AllowDrop = false;
        }

        private void listbox_upload_MouseMove(object sender, MouseEventArgs e)
        {
            CausesValidation = false;
            base.CanResize = false;
            base.ShowSystemMenu = false;
            base.AllowDrop = false;
        }

        private void listbox_finished_MouseMove(object sender, MouseEventArgs e)
        {
            CausesValidation = false;
            base.CanResize = false;
            base.ShowSystemMenu = false;
            base.AllowDrop = false;
        }
        #endregion

        #region 设计器生成的代码
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Each tab page holds exactly one LayeredListBox. Form_Resize relies on every child of a
        /// page being a list box.
        /// </summary>
        private System.Windows.Forms.TabPage finished_page;
        private LayeredSkin.Controls.LayeredListBox listbox_finished;
        private System.Windows.Forms.TabPage download_page;
        private LayeredSkin.Controls.LayeredListBox listbox_download;
        private System.Windows.Forms.TabPage Upload_page;
        private LayeredSkin.Controls.LayeredListBox listbox_upload;
        private System.Windows.Forms.TabPage task_page;
        private LayeredSkin.Controls.LayeredListBox listbox_task;
        /// <summary>
        /// The tabs are added in this order: task, upload, download, finished. This sets their
        /// order in the tab strip.
        /// </summary>
        private CCWin.SkinControl.SkinTabControl TabControlsMain;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the four tabs and their lists. The wiring at the end connects FormClosing, Load,
        /// SelectedIndexChanged and each list's MouseMove. It must run before any other member
        /// touches a control, which is why the constructor calls it first.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskForm));
            CCWin.SkinControl.Animation animation1 = new CCWin.SkinControl.Animation();
            this.finished_page = new System.Windows.Forms.TabPage();
            this.listbox_finished = new LayeredSkin.Controls.LayeredListBox();
            this.download_page = new System.Windows.Forms.TabPage();
            this.listbox_download = new LayeredSkin.Controls.LayeredListBox();
            this.Upload_page = new System.Windows.Forms.TabPage();
            this.listbox_upload = new LayeredSkin.Controls.LayeredListBox();
            this.task_page = new System.Windows.Forms.TabPage();
            this.listbox_task = new LayeredSkin.Controls.LayeredListBox();
            this.TabControlsMain = new CCWin.SkinControl.SkinTabControl();
            this.finished_page.SuspendLayout();
            this.download_page.SuspendLayout();
            this.Upload_page.SuspendLayout();
            this.task_page.SuspendLayout();
            this.TabControlsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // finished_page
            // 
            this.finished_page.BackColor = System.Drawing.Color.Transparent;
            this.finished_page.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.finished_page.Controls.Add(this.listbox_finished);
            this.finished_page.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(103)))), ((int)(((byte)(170)))));
            this.finished_page.Location = new System.Drawing.Point(0, 36);
            this.finished_page.Name = "finished_page";
            this.finished_page.Size = new System.Drawing.Size(646, 434);
            this.finished_page.TabIndex = 2;
            this.finished_page.Text = "传输完成 ";
            // 
            // listbox_finished
            // 
            this.listbox_finished.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listbox_finished.AutoFocus = false;
            this.listbox_finished.BackColor = System.Drawing.Color.Transparent;
            this.listbox_finished.Borders.BottomColor = System.Drawing.Color.Empty;
            this.listbox_finished.Borders.BottomWidth = 1;
            this.listbox_finished.Borders.LeftColor = System.Drawing.Color.Empty;
            this.listbox_finished.Borders.LeftWidth = 1;
            this.listbox_finished.Borders.RightColor = System.Drawing.Color.Empty;
            this.listbox_finished.Borders.RightWidth = 1;
            this.listbox_finished.Borders.TopColor = System.Drawing.Color.Empty;
            this.listbox_finished.Borders.TopWidth = 1;
            this.listbox_finished.Canvas = ((System.Drawing.Bitmap)(resources.GetObject("listbox_finished.Canvas")));
            this.listbox_finished.CausesValidation = false;
            this.listbox_finished.EnabledMouseWheel = true;
            this.listbox_finished.ItemSize = new System.Drawing.Size(100, 100);
            this.listbox_finished.ListTop = 0;
            this.listbox_finished.Location = new System.Drawing.Point(0, 0);
            this.listbox_finished.Name = "listbox_finished";
            this.listbox_finished.Orientation = LayeredSkin.Controls.ListOrientation.Vertical;
            this.listbox_finished.RollSize = 20;
            this.listbox_finished.ScrollBarBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.listbox_finished.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listbox_finished.ScrollBarHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listbox_finished.ScrollBarWidth = 10;
            this.listbox_finished.ShowScrollBar = true;
            this.listbox_finished.Size = new System.Drawing.Size(646, 434);
            this.listbox_finished.SmoothScroll = false;
            this.listbox_finished.TabIndex = 1;
            this.listbox_finished.Text = "layeredListBox4";
            this.listbox_finished.Ulmul = false;
            this.listbox_finished.Value = 0D;
            this.listbox_finished.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listbox_finished_MouseMove);
            // 
            // download_page
            // 
            this.download_page.BackColor = System.Drawing.Color.Transparent;
            this.download_page.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.download_page.Controls.Add(this.listbox_download);
            this.download_page.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(103)))), ((int)(((byte)(170)))));
            this.download_page.Location = new System.Drawing.Point(0, 36);
            this.download_page.Name = "download_page";
            this.download_page.Padding = new System.Windows.Forms.Padding(3);
            this.download_page.Size = new System.Drawing.Size(646, 434);
            this.download_page.TabIndex = 1;
            this.download_page.Text = "正在下载 ";
            // 
            // listbox_download
            // 
            this.listbox_download.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listbox_download.AutoFocus = false;
            this.listbox_download.BackColor = System.Drawing.Color.Transparent;
            this.listbox_download.Borders.BottomColor = System.Drawing.Color.Empty;
            this.listbox_download.Borders.BottomWidth = 1;
            this.listbox_download.Borders.LeftColor = System.Drawing.Color.Empty;
            this.listbox_download.Borders.LeftWidth = 1;
            this.listbox_download.Borders.RightColor = System.Drawing.Color.Empty;
            this.listbox_download.Borders.RightWidth = 1;
            this.listbox_download.Borders.TopColor = System.Drawing.Color.Empty;
            this.listbox_download.Borders.TopWidth = 1;
            this.listbox_download.Canvas = ((System.Drawing.Bitmap)(resources.GetObject("listbox_download.Canvas")));
            this.listbox_download.CausesValidation = false;
            this.listbox_download.EnabledMouseWheel = false;
            this.listbox_download.ItemSize = new System.Drawing.Size(100, 100);
            this.listbox_download.ListTop = 0;
            this.listbox_download.Location = new System.Drawing.Point(0, 0);
            this.listbox_download.Name = "listbox_download";
            this.listbox_download.Orientation = LayeredSkin.Controls.ListOrientation.Vertical;
            this.listbox_download.RollSize = 20;
            this.listbox_download.ScrollBarBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.listbox_download.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listbox_download.ScrollBarHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listbox_download.ScrollBarWidth = 10;
            this.listbox_download.ShowScrollBar = true;
            this.listbox_download.Size = new System.Drawing.Size(646, 434);
            this.listbox_download.SmoothScroll = false;
            this.listbox_download.TabIndex = 1;
            this.listbox_download.Text = "layeredListBox2";
            this.listbox_download.Ulmul = false;
            this.listbox_download.Value = 0D;
            this.listbox_download.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listbox_download_MouseMove);
            // 
            // Upload_page
            // 
            this.Upload_page.BackColor = System.Drawing.Color.Transparent;
            this.Upload_page.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Upload_page.Controls.Add(this.listbox_upload);
            this.Upload_page.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Upload_page.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(103)))), ((int)(((byte)(170)))));
            this.Upload_page.Location = new System.Drawing.Point(0, 36);
            this.Upload_page.Name = "Upload_page";
            this.Upload_page.Padding = new System.Windows.Forms.Padding(3);
            this.Upload_page.Size = new System.Drawing.Size(646, 434);
            this.Upload_page.TabIndex = 0;
            this.Upload_page.Text = "正在上传 ";
            // 
            // listbox_upload
            // 
            this.listbox_upload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listbox_upload.AutoFocus = false;
            this.listbox_upload.BackColor = System.Drawing.Color.Transparent;
            this.listbox_upload.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.listbox_upload.Borders.BottomColor = System.Drawing.Color.Empty;
            this.listbox_upload.Borders.BottomWidth = 1;
            this.listbox_upload.Borders.LeftColor = System.Drawing.Color.Empty;
            this.listbox_upload.Borders.LeftWidth = 1;
            this.listbox_upload.Borders.RightColor = System.Drawing.Color.Empty;
            this.listbox_upload.Borders.RightWidth = 1;
            this.listbox_upload.Borders.TopColor = System.Drawing.Color.Empty;
            this.listbox_upload.Borders.TopWidth = 1;
            this.listbox_upload.Canvas = ((System.Drawing.Bitmap)(resources.GetObject("listbox_upload.Canvas")));
            this.listbox_upload.CausesValidation = false;
            this.listbox_upload.EnabledMouseWheel = false;
            this.listbox_upload.ItemSize = new System.Drawing.Size(100, 100);
            this.listbox_upload.ListTop = 0;
            this.listbox_upload.Location = new System.Drawing.Point(0, 0);
            this.listbox_upload.Name = "listbox_upload";
            this.listbox_upload.Orientation = LayeredSkin.Controls.ListOrientation.Vertical;
            this.listbox_upload.RollSize = 20;
            this.listbox_upload.ScrollBarBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.listbox_upload.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listbox_upload.ScrollBarHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listbox_upload.ScrollBarWidth = 7;
            this.listbox_upload.ShowScrollBar = true;
            this.listbox_upload.Size = new System.Drawing.Size(646, 434);
            this.listbox_upload.SmoothScroll = false;
            this.listbox_upload.TabIndex = 0;
            this.listbox_upload.Ulmul = false;
            this.listbox_upload.Value = 0D;
            this.listbox_upload.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listbox_upload_MouseMove);
            // 
            // task_page
            // 
            this.task_page.BackColor = System.Drawing.Color.Transparent;
            this.task_page.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.task_page.Controls.Add(this.listbox_task);
            this.task_page.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(103)))), ((int)(((byte)(170)))));
            this.task_page.Location = new System.Drawing.Point(0, 36);
            this.task_page.Name = "task_page";
            this.task_page.Size = new System.Drawing.Size(646, 434);
            this.task_page.TabIndex = 4;
            this.task_page.Text = "任务情况 ";
            // 
            // listbox_task
            // 
            this.listbox_task.AutoFocus = false;
            this.listbox_task.BackColor = System.Drawing.Color.White;
            this.listbox_task.Borders.BottomColor = System.Drawing.Color.Empty;
            this.listbox_task.Borders.BottomWidth = 1;
            this.listbox_task.Borders.LeftColor = System.Drawing.Color.Empty;
            this.listbox_task.Borders.LeftWidth = 1;
            this.listbox_task.Borders.RightColor = System.Drawing.Color.Empty;
            this.listbox_task.Borders.RightWidth = 1;
            this.listbox_task.Borders.TopColor = System.Drawing.Color.Empty;
            this.listbox_task.Borders.TopWidth = 1;
            this.listbox_task.Canvas = ((System.Drawing.Bitmap)(resources.GetObject("listbox_task.Canvas")));
            this.listbox_task.CausesValidation = false;
            this.listbox_task.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listbox_task.EnabledMouseWheel = true;
            this.listbox_task.ItemSize = new System.Drawing.Size(100, 100);
            this.listbox_task.ListTop = 0;
            this.listbox_task.Location = new System.Drawing.Point(0, 0);
            this.listbox_task.Name = "listbox_task";
            this.listbox_task.Orientation = LayeredSkin.Controls.ListOrientation.Vertical;
            this.listbox_task.RollSize = 20;
            this.listbox_task.ScrollBarBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.listbox_task.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listbox_task.ScrollBarHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.listbox_task.ScrollBarWidth = 10;
            this.listbox_task.ShowScrollBar = true;
            this.listbox_task.Size = new System.Drawing.Size(646, 434);
            this.listbox_task.SmoothScroll = false;
            this.listbox_task.TabIndex = 4;
            this.listbox_task.Text = "layeredListBox3";
            this.listbox_task.Ulmul = false;
            this.listbox_task.Value = 0D;
            this.listbox_task.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listbox_task_MouseMove);
            // 
            // TabControlsMain
            // 
            animation1.AnimateOnlyDifferences = true;
            animation1.BlindCoeff = ((System.Drawing.PointF)(resources.GetObject("animation1.BlindCoeff")));
            animation1.LeafCoeff = 0F;
            animation1.MaxTime = 1F;
            animation1.MinTime = 0F;
            animation1.MosaicCoeff = ((System.Drawing.PointF)(resources.GetObject("animation1.MosaicCoeff")));
            animation1.MosaicShift = ((System.Drawing.PointF)(resources.GetObject("animation1.MosaicShift")));
            animation1.MosaicSize = 0;
            animation1.Padding = new System.Windows.Forms.Padding(0);
            animation1.RotateCoeff = 0F;
            animation1.RotateLimit = 0F;
            animation1.ScaleCoeff = ((System.Drawing.PointF)(resources.GetObject("animation1.ScaleCoeff")));
            animation1.SlideCoeff = ((System.Drawing.PointF)(resources.GetObject("animation1.SlideCoeff")));
            animation1.TimeCoeff = 0F;
            animation1.TransparencyCoeff = 1F;
            this.TabControlsMain.Animation = animation1;
            this.TabControlsMain.AnimationStart = false;
            this.TabControlsMain.AnimatorType = CCWin.SkinControl.AnimationType.Transparent;
            this.TabControlsMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.TabControlsMain.CausesValidation = false;
            this.TabControlsMain.CloseRect = new System.Drawing.Rectangle(2, 2, 12, 12);
            this.TabControlsMain.Controls.Add(this.task_page);
            this.TabControlsMain.Controls.Add(this.Upload_page);
            this.TabControlsMain.Controls.Add(this.download_page);
            this.TabControlsMain.Controls.Add(this.finished_page);
            this.TabControlsMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.TabControlsMain.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.TabControlsMain.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TabControlsMain.HeadBack = ((System.Drawing.Image)(resources.GetObject("TabControlsMain.HeadBack")));
            this.TabControlsMain.HeadBackRectangle = new System.Drawing.Rectangle(2, 2, 2, 4);
            this.TabControlsMain.HeadPalace = true;
            this.TabControlsMain.ImgTxtOffset = new System.Drawing.Point(0, 0);
            this.TabControlsMain.ImgTxtSpace = 8;
            this.TabControlsMain.Interval = 5;
            this.TabControlsMain.ItemSize = new System.Drawing.Size(120, 36);
            this.TabControlsMain.Location = new System.Drawing.Point(-1, 31);
            this.TabControlsMain.Name = "TabControlsMain";
            this.TabControlsMain.PageArrowDown = ((System.Drawing.Image)(resources.GetObject("TabControlsMain.PageArrowDown")));
            this.TabControlsMain.PageArrowHover = ((System.Drawing.Image)(resources.GetObject("TabControlsMain.PageArrowHover")));
            this.TabControlsMain.PageArrowVisble = false;
            this.TabControlsMain.PageBaseColor = System.Drawing.Color.White;
            this.TabControlsMain.PageBorderColor = System.Drawing.Color.DarkGray;
            this.TabControlsMain.PageCloseHover = ((System.Drawing.Image)(resources.GetObject("TabControlsMain.PageCloseHover")));
            this.TabControlsMain.PageCloseNormal = ((System.Drawing.Image)(resources.GetObject("TabControlsMain.PageCloseNormal")));
            this.TabControlsMain.PageDown = ((System.Drawing.Image)(resources.GetObject("TabControlsMain.PageDown")));
            this.TabControlsMain.PageHover = null;
            this.TabControlsMain.PageImagePosition = CCWin.SkinControl.SkinTabControl.ePageImagePosition.Left;
            this.TabControlsMain.PageNorml = null;
            this.TabControlsMain.SelectedIndex = 0;
            this.TabControlsMain.Size = new System.Drawing.Size(646, 470);
            this.TabControlsMain.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.TabControlsMain.TabIndex = 0;
            this.TabControlsMain.SelectedIndexChanged += new System.EventHandler(this.TabControlsMain_SelectedIndexChanged);
            // 
            // TaskForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BackPalace = ((System.Drawing.Image)(resources.GetObject("$this.BackPalace")));
            this.BackRectangle = new System.Drawing.Rectangle(3, 56, 3, 0);
            this.BackShade = false;
            this.BackToColor = false;
            this.CanResize = false;
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Size = new System.Drawing.Size(644, 500);
            this.CloseBoxSize = new System.Drawing.Size(13, 12);
            this.CloseDownBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseDownBack")));
            this.CloseMouseBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseMouseBack")));
            this.CloseNormlBack = ((System.Drawing.Image)(resources.GetObject("$this.CloseNormlBack")));
            this.ControlBoxOffset = new System.Drawing.Point(6, 8);
            this.ControlBoxSpace = 2;
            this.Controls.Add(this.TabControlsMain);
            this.DropBack = false;
            this.EffectCaption = CCWin.TitleType.EffectTitle;
            this.EffectWidth = 0;
            this.MaximizeBox = false;
            this.MaxSize = new System.Drawing.Size(14, 14);
            this.MinimumSize = new System.Drawing.Size(644, 500);
            this.MinimizeBox = false;
            this.Mobile = CCWin.MobileStyle.Mobile;
            this.Name = "TaskForm";
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Special = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "任务详情";
            this.TitleColor = System.Drawing.Color.White;
            this.TitleOffset = new System.Drawing.Point(0, 2);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TaskManager_FormClosing);
            this.Load += new System.EventHandler(this.TaskManager_Load);
            this.finished_page.ResumeLayout(false);
            this.download_page.ResumeLayout(false);
            this.Upload_page.ResumeLayout(false);
            this.task_page.ResumeLayout(false);
            this.TabControlsMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion



        /// <summary>
        /// Closing by the user only hides the window. The form and its running transfers stay
        /// alive. Other close reasons close it normally.
        /// </summary>
        private void TaskManager_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                // Hide keeps the window's handle, so OnWindowThread and ReportCount keep working
                // while the window is hidden.
                Hide();
            }
        }

        /// <summary>
        /// 选择索引改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabControlsMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs on tab changes and from DrawItem with null arguments, which this method
                // never reads. The message list's background is not touched here.
                if (this.listbox_upload.Items.Count == 0)
                {
                    this.listbox_upload.BackColor = Color.Transparent;
                }
                else
                {
                    this.listbox_upload.BackColor = Color.White;
                }

                if (this.listbox_download.Items.Count == 0)
                {
                    this.listbox_download.BackColor = Color.Transparent;
                }
                else
                {
                    this.listbox_download.BackColor = Color.White;
                }

                if (this.listbox_finished.Items.Count == 0)
                {
                    this.listbox_finished.BackColor = Color.Transparent;
                }
                else
                {
                    this.listbox_finished.BackColor = Color.White;
                }
            }
            catch (Exception ex)
            {
                // Any error is rethrown wrapped, with the original kept as InnerException.
                throw new Exception("TaskManager.TabControlsMain.SelectIndexChanged(): Mistake", ex);
            }
        }





    }
}
