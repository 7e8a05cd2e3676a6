/*
 * Sorts the user's files into sync change sets by comparing three snapshots: the database record
 * of the last known state, the cloud listing and the local listing. CheckDifference loads each
 * snapshot once and passes it to the Get methods. Those methods match entries by file id and
 * compare name, folder, size or hash, and any of them reloads a snapshot argument that is passed
 * as null. Order matters: the local move step can write a database id into a local file that had
 * none, and the later deletion, edit and new-local steps then see that id on the same objects.
 */
using System;
using System.Linq;
using System.IO;
using BusinessEntity;
using static BusinessLogic.MixedFileSystem;
using static BusinessLogic.DBSystem;


namespace BusinessLogic.Sync
{
	/// <summary>
	///file difference decetion 
	/// </summary>
	public class FileDiff
	{
		//the currently logged-on user information
		private string  user_id;
		/// <summary>
		/// The constructor appends the backslash itself, so callers pass the folder without one; a
		/// caller that already ends it with one ends up with two.
		/// </summary>
		private string path;//must be ended with "\\"
		private string access_token ;
		public FileCollection LocalFilesOnProgress;
		/// <summary>
		/// Source of the cloud listing: GetAllFiles is called once per CheckDifference, and again
		/// by any Get method handed a null cloud list.
		/// </summary>
		private CloudFileOperations CloudFileGirl;
		/// <summary>
		/// Source of the local listing, used the same way as the cloud source.
		/// </summary>
		private LocalFileOperations LocalFileBoy;
		public FileDiff(string user_id, 
			string path,
			string access_token,
            CloudFileOperations CloudFileGirl,
            LocalFileOperations LocalFileBoy)
        {
			this.user_id = user_id;
			this.path = path+"\\";
			this.access_token = access_token;
			this.CloudFileGirl = CloudFileGirl;
			this.LocalFileBoy = LocalFileBoy;
		}
		#region get the Difference of the Folders
		/// <summary>
		/// Each ref argument is only assigned, never read, and all ten results come from one
		/// snapshot per side, so they describe the same moment.
		/// </summary>
		public void CheckDifference(ref FileCollection filesDeletedOnCloud,
			                      ref FileCollection filesRenamedOnCloud,
			                      ref FileCollection filesMovedOnCloud,
			
			                      ref FileCollection filesDeletedOnLocal,
			                      ref FileCollection filesRenamedOnLocal,
			                      ref FileCollection filesMovedOnLocal,
			                      ref FileCollection filesEditOnLocal,
			                      ref FileCollection filesEditOnCloud,
			
			                      ref FileCollection filesCreatedNewOnCloud,
			                      ref FileCollection filesCreatedNewOnLocal)
		{
			
			//from Databse
			FileCollection dbfiles = DB_File.GetAllFiles(user_id);
			//from MixedFileSystem
			FileCollection cloudfiles = CloudFileGirl.GetAllFiles();
			// All three snapshots are taken before any comparison because GetFilesMovedOnLocal
			// changes file_id on objects in this list, and the later deletion, edit and new-local
			// steps must see those changes on the same objects.
			FileCollection localfiles = LocalFileBoy.GetAllFiles();


            #region get difference between db filelist and cloud filelist

            /////////////////////////////////////////////////////////////////////////////////////////////
            //Compare cloud file directory and database file directory
            /////////////////////////////////////////////////////////////////////////////////////////////
            //1.Files deleted on cloud but exist in database
            filesDeletedOnCloud = GetFilesDeletedOnCloud(cloudfiles, dbfiles);            

            //2.Files renamed on cloud but exist in database
            filesRenamedOnCloud = GetFilesRenamedOnCloud(cloudfiles, dbfiles);
            //3.Files moved on cloud but exist in database
            filesMovedOnCloud = GetFilesMovedOnCloud(cloudfiles, dbfiles);
            #endregion

            #region get difference between db filelist and local filelist

            /////////////////////////////////////////////////////////////////////////////////////////////
            //Compare Local file directory and database file directory
            /////////////////////////////////////////////////////////////////////////////////////////////			
            //4.Files renamed on Local but exist in database .GetFilesRenamedOnLocal
            filesRenamedOnLocal = GetFilesRenamedOnLocal(localfiles, dbfiles);
            //5.Files moved on Local but exist in database 
            filesMovedOnLocal = GetFilesMovedOnLocal(localfiles, dbfiles);
            //6.Files Deleted on Local , original file id in database 
            //which Not in Localfiles list excluding Moved files.
            filesDeletedOnLocal = GetFilesDeletedOnLocal(localfiles, dbfiles, filesMovedOnLocal);

            //7.Files modified on  Local   hash code breaks
            filesEditOnLocal = GetFilesEditOnLocal(localfiles, dbfiles);
            //8.Files modified on   cloud  hash code breaks
            filesEditOnCloud = GetFilesEditOnCloud(cloudfiles, dbfiles);
            #endregion
            //9.File new created on Cloud 		
            filesCreatedNewOnCloud = GetFilesCreatedNewOnCloud(cloudfiles, localfiles, filesDeletedOnLocal, filesMovedOnLocal);
            //10.file new created on Local
            filesCreatedNewOnLocal = GetFilesCreatedNewOnLocal(localfiles);
        }
		#endregion
		
