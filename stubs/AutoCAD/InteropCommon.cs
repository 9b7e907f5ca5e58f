// Stand-in for the CAD host's COM interop (Autodesk.AutoCAD.Interop.Common): layers, colours and
// the object interface, with classes that implement them.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Interop.Common
{
    public enum AcColor
    {
        acRed = 1,
        acYellow = 2,
        acGreen = 3,
        acCyan = 4,
        acBlue = 5,
        acMagenta = 6,
        acWhite = 7
    }

    public interface AcadObject
    {
        string Handle { get; }
    }

    public interface AcadLayer
    {
        string Name { get; }
        AcColor color { get; set; }
    }

    public interface AcadLayers
    {
        int Count { get; }
        AcadLayer Item(object index);
        AcadLayer Add(string name);
    }

    public class AcadLayerClass : AcadLayer
    {
        internal AcadLayerClass(string name)
        {
            Name = name;
            color = AcColor.acWhite;
        }

        public string Name { get; }
        public AcColor color { get; set; }
    }

    /// <summary>
    /// The layers of one drawing; a new drawing has layer "0". Names compare case-insensitively.
    /// </summary>
    public class AcadLayersClass : AcadLayers
    {
        readonly List<AcadLayer> layers = new List<AcadLayer>();

        internal AcadLayersClass()
        {
            Add("0");
        }

        public int Count
        {
            get { return layers.Count; }
        }

        /// <summary>
        /// By position (int) or by name.
        /// </summary>
        public AcadLayer Item(object index)
        {
            if (!(index is string name))
                return layers[Convert.ToInt32(index)];
            return Find(name) ?? throw new ArgumentException("No layer named " + name + ".");
        }

        /// <summary>
        /// Returns the existing layer of that name, or a new one in colour 7.
        /// </summary>
        public AcadLayer Add(string name)
        {
            AcadLayer layer = Find(name);
            if (layer == null)
            {
                layer = new AcadLayerClass(name);
                layers.Add(layer);
            }
            return layer;
        }

        AcadLayer Find(string name)
        {
            return layers.Find(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
