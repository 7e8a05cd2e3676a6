using System.Collections.Generic;

namespace BusinessDataWork.FileSystem
{
    /// <summary>
    /// File ids of a batch move.
    /// </summary>
    public class IdsItem
    {
        public List<string> FileIds { get; set; }

        public IdsItem()
        {
            FileIds = new List<string>();
        }
    }
}
