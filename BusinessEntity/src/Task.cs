/*
 * Describes one queued upload or download of a FileObject. The constructor sets only File and
 * Type; Path, Task_Id and the flags stay null or false, and start_time stays DateTime.MinValue.
 */
using System;

namespace BusinessEntity
{
    public enum TaskType
    {
        Upload,
        Download
    }

    public class Task
    {
        public Task(FileObject file, TaskType type)
        {
            File = file;
            Type = type;
        }

        public FileObject File { get; set; }
        public TaskType Type { get; set; }
        public string Path { get; set; }
        public bool isLocalResource { get; set; }
        public bool isCancel { get; set; }
        public string Task_Id { get; set; }
        public DateTime start_time { get; set; }
    }
}
