using System.Globalization;
using Autodesk.CVE.Data.Mx;

namespace Autodesk.Civil.Mx
{
    /// <summary>
    /// The options the dialog collects and the importer reads. A radio group with nothing checked
    /// leaves its enum at member 0.
    /// </summary>
    public class ImportOptions
    {
        public string FileName { get; set; } = string.Empty;
        public bool ReportProgressOnCommandLine { get; set; }
        public double DefaultZ { get; set; }
        public string PointFilesPath { get; set; } = string.Empty;
        public bool AddXRecordData { get; set; }
        public bool AddXRecordDataToPoints { get; set; }

        public string PointStyle { get; set; } = string.Empty;
        public string PointLabelStyle { get; set; } = string.Empty;
        public string FormatDescription { get; set; } = string.Empty;

        public string SurfaceStyleName { get; set; } = string.Empty;
        public ElementNaming SurfaceNaming { get; set; }
        public SurfaceCreationType SurfaceCreation { get; set; }

        public string AlignmentStyleName { get; set; } = string.Empty;
        public string AlignmentLabelStyleName { get; set; } = string.Empty;
        public string ProfileStyleName { get; set; } = string.Empty;
        public string ProfileViewStyleName { get; set; } = string.Empty;
        public AlignmentSpiralTypes AlignmentSpiralType { get; set; }

        public LayerAssignments LayerAssignment { get; set; }
        public string LayerPrefix { get; set; } = string.Empty;
        public string LayerPostfix { get; set; } = string.Empty;
        /// <summary>
        /// Also the layer of strings that no mask matches when layers come from string labels.
        /// </summary>
        public string LayerToAssign { get; set; } = "0";
        public LayerMatcher LayerMatcher { get; } = new LayerMatcher();

        public SiteAssignments SiteAssignment { get; set; }
        public string SitePrefix { get; set; } = string.Empty;
        public string SitePostfix { get; set; } = string.Empty;
        public string SiteToAssign { get; set; } = string.Empty;

        /// <summary>
        /// A scan reads only the model and string tables, so only another file needs a new one.
        /// </summary>
        public bool RequiresScan(ImportOptions other)
        {
            return string.Compare(FileName, other.FileName, true, CultureInfo.InvariantCulture) != 0;
        }

        public void Assign(MxReader reader)
        {
            reader.FileName = FileName;
        }
    }
}