		#region 针对单个文件
		//============================================================
		public FileCollection GetFilesCreatedNewOnLocal(FileCollection localfiles)
		{
			FileCollection createdFiles= new FileCollection();
			if (localfiles == null)
			{
			    // A null list is reloaded from disk, so the method also works when called on its
			    // own outside CheckDifference.
			    localfiles = LocalFileBoy.GetAllFiles();
			} 
			foreach (FileObject localfile in localfiles)
			{
				// An empty file_id marks a local file with no database record. Inside
				// CheckDifference this runs last, so files that GetFilesMovedOnLocal matched and
				// tagged with an id are no longer reported as new.
				if (localfile.file_id.Equals(""))
				{
					createdFiles.Add(localfile);
				}
			}
			return createdFiles;
		}
		
		/// <summary> moved got exclued--2016.2.22</summary>
		public FileCollection GetFilesCreatedNewOnCloud(FileCollection cloudfiles,
			                                            FileCollection localfiles, 
		                                                FileCollection deletedfiles,
		                                                FileCollection movedfiles)
		{
			FileCollection createdFiles = new FileCollection();
			if (cloudfiles == null)
			{
			    cloudfiles = CloudFileGirl.GetAllFiles();
			}
			if (localfiles == null)
			{
			    localfiles = LocalFileBoy.GetAllFiles();
			}
			foreach (FileObject cloudfile in cloudfiles)
			{
				// A cloud file is new only when ContainsFileId finds it in none of the local
				// listing, the locally deleted list and the locally moved list, so a file removed
				// locally is not brought back as new. deletedfiles and movedfiles are not reloaded
				// when null, so callers must pass both.
				if (!localfiles.ContainsFileId(cloudfile) && !deletedfiles.ContainsFileId(cloudfile) && !movedfiles.ContainsFileId(cloudfile))
				{
					createdFiles.Add(cloudfile);
				}
			
			}
            return createdFiles;
		}
                 /// <summary>The files;be Deleted ON Local  
                 /// it exits;be deleted from the database
                 ///Not in the local folder ,but in the database 
                 /// </summary>
		public FileCollection GetFilesDeletedOnLocal(FileCollection localfiles, 
		                                             FileCollection dbfiles, 
		                                             FileCollection movedfiles)
		{
			FileCollection deletedfiles = new FileCollection();

			if (dbfiles == null)
			{
			    dbfiles = DB_File.GetAllFiles(user_id);
			}
			if (localfiles == null)
			{
			    localfiles = LocalFileBoy.GetAllFiles();
			}
			
			foreach (FileObject dbfile in dbfiles)
			{
				// Reports database records that ContainsFileId finds neither in the local listing
				// nor among the moved files. The returned objects are database records, because no
				// local object exists for a deleted file.
				if (!localfiles.ContainsFileId(dbfile) && !movedfiles.ContainsFileId(dbfile))
				{
					deletedfiles.Add(dbfile);
				}
			}
		   //less kickout movedfile, 
			return deletedfiles; 
		}
                 /// <summary>the files be deleted on the cloud folder
                 ///it exits Not on the cloud ,but exits on the database
                 ///be deleted on the cloud ,then delete it on the local too
                 /// </summary>
		public FileCollection GetFilesDeletedOnCloud(FileCollection cloudfiles, FileCollection dbfiles)
		{   
			FileCollection deletedFiles = new FileCollection();
			if (dbfiles == null)
			{
			    dbfiles = DB_File.GetAllFiles(user_id);
			}
			if (cloudfiles == null)
			{
			    cloudfiles = CloudFileGirl.GetAllFiles();
			}
			
			foreach (FileObject dbfile in dbfiles)
			{
				// Returns database records whose id the cloud listing lacks; a file missing on
				// both sides can appear here and in the local deleted list.
				if (!cloudfiles.ContainsFileId(dbfile))
				{
					deletedFiles.Add(dbfile);
				}
			}
			return deletedFiles;
		}
		
