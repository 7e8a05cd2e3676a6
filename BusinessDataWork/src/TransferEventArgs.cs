/*
 * Event data for large-file transfers, each tied to its transfer by TaskId. The progress classes
 * carry byte counts next to a ProgressPercentage that whoever raises the event fills in, since
 * nothing here derives one from the other. The completed classes carry a message, and for uploads
 * also the server response and an object UserState.
 */
using System;

namespace BusinessDataWork
{
    public class DownloadLargeFileProgressChangedEventArgs : EventArgs
    {
        public long BytesReceived { get; set; }
        public long TotalBytesToReceived { get; set; }
        public string TaskId { get; set; }
        public int ProgressPercentage { get; set; }
    }

    public class DownloadLargeFieCompletedEventArgs : EventArgs
    {
        public string TaskId { get; set; }
        public string Message { get; set; }
    }

    public class UploadLargeFileProgressChangedEventArgs : EventArgs
    {
        public long BytesSent { get; set; }
        public long TotalBytesToSend { get; set; }
        public int ProgressPercentage { get; set; }
        public string Message { get; set; }
        public string TaskId { get; set; }
    }

    public class UploadLargeFileCompletedEventArgs : EventArgs
    {
        public string Response { get; set; }
        public string Message { get; set; }
        public string TaskId { get; set; }
        public object UserState { get; set; }
    }
}
