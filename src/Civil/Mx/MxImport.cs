/*
 * Imports the elements of a parsed model into the active drawing. Point-type strings become Civil
 * points, line-type strings become 3D polylines, text strings become MText, triangulations become
 * TIN surfaces, and geometry strings become alignments with optional profiles and profile views.
 * BuildDispatch picks a builder from the element's type tag and passes it the global import
 * options, which choose layers, sites, styles and naming. Most builders return false on failure
 * instead of throwing, and can tag what they create with an xrecord holding the import date, file,
 * model, element and type. Create one instance per import, dispatch each element, then call
 * RepositionProfileViews to lay out the collected profile views beside the drawing extents.
 */
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.CVE.Data.Mx;
using Ignytion.Math.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Autodesk.Civil.Mx
{
    public partial class MxImport
    {
        /// <summary>
        /// Set once in the constructor, so every xrecord this instance writes carries the same
        /// date. It is formatted with the invariant culture's short date pattern
        /// (month/day/four-digit year).
        /// </summary>
        DateTime dateStamp;
        /// <summary>
        /// Used as a set of names. Keys are existing layer names lowered with the invariant culture
        /// and every value is true, so names that differ only in case share one key. The
        /// constructor fills it from the drawing's layer table.
        /// </summary>
        readonly IDictionary layerNameCache = new Hashtable();
        /// <summary>
        /// Receives each profile view made by CreateAlignmentProfile, in creation order. The
        /// reposition methods move the views in this same order, so the first imported profile ends
        /// up first in the row or column.
        /// </summary>
        private List<Autodesk.AECC.Interop.Land.IAeccProfileView> profileViews = new List<Autodesk.AECC.Interop.Land.IAeccProfileView>();

        /// <summary>
        /// Snapshots the layer names present when the importer is built and fixes the timestamp.
        /// Example: layers "0", "Road" and "ROAD" give the two keys "0" and "road".
        /// </summary>
        public MxImport()
        {
            layerNameCache.Clear();
            for (int i = 0; i < Gio.AcadDoc.Layers.Count; ++i)
            {
                string lower = Gio.AcadDoc.Layers.Item(i).Name.ToLowerInvariant();
                // Hashtable.Add throws ArgumentException on a duplicate key, and two layers whose
                // names differ only in case lower to the same key. This check keeps the
                // constructor from throwing on such a drawing.
                if (!layerNameCache.Contains(lower))
                    layerNameCache.Add(lower, true);
            }
            dateStamp = DateTime.Now;
        }

        /// <summary>
        /// Looks up the element by index, optionally writes a progress line, then hands the element
        /// to the builder for its type and returns that builder's result. Options always come from
        /// Gio.OptionsImport rather than from a parameter, and only the triangulation builder needs
        /// the reader. A type with no branch here, such as None, returns false and draws nothing.
        /// </summary>
        public bool BuildDispatch(MxModel model, int elementIndex, MxReader reader)
        {
            MxElement element = model[elementIndex];

            // The localized format string receives the model name, element name and element type
            // as placeholders 0, 1 and 2. The newline is appended after the lookup, so the
            // localized text itself does not need one.
            if (Gio.OptionsImport.ReportProgressOnCommandLine)
                Gio.ActiveEditor.WriteMessage(String.Format(CultureInfo.InvariantCulture, Localizer.GetString("MSGMXImportCommandline") + "\n", model.Name, element.Name, element.ElementType));

            if (element.ElementType == MxElementType.Cad)
                return BuildCadastreString(model, element as MxCadastreString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Point)
                return BuildPointString(model, element as MxPointString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Station)
                return BuildSurveyStationString(model, element as MxSurveyStationString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Obs)
                return BuildSurveyObservationString(model, element as MxSurveyObservationString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Object)
                return BuildSurveyObjectString(model, element as MxSurveyObjectString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Contour)
                return BuildContourString(model, element as MxContourString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Ospp)
                return BuildOsppString(model, element as MxOsppString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Feature)
                return BuildFeatureString(model, element as MxFeatureString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Master)
                return BuildMasterString(model, element as MxMasterString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Area)
                return BuildAreaString(model, element as MxAreaString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.EndArea)
                return BuildEndAreaString(model, element as MxEndAreaString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Cross)
                return BuildCrossSectionString(model, element as MxCrossSectionString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Interface)
                return BuildInterfaceString(model, element as MxInterfaceString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Long)
                return BuildLongSectionString(model, element as MxLongSectionString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.MassHaul)
                return BuildMassHaulString(model, element as MxMassHaulString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.SchemeVolume)
                return BuildSchemeVolumeString(model, element as MxSchemeVolumeString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Volume)
                return BuildVolumeString(model, element as MxVolumeString, Gio.OptionsImport);
            // Text, triangulation and fixed alignment elements skip the Build wrappers and go
            // straight to their Create methods. Only the triangulation builder takes the reader,
            // which it uses to generate breaklines.
            if (element.ElementType == MxElementType.Text)
                return CreateTextString(model, element as MxTextString, Gio.OptionsImport);
            if (element.ElementType == MxElementType.Triangulation)
                return CreateTriangleString(model, element as MxTriangulation, Gio.OptionsImport, reader);
            // Fixed alignments are passed as the general MxGeometryString type.
            // CreateFixedAlignment reads chainage, bearing, radius and profile data from its
            // records.
            if (element.ElementType == MxElementType.FixedAlignment)
                return CreateFixedAlignment(model, element as MxGeometryString, Gio.OptionsImport);
            return false;
        }

        /// <summary>
        /// The five point-like types (point, cadastre, survey station, survey observation and
        /// survey object) share CreatePointObject. Each record becomes one Civil point, and no line
        /// joins them.
        /// </summary>
        private bool BuildPointString(MxModel model, MxPointString element, ImportOptions options)
        {
            return CreatePointObject(model, element, options);
        }

        private bool BuildCadastreString(MxModel model, MxCadastreString element, ImportOptions options)
        {
            return CreatePointObject(model, element, options);
        }

        private bool BuildSurveyStationString(MxModel model, MxSurveyStationString element, ImportOptions options)
        {
            return CreatePointObject(model, element, options);
        }

        private bool BuildSurveyObservationString(MxModel model, MxSurveyObservationString element, ImportOptions options)
        {
            return CreatePointObject(model, element, options);
        }

        private bool BuildSurveyObjectString(MxModel model, MxSurveyObjectString element, ImportOptions options)
        {
            return CreatePointObject(model, element, options);
        }

        /// <summary>
        /// A feature string with no discontinuities is drawn as one 3D polyline. Otherwise
        /// CreateDiscon3DPolyline draws one open polyline per continuous run. Contour, Ospp,
        /// cross-section, long-section and interface strings follow the same rule.
        /// </summary>
        private bool BuildFeatureString(MxModel model, MxFeatureString element, ImportOptions options)
        {
            if (element.DiscontinuityCount == 0)
            {
                return Create3DPolyline(model, element, options);
            }
            else
            {
                return CreateDiscon3DPolyline(model, element, options);
            }
        }

        /// <summary>
        /// Same split as feature strings: a contour with gaps becomes several polylines, one per
        /// run, all on the layer chosen for the element.
        /// </summary>
        private bool BuildContourString(MxModel model, MxContourString element, ImportOptions options)
        {
            if (element.DiscontinuityCount == 0)
            {
                return Create3DPolyline(model, element, options);
            }
            else
            {
                return CreateDiscon3DPolyline(model, element, options);
            }
        }

        private bool BuildOsppString(MxModel model, MxOsppString element, ImportOptions options)
        {
            if (element.DiscontinuityCount == 0)
            {
                return Create3DPolyline(model, element, options);
            }
            else
            {
                return CreateDiscon3DPolyline(model, element, options);
            }
        }

        /// <summary>
        /// Cross-section strings follow the same split, so a section with one gap yields two
        /// polylines.
        /// </summary>
        private bool BuildCrossSectionString(MxModel model, MxCrossSectionString element, ImportOptions options)
        {
            if (element.DiscontinuityCount == 0)
            {
                return Create3DPolyline(model, element, options);
            }
            else
            {
                return CreateDiscon3DPolyline(model, element, options);
            }
        }

        private bool BuildLongSectionString(MxModel model, MxLongSectionString element, ImportOptions options)
        {
            if (element.DiscontinuityCount == 0)
            {
                return Create3DPolyline(model, element, options);
            }
            else
            {
                return CreateDiscon3DPolyline(model, element, options);
            }
        }

        private bool BuildInterfaceString(MxModel model, MxInterfaceString element, ImportOptions options)
        {
            if (element.DiscontinuityCount == 0)
            {
                return Create3DPolyline(model, element, options);
            }
            else
            {
                return CreateDiscon3DPolyline(model, element, options);
            }
        }

        /// <summary>
        /// Master, area, end-area, mass-haul, scheme-volume and volume strings go straight to
        /// Create3DPolyline with no discontinuity check. Any gaps they carry are drawn as ordinary
        /// segments.
        /// </summary>
        private bool BuildMasterString(MxModel model, MxMasterString element, ImportOptions options)
        {
            return Create3DPolyline(model, element, options);
        }

        private bool BuildAreaString(MxModel model, MxAreaString element, ImportOptions options)
        {
            return Create3DPolyline(model, element, options);
        }

        private bool BuildEndAreaString(MxModel model, MxEndAreaString element, ImportOptions options)
        {
            return Create3DPolyline(model, element, options);
        }

        private bool BuildMassHaulString(MxModel model, MxMassHaulString element, ImportOptions options)
        {
            return Create3DPolyline(model, element, options);
        }

        private bool BuildSchemeVolumeString(MxModel model, MxSchemeVolumeString element, ImportOptions options)
        {
            return Create3DPolyline(model, element, options);
        }

        private bool BuildVolumeString(MxModel model, MxVolumeString element, ImportOptions options)
        {
            return Create3DPolyline(model, element, options);
        }

        /// <summary>
        /// Case-insensitive linear search over the document's point styles. Returns null when
        /// nothing matches, and CreatePointObject then leaves each new point's style as Civil
        /// assigned it.
        /// </summary>
        private Autodesk.AECC.Interop.Land.IAeccPointStyle GetPointStyleByName(string name)
        {
            for (int i = 0; i < Gio.AeccDoc.PointStyles.Count; ++i)
                if (string.Compare(name, Gio.AeccDoc.PointStyles[i].Name, true, CultureInfo.InvariantCulture) == 0)
                    return Gio.AeccDoc.PointStyles[i];
            return null;
        }

        /// <summary>
        /// Same search over point label styles. Null again means the label style of the new points
        /// is left unchanged.
        /// </summary>
        private Autodesk.AECC.Interop.Land.IAeccLabelStyle GetPointLabelStyleByName(string name)
        {
            for (int i = 0; i < Gio.AeccDoc.PointLabelStyles.Count; ++i)
                if (string.Compare(name, Gio.AeccDoc.PointLabelStyles[i].Name, true, CultureInfo.InvariantCulture) == 0)
                    return Gio.AeccDoc.PointLabelStyles[i];
            return null;
        }

        /// <summary>
        /// Returns the matching index, or 0 when no name matches, so an unknown or empty name
        /// selects the first alignment style instead of failing. The caller indexes the style
        /// collection with the result.
        /// </summary>
        private int GetAlignmentStyleIndex(string name)
        {
            for (int i = 0; i < Gio.AeccDoc.AlignmentStyles.Count; ++i)
                if (string.Compare(name, Gio.AeccDoc.AlignmentStyles[i].Name, true, CultureInfo.InvariantCulture) == 0)
                    return i;
            return 0;
        }

        /// <summary>
        /// Same fallback to index 0, here for alignment label style sets.
        /// </summary>
        private int GetAlignmentLabelStyleIndex(string name)
        {
            for (int i = 0; i < Gio.AeccDoc.AlignmentLabelStyleSets.Count; ++i)
                if (string.Compare(name, Gio.AeccDoc.AlignmentLabelStyleSets[i].Name, true, CultureInfo.InvariantCulture) == 0)
                    return i;
            return 0;
        }

        /// <summary>
        /// Same fallback to index 0 for land profile styles.
        /// </summary>
        private int GetProfileStyleIndex(string name)
        {
            for (int i = 0; i < Gio.AeccDoc.LandProfileStyles.Count; ++i)
                if (string.Compare(name, Gio.AeccDoc.LandProfileStyles[i].Name, true, CultureInfo.InvariantCulture) == 0)
                    return i;
            return 0;
        }

        /// <summary>
        /// Same fallback to index 0 for profile view styles.
        /// </summary>
        private int GetProfileViewStyleIndex(string name)
        {
            for (int i = 0; i < Gio.AeccDoc.ProfileViewStyles.Count; ++i)
                if (string.Compare(name, Gio.AeccDoc.ProfileViewStyles[i].Name, true, CultureInfo.InvariantCulture) == 0)
                    return i;
            return 0;
        }

        /// <summary>
        /// Returns styleName unchanged whether it finds the style or creates it, because
        /// AeccTinCreationData takes the style by name. The match is case-insensitive, so an
        /// existing "Tin" satisfies a request for "TIN", and the requested spelling is returned.
        /// </summary>
        private static string GetOrCreateSurfaceStyle(string styleName)
        {
            Autodesk.AECC.Interop.Land.AeccSurfaceStyles styles = Gio.AeccDoc.SurfaceStyles;
            for (int i = 0; i < styles.Count; ++i)
            {
                if (string.Compare(styles[i].Name, styleName, true, CultureInfo.InvariantCulture) == 0)
                {
                    return styleName;
                }
            }
            // A new style shows triangles in plan and 3D, hides the boundary, and sets both
            // triangle colours to 0. The lookup reads Gio.AeccDoc.SurfaceStyles, while the add
            // goes through Gio.AeccDb.SurfaceStyles.
            Autodesk.AECC.Interop.Land.AeccSurfaceStyle style = Gio.AeccDb.SurfaceStyles.Add(styleName);
            style.TriangleStyle.DisplayStyle2d.Visible = true;
            style.TriangleStyle.DisplayStyle3d.Visible = true;

            style.BoundaryStyle.DisplayStyle2d.Visible = false;
            style.BoundaryStyle.DisplayStyle3d.Visible = false;

            style.TriangleStyle.DisplayStyle2d.Color = 0;
            style.TriangleStyle.DisplayStyle3d.Color = 0;
            return styleName;
        }

        /// <summary>
        /// Tries name_0001, name_0002 and so on, comparing each case-insensitively with every
        /// surface in the document, and returns the first free one. Example: with Ground_0001 and
        /// ground_0002 present, Ground gives Ground_0003. The format pads to at least four digits,
        /// so the ten-thousandth try is Ground_10000. Each try rescans all surfaces.
        /// </summary>
        private static string CreateUniqueSurfaceName(string surfaceName)
        {
            int count = 1;
            while (true)
            {
                string tempName = surfaceName + string.Format(CultureInfo.InvariantCulture, "_{0,4:0000}", count);
                bool increment = false;
                for (int i = 0; i < Gio.AeccDoc.Surfaces.Count; ++i)
                {
                    if (string.Compare(Gio.AeccDoc.Surfaces[i].Name, tempName, true, CultureInfo.InvariantCulture) == 0)
                    {
                        increment = true;
                        break;
                    }
                }
                if (!increment)
                    return tempName;
                count++;
            }
        }

        /// <summary>
        /// Chooses the layer name from LayerAssignment, then delegates to the name-based overloads,
        /// which return the name to assign. A label match whose rule carries a colour goes to the
        /// overload that also takes the colour.
        /// </summary>
        private string GetOrCreateLayer(MxModel model, MxElement element, ImportOptions options)
        {
            // Fallback name, used when LayerAssignment matches none of the three cases below.
            string layerName = "noname";
            switch (options.LayerAssignment)
            {
                case LayerAssignments.PrefixModelNamePostfix:
                    // Example: prefix "MX_", model "ROAD" and postfix "_STR" give "MX_ROAD_STR".
                    // Element names play no part, so every element of a model shares this layer.
                    layerName = options.LayerPrefix + model.Name + options.LayerPostfix;
                    break;
                case LayerAssignments.Assignment:
                    layerName = options.LayerToAssign;
                    break;
                case LayerAssignments.FromStringLabels:
                    // The assigned layer is passed as the third argument. The colour check below
                    // reads the matcher's state after Match has run, so it belongs to the rule
                    // just matched; swapping the two steps would pair this name with an earlier
                    // match's colour.
                    layerName = options.LayerMatcher.Match(model.Name, element.Name, options.LayerToAssign);
                    // NoColor means the matched rule sets no colour. When a colour is set, the layer
                    // is created or fetched with it.
                    if (options.LayerMatcher.CurrentLayerColor != LayerMatcher.NoColor)
                        return GetOrCreateLayer(layerName, options.LayerMatcher.CurrentLayerColor);
                    break;
            }
            // Every mode ends here except a coloured label match, including label matches whose
            // rule has NoColor.
            return GetOrCreateLayer(layerName);
        }

        /// <summary>
        /// Returns the first site whose name matches case-insensitively. Otherwise it adds a new
        /// site with the exact name given.
        /// </summary>
        private static Autodesk.AECC.Interop.Land.AeccSite GetOrCreateSite(string siteName)
        {
            Autodesk.AECC.Interop.Land.AeccSites sites = Gio.AeccDoc.Sites;
            for (int i = 0; i < sites.Count; ++i)
                if (string.Compare(siteName, sites.Item(i).Name, true, CultureInfo.InvariantCulture) == 0)
                    return sites.Item(i);
            return sites.Add(siteName);
        }

        /// <summary>
        /// The default "GENIO" covers any SiteAssignment mode other than the two handled here.
        /// CreateFixedAlignment picks its site name itself, leaves it empty for those modes and
        /// goes siteless instead.
        /// </summary>
        private static Autodesk.AECC.Interop.Land.AeccSite GetOrCreateSite(MxModel model, ImportOptions options)
        {
            string siteName = "GENIO";
            switch (options.SiteAssignment)
            {
                case SiteAssignments.PrefixModelNamePostfix:
                    siteName = options.SitePrefix + model.Name + options.SitePostfix;
                    break;
                case SiteAssignments.Assignment:
                    siteName = options.SiteToAssign;
                    break;
            }
            return GetOrCreateSite(siteName);
        }

        /// <summary>
        /// Attaches a new xrecord under the key MXGENIO1 in the object's extension dictionary. It
        /// holds six text values in fixed order: date, import file name, model name, element name,
        /// element type and sub-reference. Runs in its own transaction; any exception aborts it and
        /// returns false, and the object itself stays in place without the record.
        /// </summary>
        private bool AssignExtendedData(Autodesk.AutoCAD.DatabaseServices.ObjectId id, MxModel model, MxElement element, ImportOptions options)
        {
            string subRef = string.Empty;
            // None and Triangulation elements store an empty sub-reference; every other type
            // stores element.SubReference.
            switch (element.ElementType)
            {
                case MxElementType.None:
                case MxElementType.Triangulation:
                    break;
                default:
                    subRef = element.SubReference;
                    break;
            }

            bool exceptionThrown = false;
            Autodesk.AutoCAD.DatabaseServices.Xrecord xrec = new Autodesk.AutoCAD.DatabaseServices.Xrecord();

            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans =
                Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                try
                {
                    Autodesk.AutoCAD.DatabaseServices.DBObject obj = trans.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
                    // CreateExtensionDictionary does nothing when the object already has one.
                    // Calling it unconditionally and then reading ExtensionDictionary therefore
                    // works for new and already-tagged objects alike.
                    obj.CreateExtensionDictionary();
                    Autodesk.AutoCAD.DatabaseServices.ObjectId dictionaryId = obj.ExtensionDictionary;
                    Autodesk.AutoCAD.DatabaseServices.DBDictionary dictionary =
                        (Autodesk.AutoCAD.DatabaseServices.DBDictionary)trans.GetObject(dictionaryId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
                    // SetAt registers the xrecord before its data is filled in. It stays open in
                    // this transaction, so the data set below and AddNewlyCreatedDBObject commit
                    // together. An existing entry under the same key is replaced.
                    dictionary.SetAt("MXGENIO1", xrec);

                    // Values are positional: the date is at 0 and the sub-reference at 5. Every
                    // value uses DxfCode.Text, including the element type, which is stored as its
                    // enum name such as Feature.
                    Autodesk.AutoCAD.DatabaseServices.ResultBuffer buffer = new Autodesk.AutoCAD.DatabaseServices.ResultBuffer(
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            dateStamp.ToString("d", CultureInfo.InvariantCulture)),
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            options.FileName),
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            model.Name),
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            element.Name),
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            element.ElementType.ToString()),
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            subRef));
                    xrec.Data = buffer;

                    // Registers the new xrecord with the transaction, so Commit writes it and
                    // Abort discards it.
                    trans.AddNewlyCreatedDBObject(xrec, true);
                    trans.Commit();
                }
                catch
                {
                    trans.Abort();
                    exceptionThrown = true;
                }
            }
            if (exceptionThrown)
                return false;
            return true;
        }

        /// <summary>
        /// Breakline variant of the method above. The first five values are the same, slot 5 holds
        /// an empty string where the sub-reference would go, and slot 6 holds the reference label,
        /// so both kinds of record share their first six slots. CreateEdgeBreakline uses it to tag
        /// each edge polyline with its edge's label.
        /// </summary>
        private bool AssignExtendedData(Autodesk.AutoCAD.DatabaseServices.ObjectId id, MxModel model, MxElement element, ImportOptions options, string referenceLabel)
        {
            bool exceptionThrown = false;
            Autodesk.AutoCAD.DatabaseServices.Xrecord xrec = new Autodesk.AutoCAD.DatabaseServices.Xrecord();

            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans =
                Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                try
                {
                    Autodesk.AutoCAD.DatabaseServices.DBObject obj = trans.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
                    obj.CreateExtensionDictionary();
                    Autodesk.AutoCAD.DatabaseServices.ObjectId dictionaryId = obj.ExtensionDictionary;
                    Autodesk.AutoCAD.DatabaseServices.DBDictionary dictionary =
                        (Autodesk.AutoCAD.DatabaseServices.DBDictionary)trans.GetObject(dictionaryId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
                    dictionary.SetAt("MXGENIO1", xrec);

                    Autodesk.AutoCAD.DatabaseServices.ResultBuffer buffer = new Autodesk.AutoCAD.DatabaseServices.ResultBuffer(
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            dateStamp.ToString("d", CultureInfo.InvariantCulture)),
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            options.FileName),
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            model.Name),
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            element.Name),
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            element.ElementType.ToString()),
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            String.Empty),
                        new Autodesk.AutoCAD.DatabaseServices.TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Text,
                            referenceLabel));
                    xrec.Data = buffer;

                    trans.AddNewlyCreatedDBObject(xrec, true);
                    trans.Commit();
                }
                catch
                {
                    trans.Abort();
                    exceptionThrown = true;
                }
            }
            if (exceptionThrown)
                return false;
            return true;
        }

        /// <summary>
        /// Turns each record into a Civil point. All coordinates go in one AddMultiple call; then
        /// each new point gets the layer, a numbered description, the description format and any
        /// styles found, plus an optional xrecord. Any exception returns false, and points added
        /// before it stay in the drawing.
        /// </summary>
        private bool CreatePointObject(MxModel model, MxElement element, ImportOptions options)
        {
            string elementName = element.Name;
            // Empty names fall back to noname only for the descriptions below; the layer choice
            // still uses the element as given.
            if (String.IsNullOrEmpty(element.Name)) elementName = "noname";

            try
            {
                int count = 0;
                // Flat x, y, z buffer for AddMultiple: record i fills slots 3i to 3i+2, so 4
                // records need 12 doubles.
                double[] points = new double[element.RecordCount * 3];
                for (int i = 0; i < element.RecordCount; ++i)
                {
                    // The default Z comes from the global Gio.OptionsImport, not from the options
                    // argument, as in the polyline and text builders.
                    Vec3D temp = element.GetAbsCoordinate(i, Gio.OptionsImport.DefaultZ);
                    points[count] = temp.X;
                    points[count + 1] = temp.Y;
                    points[count + 2] = temp.Z;
                    count += 3;
                }

                Autodesk.AECC.Interop.Land.AeccDatabase aeccDb = Gio.AeccDb;
                // New points are the positions from the collection count before the add to the count
                // after it, numbered on from startID. Find takes a point number, while the indexer takes
                // a 0-based position.
                int start = aeccDb.Points.Count;
                int startID;
                // AddMultiple adds every record in one call and reports the first new point number
                // in startID. If it throws, no descriptions or styles are set and the method
                // returns false.
                aeccDb.Points.AddMultiple(element.RecordCount, points, out startID);
                int end = aeccDb.Points.Count;

                // Description base: spaces in the model name become underscores and the element
                // name is kept as is. Example: model "Site A" and element "P1" give "Site_A P1",
                // and the third point's description is "Site_A P1 3".
                string baseID = model.Name.Replace(' ', '_') + " " + elementName;

                // Layer and styles are resolved once for the whole string. A style name that is
                // not found gives null, and that property is then left alone.
                string layerName = GetOrCreateLayer(model, element, options);
                Autodesk.AECC.Interop.Land.IAeccPointStyle style = GetPointStyleByName(options.PointStyle);
                Autodesk.AECC.Interop.Land.IAeccLabelStyle labelStyle = GetPointLabelStyleByName(options.PointLabelStyle);
                // Example: with 10 points before the add, startID 501 and 3 records, i runs from
                // 10 to 12. Find looks up numbers 501 to 503, the indexer uses positions 10 to 12,
                // and objCounter gives 1 to 3.
                for (int i = start, objCounter = 1; i < end; ++i, ++objCounter)
                {
                    // Each property is set through its own Find call with the same point number,
                    // so each point is looked up three times.
                    aeccDb.Points.Find(startID + i - start).Layer = layerName;
                    aeccDb.Points.Find(startID + i - start).Description = baseID + " " + objCounter.ToString();
                    aeccDb.Points.Find(startID + i - start).DescriptionFormat = options.FormatDescription;
                    if (style != null)
                        aeccDb.Points[i].Style = style;
                    if (labelStyle != null)
                        aeccDb.Points[i].LabelStyle = labelStyle;
                }

                // Point xrecords depend on AddXRecordDataToPoints, a flag separate from the
                // AddXRecordData used by the other builders.
                if (options.AddXRecordDataToPoints)
                {
                    for (int i = start; i < end; ++i)
                    {
                        // The point's handle is a hexadecimal string; it is parsed to a long and
                        // turned into an ObjectId without creating one, and a Null id skips the
                        // point. The first failed xrecord returns false and leaves the later
                        // points without records.
                        Autodesk.AutoCAD.DatabaseServices.ObjectId id = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.
                            Database.GetObjectId(false, new Autodesk.AutoCAD.DatabaseServices.Handle(Convert.ToInt64(aeccDb.Points.Find(startID + i - start).Handle, 16)), 0);
                        if (id != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                            if (!AssignExtendedData(id, model, element, options))
                                return false;
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Draws the string as a simple 2D polyline in the current space, with elevation argument
        /// 0, zero start and end widths and no bulges. The polyline is committed first and the
        /// xrecord written afterwards, so an xrecord failure returns false but keeps the polyline.
        /// </summary>
        private bool Create2DPolyline(MxModel model, MxElement element, ImportOptions options)
        {
            bool exceptionThrown = false;
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Polyline2d goes from one vertex to the next, creating line segments, bulge
                    // shows the arc
                    Autodesk.AutoCAD.Geometry.Point3dCollection vertices = new Autodesk.AutoCAD.Geometry.Point3dCollection();
                    // For a closed string the last record is left out, and the closed flag draws
                    // the final segment back to the first vertex. Example: 5 records that are
                    // closed give 4 vertices and 4 segments; open, they give 5 vertices and 4
                    // segments.
                    int vertexCount = element.RecordCount;
                    if (element.IsClosed)
                        vertexCount -= 1;
                    for (int i = 0; i < vertexCount; ++i)
                    {
                        Vec3D temp = element.GetAbsCoordinate(i, Gio.OptionsImport.DefaultZ);
                        vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(temp.X, temp.Y, temp.Z));
                    }

                    Autodesk.AutoCAD.DatabaseServices.Polyline2d poly = new Autodesk.AutoCAD.DatabaseServices.Polyline2d(
                        Autodesk.AutoCAD.DatabaseServices.Poly2dType.SimplePoly, vertices, 0, element.IsClosed, 0, 0, null);

                    // The layer is resolved from the options for each polyline; GetOrCreateLayer
                    // returns the name to assign.
                    poly.Layer = GetOrCreateLayer(model, element, options);

                    Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)trans.GetObject(
                        db.CurrentSpaceId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

                    Autodesk.AutoCAD.DatabaseServices.ObjectId objId = btr.AppendEntity(poly);
                    trans.AddNewlyCreatedDBObject(poly, true);

                    // Committing before the xrecord matters: AssignExtendedData opens the new
                    // entity in a separate transaction. A failure there only changes the return
                    // value and does not remove the polyline.
                    trans.Commit();

                    if (objId != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                        if (options.AddXRecordData && !AssignExtendedData(objId, model, element, options))
                            exceptionThrown = true;
                }
                catch
                {
                    trans.Abort();
                    exceptionThrown = true;
                }
            }
            if (exceptionThrown)
                return false;
            return true;

        }


        /// <summary>
        /// Same steps as Create2DPolyline but with a Polyline3d, so each vertex keeps its own Z.
        /// The closed rule drops the last record in the same way.
        /// </summary>
        private bool Create3DPolyline(MxModel model, MxElement element, ImportOptions options)
        {
            bool exceptionThrown = false;
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Polyline3d goes from one vertex to the next, creating line segments.
                    Autodesk.AutoCAD.Geometry.Point3dCollection vertices = new Autodesk.AutoCAD.Geometry.Point3dCollection();
                    int vertexCount = element.RecordCount;
                    if (element.IsClosed)
                        vertexCount -= 1;
                    for (int i = 0; i < vertexCount; ++i)
                    {
                        Vec3D temp = element.GetAbsCoordinate(i, Gio.OptionsImport.DefaultZ);
                        vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(temp.X, temp.Y, temp.Z));
                    }

                    Autodesk.AutoCAD.DatabaseServices.Polyline3d poly = new Autodesk.AutoCAD.DatabaseServices.Polyline3d(
                        Autodesk.AutoCAD.DatabaseServices.Poly3dType.SimplePoly, vertices, element.IsClosed);

                    poly.Layer = GetOrCreateLayer(model, element, options);

                    Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)trans.GetObject(
                        db.CurrentSpaceId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

                    Autodesk.AutoCAD.DatabaseServices.ObjectId objId = btr.AppendEntity(poly);
                    trans.AddNewlyCreatedDBObject(poly, true);

                    // Once committed, the polyline stays even if the xrecord step below fails and
                    // false is returned.
                    trans.Commit();
                    
                    if (objId != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                        if (options.AddXRecordData && !AssignExtendedData(objId, model, element, options))
                            exceptionThrown = true;
                }
                catch
                {
                    trans.Abort();
                    exceptionThrown = true;
                }
            }
            if (exceptionThrown)
                return false;
            return true;

        }

        /// <summary>
        /// Draws one open 3D polyline per continuous run of a string with discontinuities. All runs
        /// share one transaction that is committed after the loop, so an exception in any run
        /// aborts it and none of the runs is kept. An xrecord failure does not stop the loop; it
        /// only makes the result false.
        /// </summary>
        private bool CreateDiscon3DPolyline(MxModel model, MxElement element, ImportOptions options)
        {
            bool exceptionThrown = false;
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // get the segment vertices from the element
                    List<List<int>> segments = element.GetDisconSegmentPoints();
                    // create a polyline for each segment
                    for (int i = 0; i < segments.Count; ++i)
                    {
                        // Polyline3d goes from one vertex to the next, creating line segments.
                        Autodesk.AutoCAD.Geometry.Point3dCollection vertices = new Autodesk.AutoCAD.Geometry.Point3dCollection();
                        // Each run covers every index from its first listed index to its last,
                        // inclusive, not just the indices listed. Example: runs [0,1,2] and
                        // [5,6,7] give vertices 0 to 2 and 5 to 7, with no segment between 2 and
                        // 5.
                        for (int j = segments[i][0]; j <= segments[i][segments[i].Count - 1]; ++j)
                        {
                            Vec3D temp = element.GetAbsCoordinate(j, Gio.OptionsImport.DefaultZ);
                            vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(temp.X, temp.Y, temp.Z));
                        }

                        // False is passed for the closed flag, so every run is open even when the
                        // string itself is closed.
                        Autodesk.AutoCAD.DatabaseServices.Polyline3d poly = new Autodesk.AutoCAD.DatabaseServices.Polyline3d(
                            Autodesk.AutoCAD.DatabaseServices.Poly3dType.SimplePoly, vertices, false);

                        // The layer is resolved again for each run, using the same model, element
                        // and options.
                        poly.Layer = GetOrCreateLayer(model, element, options);

                        Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)trans.GetObject(
                            db.CurrentSpaceId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

                        Autodesk.AutoCAD.DatabaseServices.ObjectId objId = btr.AppendEntity(poly);
                        trans.AddNewlyCreatedDBObject(poly, true);

                        // Each run gets its own xrecord with the same model and element values.
                        // AssignExtendedData starts a transaction nested in this open one, so its
                        // records are committed or discarded together with the polylines.
                        if (objId != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                            if (options.AddXRecordData && !AssignExtendedData(objId, model, element, options))
                                exceptionThrown = true;
                    }
                    trans.Commit();
                }
                catch
                {
                    trans.Abort();
                    exceptionThrown = true;
                }
            }
            if (exceptionThrown)
                return false;
            return true;

        }

        /// <summary>
        /// Draws one MText per record at the record's position, with its text, absolute height and
        /// a rotation converted from the record's bearing. Each text gets an xrecord when asked.
        /// Any failing record makes the result false, but the loop keeps going.
        /// </summary>
        private bool CreateTextString(MxModel model, MxTextString element, ImportOptions options)
        {
            bool exceptionThrown = false;

            // An empty text string counts as success, with nothing drawn.
            if (element.RecordCount == 0)
                return true;

            for (int i = 0; i < element.RecordCount; ++i)
            {
                Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
                // One transaction per record. A record that throws is discarded on its own when
                // the uncommitted transaction is disposed, earlier texts stay committed, and later
                // records are still tried.
                using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)trans.GetObject(
                            db.CurrentSpaceId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

                        Vec3D temp = element.GetAbsCoordinate(i, Gio.OptionsImport.DefaultZ);

                        Autodesk.AutoCAD.DatabaseServices.MText mText = new Autodesk.AutoCAD.DatabaseServices.MText();
                        // The text comes from the record itself, while the position comes from
                        // GetAbsCoordinate with the default Z.
                        mText.Contents = element[i].TextString;
                        mText.Location = new Autodesk.AutoCAD.Geometry.Point3d(temp.X, temp.Y, temp.Z);

                        // Example: a height of -2.5 is drawn as 2.5.
                        double textHeight = element[i].Height;
                        if (textHeight < 0.0)
                            textHeight *= -1.0; // handle the negative text height issue...
                        mText.TextHeight = textHeight;

                        // 57.295779513082320 is 180/π, which turns the radian bearing into
                        // degrees. Subtracting from 450 turns an angle measured clockwise from the
                        // Y axis into one measured counter-clockwise from the X axis, the way
                        // MText rotation is measured. Example: bearing π/2 gives 360°, horizontal
                        // text; bearing 0 gives 450°, the same as 90°, text running up the Y axis.
                        double rotationDegrees = (450.0 - (57.295779513082320 * element[i].CircleBearing));
                        mText.Rotation = Math.PI * rotationDegrees / 180;

                        // Resolved per record, so a string with several records asks for its layer
                        // once for each text.
                        mText.Layer = GetOrCreateLayer(model, element, options);

                        Autodesk.AutoCAD.DatabaseServices.ObjectId objId = btr.AppendEntity(mText);
                        trans.AddNewlyCreatedDBObject(mText, true);

                        trans.Commit();

                        if (objId != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                            if (options.AddXRecordData && !AssignExtendedData(objId, model, element, options))
                                exceptionThrown = true;
                    }
                    catch
                    {
                        exceptionThrown = true;
                    }
                }
            }
            if (exceptionThrown)
                return false;
            return true;
        }

        /// <summary>
        /// Creates a TIN surface named from the options and placed on the element's layer. It then
        /// fills the surface from a point file written to disk or from breakline polylines
        /// generated by the reader, tags it with an xrecord when asked, and rebuilds it.
        /// </summary>
        private bool CreateTriangleString(MxModel model, MxTriangulation element, ImportOptions options, MxReader reader)
        {
            string elementName = element.Name;
            // noname applies to the surface name; the point file name further down reads
            // element.Name directly.
            if (String.IsNullOrEmpty(element.Name)) elementName = "noname";

            string surfaceName = elementName;
            // Example with model "Site" and element "TIN1": PrefixModelName gives "Site [TIN1]",
            // PostfixUniqueNumber gives "TIN1_0001", and both together give "Site [TIN1]_0001".
            // Any other mode keeps "TIN1".
            switch (options.SurfaceNaming)
            {
                case ElementNaming.PrefixModelName:
                    surfaceName = model.Name + " [" + elementName + "]";
                    break;
                case ElementNaming.PostfixUniqueNumber:
                    surfaceName = CreateUniqueSurfaceName(surfaceName);
                    break;
                case ElementNaming.PrefixModelNameAndPostfixUniqueNumber:
                    surfaceName = model.Name + " [" + elementName + "]";
                    surfaceName = CreateUniqueSurfaceName(surfaceName);
                    break;
            }
            // The same layer serves as both the surface layer and its base layer.
            string layerName = GetOrCreateLayer(model, element, options);

            // create the surface
            Autodesk.AECC.Interop.Land.AeccTinCreationData tinCreationData = new Autodesk.AECC.Interop.Land.AeccTinCreationData();
            tinCreationData.Name = surfaceName;
            tinCreationData.Description = model.Name;
            tinCreationData.Style = GetOrCreateSurfaceStyle(options.SurfaceStyleName);
            tinCreationData.Layer = layerName;
            tinCreationData.BaseLayer = layerName;
            // The surface exists from here on. Any later false return leaves it in the drawing
            // without the data that step would have added.
            Autodesk.AECC.Interop.Land.AeccTinSurface surface = Gio.AeccDb.Surfaces.AddTinSurface(tinCreationData);

            // Cases other than PointFiles and Breaklines add no data; the surface is then only
            // tagged and rebuilt.
            switch (options.SurfaceCreation)
            {
                case SurfaceCreationType.PointFiles:
                    {
                        // File name pattern: drawing name without extension, a space, the model
                        // name, then the element name in brackets. Example: drawing Job.dwg, model
                        // Site and element TIN1 give "Job Site[TIN1].txt" in PointFilesPath.
                        string drawingName = Path.GetFileNameWithoutExtension(Path.Combine(Gio.AeccDoc.Path, Gio.AeccDoc.Name));
                        string fileName = Path.Combine(options.PointFilesPath, drawingName + " " + model.Name + "[" + element.Name + "].txt");
                        if (File.Exists(fileName))
                        {
                            // The prompt shows the full path as its message. Answering No returns
                            // false before anything is written.
                            if (MessageBox.Show(fileName, Localizer.GetString("ErrFileOverwriteTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return false;
                        }

                        // create the point file
                        try
                        {
                            using (TextWriter sw = new StreamWriter(fileName))
                            {
                                for (int i = 0; i < element.Points.Count; ++i)
                                {
                                    // Each line holds the point's position in element.Points,
                                    // starting at 0, followed by X, Y and Z in current-culture
                                    // text. Replacing commas with dots gives dot decimals under
                                    // decimal-comma cultures. Example: "3 1234,5 678,25 10"
                                    // becomes "3 1234.5 678.25 10".
                                    string line = String.Format("{0} {1} {2} {3}", i, element.Points[i].X, element.Points[i].Y, element.Points[i].Z).Replace(',', '.');
                                    sw.WriteLine(line);
                                }
                            }
                        }
                        catch
                        {
                            // A write failure returns false; the surface already exists but gets
                            // no point file.
                            return false;
                        }
                        // UseAddPoint is set before the file is attached. The format name passed
                        // names the space-delimited layout written above, and the three flags are
                        // passed as false.
                        surface.DefinitionProperties.UseAddPoint = true;
                        surface.PointFiles.Add(fileName, "PENZ (space delimited)", false, false, false);
                    }
                    break;
                case SurfaceCreationType.Breaklines:
                    {
                        // The reader fills element.BreaklineEdges from the triangulation. If it
                        // reports failure, nothing is drawn and false is returned.
                        if (!reader.GenerateSurfaceBreaklines(element))
                            return false;
                        
                        // One two-vertex polyline per edge, using IndexA and IndexB into
                        // element.Points and tagged with the edge's Reference. The first failed
                        // edge returns false; edges drawn before it stay in the drawing and are
                        // not added to the surface.
                        Autodesk.AutoCAD.DatabaseServices.ObjectId[] breaklineIds = new Autodesk.AutoCAD.DatabaseServices.ObjectId[element.BreaklineEdges.Count];
                        for (int i = 0; i < element.BreaklineEdges.Count; ++i)
                        {
                            Autodesk.AutoCAD.DatabaseServices.ObjectId result = 
                                CreateEdgeBreakline(
                                model, 
                                element, 
                                options, 
                                element.Points[element.BreaklineEdges[i].IndexA], 
                                element.Points[element.BreaklineEdges[i].IndexB],
                                layerName,
                                element.BreaklineEdges[i].Reference);

                            if (result == Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                                return false;
                            else
                                breaklineIds[i] = result;
                        }

                        // All edge polylines are handed to the surface in a single call, once
                        // every one of them has been drawn.
                        if (!AddBreaklinesToSurface(breaklineIds, surface))
                            return false;
                    }
                    break;
                default:
                    break;
            }

            // assign xrecord data
            try
            {
                // The surface's hexadecimal handle is turned into an ObjectId so the
                // transaction-based xrecord code can reach it; a Null id skips tagging.
                Autodesk.AutoCAD.DatabaseServices.ObjectId id = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.
                    Database.GetObjectId(false, new Autodesk.AutoCAD.DatabaseServices.Handle(Convert.ToInt64(surface.Handle, 16)), 0);
                if (id != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                    if (options.AddXRecordData && !AssignExtendedData(id, model, element, options))
                        return false;
            }
            catch
            {
                return false;
            }

            // Rebuild runs last, after the point file or breaklines are attached and the xrecord
            // is written.
            surface.Rebuild();

            return true;
        }

        /// <summary>
        /// Draws one open two-point polyline from coordA to coordB on layerName, which is assigned
        /// directly; CreateTriangleString resolves that layer beforehand. Returns the new ObjectId,
        /// or ObjectId.Null on any failure, including an xrecord failure after the polyline has
        /// already been committed.
        /// </summary>
        private Autodesk.AutoCAD.DatabaseServices.ObjectId CreateEdgeBreakline(MxModel model, MxTriangulation element, ImportOptions options,
            Vec3D coordA, Vec3D coordB, string layerName, string referenceLabel)
        {
            bool exceptionThrown = false;
            Autodesk.AutoCAD.DatabaseServices.ObjectId objId = Autodesk.AutoCAD.DatabaseServices.ObjectId.Null;
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    Autodesk.AutoCAD.Geometry.Point3dCollection vertices = new Autodesk.AutoCAD.Geometry.Point3dCollection();
                    vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(coordA.X, coordA.Y, coordA.Z));
                    vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(coordB.X, coordB.Y, coordB.Z));

                    Autodesk.AutoCAD.DatabaseServices.Polyline3d poly = new Autodesk.AutoCAD.DatabaseServices.Polyline3d(
                        Autodesk.AutoCAD.DatabaseServices.Poly3dType.SimplePoly, vertices, false);

                    poly.Layer = layerName;

                    Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)trans.GetObject(
                        db.CurrentSpaceId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

                    objId = btr.AppendEntity(poly);
                    trans.AddNewlyCreatedDBObject(poly, true);

                    trans.Commit();

                    if (objId != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                        if (options.AddXRecordData && !AssignExtendedData(objId, model, element, options, referenceLabel))
                            exceptionThrown = true;
                }
                catch
                {
                    trans.Abort();
                    exceptionThrown = true;
                }
            }
            if (exceptionThrown)
                return Autodesk.AutoCAD.DatabaseServices.ObjectId.Null;
            return objId;
        }

        /// <summary>
        /// Opens each breakline polyline for read, takes its COM AcadObject wrapper, and passes the
        /// whole array to AddStandardBreakline under the name BreaklineByPoints. Any exception
        /// aborts the transaction and returns false.
        /// </summary>
        private bool AddBreaklinesToSurface(Autodesk.AutoCAD.DatabaseServices.ObjectId[] breaklineIds, Autodesk.AECC.Interop.Land.IAeccTinSurface surface)
        {
            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                try
                {
                    Autodesk.AutoCAD.Interop.Common.AcadObject[] breaklines = new Autodesk.AutoCAD.Interop.Common.AcadObject[breaklineIds.Length];
                    for (int i = 0; i < breaklineIds.Length; ++i)
                    {
                        // Opened ForRead with openErased false, so an erased id throws and ends up
                        // in the catch.
                        Autodesk.AutoCAD.DatabaseServices.DBObject breaklineObj = trans.GetObject(breaklineIds[i], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead, false);
                        breaklines[i] = (breaklineObj as Autodesk.AutoCAD.DatabaseServices.Entity).AcadObject as Autodesk.AutoCAD.Interop.Common.AcadObject;
                    }
                    // add the breakline edges to the surface as 'standard' breaklines
                    // with a midordinate distance of 0.1 units.
                    surface.Breaklines.AddStandardBreakline(breaklines, "BreaklineByPoints", 0.1f);

                    // commit the transaction
                    trans.Commit();
                }
                catch
                {
                    trans.Abort();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Scales (x, y) to unit length: (3, 4) gives (0.6, 0.8). A zero vector divides 0 by 0 and
        /// gives NaN components.
        /// </summary>
        private double[] NormalizeVector2(double x, double y)
        {
            double x2 = x * x;
            double y2 = y * y;

            double vecLength = Math.Sqrt(x2 + y2);
            double[] result = { x / vecLength, y / vecLength };
            return result;
        }

        /// <summary>
        /// Finds the point halfway along a circular arc, for use as the pass-through point of
        /// AddFixedCurve1. The centre lies one radius from the start, perpendicular to the start
        /// bearing; the midpoint lies one radius from the centre along the bisector of the
        /// centre-to-start and centre-to-end directions. The bisector is reversed for arcs longer
        /// than a semicircle. Z of the result is 0.
        /// </summary>
        private double[] CalculateMidPoint(double[] startPoint, double[] endPoint, double startBearing, double endBearing, double startChainage, double endChainage, double radius)
        {
            // Bearings arrive in radians; multiplying by 180/π gives the degrees used for the
            // offset and the half-turn test.
            double startBearingDeg = 57.295779513082320 * startBearing;
            double endBearingDeg = 57.295779513082320 * endBearing;

            double arcRadius = Math.Abs(radius);
            double offsetBearing;
            // Positive radius puts the centre 90 degrees clockwise of the start bearing, and
            // negative puts it counter-clockwise. The offset bearing is in radians.
            if (radius > 0.0)
            {
                offsetBearing = (Math.PI * (startBearingDeg + 90.0) / 180);
            }
            else
            {
                offsetBearing = (Math.PI * (startBearingDeg - 90.0) / 180);
            }

            bool invert = false;
            // An arc whose chainage difference exceeds π·r spans more than a semicircle, and the
            // short-way bisector then points away from it, so invert flips it below. Rounding both
            // values to 6 decimals keeps an exact semicircle from counting as longer.
            double chainageDif = Math.Abs(Math.Round((endChainage - startChainage), 6));
            double maxChainageDif = Math.Round(Math.PI * arcRadius, 6);
            if (chainageDif > maxChainageDif)
                invert = true;

            double[] offsetNormalized = NormalizeVector2(Math.Sin(offsetBearing), Math.Cos(offsetBearing));
            // The centre is one radius from the start along the offset direction. x uses sin and y
            // uses cos, so bearings are read clockwise from the Y axis.
            double[] centerPoint = { startPoint[0] + (arcRadius * offsetNormalized[0]), startPoint[1] + (arcRadius * offsetNormalized[1]) };
            // Unit vector from the centre to the end point.
            double[] bisectorVector = NormalizeVector2(endPoint[0] - centerPoint[0], endPoint[1] - centerPoint[1]);
            double[] bisectorBearingVector = new double[2];

            // When the start and end bearings differ by exactly 180° after rounding, the arc is a
            // semicircle and the two radius directions cancel. The midpoint is then taken one
            // radius from the centre along the start bearing. Example: start (0,0) heading north,
            // radius 10, end (20,0): centre (10,0), midpoint (10,10).
            if (Math.Abs(Math.Round(startBearingDeg,6) - Math.Round(endBearingDeg,6)) == 180.0)
            {
                bisectorBearingVector[0] = Math.Sin(startBearing);
                bisectorBearingVector[1] = Math.Cos(startBearing);
            }
            else
            {
                // Adding the centre-to-start unit vector (the negated offset) and the
                // centre-to-end unit vector gives the bisecting direction. Example: start (0,0)
                // heading north, radius 10, end (10,10): centre (10,0), sum (-1,1), unit
                // (-0.7071,0.7071), midpoint (2.929,7.071), which lies 10 from the centre.
                double x = (-offsetNormalized[0]) + bisectorVector[0];
                double y = (-offsetNormalized[1]) + bisectorVector[1];
                // A zero sum means the two radius directions are opposite even though the rounded
                // bearings were not exactly 180° apart. The offset's components are then used
                // swapped as the direction.
                if (Math.Sqrt((x * x) + (y * y)) == 0.0)
                {
                    // swap points
                    x = offsetNormalized[1];
                    y = offsetNormalized[0];
                }
                bisectorBearingVector = NormalizeVector2(x, y);
            }
            // For arcs longer than a semicircle the bisector is reversed, so the point lands on
            // the long way round.
            if (invert)
            {
                bisectorBearingVector[0] *= -1.0;
                bisectorBearingVector[1] *= -1.0;
            }

            double[] result = { centerPoint[0] + (arcRadius * bisectorBearingVector[0]), centerPoint[1] + (arcRadius * bisectorBearingVector[1]), 0.0 };
            return result;
        }

        /// <summary>
        /// Finds where the start tangent line and the end tangent line cross, for use as a spiral's
        /// intersection point. Each bearing becomes the direction (sin, cos), and a second point is
        /// placed searchLength along it. Each line is written as y = slope·x + offset, and the two
        /// are solved for the crossing.
        /// </summary>
        private double[] CalculatePointOfIntersection(double[] startPoint, double[] endPoint, double startBearing, double endBearing, double searchLength)
        {
            // make sure this is in radians!
            double[] startVector = { Math.Sin(startBearing), Math.Cos(startBearing) };
            double[] searchStart = { (startVector[0] * searchLength) + startPoint[0], (startVector[1] * searchLength) + startPoint[1] };

            // make sure this is in radians!
            double[] endVector = { Math.Sin(endBearing), Math.Cos(endBearing) };
            double[] searchEnd = { (endVector[0] * searchLength) + endPoint[0], (endVector[1] * searchLength) + endPoint[1] };

            // The slopes reduce to cos/sin of each bearing, so searchLength affects the result
            // only through rounding. Example: start (0,0) at 45° gives slope 1 and offset 0; end
            // (10,0) at 135° gives slope -1 and offset 10; the crossing is (5,5).
            double slopeStart = (searchStart[1] - startPoint[1]) / (searchStart[0] - startPoint[0]);
            double slopeEnd = (searchEnd[1] - endPoint[1]) / (searchEnd[0] - endPoint[0]);
            double offsetStart = startPoint[1] - (slopeStart * startPoint[0]);
            double offsetEnd = endPoint[1] - (slopeEnd * endPoint[0]);
            // A bearing of exactly 0 or π makes the x difference zero and the slope infinite, and
            // parallel bearings make this denominator zero. In both cases the coordinates are not
            // finite.
            double resultX = -(offsetStart - offsetEnd) / (slopeStart - slopeEnd);
            double resultY = offsetStart + (slopeStart * resultX);

            double[] result = { resultX, resultY, 0.0 };
            return result;
        }

        /// <summary>
        /// Tells which side of the start-to-end chord the intersection point lies on. bearingAngle
        /// is the chord's angle from the X axis, and facingDir is the part of start-to-intersection
        /// perpendicular to the chord, positive on the left. Example: start (0,0), end (10,0),
        /// intersection (5,5) gives 5, so true; (5,-5) gives false, and a point on the chord gives
        /// false.
        /// </summary>
        private Boolean GetCurveDirection(double[] startPoint, double[] endPoint, double[] intersectPoint)
        {
            double bearingAngle = Math.Atan2(endPoint[1] - startPoint[1], endPoint[0] - startPoint[0]);
            double[] intersectVector = new double[2];
            intersectVector[0] = intersectPoint[0] - startPoint[0];
            intersectVector[1] = intersectPoint[1] - startPoint[1];
            double facingDir = (intersectVector[0] * Math.Sin(-bearingAngle)) + (intersectVector[1] * Math.Cos(-bearingAngle));
            if (facingDir > 0.0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the index of the next record whose type is not Undefined, or the last index when
        /// every later record is Undefined. It returns -1 only when the current record is already
        /// the last one. Example: [Line, Undefined, Curve, Undefined] gives 2 from 0, 3 from 2, and
        /// -1 from 3.
        /// </summary>
        private int GetNextAlignmentRecord(int indexOfCurrentRecord, List<MxAlignmentEntityType> entityTypes)
        {
            int nextIndex = indexOfCurrentRecord + 1;
            if (nextIndex > entityTypes.Count - 1)
                return -1;
            for (int i = nextIndex; i < entityTypes.Count; ++i)
            {
                if (entityTypes[i] != MxAlignmentEntityType.Undefined)
                    return i;
            }
            return entityTypes.Count - 1;
        }

        /// <summary>
        /// Builds a fixed alignment from a geometry string. It picks a site or none, creates the
        /// alignment with styles found by name, sets its reference station, then walks the records
        /// adding a fixed line, curve or spiral from each defining record to the next. Later
        /// entities start where the previous one ended, and curves and spirals attach to it by id.
        /// A profile follows when the records carry vertical data; exceptions report the model and
        /// element and return false.
        /// </summary>
        private bool CreateFixedAlignment(MxModel model, MxGeometryString element, ImportOptions options)
        {
            Autodesk.AECC.Interop.Land.IAeccAlignment alignment;

            string elementName = element.Name;
            if (String.IsNullOrEmpty(element.Name)) elementName = "noname";

            string layerName = GetOrCreateLayer(model, element, options);

            MxGeometryString.Record[] records = element.GetAllRecords();
            List<MxAlignmentEntityType> alignmentTypes = element.GetAlignmentEntityTypesList();

            // An empty site name sends the alignment to the siteless collection. Siteless, and any
            // mode not listed, leaves it empty.
            string siteName = "";
            switch (options.SiteAssignment)
            {
                case SiteAssignments.PrefixModelNamePostfix:
                    siteName = options.SitePrefix + model.Name + options.SitePostfix;
                    break;
                case SiteAssignments.Assignment:
                    siteName = options.SiteToAssign;
                    break;
                case SiteAssignments.Siteless:
                    break;
            }

            // Clothoid by default, replaced by the option's choice. This type applies to generic
            // Spiral records; records tagged with a specific spiral kind override it in the loop.
            Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType spiral = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralClothoid;
            switch (options.AlignmentSpiralType)
            {
                case AlignmentSpiralTypes.BiQuadratic:
                    spiral = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralBiQuadratic;
                    break;
                case AlignmentSpiralTypes.Bloss:
                    spiral = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralBloss;
                    break;
                case AlignmentSpiralTypes.Clothoid:
                    spiral = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralClothoid;
                    break;
                case AlignmentSpiralTypes.CubicParabola:
                    spiral = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralCubicParabola;
                    break;
                case AlignmentSpiralTypes.JapCubic:
                    spiral = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralJapCubic;
                    break;
                case AlignmentSpiralTypes.SineHalfWave:
                    spiral = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralSineHalfWave;
                    break;
                case AlignmentSpiralTypes.Sinusoidal:
                    spiral = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralSinusoidal;
                    break;
            }

            try
            {
                // Styles are looked up by name, with index 0 as the fallback for unknown names.
                if (String.IsNullOrEmpty(siteName))
                    alignment = Gio.AeccDoc.AlignmentsSiteless.Add(
                        elementName,
                        layerName,
                        Gio.AeccDoc.AlignmentStyles[GetAlignmentStyleIndex(options.AlignmentStyleName)],
                        Gio.AeccDoc.AlignmentLabelStyleSets[GetAlignmentLabelStyleIndex(options.AlignmentLabelStyleName)]);
                else
                    alignment = GetOrCreateSite(siteName).Alignments.Add(
                        elementName,
                        layerName,
                        Gio.AeccDoc.AlignmentStyles[GetAlignmentStyleIndex(options.AlignmentStyleName)],
                        Gio.AeccDoc.AlignmentLabelStyleSets[GetAlignmentLabelStyleIndex(options.AlignmentLabelStyleName)]);

                // Alignment stationing starts at the first record's chainage. An empty record
                // array throws here, and the catch reports it as an alignment error.
                alignment.ReferencePointStation = records[0].Chainage;

                int nextRecord = 0;
                // entity stays null until the first entity is added, which lets the first entity
                // start at its own record's coordinate. id holds the previous entity's id, passed
                // to the curve and spiral add calls; it starts at 0.
                Autodesk.AECC.Interop.Land.IAeccAlignmentEntity entity = null;
                int id = 0;
                // Carries the previous entity's end easting and northing. Only X and Y are
                // overwritten; Z stays at the default.
                double[] previousEndingPoint = { 0.0, 0.0, Gio.OptionsImport.DefaultZ };
                for (int i = 0; i < records.Length; ++i)
                {
                    // alignmentTypes runs parallel to records. Records of any type not listed,
                    // such as Undefined, add nothing themselves.
                    switch (alignmentTypes[i])
                    {
                        case MxAlignmentEntityType.Line:
                            // Skips Undefined records to find this entity's end record; the last
                            // record ends the last entity. Only a last record that starts an
                            // entity gets -1, and reading at -1 throws: the exception is caught
                            // below, the alignment exception is reported, and false is returned.
                            nextRecord = GetNextAlignmentRecord(i, alignmentTypes);
                            double[] startingPoint = element.GetAbsCoordinateAsArray(i, Gio.OptionsImport.DefaultZ);
                            double[] endingPoint = element.GetAbsCoordinateAsArray(nextRecord, Gio.OptionsImport.DefaultZ);
                            // After the first entity, the start is moved onto the previous
                            // entity's computed end, so entities join exactly even where the
                            // record coordinate differs slightly.
                            if (entity != null)
                            {
                                startingPoint[0] = previousEndingPoint[0];
                                startingPoint[1] = previousEndingPoint[1];
                            }
                            // AddFixedLine1 takes only the two points, with no previous id.
                            entity = alignment.Entities.AddFixedLine1(startingPoint, endingPoint);
                            id = entity.Id;
                            Autodesk.AECC.Interop.Land.IAeccAlignmentTangent aeccTangent = entity as Autodesk.AECC.Interop.Land.IAeccAlignmentTangent;
                            // The tangent's computed end becomes the start of the next entity.
                            previousEndingPoint[0] = aeccTangent.EndEasting;
                            previousEndingPoint[1] = aeccTangent.EndNorthing;
                            break;
                        case MxAlignmentEntityType.Curve:
                            nextRecord = GetNextAlignmentRecord(i, alignmentTypes);
                            double[] startingPointCurve = element.GetAbsCoordinateAsArray(i, Gio.OptionsImport.DefaultZ);
                            double[] endingPointCurve = element.GetAbsCoordinateAsArray(nextRecord, Gio.OptionsImport.DefaultZ);
                            if (entity != null)
                            {
                                startingPointCurve[0] = previousEndingPoint[0];
                                startingPointCurve[1] = previousEndingPoint[1];
                            }
                            // The bearings of this record and the next, both chainages and this
                            // record's signed radius drive CalculateMidPoint; the sign of the
                            // radius picks the side of the centre.
                            double startBearingCurve = records[i].TangentalBearing;
                            double endBearingCurve = records[nextRecord].TangentalBearing;
                            double[] intersectPointCurve = CalculateMidPoint(startingPointCurve, endingPointCurve, startBearingCurve, endBearingCurve, records[i].Chainage, records[nextRecord].Chainage, records[i].Radius);
                            // A fixed curve through three points (start, arc midpoint and end),
                            // attached after the entity with the previous id.
                            entity = alignment.Entities.AddFixedCurve1(id, startingPointCurve, intersectPointCurve, endingPointCurve);
                            id = entity.Id;
                            Autodesk.AECC.Interop.Land.IAeccAlignmentArc aeccArc = entity as Autodesk.AECC.Interop.Land.IAeccAlignmentArc;
                            previousEndingPoint[0] = aeccArc.EndEasting;
                            previousEndingPoint[1] = aeccArc.EndNorthing;
                            break;
                        case MxAlignmentEntityType.Spiral:
                        case MxAlignmentEntityType.Clothoid:
                        case MxAlignmentEntityType.Bloss:
                        case MxAlignmentEntityType.CubicParabola:
                        case MxAlignmentEntityType.BiQuadratic:
                        case MxAlignmentEntityType.Sine:
                            nextRecord = GetNextAlignmentRecord(i, alignmentTypes);
                            double[] startingPointSpiral = element.GetAbsCoordinateAsArray(i, Gio.OptionsImport.DefaultZ);
                            double[] endingPointSpiral = element.GetAbsCoordinateAsArray(nextRecord, Gio.OptionsImport.DefaultZ);
                            if (entity != null)
                            {
                                startingPointSpiral[0] = previousEndingPoint[0];
                                startingPointSpiral[1] = previousEndingPoint[1];
                            }
                            double startBearingSpiral = records[i].TangentalBearing;
                            double endBearingSpiral = records[nextRecord].TangentalBearing;
                            // Tangent intersection from the two bearings, searching 100000 along
                            // each.
                            double[] intersectPointSpiral = CalculatePointOfIntersection(startingPointSpiral, endingPointSpiral, startBearingSpiral, endBearingSpiral, 100000);
                            // Generic Spiral records keep the type chosen in the options; Sine
                            // maps to the sine half-wave type.
                            Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType spiralType = spiral;
                            switch (alignmentTypes[i])
                            {
                                case MxAlignmentEntityType.Clothoid:
                                    spiralType = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralClothoid;
                                    break;
                                case MxAlignmentEntityType.Bloss:
                                    spiralType = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralBloss;
                                    break;
                                case MxAlignmentEntityType.CubicParabola:
                                    spiralType = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralCubicParabola;
                                    break;
                                case MxAlignmentEntityType.BiQuadratic:
                                    spiralType = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralBiQuadratic;
                                    break;
                                case MxAlignmentEntityType.Sine:
                                    spiralType = Autodesk.AECC.Interop.Land.AeccAlignmentSpiralType.aeccAlignmentSpiralSineHalfWave;
                                    break;
                            }
                            double startRadius = records[i].Radius;
                            double endRadius = records[nextRecord].Radius;
                            // Radii at or above 999999.90 are treated as infinite. Otherwise, when
                            // the two radii have opposite signs, the one with the larger magnitude
                            // becomes infinite. Example: start -500 and end 300 give start ∞ and
                            // end 300. Equal magnitudes with opposite signs stay unchanged, and
                            // radii with the same sign are kept as read.
                            if ((startRadius >= 999999.90) || (endRadius >= 999999.90))
                            {
                                // an infinite radius spiral. Join it on the arc that has the infinite radius...
                                if (startRadius >= 999999.90)
                                    startRadius = double.PositiveInfinity;
                                if (endRadius >= 999999.90)
                                    endRadius = double.PositiveInfinity;
                            }
                            else
                            {
                                bool startRadiusIsInverted = false;
                                bool endRadiusIsInverted = false;
                                if (startRadius < 0.0) startRadiusIsInverted = true;
                                if (endRadius < 0.0) endRadiusIsInverted = true;
                                if (startRadiusIsInverted != endRadiusIsInverted)
                                {
                                    if (Math.Abs(startRadius) > Math.Abs(endRadius))
                                        startRadius = double.PositiveInfinity;
                                    else if (Math.Abs(endRadius) > Math.Abs(startRadius))
                                        endRadius = double.PositiveInfinity;
                                }
                            }

                            // arcDir is true when the tangent intersection lies left of the chord.
                            // It is passed to AddFixedSpiral2 as the direction flag.
                            Boolean arcDir = GetCurveDirection(startingPointSpiral, endingPointSpiral, intersectPointSpiral);
                            // Spiral length is the absolute chainage difference: chainages 1250.0
                            // and 1310.5 give 60.5.
                            double length = Math.Abs(records[nextRecord].Chainage - records[i].Chainage);
                            // Radii go in as magnitudes, and infinity stays infinity. The spiral
                            // attaches to the previous entity by id and is given its start point
                            // and the intersection point, not the end point.
                            entity = alignment.Entities.AddFixedSpiral2(
                                id,
                                startingPointSpiral,
                                intersectPointSpiral,
                                Math.Abs(startRadius),
                                Math.Abs(endRadius),
                                length,
                                arcDir,
                                spiralType);
                            id = entity.Id;
                            Autodesk.AECC.Interop.Land.IAeccAlignmentSpiral aeccSpiral = entity as Autodesk.AECC.Interop.Land.IAeccAlignmentSpiral;
                            previousEndingPoint[0] = aeccSpiral.EndEasting;
                            previousEndingPoint[1] = aeccSpiral.EndNorthing;
                            break;
                    }
                }

                // assign xrecord data
                Autodesk.AutoCAD.DatabaseServices.ObjectId alignId = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.
                    Database.GetObjectId(false, new Autodesk.AutoCAD.DatabaseServices.Handle(Convert.ToInt64(alignment.Handle, 16)), 0);
                if (alignId != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                    if (options.AddXRecordData && !AssignExtendedData(alignId, model, element, options))
                        return false;
            }
            catch
            {
                // Any exception while building stops the alignment, reports the model and element
                // names, and returns false. Entities already added stay on the alignment.
                Gio.ActiveEditor.WriteMessage(String.Format(Localizer.GetString("ErrAlignmentException") + "\n", model.Name, elementName));
                return false;
            }

            // A profile is built only when some record carries a vertical type other than
            // Undefined, Grade or Station. A string made only of grades and stations gets no
            // profile.
            bool hasProfile = false;
            List<MxProfileEntityType> profileTypes = element.GetProfileEntityTypesList();
            for (int i = 0; i < profileTypes.Count; ++i)
            {
                if ((profileTypes[i] != MxProfileEntityType.Undefined) &&
                    (profileTypes[i] != MxProfileEntityType.Grade) &&
                    (profileTypes[i] != MxProfileEntityType.Station))
                {
                    hasProfile = true;
                }
            }

            if (hasProfile)
                return CreateAlignmentProfile(model, element, options, alignment, layerName, elementName);
            else
                return true;
        }

        /// <summary>
        /// Returns a point whose X is 100 units past the right edge of the furthest profile view in
        /// any site or siteless alignment, with Y and Z at 0. Example: views reaching X 250 and 480
        /// give (580, 0, 0); no views at all give (100, 0, 0).
        /// </summary>
        private double[] GetOriginForNextProfileView()
        {
            double[] result = new double[3] { 0, 0, 0 };
            for (int i = 0; i < Gio.AeccDoc.Sites.Count; ++i)
            {
                Autodesk.AECC.Interop.Land.IAeccSite site = Gio.AeccDoc.Sites.Item(i);
                for (int j = 0; j < site.Alignments.Count; ++j)
                {
                    Autodesk.AECC.Interop.Land.IAeccAlignment align = site.Alignments.Item(j);
                    for (int k = 0; k < align.ProfileViews.Count; ++k)
                    {
                        object min, max;
                        align.ProfileViews.Item(k).GetBoundingBox(out min, out max);
                        // GetBoundingBox returns the corners as objects. The max corner is cast to
                        // a double array, and only its X is compared.
                        double[] maxExt = max as double[];
                        if (result[0] < maxExt[0])
                            result[0] = maxExt[0];
                    }
                }
            }
            for (int j = 0; j < Gio.AeccDoc.AlignmentsSiteless.Count; ++j)
            {
                Autodesk.AECC.Interop.Land.IAeccAlignment align = Gio.AeccDoc.AlignmentsSiteless.Item(j);
                for (int k = 0; k < align.ProfileViews.Count; ++k)
                {
                    object min, max;
                    align.ProfileViews.Item(k).GetBoundingBox(out min, out max);
                    double[] maxExt = max as double[];
                    if (result[0] < maxExt[0])
                        result[0] = maxExt[0];
                }
            }
            result[0] = result[0] + 100;
            return result;
        }

        /// <summary>
        /// Same stepping as GetNextAlignmentRecord, but Grade and Station are skipped as well as
        /// Undefined. Example: [Tangent, Grade, Station, Parabola, Undefined] gives 3 from 0, 4
        /// (the last index) from 3, and -1 from 4.
        /// </summary>
        private int GetNextProfileRecord(int indexOfCurrentRecord, List<MxProfileEntityType> entityTypes)
        {
            int nextIndex = indexOfCurrentRecord + 1;
            if (nextIndex > entityTypes.Count - 1)
                return -1;
            for (int i = nextIndex; i < entityTypes.Count; ++i)
            {
                if ((entityTypes[i] != MxProfileEntityType.Undefined) &&
                    (entityTypes[i] != MxProfileEntityType.Grade) &&
                    (entityTypes[i] != MxProfileEntityType.Station))
                    return i;
            }
            return entityTypes.Count - 1;
        }

        /// <summary>
        /// Builds the vertical design for an alignment: a profile view and a finished-ground
        /// profile, both named after the element and placed on its layer. It then walks the
        /// records, adding fixed tangents and symmetric parabolas between successive defining
        /// records. Each profile point is (chainage, record Z), clamped to the alignment's station
        /// range. The view is remembered for repositioning, both objects get xrecords when asked,
        /// and an exception reports the record index reached and returns false.
        /// </summary>
        private bool CreateAlignmentProfile(MxModel model, MxGeometryString element, ImportOptions options,
            Autodesk.AECC.Interop.Land.IAeccAlignment alignment, string layerName, string elementName)
        {
            // Declared before the try so the catch can report the index of the record being
            // processed.
            int i = 0;
            MxGeometryString.Record[] records = element.GetAllRecords();
            List<MxProfileEntityType> profileTypes = element.GetProfileEntityTypesList();

            try
            {
                object min, max;
                alignment.GetBoundingBox(out min, out max);
                double[] minExt = min as double[];


                // Placed at the alignment's bounding-box minimum for now; RepositionProfileViews
                // moves it later.
                Autodesk.AECC.Interop.Land.IAeccProfileView profileView = alignment.ProfileViews.Add(elementName, layerName, minExt, Gio.AeccDoc.ProfileViewStyles[GetProfileViewStyleIndex(options.ProfileViewStyleName)],
                    Gio.AeccDoc.LandProfileStyles[GetProfileStyleIndex(options.ProfileStyleName)]);

                // The profile takes its style by name, while the view above takes style objects
                // looked up by index.
                Autodesk.AECC.Interop.Land.IAeccProfile profile = alignment.Profiles.Add(elementName, Autodesk.AECC.Interop.Land.AeccProfileType.aeccFinishedGround, options.ProfileStyleName);

                profile.Layer = layerName;

                // Added before any entity is built, so a view whose profile later fails is still
                // repositioned.
                profileViews.Add(profileView);

                int nextRecord = 0;
                // profileTypes runs parallel to records.
                for (i = 0; i < records.Length; ++i)
                {
                    switch (profileTypes[i])
                    {
                        case MxProfileEntityType.Tangent:
                        case MxProfileEntityType.Straight:
                            nextRecord = GetNextProfileRecord(i, profileTypes);
                            // Only the last record gets -1: it ends the profile and starts
                            // nothing, so it is skipped.
                            if (nextRecord == -1)
                                continue;
                            // Profile points are (station, elevation): the record's chainage and
                            // the Z of its vector.
                            double[] tangentStart = { records[i].Chainage, records[i].Vector.Z };
                            double[] tangentEnd = { records[nextRecord].Chainage, records[nextRecord].Vector.Z };
                            // Tangents whose ends have the same station to 6 decimals are skipped
                            // rather than added with zero length.
                            if (Math.Round(tangentStart[0], 6) == Math.Round(tangentEnd[0], 6))
                                continue;
                            // Ends outside the alignment are pulled to its starting or ending
                            // station. Example: on an alignment from 0 to 1500, a tangent from
                            // 1480 to 1520 becomes 1480 to 1500.
                            if (tangentStart[0] < alignment.StartingStation)
                                tangentStart[0] = alignment.StartingStation;
                            if (tangentEnd[0] > alignment.EndingStation)
                                tangentEnd[0] = alignment.EndingStation;
                            profile.Entities.AddFixedTangent(tangentStart, tangentEnd);
                            break;
                        case MxProfileEntityType.Parabola:
                        case MxProfileEntityType.Arc:
                            nextRecord = GetNextProfileRecord(i, profileTypes);
                            if (nextRecord != -1)
                            {
                                // create the parabola
                                double[] parabolaStart = { records[i].Chainage, records[i].Vector.Z };
                                double[] parabolaEnd = { records[nextRecord].Chainage, records[nextRecord].Vector.Z };
                                // Same zero-length skip and station clamping as for tangents.
                                if (Math.Round(parabolaStart[0], 6) != Math.Round(parabolaEnd[0], 6))
                                {
                                    if (parabolaStart[0] < alignment.StartingStation)
                                        parabolaStart[0] = alignment.StartingStation;
                                    if (parabolaEnd[0] > alignment.EndingStation)
                                        parabolaEnd[0] = alignment.EndingStation;

                                    // The radius is 10000 divided by the record's Mvalue, and its
                                    // sign picks the curve type. Example: Mvalue 2.5 gives 4000, a
                                    // sag; Mvalue -4 gives -2500, a crest passed as 2500; Mvalue 0
                                    // leaves the radius at 0 and the type at sag.
                                    double parabolaRadius = 0.0;
                                    if (records[i].Mvalue != 0.0)
                                        parabolaRadius = 10000.0 / records[i].Mvalue;
                                    Autodesk.AECC.Interop.Land.AeccProfileVerticalCurveType curveType = Autodesk.AECC.Interop.Land.AeccProfileVerticalCurveType.aeccSag;
                                    if (parabolaRadius < 0.0)
                                        curveType = Autodesk.AECC.Interop.Land.AeccProfileVerticalCurveType.aeccCrest;
                                    profile.Entities.AddFixedSymmetricParabolaByTwoPointsAndRadius(
                                        parabolaStart,
                                        parabolaEnd,
                                        curveType,
                                        Math.Abs(parabolaRadius));

                                }
                            }
                            break;
                    }
                }

                // assign xrecord data
                Autodesk.AutoCAD.DatabaseServices.ObjectId id1 = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.
                    Database.GetObjectId(false, new Autodesk.AutoCAD.DatabaseServices.Handle(Convert.ToInt64(profileView.Handle, 16)), 0);
                if (id1 != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                    if (options.AddXRecordData && !AssignExtendedData(id1, model, element, options))
                        return false;

                // assign xrecord data
                Autodesk.AutoCAD.DatabaseServices.ObjectId id2 = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.
                    Database.GetObjectId(false, new Autodesk.AutoCAD.DatabaseServices.Handle(Convert.ToInt64(profile.Handle, 16)), 0);
                if (id2 != Autodesk.AutoCAD.DatabaseServices.ObjectId.Null)
                    if (options.AddXRecordData && !AssignExtendedData(id2, model, element, options))
                        return false;
            }
            catch
            {
                // The message receives the model name, the element name and the index of the
                // record reached.
                Gio.ActiveEditor.WriteMessage(String.Format(Localizer.GetString("ErrProfileException") + "\n", model.Name, elementName, i));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the drawing extents from the ExtMin and ExtMax system variables and stacks the
        /// collected profile views in a column to the right of them. Only views created through
        /// this instance are in the list, so call it after every element has been imported.
        /// </summary>
        public void RepositionProfileViews()
        {
            double[] scenePointMin = Gio.AeccDoc.GetVariable("ExtMin") as double[];
            double[] scenePointMax = Gio.AeccDoc.GetVariable("ExtMax") as double[];

            RepositionProfileViewsTall(scenePointMin, scenePointMax);
        }
        
        /// <summary>
        /// Lays the views out in a row above the extents. The first view's lower-left corner goes
        /// to (minX, maxY + 200), and each next view starts 150 units past the previous view's
        /// width. Example: extents (0,0) to (1000,800) and views 400 and 300 wide give lower-left
        /// corners at (0,1000) and (550,1000).
        /// </summary>
        private void RepositionProfileViewsWide(double[] minScene, double[] maxScene)
        {
            double originX = minScene[0];
            double[] offset = {originX, maxScene[1] + 200, 0.0 };

            for (int i = 0; i < profileViews.Count; ++i)
            {
                object min, max;
                profileViews[i].GetBoundingBox(out min, out max);
                double[] minExt = min as double[];
                double[] maxExt = max as double[];

                double[] minPoint = new double[3] { minExt[0], minExt[1], 0 };

                // Move shifts the view by the vector from minPoint to offset, so the chosen corner
                // lands exactly on offset.
                profileViews[i].Move(minPoint, offset);
                
                originX += ((maxExt[0] - minExt[0]) + 150);
                offset[0] = originX;
            }
        }

        /// <summary>
        /// Lays the views out in a column right of the extents. The first view's upper-left corner
        /// goes to (maxX + 200, maxY), and each next view starts 150 below the previous view's
        /// bottom. Example: extents max (1000,800) and views 300 and 200 tall give upper-left
        /// corners at (1200,800) and (1200,350).
        /// </summary>
        private void RepositionProfileViewsTall(double[] minScene, double[] maxScene)
        {
            double originY = maxScene[1];
            double[] offset = { maxScene[0] + 200, originY, 0.0 };

            for (int i = 0; i < profileViews.Count; ++i)
            {
                object min, max;
                profileViews[i].GetBoundingBox(out min, out max);
                double[] minExt = min as double[];
                double[] maxExt = max as double[];

                // Upper-left corner of the view, with Z flattened to 0.
                double[] minPoint = new double[3] { minExt[0], maxExt[1], 0 };

                profileViews[i].Move(minPoint, offset);

                originY -= ((maxExt[1] - minExt[1]) + 150);
                offset[1] = originY;
            }
        }

        /// <summary>
        /// Draws an open 3D polyline through three points on the named layer, resolved through
        /// GetOrCreateLayer, in its own transaction. Returns false on any exception.
        /// </summary>
        private bool DebugAddPolylineForPOI(double[] pt1, double[] pt2, double[] pt3, string layerName)
        {
            bool exceptionThrown = false;
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Polyline3d goes from one vertex to the next, creating line segments.
                    Autodesk.AutoCAD.Geometry.Point3dCollection vertices = new Autodesk.AutoCAD.Geometry.Point3dCollection();
                    vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(pt1[0], pt1[1], pt1[2]));
                    vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(pt2[0], pt2[1], pt2[2]));
                    vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(pt3[0], pt3[1], pt3[2]));

                    Autodesk.AutoCAD.DatabaseServices.Polyline3d poly = new Autodesk.AutoCAD.DatabaseServices.Polyline3d(
                        Autodesk.AutoCAD.DatabaseServices.Poly3dType.SimplePoly, vertices, false);

                    poly.Layer = GetOrCreateLayer(layerName);

                    Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)trans.GetObject(
                        db.CurrentSpaceId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

                    btr.AppendEntity(poly);
                    trans.AddNewlyCreatedDBObject(poly, true);

                    trans.Commit();
                }
                catch
                {
                    trans.Abort();
                    exceptionThrown = true;
                }
            }
            if (exceptionThrown)
                return false;
            return true;
        }

        /// <summary>
        /// Draws a closed rectangle at Z 0 from the two corners of a box, on the current layer
        /// since none is set. Four vertices with the closed flag give the fourth side back to the
        /// start.
        /// </summary>
        private bool DebugAddPolylineForSceneBoundary(double[] min, double[] max)
        {
            bool exceptionThrown = false;
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Polyline3d goes from one vertex to the next, creating line segments.
                    Autodesk.AutoCAD.Geometry.Point3dCollection vertices = new Autodesk.AutoCAD.Geometry.Point3dCollection();
                    vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(min[0], min[1], 0));
                    vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(min[0], max[1], 0));
                    vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(max[0], max[1], 0));
                    vertices.Add(new Autodesk.AutoCAD.Geometry.Point3d(max[0], min[1], 0));

                    Autodesk.AutoCAD.DatabaseServices.Polyline3d poly = new Autodesk.AutoCAD.DatabaseServices.Polyline3d(
                        Autodesk.AutoCAD.DatabaseServices.Poly3dType.SimplePoly, vertices, true);

                    Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)trans.GetObject(
                        db.CurrentSpaceId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

                    btr.AppendEntity(poly);
                    trans.AddNewlyCreatedDBObject(poly, true);

                    trans.Commit();
                }
                catch
                {
                    trans.Abort();
                    exceptionThrown = true;
                }
            }
            if (exceptionThrown)
                return false;
            return true;

        }
    }
}