		public FileCollection GetFilesRenamedOnLocal(FileCollection localfiles,
			                                         FileCollection dbfiles)
		{
			FileCollection renamedfiles = new FileCollection();
			if (dbfiles == null)
			{
				dbfiles = DB_File.GetAllFiles(user_id);
			}
			if (localfiles == null)
			{
				localfiles = LocalFileBoy.GetAllFiles();
			}
			
			foreach (FileObject dbfile in dbfiles)
			{
				foreach (FileObject localfile in localfiles)
				{
					// Each database file is paired with the first local file that has the same id,
					// and the break ends the scan whether or not the names differ. Example: db id
					// "7" named a.txt and local id "7" named b.txt, so the local object b.txt is
					// returned.
					if (dbfile.file_id.Equals(localfile.file_id))
					{
						if (!dbfile.file_name.Equals(localfile.file_name))
						{
							renamedfiles.Add(localfile);
						}
						break;
					}
				}
			}
			return renamedfiles;
			

		}
		
		public FileCollection GetFilesRenamedOnCloud(FileCollection cloudfiles,
			                                         FileCollection dbfiles)
		{
			FileCollection renamedfiles = new FileCollection();
			
			if (dbfiles == null)
			{
				dbfiles = DB_File.GetAllFiles(user_id);
			}
			if (cloudfiles == null)
			{
				cloudfiles = CloudFileGirl.GetAllFiles();
			}
			
			// The outer loop runs over the cloud list here and the cloud object, carrying the new
			// name, is returned.
			foreach (FileObject cloudfile in cloudfiles)
			{
				foreach (FileObject dbfile in dbfiles)
				{	
					if (cloudfile.file_id.Equals(dbfile.file_id))
					{
						if (!dbfile.file_name.Equals(cloudfile.file_name))
						{
							renamedfiles.Add(cloudfile);
						}
						break;
					}
				}
			}
			return renamedfiles;

		}
		
