using BusinessEntity;

namespace BusinessTask
{
    //传输完成回调
    public delegate void TransferCompletedCallBack(FileObject fileobj);
}
