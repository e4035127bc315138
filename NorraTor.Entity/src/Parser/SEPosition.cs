using System.Collections.Generic;

namespace NorraTor.Entity.Parser
{
    /// <summary>
    /// One result on a search-result page: the site, its natural (seo) and paid (sem) positions,
    /// left or right side, the texts shown and the highlighted words.
    /// </summary>
    public class SEPosition
    {
        public string website;
        public string url;
        public string title;
        public string idea;
        public int position;
        public int seopos;
        public int semPos;
        public int semNum;
        public bool isLeft;
        public List<string> redWords;
        public string fileName;
    }
}