		public FileCollection GetFilesMovedOnLocal(FileCollection localfiles,
		                                          FileCollection dbfiles)
		{
			FileCollection movedFiles = new FileCollection();
			if (dbfiles == null)
			{
				dbfiles = DB_File.GetAllFiles(user_id);
			}
			if (localfiles == null)
			{
				localfiles = LocalFileBoy.GetAllFiles();
			}
			
			string begFileId;
			foreach (FileObject dbfile in dbfiles)
			{
				foreach (FileObject localfile in localfiles)
				{
					begFileId = localfile.file_id;
					// A local file without an id can still be a move: it is paired with a database
					// file that has the same size, name and hash and whose recorded path under the
					// sync root no longer exists.
					if (begFileId == "")
					{
						if ((dbfile.file_size == localfile.file_size) &&
						    (dbfile.file_name == localfile.file_name) &&
						    (dbfile.hash == localfile.hash)&&(!File.Exists(Path.Combine(path , dbfile.sync_path))))
						{
							// When the folder differs, the database id is written into the local
							// object, which is shared with the caller's list, and the file is
							// reported as moved. Example: db report.doc in folder "3", an
							// unidentified local report.doc with equal size and hash in folder
							// "5", and the old path gone, so the id is copied. With the same
							// folder, nothing is recorded and the break ends the search.
							if (!dbfile.folder_id.Equals(localfile.folder_id))
							{
								localfile.file_id = dbfile.file_id;
								movedFiles.Add(localfile);
							}
							break;
						}
					}
					else 
					{
						// A local file that has an id is moved when its folder_id differs from its
						// database record.
						if (dbfile.file_id.Equals(begFileId))
						{
							if (!dbfile.folder_id.Equals(localfile.folder_id))
							{
								movedFiles.Add(localfile);
							}
							break;
						}
					}
				}
			}
			return movedFiles;
		}

		public FileCollection GetFilesMovedOnCloud(FileCollection cloudfiles,
			                                       FileCollection dbfiles)
		{
			FileCollection movedfiles = new FileCollection();
			
			if (dbfiles == null)
			{
			    dbfiles = DB_File.GetAllFiles(user_id);
			}
			if (cloudfiles == null)
			{
			    cloudfiles = CloudFileGirl.GetAllFiles();
			}
			
			foreach (FileObject cloudfile in cloudfiles)
			{
				foreach (FileObject dbfile in dbfiles)
				{	
					if (cloudfile.file_id.Equals(dbfile.file_id))
					{
						// A cloud move is a folder_id change against the database record, and the
						// cloud object holding the new folder is returned.
						if (!dbfile.folder_id.Equals(cloudfile.folder_id))
						{
							movedfiles.Add(cloudfile);
						}
						break;
					}
				}
			}
			return movedfiles;
		}
        /// <summary>
        /// the file be edited on the loacl filemanager
        /// </summary>
        /// <param name="localfiles"></param>
        /// <param name="dbfiles"></param>
        /// <returns></returns>
		public FileCollection GetFilesEditOnLocal(FileCollection localfiles,
		                                          FileCollection dbfiles)
		{
			FileCollection editedfiles = new FileCollection();
			if (dbfiles == null)
			{
				dbfiles = DB_File.GetAllFiles(user_id);
			}
			if (localfiles == null)
			{
				localfiles = LocalFileBoy.GetAllFiles();
			}
			
			foreach (FileObject dbfile in dbfiles)
			{
				foreach (FileObject localfile in localfiles)
				{
					if (dbfile.file_id.Equals(localfile.file_id))
					{
						// Edited when the size differs, or when the local hash is known and
						// differs. Example: size 100 vs 100 with local hash "" is unchanged, while
						// 100 vs 120 is edited whatever the hash.
						if ((dbfile.file_size != localfile.file_size) || ((localfile.hash != "")&&(dbfile.hash != localfile.hash)))
						{
							editedfiles.Add(localfile); 
						}
						break;
					}
				}
			}
			return editedfiles;
		}
		
		public FileCollection GetFilesEditOnCloud(FileCollection cloudfiles, FileCollection dbfiles)
		{
			FileCollection editedfiles = new FileCollection();
			
			if (dbfiles == null)
			{
				dbfiles = DB_File.GetAllFiles(user_id);
			}
			if (cloudfiles == null)
			{
				cloudfiles = CloudFileGirl.GetAllFiles();
			}
			
			foreach (FileObject dbfile in dbfiles)
			{
				foreach (FileObject cloudfile in cloudfiles)
				{
					if (dbfile.file_id.Equals(cloudfile.file_id))
					{
						// Cloud edits are judged by hash alone, with no size check and no
						// allowance for an empty hash, unlike the local check.
						if (!dbfile.hash.Equals(cloudfile.hash))
						{
							editedfiles.Add(cloudfile);
						}
						break;
					}
				}
			}
			return editedfiles;

		}
		#endregion


	}
}
