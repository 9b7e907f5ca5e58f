using System;

namespace Autodesk.CVE.Data.Mx
{
    public enum MxBuildTarget { Native, AutoCAD }

    public enum MxModelStatus { Empty, Incomplete, OkNoValidElements, OkMixed, Ok }

    public enum MxErrorReason { ModelReader, DataModel, DataElement, OperationCancelled, OperationProgress }

    public enum MxElementType
    {
        None, Point, Cad, Station, Obs, Object, Contour, Ospp, Feature, Master, Area, EndArea, Cross,
        Interface, Long, MassHaul, SchemeVolume, Volume, Text, Triangulation, FixedAlignment,
        Alignment, Boundary, Breakline, BreaklineClosed, CogoPoint, CogoPointBareInitialization,
        CreateCogoPoint, CrossSection, Flowline, FlowlineClosed, FreeformString, FreeformStringClosed,
        GeodeticPoint, GeodeticPointBareInitialization, GeographicDataFile, HardLine, Profile, Shot
    }

    public enum MxAlignmentEntityType { Undefined, Line, Curve, Spiral, Clothoid, Bloss, CubicParabola, BiQuadratic, Sine }

    public enum MxProfileEntityType { Undefined, Grade, Station, Tangent, Straight, Parabola, Arc }

    public class MxException : Exception
    {
        public MxException(string message, MxErrorReason reason, MxModel model, MxElement element, Exception inner = null)
            : base(message, inner)
        {
            ErrorReason = reason;
            Model = model;
            Element = element;
        }

        public MxErrorReason ErrorReason { get; }
        public MxModel Model { get; }
        public MxElement Element { get; }
    }

    public class MxScanItemEventArgs : EventArgs
    {
        public MxScanItemEventArgs(string name, string timeStamp) { Name = name; TimeStampString = timeStamp; }
        public string Name { get; }
        public string TimeStampString { get; }
    }

    public class MxProgressEventArgs : EventArgs
    {
        public MxProgressEventArgs(long fileOffset, int percentage, string modelName)
        {
            FileOffset = fileOffset;
            Percentage = percentage;
            ModelName = modelName;
        }

        public long FileOffset { get; }
        public int Percentage { get; }
        public string ModelName { get; }
    }

    public class MxErrorEventArgs : EventArgs
    {
        public MxErrorEventArgs(long fileOffset, string errorCondition) { FileOffset = fileOffset; ErrorCondition = errorCondition; }
        public long FileOffset { get; }
        public string ErrorCondition { get; }
    }

    public class MxReadEventArgs : EventArgs
    {
        public MxReadEventArgs(MxModel model, int elementIndex) { Model = model; ElementIndex = elementIndex; }
        public MxModel Model { get; }
        public int ElementIndex { get; }
    }

    public class MxTriangleOptimizerEventArgs : EventArgs
    {
        public MxTriangleOptimizerEventArgs(string modelName, string elementName, int totalPoints, int currentPoints)
        {
            ModelName = modelName;
            ElementName = elementName;
            TotalPoints = totalPoints;
            CurrentPoints = currentPoints;
        }

        public string ModelName { get; }
        public string ElementName { get; }
        public int TotalPoints { get; }
        public int CurrentPoints { get; }
    }
}
