using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// The remembered users, also found by user name.
    /// </summary>
    public class UserCollection : List<User>
    {
        public User this[string userName]
        {
            get
            {
                foreach (User user in this)
                {
                    if (user.UserName == userName) return user;
                }
                return null;
            }
        }
    }
}
