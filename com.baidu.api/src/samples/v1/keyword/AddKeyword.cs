/*
 * Adds one keyword to a unit through the keyword service and prints the new ids, then sends a
 * second request with the same keyword, unit, price and match type and prints any failures
 * reported in that response header.
 */
using System;

using com.baidu.api.sem.pro.v1.keywordservice;

namespace com.baidu.api.samples.v1.keyword
{
    /// <summary>
    /// 推广组下批量添加关键词
    /// </summary>
    class AddKeyword
    {
        public static void Run()
        {
            KeywordServiceClient service = new KeywordServiceClient();
            AuthHeader h = AuthHeaderInfo.getAuthHeader();
                        
		   	KeywordType k1 = new KeywordType();
            k1.keyword = "关键词";
            k1.unitId = 12140468;
            // Setting each Specified flag to true makes the XML serializer emit the matching
            // value-typed field; left false, unitId, price or matchType would be left out of the
            // request.
            k1.unitIdSpecified = true;
            k1.price = 5;
            k1.priceSpecified = true;

			k1.matchType = KeywordTypeMatchType.AbroadMatch;
			k1.matchTypeSpecified = true;

            KeywordType[] keywordTypes = new KeywordType[] { k1 };
            int[] keywordIds;
           
            ResHeader resHeader = service.addKeyword(h, keywordTypes, out keywordIds);
            Console.WriteLine("desc:" + resHeader.desc);
            // When keywordIds is null, the id loop is skipped.
            if (keywordIds != null)
            {
                for (int i = 0; i < keywordIds.Length; i++)
                {
                    Console.WriteLine("keyword id:" + keywordIds[i]);
                }
            }

            KeywordType k2 = new KeywordType();
            k2.keyword = "关键词";
            k2.unitId = 12140468;
            k2.unitIdSpecified = true;
            k2.price = 5;
            k2.priceSpecified = true;
			k2.matchType = KeywordTypeMatchType.AbroadMatch;
			k2.matchTypeSpecified = true;

            keywordTypes = new KeywordType[] { k2 };
            int[] keywordIds2;
            resHeader = service.addKeyword(h, keywordTypes, out keywordIds2);
            Console.WriteLine("desc:" + resHeader.desc);
            // The null check sits in the loop condition, so a header with no failures array prints
            // nothing after desc.
            for(int i=0;resHeader.failures != null && i<resHeader.failures.Length;i++)
            {
                Console.WriteLine("failure code:" + resHeader.failures[i].code);
                Console.WriteLine("failure message:" + resHeader.failures[i].message);
                Console.WriteLine("failure content:" + resHeader.failures[i].content);
            }

        }
    }

}
