// Small working replacement for I2 Localization (I2.Loc.LocalizationManager): translations come from
// the term table that ships with the game (src/Localization/I2Languages.csv, copied beside the build):
// one row a term, one column a language. A term missing from the table comes back as itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public delegate void OnLocalizeCallback();
        public static event OnLocalizeCallback OnLocalizeEvent;

        private static List<string> languages;
        private static Dictionary<string, string[]> terms;
        private static string current;

        public static string CurrentLanguage
        {
            get { Load(); return current; }
            set
            {
                Load();
                if (!languages.Contains(value) || value == current) return;
                current = value;
                OnLocalizeEvent?.Invoke();
            }
        }

        public static List<string> GetAllLanguages() { Load(); return new List<string>(languages); }

        public static string GetTranslation(string term)
        {
            Load();
            if (term == null || !terms.TryGetValue(term, out string[] row)) return term;
            int column = languages.IndexOf(current);
            string text = column < row.Length ? row[column] : "";
            return string.IsNullOrEmpty(text) ? row[0] : text;
        }

        private static void Load()
        {
            if (terms != null) return;
            terms = new Dictionary<string, string[]>();
            languages = new List<string>();
            string file = Path.Combine(AppContext.BaseDirectory, "Localization", "I2Languages.csv");
            if (File.Exists(file))
            {
                List<string[]> rows = ParseCsv(File.ReadAllText(file, Encoding.UTF8));
                for (int i = 1; i < rows[0].Length; i++) languages.Add(rows[0][i]);
                for (int r = 1; r < rows.Count; r++)
                    if (rows[r].Length > 1) terms[rows[r][0]] = rows[r][1..];
            }
            if (languages.Count == 0) languages.Add("English");
            current = languages[0];
        }

        private static List<string[]> ParseCsv(string text)
        {
            var rows = new List<string[]>();
            var row = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else cell.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(cell.ToString()); cell.Clear(); }
                else if (c == '\n')
                {
                    row.Add(cell.ToString().TrimEnd('\r')); cell.Clear();
                    rows.Add(row.ToArray()); row.Clear();
                }
                else cell.Append(c);
            }
            if (cell.Length > 0 || row.Count > 0) { row.Add(cell.ToString()); rows.Add(row.ToArray()); }
            return rows;
        }

        /// <summary>HOST-SIDE: back to the first language, no listeners.</summary>
        public static void ResetState() { Load(); current = languages[0]; OnLocalizeEvent = null; }
    }
}
