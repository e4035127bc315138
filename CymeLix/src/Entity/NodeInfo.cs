/*
 * Plain data holder with a node id, a parent id, an image index and a text value; each property
 * reads and writes its backing field directly, which starts at zero or an empty string.
 */
using System;

namespace CymeLix.Entity
{
    public class NodeInfo
    {
        private long nodeId = 0;
        private long parentId = 0;
        private int imageIndex = 0;
        private string des = String.Empty;

        public NodeInfo()
        {
        }

        public long NodeId
        {
            get { return nodeId; }
            set { nodeId = value; }
        }

        public long ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; }
        }

        public string Des
        {
            get { return des; }
            set { des = value; }
        }
    }
}
