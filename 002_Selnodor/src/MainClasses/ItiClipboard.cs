using System.Collections.Generic;
using Selnodor.Objects;

namespace Selnodor.MainClasses
{
    /// <summary>
    /// Objects copied or cut in the editor. They are kept as a serialized snapshot, so each
    /// GetObjects hands out fresh copies (a paste may be repeated) that later edits of the page
    /// do not reach. The copies come without page; the paste sets it.
    /// </summary>
    internal static class ItiClipboard
    {
        private static List<ItiDrawObject> m_listObjects;

        public static void SetData(List<ItiDrawObject> listObjects)
        {
            m_listObjects = listObjects == null || listObjects.Count == 0 ? null : ItiDrawObject.CopyBySerialization(listObjects);
        }

        public static bool ContainsObjects()
        {
            return m_listObjects != null;
        }

        /// <summary>
        /// A new copy of the copied objects; null when nothing was copied.
        /// </summary>
        public static List<ItiDrawObject> GetObjects()
        {
            return m_listObjects == null ? null : ItiDrawObject.CopyBySerialization(m_listObjects);
        }
    }
}
