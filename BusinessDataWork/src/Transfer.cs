namespace BusinessDataWork
{
    public static class Transfer
    {
        /// <summary>
        /// Extension of download temp files, with its leading dot.
        /// </summary>
        public static string TempExtension
        {
            get { return Properties.Settings.Default.TEMP_FILE_EXTENSION; }
        }

        /// <summary>
        /// Upload block size in KB.
        /// </summary>
        public static int FileBlockSize
        {
            get { return Properties.Settings.Default.FileTransferBlockSize; }
        }
    }
}
