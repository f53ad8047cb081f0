// Stands in for Marshal.ReleaseComObject on the Outlook object model: the stand-in's objects are not COM objects,
// which Marshal.ReleaseComObject refuses; there is nothing to release on them. Real COM objects go to the real one.
// Compiled into the add-in (002), whose calls it takes over (warning CS0436), not into Office.dll.
using System.Reflection;

namespace System.Runtime.InteropServices
{
    internal static class Marshal
    {
        public static int ReleaseComObject(object o) => o != null && !o.GetType().IsCOMObject ? 0 :
            (int)typeof(SafeHandle).Assembly.GetType(typeof(Marshal).FullName).GetMethod(nameof(ReleaseComObject)).Invoke(null, new[] { o });
    }
}
