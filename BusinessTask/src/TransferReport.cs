/*
 * Callback signature for reporting a task count.
 */
namespace BusinessTask
{
    /// <summary>
    /// Invoking without an argument passes a count of 0.
    /// </summary>
    public delegate void TransferReport(int TaskCount = 0);
}
