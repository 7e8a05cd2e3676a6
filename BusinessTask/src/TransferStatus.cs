/*
 * Carries one transfer's progress percent, message, time count and speed as public fields.
 */
namespace BusinessTask
{
    public class TransferStatus
    {
        public int progress_percent;
        public string Message;
        public string time_count;
        public string speed;
    }
}
