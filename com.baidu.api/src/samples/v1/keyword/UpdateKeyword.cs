/*
 * Updates one existing keyword's text, price and match type; the client wraps the array and header
 * into an updateKeywordRequest and returns the reply's ResHeader.
 */
using com.baidu.api.sem.pro.v1.keywordservice;

namespace com.baidu.api.samples.v1.keyword
{
	/*
   	 * This sample shows how to update keywords.
   	 */
    class UpdateKeyword
    {
        public static void Run() 
        {
            KeywordServiceClient service = new KeywordServiceClient();
            AuthHeader authHeader = AuthHeaderInfo.getAuthHeader();
            KeywordType keyword1 = new KeywordType();
            keyword1.keywordId = 293791632;
            // Each value-type field is paired with a Specified flag; XmlSerializer omits the field
            // from the request unless that flag is true.
            keyword1.keywordIdSpecified = true;

            keyword1.keyword = "关键词更新";
            keyword1.price = 5;
            keyword1.priceSpecified = true;
            keyword1.matchType = KeywordTypeMatchType.AbroadMatch;
            keyword1.matchTypeSpecified = true;
            KeywordType[] keywords = { keyword1 };
            string response;
            ResHeader resHeader = service.updateKeyword(authHeader, keywords, out response);
        }
    }
}
