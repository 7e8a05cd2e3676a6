namespace BusinessLogic.Properties
{
    /// <summary>
    /// Names of the local data folder and the SQLite database files.
    /// </summary>
    public static class Resources
    {
        public static string CompanyName { get { return "ElveRen"; } }
        public static string DbDirectoryName { get { return "db"; } }
        public static string DbExtension { get { return ".db"; } }
        public static string FileDbName { get { return "Files"; } }
        public static string FolderDbName { get { return "Folders"; } }
        public static string UserDbName { get { return "Users"; } }
    }
}
