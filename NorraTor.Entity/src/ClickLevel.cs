using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// The click route of one tracking event (rkey): its clicks by level.
    /// </summary>
    public class ClickLevel
    {
        private string rkey;
        private List<LevelClick> levelClickList;

        public string Rkey
        {
            get { return rkey; }
            set { rkey = value; }
        }

        public List<LevelClick> LevelClickList
        {
            get { return levelClickList; }
            set { levelClickList = value; }
        }
    }
}
