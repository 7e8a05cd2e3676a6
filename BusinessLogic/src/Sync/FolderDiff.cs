/*
 * Sorts folder changes for sync by comparing the database folder records, the cloud folder listing
 * and the local folder tree under the sync root. CheckDifference first adjusts the local tree
 * through FolderInfos helpers, takes one snapshot of each side and prunes database entries through
 * Pretreat_dbFolder. It then passes the snapshots to the Get methods. Those methods match folders
 * by folder_id and compare name, parent_id or isshared. Each one reloads any snapshot passed as
 * null and wraps failures in an exception whose message names the method.
 */
using System;
using System.Linq;
using System.IO;
using System.Data;
using BusinessEntity;
using static BusinessLogic.MixedFileSystem;
using static BusinessLogic.DBSystem;

namespace BusinessLogic.Sync
{
	public class FolderDiff
	{
		//the currently logged-on user information
		private string  user_id;
		/// <summary>
		/// The constructor appends the backslash, so callers pass the folder without one.
		/// </summary>
		private string path;//must be ended with "\\"
		private string access_token;
		/// <summary>
		/// Source of the cloud folder listing, used by CheckDifference and by any Get method that
		/// is handed a null cloud list.
		/// </summary>
		private CloudFolderOperations CloudFolderGril;
		public FolderDiff(string user_id, 
			string path,
			string access_token,
            CloudFolderOperations CloudFolderGirl)
        {
			this.user_id = user_id;
			this.path = path +"\\";
			this.access_token = access_token;
			this.CloudFolderGril = CloudFolderGirl;
		}

		#region get the Difference of the Folders
		/// <summary>
		/// Builds a FolderInfos for the configured sync root. When its id is anything but "0", the
		/// root directory is created if absent and SettingsOpr.initialSetting runs on it. It uses
		/// Constant.setting.path, not this instance's path.
		/// </summary>
		public void checkRootHstagExsit()
		{
			   FolderInfos Root = new FolderInfos(new DirectoryInfo(Constant.setting.path));
			   if (Root.id != "0")
			   {
                   if (!Directory.Exists(Constant.setting.path))
				   {
					   Directory.CreateDirectory(Constant.setting.path);
				   }
				   SettingsOpr Stopr = new SettingsOpr(Constant.setting.path);
				   Stopr.initialSetting();
			   }
		}
		/// <summary>
		/// Each ref argument is only assigned, and all nine results come from one snapshot per
		/// side.
		/// </summary>
		public void CheckDifference(ref FolderCollection foldersCreatedOnLocal,
			                        ref FolderCollection foldersDeletedOnLocal,
			                        ref FolderCollection foldersRenamedOnLocal,
			                        ref FolderCollection foldersMovedOnLocal,
																	
			                        ref FolderCollection foldersDeletedOnCloud,
			                        ref FolderCollection foldersCreatedOnCloud,
			                        ref FolderCollection foldersRenamedOnCloud,
			                        ref FolderCollection foldersMovedOnCloud,
			                        ref FolderCollection foldersIsSharedChangedOnCloud)
		
		{
			// The local tree is adjusted before it is listed, so the snapshot below already
			// reflects recoverSharedFolderName, recoveryillegal and inheritFolderShared.
			FolderInfos Root = new FolderInfos(path);
			FolderInfos.recoverSharedFolderName(path);
            FolderInfos.recoveryillegal(Root);
			FolderInfos.inheritFolderShared(Root);//chang the folder shared property

			FolderCollection cloudfolders = CloudFolderGril.GetAllFolders();
			FolderCollection localfolders = FolderInfos.GetAllSonFolders(path,true,false);
			FolderCollection dbfolders = DB_Folder.GetAllFolders(user_id);

            // Must run before the comparisons: it may delete database entries and, through the ref
            // parameter, replaces dbfolders with a fresh read, so every later check uses the
            // pruned list.
            Pretreat_dbFolder(ref dbfolders);
            foldersCreatedOnLocal = GetFoldersCreatedOnLocal(localfolders);
            foldersDeletedOnLocal = GetFoldersDeletedOnLocal(localfolders, dbfolders);
            foldersRenamedOnLocal = GetFoldersRenamedOnLocal(localfolders, dbfolders);
            foldersMovedOnLocal = GetFoldersMovedOnLocal(localfolders, dbfolders);

			foldersDeletedOnCloud = GetFoldersDeletedOnCloud(cloudfolders, dbfolders);
            foldersCreatedOnCloud = GetFoldersCreatedOnCloud(cloudfolders, dbfolders);
			foldersRenamedOnCloud = GetFoldersRenamedOnCloud(cloudfolders, localfolders, dbfolders);
			foldersMovedOnCloud = GetFoldersMovedOnCloud(cloudfolders, localfolders, dbfolders);
			foldersIsSharedChangedOnCloud = GetFoldersIsSharedChangedOnCloud(cloudfolders, localfolders);
		}

