using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.Civil.Mx
{
    public partial class MxImport
    {
        private string GetOrCreateLayer(string layerName)
        {
            AddLayer(layerName);
            return layerName;
        }

        /// <summary>
        /// The colour is given only to a layer created here; an existing layer keeps its own.
        /// </summary>
        private string GetOrCreateLayer(string layerName, int color)
        {
            AcadLayer layer = AddLayer(layerName);
            if (layer != null)
                layer.color = (AcColor)color;
            return layerName;
        }

        /// <summary>
        /// Returns the new layer, or null when layerNameCache already holds the name.
        /// </summary>
        private AcadLayer AddLayer(string layerName)
        {
            string lower = layerName.ToLowerInvariant();
            if (layerNameCache.Contains(lower))
                return null;
            AcadLayer layer = Gio.AcadDoc.Layers.Add(layerName);
            layerNameCache.Add(lower, true);
            return layer;
        }
    }
}
