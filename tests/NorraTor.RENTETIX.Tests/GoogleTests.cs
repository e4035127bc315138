/*
 * Signs Google accounts in through RENTETIXCache against a LoginServer run per test on loopback,
 * then checks the API returned, the tokens the server handed out, and the refusal of a wrong
 * password. StartLogin must run before the cache is asked, since it starts the server and rewrites
 * the login URL setting. The constructor and Dispose both clear the process-wide API cache so no
 * API carries over between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GoogleLogin;
using NorraTor.Common;
using NorraTor.Entity;
using Xunit;

namespace NorraTor.RENTETIX.Tests
{
    /// <summary>
    /// Google accounts (SE 2) of the signed-in user, with developer tokens of their own; the Google
    /// ClientLogin stand-in on a free port of 127.0.0.1 that 001's GoogleClientLoginUrl setting is pointed at,
    /// signing in the users of a file written by each test.
    /// </summary>
    public class GoogleTests : IDisposable
    {
        /// <summary>
        /// Set only by StartLogin, so it stays null in any test that never calls it.
        /// </summary>
        private LoginServer login;

        public GoogleTests()
        {
            UserInfoHelper.GetInstance().Account.CurUserAccountInfo = new List<ZallaBexInfo>
            {
                new ZallaBexInfo { Accid = 31, Accname = "google-account", DeveloperToken = "dev-token", ClientID = "123-456-7890", MediaId = 2, ChannelId = 1 },
                new ZallaBexInfo { Accid = 32, Accname = "google-refused", DeveloperToken = "dev-token", ClientID = "123-456-7891", MediaId = 2, ChannelId = 1 },
            };
            RENTETIXCache.ClearAPIsCache();
        }

        public void Dispose()
        {
            if (login != null) login.Dispose();
            RENTETIXCache.ClearAPIsCache();
        }

        private void StartLogin(string users)
        {
            // Port 0 lets the system pick a free port; the probe is stopped at once so LoginServer
            // can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string file = Path.GetTempFileName();
            // One user per line, with name and password separated by a tab.
            File.WriteAllText(file, users);
            login = new LoginServer(port, file);
            login.Start();
            Properties.Settings.Default["GoogleClientLoginUrl"] = "http://127.0.0.1:" + port + "/accounts/ClientLogin";
        }

        [Fact]
        public void GetAPIPro_GoogleAccount_SignsInThroughClientLogin()
        {
            StartLogin("api.user@example.com\tPASSWORD_PLACEHOLDER\n");
            string msg = string.Empty;
            RENTETIX api = RENTETIXCache.GetAPIPro("google-account", ref msg);
            // Exactly one token must have been issued, and its value is the user it was given to.
            KeyValuePair<string, string> token = login.Tokens.Single();
            Console.WriteLine("google-account: se={0} msg='{1}' token given to {2}: {3}", api.SE, msg, token.Value, token.Key);
            Assert.Equal(2, api.SE);
            Assert.Equal(string.Empty, msg);
            Assert.Equal("api.user@example.com", token.Value);
            // The one-argument call must hand back the cached instance.
            Assert.Same(api, RENTETIXCache.GetAPIPro("google-account"));
        }

        [Fact]
        public void GetAPIPro_GoogleAccount_WrongPasswordIsRefused()
        {
            StartLogin("api.user@example.com\tanother-password\n");
            WebException refused = Assert.Throws<WebException>(() => RENTETIXCache.GetAPIPro("google-refused"));
            Console.WriteLine("google-refused: " + refused.Message);
            Assert.Equal(HttpStatusCode.Forbidden, ((HttpWebResponse)refused.Response).StatusCode);
            Assert.Empty(login.Tokens);
        }
    }
}
