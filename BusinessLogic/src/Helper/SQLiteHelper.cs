/*
 * Each call opens its own connection, runs one command and closes it again, so nothing stays open
 * between calls. Before opening, Open makes sure the folder exists, once per Data Source in the
 * process. For the three known database names it also makes sure their tables exist. ExecuteReader
 * copies the rows into memory before closing.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using BusinessLogic.Properties;

namespace BusinessLogic.Helper
{
    /// <summary>
    /// Runs SQL on a SQLite database given by a "Data Source=path" connection string. The folder,
    /// the file and its tables are created when missing (DBSystem's column order).
    /// </summary>
    public static class SQLiteHelper
    {
        /// <summary>
        /// Keyed by the database file name without extension; a file with any other name is opened
        /// with no tables created. The user database gets two statements in one script.
        /// </summary>
        private static readonly Dictionary<string, string> Tables = new Dictionary<string, string>
        {
            { Resources.FolderDbName, "create table if not exists LocalFolders(user_id text, folder_id text, parent_id text, folder_name text, isshared text, path text, permission text)" },
            { Resources.FileDbName, "create table if not exists LocalFiles(user_id text, file_id text, folder_id text, file_name text, hash text, mime_type text, path text, file_size text)" },
            { Resources.UserDbName, "create table if not exists Users(user_id text, user_name text, user_desc text, user_type text, email text, avatar text, AutoLogin text, access_token text, real_name text, _password text);"
                + "create table if not exists Settings(user_id text, sync_dir text, sync_method text, sync_DateTime text, sync_TimeSpan text)" }
        };

        public static int ExecuteNonQuery(string connStr, string sql, CommandType type)
        {
            using (SQLiteConnection conn = Open(connStr))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn) { CommandType = type })
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static DataSet ExecuteDataSet(string connStr, string sql, CommandType type)
        {
            using (SQLiteConnection conn = Open(connStr))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn) { CommandType = type })
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                // Fill adds one DataTable for each result set the SQL returns.
                adapter.Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// The rows are read at once and the connection closed: callers never close the reader,
        /// and an open reader would keep the database locked against writes.
        /// </summary>
        public static DbDataReader ExecuteReader(string connStr, string sql, CommandType type)
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = Open(connStr))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn) { CommandType = type })
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                table.Load(reader);
            }
            // The reader is a DataTableReader over the copy in memory, so it can still be read
            // after the connection has closed.
            return table.CreateDataReader();
        }

        /// <summary>
        /// Data Source strings already prepared in this process. The same file written two ways
        /// counts twice, which only runs the create-if-not-exists script again.
        /// </summary>
        private static readonly HashSet<string> Created = new HashSet<string>();

        private static SQLiteConnection Open(string connStr)
        {
            string file = new SQLiteConnectionStringBuilder(connStr).DataSource;
            // The lock keeps two threads from preparing the same file at the same time.
            lock (Created)
            {
                // Folder, file and tables once per database file, not on every query.
                if (Created.Add(file))
                {
                    // Creates every missing folder on the path and leaves existing ones alone.
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    string create;
                    if (Tables.TryGetValue(Path.GetFileNameWithoutExtension(file), out create))
                    {
                        // The script runs on its own connection, which is disposed before the
                        // caller's connection is opened.
                        using (SQLiteConnection init = new SQLiteConnection(connStr))
                        using (SQLiteCommand cmd = new SQLiteCommand(create, init))
                        {
                            init.Open();
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            // The caller owns the returned open connection and must dispose it.
            SQLiteConnection conn = new SQLiteConnection(connStr);
            conn.Open();
            return conn;
        }
    }
}
