namespace Autodesk.Civil.Mx
{
    public static class Localizer
    {
        public static string GetString(string key)
        {
            return Resources.Global.ResourceManager.GetString(key, Resources.Global.Culture);
        }
    }
}
