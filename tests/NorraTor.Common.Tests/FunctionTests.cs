/*
 * Tests the static helpers of Function that strip tracking parameters from landing URLs and that
 * build report file names. Each test opens a DataFolder, which signs in user alice with company
 * name Alice Co and a new CustomerSetting. Disposing the DataFolder deletes its folder.
 * DecodeURL's click mode and the file names both depend on this shared signed-in state.
 */
using Xunit;

namespace NorraTor.Common.Tests
{
    public class FunctionTests
    {
        [Fact]
        public void DecodeURLStripsTheTrackingParameters()
        {
            using (DataFolder folder = new DataFolder())
            {
                // src, medium, Network, kw, ad, site, the utm_ keys in either case and ag_kwid are
                // dropped. city and page keep their order, and the trailing tab is trimmed.
                Assert.Equal("http://www.flowers.example/list.aspx?city=bj&page=2",
                    Function.DecodeURL("http://www.flowers.example/list.aspx?src=Baidu&medium=PPC&Network={mediatype}&kw={keywordid}&ad={creative}&site={placement}&city=bj&UTM_SOURCE=baidu&utm_term=x&page=2&ag_kwid=99\t"));
                // When no parameter is left, the question mark goes as well.
                Assert.Equal("http://www.flowers.example/", Function.DecodeURL("http://www.flowers.example/?utm_campaign=c&utm_medium=cpc"));
                Assert.Equal("http://www.flowers.example/a", Function.DecodeURL(" http://www.flowers.example/a "));
                Assert.Equal(string.Empty, Function.DecodeURL(null));
                // parameters without "=" keep their own place beside the others
                Assert.Equal("http://www.flowers.example/?new&hot&page=2", Function.DecodeURL("http://www.flowers.example/?new&utm_term=x&hot&page=2"));
                Assert.Equal("http://www.flowers.example/?new", Function.DecodeURL("http://www.flowers.example/?new&utm_term=x"));
            }
        }

        [Fact]
        public void DecodeURLInClickModeKeepsTheDecodedTarget()
        {
            using (DataFolder folder = new DataFolder())
            {
                UserInfoHelper.GetInstance().Custom.CustomerSetting.UseClickMode = 1;
                // In click mode, the URL-decoded d parameter is returned whole, with its a and b
                // parameters kept.
                Assert.Equal("http://www.flowers.example/?a=1&b=2",
                    Function.DecodeURL("http://t.welbetro.com/c?k=1&d=http%3A%2F%2Fwww.flowers.example%2F%3Fa%3D1%26b%3D2"));
                // In click mode, a link without d keeps even its utm_source.
                Assert.Equal("http://plain.example/?utm_source=x", Function.DecodeURL("http://plain.example/?utm_source=x"));
                // a tracking link without its target stays whole
                Assert.Equal("http://t.welbetro.com/c?k=1", Function.DecodeURL("http://t.welbetro.com/c?k=1"));
            }
        }

        [Fact]
        public void FileNamesCarryTheSignedInUser()
        {
            using (DataFolder folder = new DataFolder())
            {
                string name = Function.GetReportFileName(" acc1 ", "Keyword", "20150102");
                // The account name is trimmed, and the parts are joined with underscores.
                Assert.Equal("alice_acc1_Keyword_20150102.txt", name);
                // The user part is compared without regard to case, so ALICE matches alice.
                Assert.True(Function.IsCurUserReportFile("/data/rpt/ALICE_acc1_Keyword_20150102.txt", "/data/rpt/", "acc1"));
                Assert.False(Function.IsCurUserReportFile("/data/rpt/bob_acc1_Keyword_20150102.txt", "/data/rpt/", "acc1"));
                // This check ignores the user part and looks only at the account name.
                Assert.True(Function.IsCurAccNameReportFile("/data/rpt/bob_acc1_Keyword_20150102.txt", "/data/rpt/", "acc1"));
                // The account name must match whole: acc10 does not count as acc1.
                Assert.False(Function.IsCurAccNameReportFile("/data/rpt/bob_acc10_Keyword_20150102.txt", "/data/rpt/", "acc1"));
                Assert.Equal("Operate_alice_20150102.tsv", Function.GetBatchFileName("20150102"));
                // These names join the user id and the company name (UserName) with a caret.
                Assert.Equal("alice_Alice Co^AGReportDownloadInfo.xml", Function.GetAGReportDownloadFileName());
                Assert.Equal("Alice Co^RankTask.xml", Function.GetAGRankTaskFileName());
            }
        }
    }
}
