using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Autodesk.Civil.Mx
{
    /// <summary>
    /// Picks a layer from a string's label with the rules of a mask table: one rule a line,
    /// "mask,layer" or "mask,layer,colour", the first matching mask wins. Masks are the dialog's own
    /// string-name masks. Blank lines and lines starting with ';' are skipped.
    /// </summary>
    public class LayerMatcher
    {
        public const int NoColor = -999999;

        class Rule
        {
            public string Mask;
            public Regex Regex;
            public string Layer;
            public int Color = NoColor;
        }

        readonly List<Rule> rules = new List<Rule>();

        public string ConfigurationFile { get; set; } = string.Empty;

        /// <summary>
        /// The colour of the rule that the last Match used; NoColor when it set none.
        /// </summary>
        public int CurrentLayerColor { get; private set; } = NoColor;

        /// <summary>
        /// A missing file leaves the table empty.
        /// </summary>
        public void ReadConfiguration(string path)
        {
            rules.Clear();
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith(";"))
                    continue;
                string[] fields = text.Split(',');
                if (fields.Length < 2)
                    continue;
                Rule rule = new Rule();
                rule.Mask = fields[0].Trim();
                rule.Regex = MxImportForm.RegexFromMask(rule.Mask);
                rule.Layer = fields[1].Trim();
                int color;
                if (fields.Length > 2 && int.TryParse(fields[2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out color))
                    rule.Color = color;
                rules.Add(rule);
            }
        }

        public void FillListView(ListView listView)
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (Rule rule in rules)
            {
                ListViewItem item = new ListViewItem(rule.Mask);
                item.SubItems.Add(rule.Layer);
                item.SubItems.Add(rule.Color == NoColor ? string.Empty : rule.Color.ToString(CultureInfo.InvariantCulture));
                listView.Items.Add(item);
            }
            listView.EndUpdate();
        }

        /// <summary>
        /// Returns the layer of the first rule whose mask matches the string label, or defaultLayer
        /// when none does.
        /// </summary>
        public string Match(string modelName, string elementName, string defaultLayer)
        {
            foreach (Rule rule in rules)
            {
                if (rule.Regex.IsMatch(elementName))
                {
                    CurrentLayerColor = rule.Color;
                    return rule.Layer;
                }
            }
            CurrentLayerColor = NoColor;
            return defaultLayer;
        }
    }
}
