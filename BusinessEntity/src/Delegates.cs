/*
 * Callback signatures passed between layers, for folder-creation errors, upload task counts, user
 * notices and saving a user's login data locally.
 */
using System;

namespace BusinessEntity
{
    public delegate object CreateFolderObjectExceptionCallBack(object obj, Exception ex, string message);
    public delegate object UploadFileCallBack(int taskCount);
    public delegate void NoticeMessage(string message);
    public delegate void SaveInfoToLocalHandler(User user, bool saveToken, bool autoLogin, string password);

    public class HandlerBinder<T>
    {
    }
}