        /// <summary>
        /// Targets database folders with parent_id "0" whose directory is missing under the sync
        /// root, whose sync_path has no ":" and whose permission is not "1111111". If a fresh
        /// database read of such a folder still shows isshared "1" and parent_id "0",
        /// RecusiveDelete is called on it.
        /// </summary>
        public static void Pretreat_dbFolder(ref FolderCollection dbfolders)
        {
            #region If the root folder is unshared, the database ..should delete the corresponding folders and subfolders
            //If the root folder is unshared, the database ..should delete the corresponding folders and subfolders
            foreach (FolderObject folder in dbfolders)
            {
                if (!folder.sync_path.Contains(":") &&
                    !Directory.Exists(Path.Combine(Constant.setting.path, folder.sync_path)) &&
                    folder.parent_id == "0" &&
                    folder.permission != "1111111")
                {
                    //Prevent to delete the root folder that has been unshared
                    try
                    {
                        // The row is read again from the database instead of relying on the
                        // in-memory object, and the first row of the first table is taken; a
                        // missing row raises an exception that is thrown on to the caller.
                        DataSet ds = DB_Folder.GetFolderById(Constant.setting.user_id, "folder_id", folder.folder_id);
                        string isshared = ds.Tables[0].Rows[0]["isshared"].ToString();
                        string parent_id_ = ds.Tables[0].Rows[0]["parent_id"].ToString();
                        if (isshared == "1" && parent_id_ == "0") //If true that means the folder is unshared
                        {
                            //since the forder is unshared first,I ignored the permission but do much work on recursive
                            //and it can't work if you dont consider the permission first,since the unshared folder is deleted.
                            DB_Folder.RecusiveDelete(folder.folder_id,Constant.setting.user_id);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            // The caller's original collection is emptied, then the ref variable is pointed at a
            // new database read so later checks see the deletions. Because the method is static,
            // this read uses Constant.setting.user_id rather than an instance user_id.
            dbfolders.Clear();
            dbfolders = DBSystem.DB_Folder.GetAllFolders(Constant.setting.user_id);
            #endregion
        }
		#region 针对准备添加的方法
		
		public FolderCollection GetFoldersRenamedOnLocal(FolderCollection localfolders = null,
			                                           FolderCollection dbfolders = null)
		{
			FolderCollection renamedFolders = new FolderCollection();
			
			try
			{
				if (localfolders == null)
				{
				    localfolders = FolderInfos.GetAllSonFolders(path,true,false);
				}
				if (dbfolders == null)
				{
				    dbfolders = DB_Folder.GetAllFolders(user_id);
				}
				
				
				foreach (FolderObject dbFolder  in dbfolders)
				{
					foreach (FolderObject localFolder in localfolders)
					{			
						 // A pair counts only when the ids match and are not empty, so local
						 // folders without ids are never paired; the local object, carrying the
						 // new name, is returned.
						 if (localFolder.folder_id.Equals(dbFolder.folder_id) && !string.IsNullOrEmpty(localFolder.folder_id))
						{
							if (!localFolder.folder_name.Equals(dbFolder.folder_name))
							{
								renamedFolders.Add(localFolder);
							}
							break;
						}
					}
				}
				return renamedFolders;
			}
			catch(Exception ex)
			{
				// Any failure, including one from reloading a null snapshot, is wrapped with a
				// message naming this method, and the original is kept as the inner exception.
				throw new Exception( "获取本地被重命名的文件夹列表出错，GetFoldersRenamedOnLocal", ex);
			}
		}
		
		public FolderCollection GetFoldersRenamedOnCloud(FolderCollection cloudfolders = null,             
			                                           FolderCollection localfolders = null,
			                                           FolderCollection dbfolders = null )
		{
			FolderCollection renamedFolders = new FolderCollection();
			try
			{
				if(dbfolders == null)
				{
				    dbfolders = DB_Folder.GetAllFolders(user_id);
				}
				if (cloudfolders == null)
				{
				    cloudfolders = CloudFolderGril.GetAllFolders();
				}
				if (localfolders == null)
				{
				    localfolders = FolderInfos.GetAllSonFolders(path,true,false);
				}
				
				foreach (FolderObject dbFolder  in dbfolders)
				{
					foreach (FolderObject cloudFolder in cloudfolders)
					{
					 // Cloud folders that ContainsFolderId does not find locally are skipped
					 // without ending the inner loop. Example: db id "9" named A and cloud id "9"
					 // named B that is present locally, so B is returned; if "9" is absent
					 // locally, nothing is reported.
					 if(localfolders.ContainsFolderId(cloudFolder))
					 {
						if (dbFolder.folder_id.Equals(cloudFolder.folder_id))
						{
							if (!dbFolder.folder_name.Equals(cloudFolder.folder_name))
							{
								renamedFolders.Add(cloudFolder);
							}
							break;
						}
					    }
					}
				}
				return renamedFolders;
			}
			catch(Exception ex)
			{
				throw new Exception( "获取云端被重命名的文件夹列表,GetFoldersRenamedOnCloud", ex);
			}
		}
		
		public FolderCollection GetFoldersMovedOnCloud(FolderCollection cloudfolders = null,
			                                         FolderCollection localfolders = null,
			                                         FolderCollection dbfolders = null)
		{
			FolderCollection movedFolders = new FolderCollection();
			try
			{
				if(dbfolders == null)
				{
				    dbfolders = DB_Folder.GetAllFolders(user_id);
				}
				if (cloudfolders == null)
				{
				    cloudfolders = CloudFolderGril.GetAllFolders();
				}
				if (localfolders == null)
				{
				    localfolders = FolderInfos.GetAllSonFolders(path,true,false);
				}
				
				foreach (FolderObject dbFolder in dbfolders)
				{
					foreach (FolderObject cloudFolder in cloudfolders)
					{
					 // Uses the same local-presence filter as the cloud rename check. A move is a
					 // parent_id change, and the cloud object holding the new parent is returned.
					 if(localfolders.ContainsFolderId(cloudFolder))
					 {
						if (dbFolder.folder_id.Equals(cloudFolder.folder_id))
						{
							if (!dbFolder.parent_id.Equals(cloudFolder.parent_id))
							{
								movedFolders.Add(cloudFolder);
							}
							break;
						}
					 }
					}
				}
				return movedFolders;
			}
			catch(Exception ex)
			{
				throw new Exception( "获取云端被移动的文件夹列表出错，GetFoldersMovedOnCloud", ex);
			}
			
		}
		public FolderCollection GetFoldersMovedOnLocal(FolderCollection localfolders = null,
			                                         FolderCollection dbfolders = null)
		{
			FolderCollection movedFolders = new FolderCollection();
			try
			{
				if (localfolders == null)
				{
					localfolders = FolderInfos.GetAllSonFolders(path,true,false);
				}
				if(dbfolders == null)
				{
				    dbfolders = DB_Folder.GetAllFolders(user_id);
				}
				
				foreach (FolderObject dbFolder in dbfolders)
				{
					foreach (FolderObject localFolder in localfolders)
					{
							// Compares parent_id against the first local folder sharing the
							// database id and returns the local object with its new parent.
							if (localFolder.folder_id.Equals(dbFolder.folder_id))
							{
								if (!localFolder.parent_id.Equals(dbFolder.parent_id))
								{
									movedFolders.Add(localFolder);
								}
								break;
							}
					}
				}
				return movedFolders;

				
			}
			catch (Exception ex)
			{
				throw new Exception(" 获取本地被移动的文件夹列表出错，GetFoldersMovedOnLocal", ex);
			}		
		}
		
		public FolderCollection GetFoldersCreatedOnLocal(FolderCollection localfolders = null)
		{
			FolderCollection creatededFolders = new FolderCollection();
			try
			{
				if (localfolders == null)
				{
				    localfolders = FolderInfos.GetAllSonFolders(path,true,false);
				}
				
				for (int i = 0; i < localfolders.Count; i++)
				{
					FolderObject localFolder = localfolders[i];
						// An empty folder_id marks a local folder with no database record yet.
						if (localFolder.folder_id.Equals(""))
						{
							creatededFolders.Add(localFolder);
						}
				}
				return creatededFolders; 

			}
			catch(Exception ex)
			{
			    throw new Exception("获取本地新增的文件夹对象出错，GetFoldersCreatedOnLocal", ex);
			}
			
		}
		
		public FolderCollection GetFoldersCreatedOnCloud(FolderCollection cloudfolders = null,
		                                                 FolderCollection dbfolders = null)
		{
			FolderCollection createdFolders = new FolderCollection();
			try
			{
				if (dbfolders == null)
				{
				    dbfolders = DB_Folder.GetAllFolders(user_id);
				}
				if (cloudfolders == null)
				{
				    cloudfolders = CloudFolderGril.GetAllFolders();
				}
				
				foreach (FolderObject cloudFolder in cloudfolders)
				{						
					// New on cloud means absent from the database, not from disk, so a cloud
					// folder that exists locally but has no database record is still reported.
					if (!dbfolders.ContainsFolderId(cloudFolder))
					 {
					createdFolders.Add(cloudFolder); //对象是网络对象
					 }

				}
				return createdFolders;
				
			} 
			catch(Exception ex)
			{
				throw new Exception( "获取云端新增的文件夹对象:GetFoldersCreatedOnCloud", ex);
			}
		}
		
		public FolderCollection GetFoldersDeletedOnLocal(FolderCollection localfolders = null,
			                                            FolderCollection dbfolders = null)	
		{
			try
			{
				if (localfolders == null)
				{
				    localfolders = FolderInfos.GetAllSonFolders(path,true,false);
				}
				if(dbfolders == null)
				{
				    dbfolders = DB_Folder.GetAllFolders(user_id);
				}
				FolderCollection deletedFolders = new FolderCollection();
                foreach (FolderObject dbFolder in dbfolders)
				{
					//判断本地与数据库的文件夹对象
						if (!localfolders.ContainsFolderId(dbFolder))
						{
							deletedFolders.Add(dbFolder);
						}

				}	
				return deletedFolders;
			}
			catch(Exception ex)
			{
				throw new Exception("获取本地被删除的文件夹列表出错:GetFoldersDeletedOnLocal", ex);
			}
		}
		
		public FolderCollection GetFoldersDeletedOnCloud(FolderCollection cloudfolders = null,
			                                             FolderCollection dbfolders = null)
		{
			FolderCollection deletedFolders = new FolderCollection();
			try
			{
				if(dbfolders == null)
				{
				    dbfolders = DB_Folder.GetAllFolders(user_id);
				}
				if (cloudfolders == null)
				{
				    cloudfolders = CloudFolderGril.GetAllFolders();
				}
				
				foreach (FolderObject dbFolder in dbfolders)
				{			
					// Database records that the cloud listing lacks are reported; a folder gone
					// from both sides appears here and in the local deleted list.
					if (!cloudfolders.ContainsFolderId(dbFolder))
						deletedFolders.Add(dbFolder);
			
				}
				return deletedFolders;
			}
			catch(Exception ex)
			{
				throw new Exception( "获取云端被取消同步的文件夹列表:GetFoldersDeletedOnCloud", ex);
			}
		}
		
		public FolderCollection GetFoldersIsSharedChangedOnCloud(FolderCollection cloudfolders = null,
			                                                   FolderCollection localfolders = null)
		{
			FolderCollection IsSharedChangedFolders = new FolderCollection();
			try
			{
				if (cloudfolders == null)
				{
				    cloudfolders = CloudFolderGril.GetAllFolders();
				}
				if (localfolders == null)
				{
				    localfolders = FolderInfos.GetAllSonFolders(path,true,false);
				}
				
				foreach (FolderObject cloudFolder in cloudfolders)
				{
					foreach (FolderObject localFolder in localfolders)
					{
						// Only folders present on both sides are compared, each cloud folder
						// against the first local one with the same id. The cloud object is
						// returned, so the caller gets the cloud's current isshared value.
						if (cloudFolder.folder_id.Equals(localFolder.folder_id))
						{
							if (cloudFolder.isshared != localFolder.isshared)
							{
								IsSharedChangedFolders.Add(cloudFolder);
							}
							break;
						}
					}
				}
				return IsSharedChangedFolders;
			}
			catch(Exception ex)
			{
				throw new Exception("获取云端取消或设置为协作操作变化的文件夹列表，GetFoldersIsSharedChangedOnCloud", ex);
			}
			
		}
		#endregion
		#endregion

	}
}
