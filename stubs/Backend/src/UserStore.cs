// Stand-in for the product's own backend web services: the users the sign-in service keeps and
// answers from. A licence it gives is never effective.
using System;
using System.Collections.Generic;
using System.IO;
using NorraTor.DDL.agUserWebService;

namespace Backend
{
    public class UserStore
    {
        public class User
        {
            public string Name;
            public string Password;
            public int UserId;
            public int Cid;
            public string Cname;
            public int RoleId;
        }

        private readonly Dictionary<string, User> users = new Dictionary<string, User>();

        /// <summary>A tab-separated file: name, password, user id, cid, customer name, role id; '#' starts a comment line.</summary>
        public static UserStore Load(string file)
        {
            UserStore store = new UserStore();
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split('\t');
                store.Add(new User { Name = f[0], Password = f[1], UserId = int.Parse(f[2]), Cid = int.Parse(f[3]), Cname = f[4], RoleId = int.Parse(f[5]) });
            }
            return store;
        }

        public void Add(User user)
        {
            lock (users) users[user.Name] = user;
        }

        /// <summary>The user with this name and password, or null.</summary>
        public User Find(string name, string password)
        {
            User user;
            lock (users) users.TryGetValue(name ?? "", out user);
            return user != null && user.Password == password ? user : null;
        }

        /// <summary>The answer of ValidateUserWithProduct: the user's customer and role, with a licence that is not effective.</summary>
        public LoginStatus Validate(string name, string password)
        {
            User user;
            lock (users) users.TryGetValue(name ?? "", out user);
            LoginStatus status = new LoginStatus { statusCode = StatusCode.FAIL, errCode = ErrCode.UNKNOWN };
            if (user == null)
            {
                status.errCode = ErrCode.USER_NOT_EXIST;
                status.errMsg = "user does not exist";
            }
            else if (user.Password != password)
            {
                status.errCode = ErrCode.INCORRECT_PWD;
                status.errMsg = "incorrect password";
            }
            else
            {
                status.statusCode = StatusCode.SUCCESS;
                status.userId = user.UserId;
                status.cusRoleLicensList = new[]
                {
                    new CusRoleLicense { cid = user.Cid, cname = user.Cname, roleId = user.RoleId, licenseInfo = new LicenseInfo { effective = false } }
                };
            }
            return status;
        }
    }
}
