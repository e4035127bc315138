/*
 * Runs the generated v3 SOAP clients for accounts, campaigns, adgroups, keywords and bulk jobs
 * against an ApiServer on a free loopback port. xUnit builds a new instance for each test, so the
 * constructor points SmsV3Url at a new port and loads account.xml into a new server every time,
 * and Dispose stops it after the test. An update made in one test is therefore not in the store
 * that another test loads. Auth fills the header type of whichever service is called with the
 * demo-account credentials.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using BaiduApi;
using com.baidu.api.sem.pro.v3.accountV3;
using com.baidu.api.sem.pro.v3.adgroupV3;
using com.baidu.api.sem.pro.v3.bulkjobV3;
using com.baidu.api.sem.pro.v3.campaignV3;
using com.baidu.api.sem.pro.v3.keywordV3;
using Xunit;

namespace com.baidu.api.sem.pro.v3.Tests
{
    // The v3 clients against the Baidu SEM API stand-in, on a free port of 127.0.0.1 that the clients' address setting is pointed at.
    public class SemApiTests : IDisposable
    {
        private readonly ApiServer server;

        public SemApiTests()
        {
            // Port 0 lets the system choose a free port, which is released at once for the server
            // to bind.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Set before any client is created, so the clients call this test's server.
            Properties.Settings.Default["SmsV3Url"] = "http://127.0.0.1:" + port + "/sem/sms/v3/";
            server = new ApiServer(port, AccountStore.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "account.xml")));
            server.Start();
        }

        public void Dispose()
        {
            // Stops the server so its port is not held past the test.
            server.Dispose();
        }

        /// <summary>
        /// Each service has its own AuthHeader type with the same property names, so the header is
        /// filled through dynamic binding. A type without username, password or token fails at run
        /// time, not at compile time.
        /// </summary>
        private static T Auth<T>() where T : new()
        {
            dynamic h = new T();
            h.username = "demo-account";
            h.password = "demo-password";
            h.token = "demo-token";
            return h;
        }

        [Fact]
        public void GetAccountInfo_ReadsTheAccount()
        {
            AccountInfoType info;
            accountV3.ResHeader res = new AccountServiceClient().getAccountInfo(Auth<accountV3.AuthHeader>(), null, out info);
            Console.WriteLine("account: status={0} rquota={1} userid={2} balance={3} budget={4}", res.status, res.rquota, info.userid, info.balance, info.budget);
            // Status 0 is success; rquota is checked against a floor, not an exact value.
            Assert.Equal(0, res.status);
            Assert.Equal(6103001, info.userid);
            Assert.Equal(5230.5, info.balance);
            Assert.True(res.rquota >= 10000);
        }

        [Fact]
        public void CampaignTree_ReadsCampaignsAdgroupsAndKeywords()
        {
            CampaignType[] campaigns;
            CampaignAdgroup[] adgroups;
            GroupKeyword[] keywords = null;
            // The plan is found by name, then its adgroups are asked for together with an id 9999
            // that the store lacks.
            new CampaignServiceClient().getAllCampaign(Auth<campaignV3.AuthHeader>(), out campaigns);
            CampaignType plan = campaigns.Single(c => c.campaignName == "鲜花速递");
            new AdgroupServiceClient().getAdgroupByCampaignId(Auth<adgroupV3.AuthHeader>(), new[] { plan.campaignId, 9999L }, out adgroups);
            AdgroupType unit = adgroups[0].adgroupTypes.Single(a => a.adgroupName == "玫瑰");
            keywordV3.ResHeader res = new KeywordServiceClient().getKeywordByAdgroupId(Auth<keywordV3.AuthHeader>(), new[] { unit.adgroupId }, 0, ref keywords);
            Console.WriteLine("tree: {0} ({1}, negative {2}) > {3} > {4}", plan.campaignName, plan.campaignId, string.Join("||", plan.negativeWords),
                string.Join(",", adgroups[0].adgroupTypes.Select(a => a.adgroupName)),
                string.Join(",", keywords[0].keywordTypes.Select(k => k.keyword + "@" + k.price + "/m" + k.matchType + "/s" + k.status)));
            Assert.Equal(2, campaigns.Length);
            Assert.Equal(new[] { "玫瑰", "百合" }, adgroups[0].adgroupTypes.Select(a => a.adgroupName));
            // The unknown campaign id gets its own result entry, whose list may be null, hence the
            // fallback to an empty array.
            Assert.Empty(adgroups[1].adgroupTypes ?? new AdgroupType[0]);
            // Only the 玫瑰 unit's keywords come back, in this order.
            Assert.Equal(new[] { "玫瑰花", "红玫瑰" }, keywords[0].keywordTypes.Select(k => k.keyword));
            Assert.Equal(0, res.status);
        }

        [Fact]
        public void UpdateKeyword_KeepsPricePauseAndUrl_AndReportsUnknownIds()
        {
            KeywordServiceClient client = new KeywordServiceClient();
            // The Specified flags make the XML serializer send keywordId, price and pause; if they
            // are left false, those values are left out of the request.
            KeywordType[] sent =
            {
                new KeywordType { keywordId = 3001, keywordIdSpecified = true, price = 3.75, priceSpecified = true, pause = true, pauseSpecified = true,
                    pcDestinationUrl = "http://www.example.com/rose?src=baidu" },
                new KeywordType { keywordId = 9999, keywordIdSpecified = true, price = 1, priceSpecified = true }
            };
            // sent is passed by ref and comes back filled, which is how sent[0].keyword gets its
            // text.
            keywordV3.ResHeader res = client.updateKeyword(Auth<keywordV3.AuthHeader>(), ref sent);
            KeywordType[] read = null;
            client.getKeywordByKeywordId(Auth<keywordV3.AuthHeader>(), new[] { 3001L }, 0, ref read);
            KeywordType k = read.Single();
            Console.WriteLine("updated: {0} price={1} pause={2} status={3} url={4} mobile={5}; failure {6} at {7}",
                k.keyword, k.price, k.pause, k.status, k.pcDestinationUrl, k.mobileDestinationUrl, res.failures[0].code, res.failures[0].position);
            // Status 1 with a single failure: the known keyword is updated, while id 9999 is
            // reported at its index, keywordTypes[1].
            Assert.Equal(1, res.status);
            Assert.Equal("keywordTypes[1]", res.failures.Single().position);
            Assert.Equal(90113, res.failures[0].code);
            Assert.Equal("玫瑰花", sent[0].keyword);
            Assert.Equal(3.75, k.price);
            Assert.True(k.pause);
            Assert.Equal(42, k.status);
            Assert.Equal("http://www.example.com/rose?src=baidu", k.pcDestinationUrl);
            // The mobile URL was not sent, so the stored one stays.
            Assert.Equal("http://m.example.com/rose", k.mobileDestinationUrl);
        }

        [Fact]
        public void BulkJob_ServesTheKeywordFileAsGzipGb2312()
        {
            BulkJobServiceClient client = new BulkJobServiceClient();
            string fileId, account, campaign, adgroup, keyword, creative;
            int state;
            // The file id from getAllObjects is asked first for its state, then for one download
            // URL per level.
            client.getAllObjects(Auth<bulkjobV3.AuthHeader>(), null, true, true, 0, out fileId);
            client.getFileState(Auth<bulkjobV3.AuthHeader>(), fileId, out state);
            client.getFilePath(Auth<bulkjobV3.AuthHeader>(), fileId, out account, out campaign, out adgroup, out keyword, out creative);
            string[] lines;
            // The keyword file is gzip-compressed GB2312 text, split on either line ending with
            // empty lines dropped.
            using (GZipStream gzip = new GZipStream(new MemoryStream(new WebClient().DownloadData(keyword)), CompressionMode.Decompress))
                lines = new StreamReader(gzip, Encoding.GetEncoding("GB2312")).ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            Console.WriteLine("bulk: state={0} {1}\n{2}\n{3}", state, keyword, lines[0], lines[1]);
            // The state is asserted at once, without polling, so the server must report 3 on the
            // first ask.
            Assert.Equal(3, state);
            Assert.EndsWith("/campaign.gz", campaign);
            // lines[1] holds 3001 and 玫瑰花, the keyword id and text from the update test, at price
            // 2.3 from the fresh store. The two fields after the fifth are skipped.
            string[] row = lines[1].Split('\t');
            Assert.Equal(new[] { "1001", "2001", "3001", "玫瑰花", "2.3" }, row.Take(5));
            Assert.Equal(new[] { "1", "false", "41", "3" }, row.Skip(7).Take(4));
            // Five non-empty lines in all.
            Assert.Equal(5, lines.Length);
        }
    }
}
