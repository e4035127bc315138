/*
 * Plain holders pairing a keyword with its match type and JSON text, and describing one failed
 * item.
 */
using SEAPICommons.common;
namespace SEAPICommons.API.qihoo
{
	internal class SEKeywordParams
	{
		public SEKeyword kw = null;
		public string matchType = string.Empty;
		public string jsonParams = string.Empty;
	}
	internal class SEKeywordFailure
	{
		public string matchType = string.Empty;
		public int index = -1;
		public string code = string.Empty;
	}
}
