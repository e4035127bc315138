/*
 * Describes a category by its id, name and parent id, each a get/set property over a field with a
 * preset default.
 */
namespace SEAPICommons.common.Entity
{
    public class SECategory
    {
        /// <summary>
        /// Both ids start at -1 and the name at null, so an object that was never filled in can be
        /// told apart from one with id 0.
        /// </summary>
        private int categoryId = -1;
        private string name = null;
        private int parentId = -1;

        /// <summary>
        /// 获取类型ID.
        /// </summary>
        public int CategoryId
        {
            get
            {
                return categoryId;
            }

            set
            {
                categoryId = value;
            }
        }

        /// <summary>
        /// 获取类型名称.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        /// <summary>
        /// 获取上级类型ID.
        /// </summary>
        public int ParentId
        {
            get
            {
                return parentId;
            }

            set
            {
                parentId = value;
            }
        }
    }
}
