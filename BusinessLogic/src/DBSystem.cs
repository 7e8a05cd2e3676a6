/*
 * Keeps per-user local records of folders, files, saved logins and sync settings in three SQLite
 * database files under the local application data folder, and builds every query as SQL text.
 * Static nested classes split the work by table: DB_Folder works on LocalFolders, DB_File on
 * LocalFiles, and DB_User and DB_Setting on Users and Settings in the user database. Text values
 * pass through SqliteEscape, and column names chosen by the caller pass through
 * SqliteQuoteIdentifier, before they go into the SQL. All execution goes through SQLiteHelper with
 * one of the static connection strings. The update and save methods try an UPDATE first and fall
 * back to an INSERT when no row matched, and DB_Folder.RecusiveDelete calls into DB_File to remove
 * a folder tree together with its file rows.
 */
using BusinessEntity;
using BusinessLogic.Helper;
using BusinessLogic.Properties;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BusinessLogic
{
    /// <summary>
    /// Holds no instance state. The static connection strings are shared by all the nested classes,
    /// and each of them passes one of these strings to SQLiteHelper on every call instead of
    /// keeping a connection open.
    /// </summary>
    public class DBSystem
    {
        /// <summary>
        /// The three connection strings are built once, when the class is first used, so the
        /// database paths are fixed for the whole process.
        /// </summary>
        public static string FileConnectionStr = GetConnectionString(Resources.FileDbName);
        /// <summary>
        /// DB_Folder reads and writes only through this string, while DB_File uses
        /// FileConnectionStr, so folder rows and file rows live in separate database files and no
        /// single query can join them.
        /// </summary>
        public static string FolderConnectionStr = GetConnectionString(Resources.FolderDbName);
        /// <summary>
        /// DB_User and DB_Setting both use this string, so the Users and Settings tables share one
        /// database file.
        /// </summary>
        public static string UserConnectionStr = GetConnectionString(Resources.UserDbName);

        /// <summary>
        /// Builds a SQLite connection string for a database file under the local application data
        /// folder, placed in the company and database subfolders with the configured extension.
        /// </summary>
        private static string GetConnectionString(string dbName)
        {
            // LocalApplicationData is resolved per Windows user account, so each account on the
            // machine gets its own set of database files.
            var appdata = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Path.Combine inserts a directory separator between the parts, and the extension is
            // appended to the file name by plain string concatenation, so Resources.DbExtension
            // must already include its leading dot if one is wanted.
            var dbPath = Path.Combine(appdata, Resources.CompanyName, Resources.DbDirectoryName, dbName + Resources.DbExtension);
            // The result has only the Data Source key, so all other connection settings are
            // SQLite's defaults.
            return "Data Source="+ dbPath;
        }

        /// <summary>
        /// Sqlite转义方法
        /// </summary>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public static string SqliteEscape(string keyWord)
        {
            // A null keyword is passed through unchanged. When String.Format receives a null
            // argument it writes an empty string, so a null field ends up stored as '' and not as
            // SQL NULL.
            if (keyWord != null)
            {
                // Doubling the quote keeps the value inside its single-quoted SQL literal. For
                // example, it's becomes it''s, which SQLite reads back as it's.
                keyWord = keyWord.Replace("'", "''");
            }
            // Only single quotes are changed. Every caller places the result between single
            // quotes, and this escape depends on that placement.
            return keyWord;
        }

        /// <summary>
        /// 将列名作为Sqlite标识符引用
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private static string SqliteQuoteIdentifier(string columnName)
        {
            // Null or empty names are rejected because an empty quoted identifier could not name a
            // real column in the WHERE or SET clause.
            if (string.IsNullOrEmpty(columnName))
            {
                // The message carries the parameter name, so callers see which argument failed and
                // not the value they passed.
                throw new ArgumentException("columnName");
            }
            // Wrapping the name in double quotes makes SQLite read it as a column name even if it
            // is a keyword. Inner double quotes are doubled, so a"b becomes "a""b".
            return "\"" + columnName.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// 用户文件夹数据库操作
        /// </summary>
        public class DB_Folder
        {
            /// <summary>
            /// 创建一个文件夹
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public static bool Create(FolderObject obj, string user_id)
            {
                // The insert has no column list, so the seven values must match the LocalFolders
                // column order: user_id, folder_id, parent_id, folder_name, isshared, path,
                // permission.
                StringBuilder strSql = new StringBuilder();
                // obj.sync_path is written into the path column. GetAllFolders and Select read
                // that column back into sync_path, so the two names refer to the same stored
                // value.
                strSql.AppendFormat("insert into LocalFolders values('{0}','{1}','{2}','{3}','{4}','{5}','{6}')",
                                                                    SqliteEscape(user_id), SqliteEscape(obj.folder_id), SqliteEscape(obj.parent_id), SqliteEscape(obj.folder_name), SqliteEscape(obj.isshared), SqliteEscape(obj.sync_path), SqliteEscape(obj.permission));
                // Reports success only when SQLiteHelper returns a positive affected-row count, so
                // an insert that changes no row returns false.
                if (SQLiteHelper.ExecuteNonQuery(FolderConnectionStr, strSql.ToString(), CommandType.Text) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// 更新文件夹
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public static bool Update(FolderObject obj, string user_id)
            {
                // Every column except user_id and folder_id is overwritten, so the caller must
                // pass a fully filled FolderObject, or the fields left empty are stored as empty
                // strings.
                StringBuilder strSql = new StringBuilder();
                // The row is matched on both user_id and folder_id, so the same folder_id can
                // exist separately for different users.
                strSql.AppendFormat("update LocalFolders set parent_id ='{0}',folder_name='{1}',isshared='{2}',path='{3}',permission='{4}' where user_id='{5}' and folder_id= '{6}' ",
                                                                       SqliteEscape(obj.parent_id), SqliteEscape(obj.folder_name), SqliteEscape(obj.isshared), SqliteEscape(obj.sync_path), SqliteEscape(obj.permission), SqliteEscape(user_id), SqliteEscape(obj.folder_id)
                                                                    );
                // A positive count means an existing row was changed. Zero means no row matched,
                // and then the folder is created instead.
                if (SQLiteHelper.ExecuteNonQuery(FolderConnectionStr, strSql.ToString(), CommandType.Text) > 0)
                {
                    return true;
                }
                else
                {
                    // This fallback makes Update an upsert. Its result is the insert's result, so
                    // a false here means both the update and the insert changed nothing.
                    return Create(obj, user_id);
                }
            }

            /// <summary>
            /// 更新文件夹的某一项内容
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public static bool UpdateField(string paraName, string paraValue, string folder_id, string user_id)
            {
                // Sets a single column picked by the caller, while the other columns stay
                // unchanged.
                StringBuilder strSql = new StringBuilder();
                // The column name is quoted as an identifier and the value is escaped as text, so
                // a call with paraName folder_name and value a'b produces set
                // "folder_name"='a''b'. An empty or null paraName throws ArgumentException before
                // any SQL runs.
                strSql.AppendFormat("update LocalFolders set {0}='{1}' where user_id='{2}' and folder_id='{3}'",
                                                                       SqliteQuoteIdentifier(paraName), SqliteEscape(paraValue), SqliteEscape(user_id), SqliteEscape(folder_id)
                                                                      );
                // Unlike Update, there is no insert fallback, so a folder that does not exist yet
                // returns false and nothing is written.
                if (SQLiteHelper.ExecuteNonQuery(FolderConnectionStr, strSql.ToString(), CommandType.Text) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// 删除一个文件夹
            /// </summary>
            /// <param name="folder_id"></param>
            /// <param name="user_id"></param>
            /// <returns></returns>
            public static bool Delete(string folder_id, string user_id)
            {
                // Removes only this one folder row. Subfolders and their file rows are left in
                // place. RecusiveDelete handles those.
                StringBuilder strSql = new StringBuilder();
                // Both user_id and folder_id must match, so a folder_id that belongs to another
                // user is never deleted here.
                strSql.AppendFormat("delete from LocalFolders where user_id='{0}' and folder_id= '{1}' ", SqliteEscape(user_id), SqliteEscape(folder_id));
                // Returns false when no row matched, so a second delete of the same folder returns
                // false.
                if (SQLiteHelper.ExecuteNonQuery(FolderConnectionStr, strSql.ToString(), CommandType.Text) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// 递归删除文件夹(包含子文件夹，及文件夹下的文件）
            /// </summary>
            /// <param name="folder_id"></param>
            /// <param name="user_id"></param>
            /// <returns></returns>
            public static bool RecusiveDelete(string folder_id, string user_id)
            {
                // Stays true on every path that returns, because the catch block throws again. The
                // method either returns true or throws.
                bool result = true;

                    // Order of work: delete this folder's row, recurse into each child found by
                    // parent_id, then delete this folder's file rows. For example, folder A with
                    // child B deletes A, then B, then B's files, then A's files.
                    try
                    {
                        // GetFolderById returns a DataSet with no tables when nothing matched.
                        // Tables.Count > 0 therefore means at least one row exists, and Rows[0]
                        // below is safe to read.
                        DataSet folderObj = GetFolderById(Constant.setting.user_id, "folder_id", folder_id);
                        // The folder and child lookups filter on Constant.setting.user_id, while
                        // the deletes filter on the user_id argument. Rows are removed only when
                        // both refer to the same user.
                        if (folderObj != null && folderObj.Tables.Count>0)
                        {
                            // The id is read back from the found row, which holds the same value
                            // that was passed in.
                            Delete(folderObj.Tables[0].Rows[0]["folder_id"].ToString(), user_id);//delete parent folder.
                            // Children are looked up by parent_id, which still works after the
                            // parent row is gone, because the lookup uses the id passed in and not
                            // the deleted row.
                            DataSet childerFolderIds = GetFolderById(Constant.setting.user_id, "parent_id", folder_id);
                            // An empty result from GetFolderById has no tables, so the Count check
                            // alone is enough to skip the loop.
                            if (childerFolderIds != null && childerFolderIds.Tables.Count > 0)
                            {
                                // Each child is a full recursive call, so a subtree of any depth
                                // is removed depth-first before this folder's own files.
                                foreach (DataRow childerFolderId in childerFolderIds.Tables[0].Rows)
                                {
                                    // Each call deletes its own row before it looks for children,
                                    // so a folder reached twice no longer finds itself and its
                                    // subtree is not walked again.
                                    RecusiveDelete(childerFolderId["folder_id"].ToString(), user_id);
                                }
                            }
                        }

                        // File rows live in the separate file database, so they are removed one by
                        // one through DB_File and not by a join.
                        DataSet childrenFiles = DB_File.GetFileById(user_id, "folder_id", folder_id);
                        // This runs even when the folder row itself was not found, so file rows
                        // pointing at a missing folder_id are still removed.
                        if (childrenFiles != null && childrenFiles.Tables[0].Rows.Count > 0)
                        {
                            // Files are deleted one row at a time by file_id and user_id.
                            // DB_File.DeleteFileInFolder would remove the same rows in a single
                            // statement.
                            foreach (DataRow childrenFile in childrenFiles.Tables[0].Rows)
                            {
                                // The returned bool is ignored, so a file row that is already gone
                                // does not stop the loop.
                                DB_File.Delete(childrenFile["file_id"].ToString(), user_id);
                            }
                        }

                    }
                    catch (Exception ex)
                    {

                        // Setting false here has no effect on the caller, because the next line
                        // throws.
                        result = false;
                        // Any failure is passed on after the rows already deleted stay deleted. No
                        // transaction wraps these separate statements.
                        throw ex;
                    }
                    // Returns true even when nothing matched and nothing was deleted.
                    return result;
            }

            /// <summary>
            /// 重命名文件夹
            /// </summary>
            /// <param name="folder_id"></param>
            /// <param name="name"></param>
            /// <param name="user_id"></param>
            /// <returns></returns>
            public static bool Rename(string folder_id, string name, string user_id)
            {
                // Changes only folder_name. Returns false when no row matches the user and folder,
                // and no folder is created in that case.
                if (SQLiteHelper.ExecuteNonQuery(FolderConnectionStr, "update LocalFolders set folder_name='" + SqliteEscape(name) + "' where user_id='" + SqliteEscape(user_id) + "' and folder_id= '" + SqliteEscape(folder_id) + "'", CommandType.Text) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// 获取文件夹
            /// </summary>
            /// <param name="user_id"></param>
            /// <returns></returns>
            public static FolderCollection GetAllFolders(string user_id)
            {
                // Returns every folder of the user as a flat list. The tree shape has to be
                // rebuilt by the caller from parent_id.
                string strSql;
                // Filters by user_id only, so every folder of that user at any depth is returned.
                strSql = "select * from LocalFolders where user_id='" + SqliteEscape(user_id) + "'";
                // The collection is created before the query so that the no-row case can return it
                // empty rather than null.
                FolderCollection localFolderCollor = new FolderCollection();
                try
                {
                    // The code reads Tables[0] right away, so it expects ExecuteDataSet to return
                    // at least one table, even when the table has no rows.
                    DataSet ds = SQLiteHelper.ExecuteDataSet(FolderConnectionStr, strSql, CommandType.Text);
                    // With zero rows the loop is skipped and the empty collection is returned
                    // below.
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            FolderObject localFolder = new FolderObject();
                            localFolder.folder_id = dataRow["folder_id"].ToString();
                            localFolder.folder_name = dataRow["folder_name"].ToString();
                            // The stored path column is exposed as sync_path, the mirror of how
                            // Create and Update write it.
                            localFolder.sync_path = dataRow["path"].ToString();
                            localFolder.parent_id = dataRow["parent_id"].ToString();
                            localFolder.isshared = dataRow["isshared"].ToString();
                            localFolder.permission = dataRow["permission"].ToString();
                            localFolderCollor.Add(localFolder);
                        }
                        // Both returns give back the same object. This one is reached only when at
                        // least one folder was added.
                        return localFolderCollor;
                    }
                    // Callers get an empty collection here, never null, which differs from
                    // DB_File.GetFilesByFolderId.
                    return localFolderCollor;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// 获取文件夹路径
            /// </summary>
            /// <param name="user_id"></param>
            /// <param name="folder_id"></param>
            /// <returns></returns>
            public static string GetFolderPathById(string user_id, string folder_id)
            {
                // Returns the stored path of one folder, or an empty string when the folder is not
                // found for this user.
                StringBuilder strb = new StringBuilder();
                strb.AppendFormat("select path from LocalFolders where user_id='{0}' and folder_id='{1}'  ", SqliteEscape(user_id), SqliteEscape(folder_id));
                // A data reader is used because only the first value of the first row is needed.
                DbDataReader resultReader = SQLiteHelper.ExecuteReader(FolderConnectionStr, strb.ToString(), CommandType.Text);

                // Read returns false when no row matched, and then the method returns an empty
                // string.
                if (resultReader.Read())
                {
                    return resultReader[0].ToString();
                }
                else
                {
                    // An empty string stands for "not found", so a stored empty path cannot be
                    // told apart from a missing folder.
                    return "";
                }


            }

            /// <summary>
            ///  通过参数返回文件夹
            /// </summary>
            /// <param name="user_id"></param>
            /// <param name="folder_id"></param>
            /// <returns></returns>
            public static DataSet GetFolderById(string user_id, string paraName, string paraValue)
            {
                // Looks up folder rows where any one column, named by the caller, equals a value.
                // RecusiveDelete uses it with folder_id and with parent_id.
                StringBuilder strb = new StringBuilder();
                // Starts as a DataSet with no tables, and that is what is returned when nothing
                // matches. Callers test Tables.Count rather than Rows.Count.
                DataSet ds = new DataSet();
                // For example, paraName parent_id and value 42 give: where user_id='...' and
                // "parent_id"='42'. The value is compared as text.
                strb.AppendFormat("select * from LocalFolders where user_id='{0}' and {1}='{2}'", SqliteEscape(user_id), SqliteQuoteIdentifier(paraName), SqliteEscape(paraValue));
                try
                {
                    // The query result replaces the empty DataSet only when it has rows, so a
                    // result with an empty table is never passed out.
                    DataSet folders = SQLiteHelper.ExecuteDataSet(FolderConnectionStr, strb.ToString(), CommandType.Text);
                    // The code reads Tables[0] directly, so it expects at least one table from
                    // ExecuteDataSet.
                    if (folders != null && folders.Tables[0].Rows.Count > 0)
                    {
                        ds = folders;
                    }

                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // This is either the filled result or the table-less empty DataSet, and never
                // null.
                return ds;



            }

           
            /// <summary>
            /// 根据文件夹id查询文件夹
            /// </summary>
            /// <param name="user_id"></param>
            /// <param name="folder_id"></param>
            /// <returns></returns>
            public static FolderObject Select(string user_id, string folder_id)
            {
                // Returns one FolderObject for the user and folder_id, or null when no row
                // matches.
                StringBuilder strb = new StringBuilder();

                strb.AppendFormat("select * from LocalFolders where user_id='{0}' and folder_id='{1}'  ", SqliteEscape(user_id), SqliteEscape(folder_id));
                // Only the first row is read, which is enough because user_id and folder_id
                // together pick a single folder.
                DbDataReader resultReader = SQLiteHelper.ExecuteReader(FolderConnectionStr, strb.ToString(), CommandType.Text);

                // Read returns false when no row exists, and that case leads to the null return.
                if (resultReader.Read())
                {

                    FolderObject local = new FolderObject();
                    local.folder_id = resultReader["folder_id"].ToString();
                    local.parent_id = resultReader["parent_id"].ToString();
                    local.folder_name = resultReader["folder_name"].ToString();
                    local.isshared = resultReader["isshared"].ToString();
                    // The stored path column is mapped to sync_path, as in GetAllFolders.
                    local.sync_path = resultReader["path"].ToString();
                    local.permission = resultReader["permission"].ToString();
                    return local;

                }
                else
                {
                    // Callers must check for null here, unlike GetAllFolders, which returns an
                    // empty collection.
                    return null;
                }
            }
        }

        /// <summary>
        /// 用户文件数据库操作
        /// </summary>
        public class DB_File
        {
           
            /// <summary>
            /// 根据指定的文件夹id,获取文件夹下的所有文件
            /// </summary>
            /// <param name="user_id"></param>
            /// <param name="folder_id"></param>
            /// <returns></returns>
            public static FileCollection GetFilesByFolderId(string user_id, string folder_id)
            {
                // Returns the files of one folder for one user, or null when the folder has no
                // file rows.
                string strSql;
                // Both filters are escaped and compared as text, so folder_id must match the
                // stored value exactly.
                strSql = "select * from LocalFiles where user_id='" + SqliteEscape(user_id) + "' and folder_id='" + SqliteEscape(folder_id) + "'";
                FileCollection localFileCol = new FileCollection();
                try
                {
                    // File rows are read from the file database, not the folder database used by
                    // DB_Folder.
                    DataSet ds = SQLiteHelper.ExecuteDataSet(FileConnectionStr, strSql, CommandType.Text);
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            FileObject localfile = new FileObject();
                            localfile.file_id = dataRow["file_id"].ToString();
                            localfile.file_name = dataRow["file_name"].ToString();
                            localfile.hash = dataRow["hash"].ToString();
                            localfile.folder_id = dataRow["folder_id"].ToString();
                            // file_size is parsed with long.Parse, so an empty or non-numeric
                            // stored size throws and ends the whole read.
                            localfile.file_size = long.Parse(dataRow["file_size"].ToString());
                            localfile.mime_type = dataRow["mime_type"].ToString();
                            localfile.path = dataRow["path"].ToString();
                            // Both path and sync_path are filled from the single path column.
                            localfile.sync_path = dataRow["path"].ToString();
                            localFileCol.Add(localfile);
                        }
                        return localFileCol;
                    }
                    // Returns null, not an empty collection, when nothing matched. Callers must
                    // check for null before they iterate.
                    return null;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }


            /// <summary>
            /// 获取用户下的所有文件
            /// </summary>
            /// <param name="user_id"></param>
            /// <returns></returns>
            public static FileCollection GetAllFiles(string user_id)
            {
                // Returns every file row of the user across all folders, mapped the same way as
                // GetFilesByFolderId.
                string strSql;
                strSql = "select * from LocalFiles where user_id='" + SqliteEscape(user_id) + "'";
                FileCollection localFileCol = new FileCollection();
                try
                {
                    DataSet ds = SQLiteHelper.ExecuteDataSet(FileConnectionStr, strSql, CommandType.Text);
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            FileObject localfile = new FileObject();
                            localfile.file_id = dataRow["file_id"].ToString();
                            localfile.file_name = dataRow["file_name"].ToString();
                            localfile.hash = dataRow["hash"].ToString();
                            localfile.folder_id = dataRow["folder_id"].ToString();
                            localfile.file_size = long.Parse(dataRow["file_size"].ToString());
                            localfile.mime_type = dataRow["mime_type"].ToString();
                            localfile.path = dataRow["path"].ToString();
                            localfile.sync_path = dataRow["path"].ToString();
                            localFileCol.Add(localfile);
                        }
                        return localFileCol;
                    }
                    // Unlike GetFilesByFolderId, this returns an empty collection, not null, when
                    // the user has no files.
                    return localFileCol;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }


          
            /// <summary>
            /// 获取指定文件夹下所有指定hash值的文件
            /// </summary>
            /// <param name="user_id"></param>
            /// <param name="hash"></param>
            /// <returns></returns>
            public static FileCollection GetFileIdByHash(string folder_id, string hash)
            {
                // Filters only by folder_id and hash, not by user_id, so rows of every user in
                // that folder can be returned.
                string strSql = "select * from LocalFiles where folder_id='" + SqliteEscape(folder_id) + "' and hash='" + SqliteEscape(hash) + "'";
                FileCollection localFileCol = new FileCollection();
                try
                {
                    DataSet ds = SQLiteHelper.ExecuteDataSet(FileConnectionStr, strSql, CommandType.Text);
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            FileObject localfile = new FileObject();
                            // Only name, folder, id and hash are filled. Size, path and MIME type
                            // stay at the FileObject defaults.
                            localfile.file_name = dataRow["file_name"].ToString();
                            localfile.folder_id = dataRow["folder_id"].ToString();
                            localfile.file_id = dataRow["file_id"].ToString();
                            localfile.hash = dataRow["hash"].ToString();
                            localFileCol.Add(localfile);
                        }
                        return localFileCol;
                    }
                    // Returns null when no file with that hash exists in the folder.
                    return null;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

            }

            /// <summary>
            /// 获取文件夹下指定名称的文件
            /// </summary>
            /// <param name="user_id"></param>
            /// <param name="file_name"></param>
            /// <returns></returns>
            public static string GetFileIdByName(string folder_id, string file_name)
            {
                // Matches by folder and exact file name without a user filter. If several rows
                // match, the first row returned wins.
                string strSql = "select file_id from LocalFiles where folder_id='" + SqliteEscape(folder_id) + "' and file_name='" + SqliteEscape(file_name) + "'";
                try
                {
                    DataSet ds = SQLiteHelper.ExecuteDataSet(FileConnectionStr, strSql, CommandType.Text);
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the file_id of the first row is returned. Any further matches are
                        // ignored.
                        return ds.Tables[0].Rows[0]["file_id"].ToString();
                    }
                    // An empty string means no file with this name exists in the folder.
                    return "";
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// 通过参数查询文件
            /// </summary>
            /// <param name="user_id"></param>
            /// <param name="paraValue"></param>
            /// <returns></returns>
            public static DataSet GetFileById(string user_id, string paraName, string ParaValue)
            {
                // Used by RecusiveDelete with folder_id to find the file rows of a folder.
                StringBuilder strb = new StringBuilder();
                // This empty DataSet is always replaced by the query result below, so the caller
                // gets whatever ExecuteDataSet returned, including an empty table.
                DataSet ds = new DataSet();
                // The column name is quoted as an identifier and the value is escaped. An empty or
                // null paraName throws ArgumentException before the query runs.
                strb.AppendFormat("select * from LocalFiles where user_id='{0}' and {1}='{2}'", SqliteEscape(user_id), SqliteQuoteIdentifier(paraName), SqliteEscape(ParaValue));
                try
                {
                    // Unlike GetFolderById, the result is not reduced to an empty, table-less
                    // DataSet when there are no rows, so callers check Rows.Count.
                    ds = SQLiteHelper.ExecuteDataSet(FileConnectionStr, strb.ToString(), CommandType.Text);

                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // May hold a table with zero rows. RecusiveDelete checks Rows.Count for that
                // reason.
                return ds;

            }


            /// <summary>
            /// 获取相同hash的文件id
            /// </summary>
            /// <param name="hash"></param>
            /// <returns></returns>
            public static FileCollection GetFileIdByHash(string hash)
            {
                // Searches all users and folders for files with this hash, and selects only the
                // three columns it maps.
                string strSql = "select folder_id, file_id, hash from LocalFiles where hash='" + SqliteEscape(hash) + "'";
                FileCollection localFileCol = new FileCollection();
                try
                {
                    DataSet ds = SQLiteHelper.ExecuteDataSet(FileConnectionStr, strSql, CommandType.Text);
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            FileObject localfile = new FileObject();
                            localfile.folder_id = dataRow["folder_id"].ToString();
                            localfile.file_id = dataRow["file_id"].ToString();
                            localfile.hash = dataRow["hash"].ToString();
                            localFileCol.Add(localfile);
                        }
                        return localFileCol;
                    }
                    // Returns null when no file with that hash exists anywhere in the table.
                    return null;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// 通过文件名获取文件id
            /// </summary>
            /// <param name="file_name"></param>
            /// <returns></returns>
            public static FileCollection GetFileIdByName(string file_name)
            {
                // Matches the exact file name across all users and folders, and returns folder, id
                // and hash for each match.
                string strSql = "select folder_id, file_id, hash from LocalFiles where file_name='" + SqliteEscape(file_name) + "'";
                FileCollection localFileCol = new FileCollection();
                try
                {
                    DataSet ds = SQLiteHelper.ExecuteDataSet(FileConnectionStr, strSql, CommandType.Text);
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            FileObject localfile = new FileObject();
                            localfile.folder_id = dataRow["folder_id"].ToString();
                            localfile.file_id = dataRow["file_id"].ToString();
                            localfile.hash = dataRow["hash"].ToString();
                            localFileCol.Add(localfile);
                        }
                        return localFileCol;
                    }
                    // Returns null when no file has that name.
                    return null;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// 通过sqlite语句查询文件信息
            /// </summary>
            /// <param name="user_id"></param>
            /// <returns></returns>
            public static FileCollection getFileByParam(string para, string paraValue)
            {
                // The user comes from Constant.setting.user_id, not from a parameter, so this
                // searches only the files of the current setting's user.
                string strSql = string.Format("select * from LocalFiles where user_id='{0}' and {1}='{2}'", SqliteEscape(Constant.setting.user_id), SqliteQuoteIdentifier(para), SqliteEscape(paraValue));
                FileCollection localFileCol = new FileCollection();
                try
                {
                    DataSet ds = SQLiteHelper.ExecuteDataSet(FileConnectionStr, strSql, CommandType.Text);
                    // With no rows the loop is skipped and the empty collection is returned.
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dataRow in ds.Tables[0].Rows)
                        {
                            FileObject localFile = new FileObject();
                            localFile.file_id = dataRow["file_id"].ToString();
                            localFile.file_name = dataRow["file_name"].ToString();
                            localFile.file_size = long.Parse(dataRow["file_size"].ToString());
                            localFile.folder_id = dataRow["folder_id"].ToString();
                            localFile.path = dataRow["path"].ToString();
                            localFile.hash = dataRow["hash"].ToString();
                            localFileCol.Add(localFile);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // Always returns a collection, empty when nothing matched, never null.
                return localFileCol;
            }

            /// <summary>
            /// Removes one file row for this user. Returns false when no row matched.
            /// </summary>
            public static bool Delete(string file_id, string user_id)
            {
                // Both file_id and user_id must match, so the same file_id under another user is
                // kept.
                string strSql = "delete from LocalFiles where file_id = '" + SqliteEscape(file_id) + "' and user_id = '" + SqliteEscape(user_id) + "'";
                if (SQLiteHelper.ExecuteNonQuery(FileConnectionStr, strSql, CommandType.Text) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Does the same as the file_id overload and takes the id from the object. A null file
            /// throws before any SQL runs.
            /// </summary>
            public static bool Delete(FileObject file, string user_id)
            {
                // Only file.file_id is used. The other fields of the object play no part in the
                // match.
                string strSql = "delete from LocalFiles where file_id = '" + SqliteEscape(file.file_id) + "' and user_id = '" + SqliteEscape(user_id) + "'";
                if (SQLiteHelper.ExecuteNonQuery(FileConnectionStr, strSql, CommandType.Text) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// 删除文件夹内的文件
            /// </summary>
            /// <param name="folder_id"></param>
            /// <param name="user_id"></param>
            /// <returns></returns>
            public static bool DeleteFileInFolder(string folder_id, string user_id)
            {
                // Removes every file row of the folder in one statement, without touching
                // subfolders. Returns false when the folder had no files.
                string strSql = "delete from LocalFiles where folder_id = '" + SqliteEscape(folder_id) + "' and user_id = '" + SqliteEscape(user_id) + "'";
                if (SQLiteHelper.ExecuteNonQuery(FileConnectionStr, strSql, CommandType.Text) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// When sync_path is empty, it is copied from path. This changes the caller's object.
            /// Values are positional: user_id, file_id, folder_id, file_name, hash, mime_type,
            /// path, file_size.
            /// </summary>
            public static bool Create(FileObject file, string user_id)
            {
                // An empty sync_path falls back to path, so the stored path is never empty when
                // path is set.
                if (string.IsNullOrEmpty(file.sync_path))
                {
                    file.sync_path = file.path;
                }
                StringBuilder strb = new StringBuilder();
                // file_size is a long and goes in as its decimal text inside quotes. For example,
                // 2048 becomes '2048', which GetAllFiles reads back with long.Parse.
                strb.AppendFormat("insert into LocalFiles values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')",
                                                                     SqliteEscape(user_id), SqliteEscape(file.file_id), SqliteEscape(file.folder_id), SqliteEscape(file.file_name), SqliteEscape(file.hash), SqliteEscape(file.mime_type), SqliteEscape(file.sync_path), file.file_size
                                                                    );
                // Returns true only when the insert changed a row.
                if (SQLiteHelper.ExecuteNonQuery(FileConnectionStr, strb.ToString(), CommandType.Text) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Works as an upsert like the folder Update. When no row matches user_id and file_id,
            /// the file is inserted.
            /// </summary>
            public static bool Update(FileObject file, string user_id)
            {
                // Applies the same sync_path fallback as Create before building the update, so the
                // insert fallback below sees the already-filled value.
                if (string.IsNullOrEmpty(file.sync_path))
                {
                    file.sync_path = file.path;
                }
                StringBuilder strb = new StringBuilder();
                // Every stored field except user_id and file_id is overwritten from the object, so
                // any empty field replaces what was stored.
                strb.AppendFormat("update LocalFiles set folder_id ='{0}',file_name='{1}', hash='{2}', mime_type='{3}', path='{4}',file_size='{5}' where user_id='{6}' and file_id= '{7}' ",
                                                                       SqliteEscape(file.folder_id), SqliteEscape(file.file_name), SqliteEscape(file.hash), SqliteEscape(file.mime_type), SqliteEscape(file.sync_path), file.file_size, SqliteEscape(user_id), SqliteEscape(file.file_id));
                if (SQLiteHelper.ExecuteNonQuery(FileConnectionStr, strb.ToString(), CommandType.Text) > 0)
                {
                    return true;
                }
                else
                {
                    // Reached when no row matched user_id and file_id. The insert's result becomes
                    // the method's result.
                    return Create(file, user_id);
                }
            }


        }

        /// <summary>
        /// 用户数据库操作
        /// </summary>
        public class DB_User
        {

            /// <summary>
            /// 保存当前登录的用户信息，autoLogin表示是否自动登录，自动登录时一定保存token
            /// </summary>
            /// <param name="user"></param>
            /// <param name="saveToken"></param>
            /// <param name="autoLogin"></param>
            /// <param name="password"></param>
            public static void SaveUserInfo(User user, bool saveToken, bool autoLogin,string password="")
            {
                // Turning on autoLogin forces saveToken on, because an auto-login needs a stored
                // token. When saveToken is false, the user's whole row is deleted, not only the
                // token.
                string connectionStr = UserConnectionStr;
                // This forcing has to happen before the branch below, or auto-login with saveToken
                // false would delete the user's row.
                if (autoLogin) saveToken = true;

                // Only in this branch are any user fields written. The other branch removes the
                // user row entirely.
                if (saveToken)
                {
                    // The access token, the avatar and the password are stored only in their
                    // LocalEncrypt form. An empty password is still encrypted for the insert path.
                    string token = IEncryptHelper.LocalEncrypt.Encrypt(user.access_token);
                    // The avatar is encrypted the same way as the token, and the readers below
                    // decrypt both fields.
                    string avatar = IEncryptHelper.LocalEncrypt.Encrypt(user.avatar);
                    string password_enrypted = IEncryptHelper.LocalEncrypt.Encrypt(password);

                    // Both statements are built before either runs, so the insert is ready if the
                    // update finds no row.
                    StringBuilder strb_insert = new StringBuilder();
                    StringBuilder strb_update = new StringBuilder();

                    // The insert is positional and always writes AutoLogin as '0'; the flag is set
                    // below. Column order: user_id, user_name, user_desc, user_type, email,
                    // avatar, access_token, real_name, _password.
                    strb_insert.AppendFormat("insert into Users values('{0}','{1}','{2}','{3}','{4}','{5}','0','{6}','{7}','{8}')",
                                                                        SqliteEscape(user.user_id), SqliteEscape(user.user_name), SqliteEscape(user.user_desc), user.user_type, SqliteEscape(user.email), avatar, token, SqliteEscape(user.real_name), password_enrypted
                                                                       );
                    // With an empty password, the update leaves the stored _password as it is, so
                    // a saved password survives a token-only login.
                    if (password != "")
                    {
                        strb_update.AppendFormat("update Users Set user_name='{0}',user_desc = '{1}',user_type='{2}',email='{3}',avatar='{4}',AutoLogin='0',access_token='{5}',real_name='{6}',_password='{7}' where user_id='{8}'", SqliteEscape(user.user_name), SqliteEscape(user.user_desc), user.user_type, SqliteEscape(user.email), avatar, token, SqliteEscape(user.real_name), password_enrypted, SqliteEscape(user.user_id));
                    }
                    else
                    {
                        strb_update.AppendFormat("update Users Set user_name='{0}',user_desc = '{1}',user_type='{2}',email='{3}',avatar='{4}',AutoLogin='0',access_token='{5}',real_name='{6}' where user_id='{7}'", SqliteEscape(user.user_name), SqliteEscape(user.user_desc), user.user_type, SqliteEscape(user.email), avatar, token, SqliteEscape(user.real_name), SqliteEscape(user.user_id));
                    }

                    // Update first, and insert only when no row exists for this user_id, so each
                    // user keeps one row.
                    if (SQLiteHelper.ExecuteNonQuery(connectionStr, strb_update.ToString(), CommandType.Text) <= 0)
                    {
                        // The insert's affected-row count is not checked, so a failed insert goes
                        // unreported to the caller.
                        SQLiteHelper.ExecuteNonQuery(connectionStr, strb_insert.ToString(), CommandType.Text);
                    }

                    // All flags are cleared before this user's flag is set, so at most one row has
                    // AutoLogin '1'. Any other save of a user resets that user's flag to '0'
                    // through the update or insert above.
                    if (autoLogin)
                    {
                        // Clears the flag on every row in Users, including rows of other users.
                        string strsql_clearAutoLogin = "update Users Set AutoLogin = '0'";
                        SQLiteHelper.ExecuteNonQuery(connectionStr, strsql_clearAutoLogin, CommandType.Text);

                        string strsql_setAutoLogin = "update Users Set AutoLogin = '1' where user_id='" + SqliteEscape(user.user_id) + "'";
                        SQLiteHelper.ExecuteNonQuery(connectionStr, strsql_setAutoLogin, CommandType.Text);
                    }
                }
                else //清除当前用户的token，可能当前用户把“记住密码”取消了吧。
                {
                    string strSql = "delete from Users where user_id='" + SqliteEscape(user.user_id) + "'";
                    SQLiteHelper.ExecuteNonQuery(connectionStr, strSql, CommandType.Text);
                }
            }

            /// <summary>
            /// 获取自动登录的用户信息
            /// </summary>
            /// <returns></returns>
            public static User GetAutoLoginUser()
            {
                // Only rows whose AutoLogin is exactly '1' are read. SaveUserInfo keeps at most
                // one such row.
                string strSql = "select * from Users where AutoLogin='1'";
                string connectionStr = UserConnectionStr;
                // The returned User is never null. An empty user_id tells the caller that no
                // auto-login user exists.
                User saveUser = new User();
                DataSet ds = SQLiteHelper.ExecuteDataSet(connectionStr, strSql, CommandType.Text);
                // If more than one row carried the flag, only the first returned would be used.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Only user_id, access_token and real_name are filled. The other User fields
                    // keep their defaults.
                    saveUser.user_id = ds.Tables[0].Rows[0]["user_id"].ToString();
                    saveUser.access_token = ds.Tables[0].Rows[0]["access_token"].ToString();
                    saveUser.real_name = ds.Tables[0].Rows[0]["real_name"].ToString();
                    try
                    {
                        // The token is stored encrypted, so it is decrypted here before it is
                        // handed to the caller.
                        saveUser.access_token = IEncryptHelper.LocalEncrypt.Decrypt(saveUser.access_token);
                    }
                    catch
                    {
                        // A token that cannot be decrypted turns auto-login off for all rows, so
                        // the next start does not fail on the same row again.
                        string strClear = "UPDATE Users SET AutoLogin = '0' WHERE AutoLogin = '1'";
                        SQLiteHelper.ExecuteDataSet(connectionStr, strClear, CommandType.Text);
                        saveUser.access_token = "";
                        return saveUser;
                    }
                }
                else
                {
                    // When no flagged row exists, the caller gets empty strings for both the id
                    // and the token.
                    saveUser.user_id = "";
                    saveUser.access_token = "";
                }
                return saveUser;
            }

            /// <summary>
            /// 获取所有本地用户
            /// </summary>
            /// <returns></returns>
            public static DataSet GetAllLocalUsers()
            {
                // Returns all saved users with avatar and access_token decrypted in the returned
                // DataSet. The _password column stays in its encrypted form.
                string strSql = "select * from Users";
                string connectionStr = UserConnectionStr;

                try
                {
                    DataSet allUsers = SQLiteHelper.ExecuteDataSet(connectionStr, strSql, CommandType.Text);
                    if (allUsers != null && allUsers.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in allUsers.Tables[0].Rows)
                        { 
                            // SetField overwrites the values only in this in-memory DataSet. The
                            // stored rows stay encrypted.
                            row.SetField("avatar", IEncryptHelper.LocalEncrypt.Decrypt(row.Field<string>("avatar")));
                            row.SetField("access_token", IEncryptHelper.LocalEncrypt.Decrypt(row.Field<string>("access_token")));
                        }
                        return allUsers;
                    }

                    // Returns null, not an empty DataSet, when there are no saved users.
                    return null;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// 验证用户本地信息的合法性，并返回用户信息。登录时使用
            /// </summary>
            /// <param name="user_name"></param>
            /// <param name="password"></param>
            /// <returns></returns>
            public static User GetUserInfoByUserNameAndPassword(string user_name, string password)
            {
                // The plain password is encrypted and then compared with the stored text, so a
                // match needs Encrypt to give the same output for the same password as it did when
                // SaveUserInfo stored it.
                password = IEncryptHelper.LocalEncrypt.Encrypt(password); //加密本地的密码进行对比;
                User user = new User();
                string connectionStr = UserConnectionStr;
                // Both user name and encrypted password must match. A user saved with no password
                // stored matches only when the encrypted form of the given password equals the
                // stored value.
                string strSql = "select * from Users where user_name='" + SqliteEscape(user_name) + "' and _password='" + SqliteEscape(password) + "'";
                DataSet ds = SQLiteHelper.ExecuteDataSet(connectionStr, strSql, CommandType.Text);

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first matching row is used.
                    DataRow userRow = ds.Tables[0].Rows[0];
                    userRow.SetField("avatar", IEncryptHelper.LocalEncrypt.Decrypt(userRow.Field<string>("avatar")));
                    userRow.SetField("access_token", IEncryptHelper.LocalEncrypt.Decrypt(userRow.Field<string>("access_token")));

                    // user_desc and user_type are not copied, so they keep the User defaults.
                    user.user_id = userRow["user_id"].ToString();
                    user.user_name = userRow["user_name"].ToString();
                    user.avatar = userRow["avatar"].ToString();
                    user.access_token = userRow["access_token"].ToString();
                    user.email = userRow["email"].ToString();
                    user.real_name = userRow["real_name"].ToString();
                    return user;
                }
                // Null means no row had this name and password.
                return null;
            }

            /// <summary>
            /// 获取用户信息
            /// </summary>
            /// <param name="user_name"></param>
            /// <returns></returns>
            public static User GetUserInfoByUserName(string user_name)
            {
                // Looks up a saved user by name alone, with no password check, and returns null
                // when no row matches.
                User user = new User();
                string connectionStr = UserConnectionStr;
                // The name is matched exactly as stored, as text.
                string strSql = "select * from Users where user_name='" + SqliteEscape(user_name) + "'";
                DataSet ds = SQLiteHelper.ExecuteDataSet(connectionStr, strSql, CommandType.Text);

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    DataRow userRow = ds.Tables[0].Rows[0];

                    // The avatar and token are decrypted in the row before it is copied, the same
                    // way as in GetUserInfoByUserNameAndPassword.
                    userRow.SetField("avatar", IEncryptHelper.LocalEncrypt.Decrypt(userRow.Field<string>("avatar")));
                    userRow.SetField("access_token", IEncryptHelper.LocalEncrypt.Decrypt(userRow.Field<string>("access_token")));

                    user.user_id = userRow["user_id"].ToString();
                    user.user_name = userRow["user_name"].ToString();
                    user.avatar = userRow["avatar"].ToString();
                    user.access_token = userRow["access_token"].ToString();
                    user.email = userRow["email"].ToString();
                    user.real_name = userRow["real_name"].ToString();
                    return user;
                }
                // Callers must handle null for an unknown user name.
                return null;
            }


        }

        /// <summary>
        /// 数据库配置操作
        /// </summary>
        public class DB_Setting
        {

            /// <summary>
            /// 获取用户的设置信息
            /// </summary>
            /// <param name="user_id"></param>
            /// <returns></returns>
            public static UserSetting GetUserSetting(string user_id)
            {
                // A new UserSetting is returned even when no row exists, so a user with no saved
                // settings gets the object's default values.
                UserSetting setting = new UserSetting();

                string connectionStr = UserConnectionStr;
                string strSql = "select * from Settings where user_id = '" + SqliteEscape(user_id) + "'";
                DataSet ds = SQLiteHelper.ExecuteDataSet(connectionStr, strSql, CommandType.Text);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is read. SaveUserSetting updates in place before it
                    // inserts, so one row per user is expected.
                    setting.user_id = ds.Tables[0].Rows[0]["user_id"].ToString();
                    // Trimmed before the switch so that surrounding spaces do not cause a
                    // mismatch.
                    string syncMethodStr = ds.Tables[0].Rows[0]["sync_method"].ToString().Trim();

                    // sync_TimeSpan holds whole minutes as text. For example, "90" becomes 1 hour
                    // 30 minutes; a value that is not an integer throws.
                    setting.userSync.TimeSpan = new TimeSpan(0, Int32.Parse(ds.Tables[0].Rows[0]["sync_TimeSpan"].ToString()), 0);
                    // sync_DateTime holds only "HH:mm", so the parsed value takes today's date.
                    // For example, "08:30" becomes 08:30 today.
                    setting.userSync.DateTime = DateTime.Parse(ds.Tables[0].Rows[0]["sync_DateTime"].ToString());
                    // The stored sync_dir column is exposed as setting.path.
                    setting.path = ds.Tables[0].Rows[0]["sync_dir"].ToString();

                    // The cases match the enum names that SaveUserSetting writes. An unknown value
                    // keeps the default Method.
                    switch (syncMethodStr)
                    {
                        case "BlockOfTime":
                            setting.userSync.Method = SyncMethod.BlockOfTime;
                            break;
                        case "Immediately":
                            setting.userSync.Method = SyncMethod.Immediately;
                            break;
                        case "PointOfTime":
                            setting.userSync.Method = SyncMethod.PointOfTime;
                            break;
                        default:
                            break;
                    }
                    // Returns the filled setting after the sync method has been applied.
                    return setting;
                }
                else
                {
                    // Returns the default setting untouched when the user has no saved row.
                    return setting;
                }
            }

            /// <summary>
            /// 保存用户的配置信息
            /// </summary>
            /// <param name="UserSetting"></param>
            /// <returns></returns>
            public static bool SaveUserSetting(UserSetting UserSetting)
            {
                // Positional values: user_id, sync_dir, sync_method, sync_DateTime, sync_TimeSpan.
                // A 45-minute interval is stored as '45'.
                string strInsert = "insert into Settings values ('"
                + SqliteEscape(UserSetting.user_id) + "','"
                + SqliteEscape(UserSetting.path) + "','"
                + UserSetting.userSync.Method + "','"
                + UserSetting.userSync.DateTime.ToString("HH:mm") + "','"
                + UserSetting.userSync.TimeSpan.TotalMinutes.ToString() + "')";

                // Updates the user's row first. The insert built above is used only when no row
                // matched this user_id.
                string strSql = "update Settings set sync_dir='"
                + SqliteEscape(UserSetting.path) + "',  sync_method='"
                + UserSetting.userSync.Method + "',  sync_DateTime='"
                + UserSetting.userSync.DateTime.ToString("HH:mm") + "',  sync_TimeSpan='"
                + UserSetting.userSync.TimeSpan.TotalMinutes.ToString()
               + "' where user_id='" + SqliteEscape(UserSetting.user_id) + "'";
                string connectionStr = UserConnectionStr;
                // A positive count means the user's settings row existed and was changed.
                if (SQLiteHelper.ExecuteNonQuery(connectionStr, strSql, CommandType.Text) > 0)
                {
                    return true;
                }
                else
                {
                    // Insert fallback for a first save. Returns false only if the update and the
                    // insert both changed nothing.
                    if (SQLiteHelper.ExecuteNonQuery(connectionStr, strInsert, CommandType.Text) > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
    }
}
