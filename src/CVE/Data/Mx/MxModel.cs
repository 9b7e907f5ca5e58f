/*
 * Holds the models found during a scan and the elements of each one. A model's status is derived
 * from its string-table error and from its elements' validity. The counts and Status are
 * recomputed by walking Elements on every access, so they follow later changes to ErrorCondition
 * or selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Autodesk.CVE.Data.Mx
{
    /// <summary>The models found by ReadContent, in model-table order.</summary>
    public class MxModelCollection
    {
        readonly List<MxModel> models = new List<MxModel>();

        public int ModelCount => models.Count;
        public MxModel this[int index] => models[index];
        public void Clear() => models.Clear();
        internal void Add(MxModel model) => models.Add(model);
        internal IEnumerable<MxModel> All => models;
    }

    public class MxModel
    {
        internal readonly List<MxElement> Elements = new List<MxElement>();
        /// <summary>
        /// Set by the scan when the string-table chain breaks. A non-null value makes the model
        /// Incomplete, even if elements were read before the break.
        /// </summary>
        internal string TableError;

        internal MxModel(string name) { Name = name; }

        public string Name { get; }
        public bool IsSelected { get; set; }
        public ListViewItem ListItem { get; set; }
        public MxElement this[int index] => Elements[index];
        public int ElementCount => Elements.Count;
        public int InvalidElementCount => Elements.Count(e => !e.IsValid);
        public int UnsupportedElementCount => Elements.Count(e => e.IsValid && !e.IsSupported);
        public int ValidSupportedElementCount => Elements.Count(e => e.IsValid && e.IsSupported);
        public int SelectedElementCount => Elements.Count(e => e.IsSelected);

        public MxModelStatus Status
        {
            get
            {
                // Tests run in this order, so a broken table outranks an empty or mixed model.
                if (TableError != null)
                    return MxModelStatus.Incomplete;
                if (ElementCount == 0)
                    return MxModelStatus.Empty;
                int good = ValidSupportedElementCount;
                // Example: 10 elements of which 7 are valid and supported give OkMixed; with 0
                // valid and supported elements the status is OkNoValidElements.
                return good == 0 ? MxModelStatus.OkNoValidElements : good < ElementCount ? MxModelStatus.OkMixed : MxModelStatus.Ok;
            }
        }

        /// <summary>
        /// Mixed models still count as valid; only Incomplete, Empty and OkNoValidElements do not.
        /// </summary>
        public bool IsValid => Status == MxModelStatus.Ok || Status == MxModelStatus.OkMixed;

        public string ErrorCondition
        {
            get
            {
                switch (Status)
                {
                    case MxModelStatus.Incomplete: return TableError;
                    case MxModelStatus.Empty: return "The model holds no strings.";
                    case MxModelStatus.OkNoValidElements: return "The model holds no valid, supported strings.";
                    // Ok and OkMixed have no error text.
                    default: return string.Empty;
                }
            }
        }

        public ListViewItem[] GetElementListItems(bool hideBad)
        {
            // Keeps element order. With hideBad set, only the list items of valid, supported
            // elements are returned.
            return Elements.Where(e => !hideBad || (e.IsValid && e.IsSupported)).Select(e => e.ListItem).ToArray();
        }
    }
}
