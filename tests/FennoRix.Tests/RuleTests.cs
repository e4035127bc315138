using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FennoRix.Entity;
using FennoRix.Operation;
using FennoRix.Util;
using Xunit;

namespace FennoRix.Tests
{
    public class RuleTests
    {
        [Fact]
        public void ZipOperator_GzipsBinaryFormatterPayloadAndUnzipsIt()
        {
            var zip = new ZipOperator();
            byte[] data = zip.getZipData(new List<Keyword> { new Keyword { Des3 = "鲜花", Price = 1.5f } });
            Assert.Equal(new byte[] { 0x1f, 0x8b }, new[] { data[0], data[1] });
            var back = (List<Keyword>)zip.UnzipData(data);
            Assert.Equal("鲜花", back[0].Des3);
            Assert.Equal(1.5f, back[0].Price);
        }

        [Fact]
        public void AdvancedOperator_ValidatesIdsAndSeidByMode()
        {
            var v = new AdvancedOperator();
            Assert.Equal(OpResult.VALIDATE_TYPE.INVALIDCID, v.validateAccount(0, 1).validateTYPE);
            Assert.Equal(OpResult.VALIDATE_TYPE.INVALIDACCID, v.validateAccount(1, 0).validateTYPE);
            Assert.Equal(OpResult.VALIDATE_TYPE.INVALIDDES3, v.validateKeywordSeid(" ", "9", true).validateTYPE);
            Assert.Equal(OpResult.VALIDATE_TYPE.INVALIDKEYWORDSEID, v.validateKeywordSeid("k", "", true).validateTYPE);
            Assert.Equal(OpResult.STATUS.SUCCESS, v.validateKeywordSeid("", "9", false).code);
        }

        [Fact]
        public void IdeaCost_UkeyHashesLowercasedPartsJoinedByUnderscore()
        {
            Assert.Equal(Utility.MD5("12_34_camp_grp_s1"), IdeaCost.GenUKey(12, 34, "Camp", "Grp", "S1"));
        }

        [Fact]
        public void Settings_ReadsGb2312FileCaseInsensitively()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "Name=鲜花=1\ncount=5\n", Encoding.GetEncoding("GB2312"));
            var s = new Settings();
            s.ReadFile(file);
            Assert.Equal("鲜花=1", s.GetVal("NAME"));
            Assert.True(s.GetValint("Count", out int n) && n == 5);
            Assert.Equal("", s.GetVal("missing"));
            Assert.Equal("log_" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + ".txt", Settings.replacePathDateString("log_{yyyyMMdd(-1)}.txt"));
        }
        [Fact]
        public void AGTrackingURL_AddsTrackingParamsAndWrapsInEntryForMonitoring()
        {
            var kw = new Keyword { Cid = 12, Accid = 34, Des1 = "计划", Des2 = "单元", Des3 = "鲜花", MatchType = Keyword.MATCH_TYPE.EXACT, Url = "http://a.test/p?x=1" };
            var site = new EncodeOption { UseBaiduPPC = true, UseGA = true, GAParams = new GAParams { UTM_Source = "baidu", UTM_Term = "鲜花" } };
            Assert.Equal("http://a.test/p?x=1&src=Baidu&medium=PPC&Network={mediatype}&kw={keywordid}&ad={creative}&site={placement}"
                + "&utm_source=baidu&utm_medium=&utm_term=%E9%B2%9C%E8%8A%B1&utm_content=&utm_campaign=", AGTrackingURL.EncodeTrackingURL(kw, site));

            string tid = Utility.GenTid(12, 34, Utility.GenUKey(12, 34, "计划", "单元", "鲜花", 1));
            var monitor = new EncodeOption { UseAGKWID = true, AGTrackingMode = (int)AGAGLinkDomain.Monitoring, AGTrackingEntry = "http://t.test/tt.aspx" };
            string url = AGTrackingURL.EncodeTrackingURL(kw, monitor);
            Assert.StartsWith("http://t.test/tt.aspx?tid=" + tid + "&d=", url);
            Assert.Equal("http://a.test/p?x=1&ag_kwid=" + tid, Uri.UnescapeDataString(url.Substring(url.LastIndexOf("&d=") + 3)));
        }
    }
}
