// Stand-in for the civil COM interop: the declarations the add-in calls beyond those in
// src/AECC/Interop/Land. Guids are the stand-in's own; only the called members are declared.
namespace Autodesk.AECC.Interop.Land
{
    using System.Runtime.InteropServices;
    using Autodesk.AutoCAD.Interop;
    using Autodesk.AutoCAD.Interop.Common;

    [ComImport, Guid("E932F001-0082-4186-8DF9-3D5372B7DC57")]
    public interface IAeccEntity { }

    [ComImport, Guid("E932F002-0082-4186-8DF9-3D5372B7DC57")]
    public interface IAeccStyle { }

    [ComImport, Guid("E932F003-0082-4186-8DF9-3D5372B7DC57")]
    public interface IAeccGraph { }

    [ComImport, Guid("E932F004-0082-4186-8DF9-3D5372B7DC57")]
    public interface IAeccAlignmentCurve : IAeccAlignmentEntity { }

    [ComImport, Guid("E932F005-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccApplication
    {
        AeccDocument ActiveDocument { get; }
    }

    [ComImport, Guid("E932F006-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccDocument : AcadDocument
    {
        AeccDatabase Database { get; }
        AeccSites Sites { get; }
        AeccAlignments AlignmentsSiteless { get; }
        AeccSurfaces Surfaces { get; }
        AeccSurfaceStyles SurfaceStyles { get; }
        AeccPointStyles PointStyles { get; }
        AeccLabelStyles PointLabelStyles { get; }
        AeccAlignmentStyles AlignmentStyles { get; }
        AeccAlignmentLabelStyleSets AlignmentLabelStyleSets { get; }
        AeccProfileStyles LandProfileStyles { get; }
        AeccProfileViewStyles ProfileViewStyles { get; }
    }

    [ComImport, Guid("E932F007-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccDatabase
    {
        AeccPoints Points { get; }
        AeccSurfaces Surfaces { get; }
        AeccSurfaceStyles SurfaceStyles { get; }
    }

    [ComImport, Guid("E932F008-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccPoints
    {
        int Count { get; }
        AeccPoint this[int index] { get; }
        AeccPoint Find(int pointNumber);
        void AddMultiple(int count, object coordinates, out int firstPointNumber);
    }

    [ComImport, Guid("E932F009-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccPoint
    {
        string Handle { get; }
        string Layer { get; set; }
        string Description { get; set; }
        string DescriptionFormat { get; set; }
        IAeccPointStyle Style { get; set; }
        IAeccLabelStyle LabelStyle { get; set; }
    }

    [ComImport, Guid("E932F00A-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccSurfaces
    {
        int Count { get; }
        IAeccSurface this[int index] { get; }
        AeccTinSurface AddTinSurface(AeccTinCreationData creationData);
    }

    [ComImport, Guid("E932F00B-0082-4186-8DF9-3D5372B7DC57"), CoClass(typeof(CivilTinCreationData))]
    public interface AeccTinCreationData
    {
        string Name { get; set; }
        string Description { get; set; }
        string Style { get; set; }
        string Layer { get; set; }
        string BaseLayer { get; set; }
    }

    [ComImport, Guid("E932F00C-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccTinSurface : IAeccTinSurface { }

    [ComImport, Guid("E932F00D-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccTinSurfaceDefinitionProperties
    {
        bool UseAddPoint { get; set; }
    }

    [ComImport, Guid("E932F00E-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccSurfaceBreaklines
    {
        void AddStandardBreakline(object entities, string description, float midOrdinateDistance);
    }

    [ComImport, Guid("E932F00F-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccSurfacePointFiles
    {
        void Add(string fileName, string fileFormat, bool option1, bool option2, bool option3);
    }

    [ComImport, Guid("E932F010-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccSurfaceStyles
    {
        int Count { get; }
        AeccSurfaceStyle this[int index] { get; }
        AeccSurfaceStyle Add(string name);
    }

    [ComImport, Guid("E932F011-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccSurfaceStyle : IAeccStyle
    {
        string Name { get; set; }
        AeccSurfaceElementStyle TriangleStyle { get; }
        AeccSurfaceElementStyle BoundaryStyle { get; }
    }

    [ComImport, Guid("E932F012-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccSurfaceElementStyle
    {
        AeccDisplayStyle DisplayStyle2d { get; }
        AeccDisplayStyle DisplayStyle3d { get; }
    }

    [ComImport, Guid("E932F013-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccDisplayStyle
    {
        bool Visible { get; set; }
        AcColor Color { get; set; }
    }

    [ComImport, Guid("E932F014-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccSites
    {
        int Count { get; }
        AeccSite Item(int index);
        AeccSite Add(string name);
    }

    [ComImport, Guid("E932F015-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccSite : IAeccSite { }

    [ComImport, Guid("E932F016-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccAlignments
    {
        int Count { get; }
        IAeccAlignment Item(int index);
        IAeccAlignment Add(string name, string layer, AeccAlignmentStyle style, AeccAlignmentLabelStyleSet labelStyleSet);
    }

    [ComImport, Guid("E932F017-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccAlignmentEntities
    {
        IAeccAlignmentTangent AddFixedLine1(object startPoint, object endPoint);
        IAeccAlignmentArc AddFixedCurve1(int previousEntityId, object startPoint, object midPoint, object endPoint);
        IAeccAlignmentSpiral AddFixedSpiral2(int previousEntityId, object startPoint, object intersectionPoint,
            double radiusIn, double radiusOut, double length, bool curveDirection, AeccAlignmentSpiralType spiralType);
    }

    [ComImport, Guid("E932F018-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccProfiles
    {
        IAeccProfile Add(string name, AeccProfileType type, string styleName);
    }

    [ComImport, Guid("E932F019-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccProfileEntities
    {
        void AddFixedTangent(object startPoint, object endPoint);
        void AddFixedSymmetricParabolaByTwoPointsAndRadius(object startPoint, object endPoint, AeccProfileVerticalCurveType curveType, double radius);
    }

    [ComImport, Guid("E932F01A-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccProfileViews
    {
        int Count { get; }
        IAeccProfileView Item(int index);
        IAeccProfileView Add(string name, string layer, object origin, AeccProfileViewStyle style, AeccProfileStyle profileStyle);
    }

    [ComImport, Guid("E932F01B-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccPointStyles
    {
        int Count { get; }
        IAeccPointStyle this[int index] { get; }
    }

    [ComImport, Guid("E932F01C-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccLabelStyles
    {
        int Count { get; }
        IAeccLabelStyle this[int index] { get; }
    }

    [ComImport, Guid("E932F01D-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccAlignmentStyles
    {
        int Count { get; }
        AeccAlignmentStyle this[int index] { get; }
    }

    [ComImport, Guid("E932F01E-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccAlignmentStyle : IAeccStyle
    {
        string Name { get; }
    }

    [ComImport, Guid("E932F01F-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccAlignmentLabelStyleSets
    {
        int Count { get; }
        AeccAlignmentLabelStyleSet this[int index] { get; }
    }

    [ComImport, Guid("E932F020-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccAlignmentLabelStyleSet : IAeccStyle
    {
        string Name { get; }
    }

    [ComImport, Guid("E932F021-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccProfileStyles
    {
        int Count { get; }
        AeccProfileStyle this[int index] { get; }
    }

    [ComImport, Guid("E932F022-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccProfileStyle : IAeccStyle
    {
        string Name { get; }
    }

    [ComImport, Guid("E932F023-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccProfileViewStyles
    {
        int Count { get; }
        AeccProfileViewStyle this[int index] { get; }
    }

    [ComImport, Guid("E932F024-0082-4186-8DF9-3D5372B7DC57")]
    public interface AeccProfileViewStyle : IAeccStyle
    {
        string Name { get; }
    }
}
