/*
 * Carries one keyword search request: the keyword, search engine, agent, region, result page
 * number and a local-save flag. All members are plain read/write properties with no validation, so
 * PageNo stays 0, SaveLocalYn stays false and the reference members stay null until a caller sets
 * them.
 */
namespace GarraVia.Entity
{
    /// <summary>
    /// 키워드 하나에는 여러개의 아이피 ( NAVER, NATE)에 걸려 있으므로 이를 사용할 수 있는 클래스를 만들어야 한다.
    /// </summary>
    public class LocalKeywordRequest
    {
        private string keyword;
        private SearchEngine seType;
        
        private Agent agent;

        private RemoteRegion region;
        private int pageNo;

        private bool saveLocalYn;
      
        public string Keyword {
            get { return keyword; }
            set { keyword = value; }
        }

        public SearchEngine SeType {
            get { return seType; }
            set { seType = value; }
        }

        public Agent Agent {
            get { return agent; }
            set { agent = value; }
        }

        public int PageNo {
            get { return pageNo; }
            set { pageNo = value; }
        }

        public bool SaveLocalYn {
            get { return saveLocalYn; }
            set { saveLocalYn = value; }
        }

        public RemoteRegion Region {
              get { return region; }
              set { region = value; }
        }
    }
}
