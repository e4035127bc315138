// Stand-in for the search engines' own result data: the keyword → results file the SearchPages
// stand-in builds its pages from. Format (UTF-8, TAB-separated; see the head of data/results.txt):
//   keyword <TAB> kind <TAB> shown url <TAB> title <TAB> description
// kind is top | side | natural (entries), total (third field: the stated result count) or verify
// (the engine answers the keyword with its verification-code page).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SearchPages
{
    public class ResultData
    {
        public class Entry
        {
            public string Kind;
            public string Url;
            public string Title;
            public string Description;
        }

        public class KeywordResults
        {
            public readonly List<Entry> Entries = new List<Entry>();
            public long? Total;
            public bool Verify;

            public List<Entry> Of(string kind)
            {
                return Entries.Where(e => e.Kind == kind).ToList();
            }

            public long StatedTotal
            {
                get { return Total ?? Of("natural").Count; }
            }
        }

        private readonly Dictionary<string, KeywordResults> keywords = new Dictionary<string, KeywordResults>();

        public static ResultData Load(string path)
        {
            ResultData data = new ResultData();
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split('\t');
                string Field(int i) => i < f.Length ? f[i].Trim() : "";
                KeywordResults results = data.Find(Field(0));
                if (results == null)
                    data.keywords[Field(0)] = results = new KeywordResults();
                switch (Field(1))
                {
                    case "total":
                        results.Total = long.Parse(Field(2));
                        break;
                    case "verify":
                        results.Verify = true;
                        break;
                    case "top":
                    case "side":
                    case "natural":
                        results.Entries.Add(new Entry { Kind = Field(1), Url = Field(2), Title = Field(3), Description = Field(4) });
                        break;
                    default:
                        throw new FormatException("unknown kind in " + path + ": " + line);
                }
            }
            return data;
        }

        /// <summary>The results for a keyword, or null when the file has none.</summary>
        public KeywordResults Find(string keyword)
        {
            KeywordResults results;
            return keywords.TryGetValue(keyword ?? "", out results) ? results : null;
        }
    }
}
