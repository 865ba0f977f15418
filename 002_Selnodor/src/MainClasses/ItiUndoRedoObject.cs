using System.Collections.Generic;
using Selnodor.Objects;

namespace Selnodor.MainClasses
{
    /// <summary>
    /// One step of the in-memory history (ItiUndoRedoAction): the tab (DocID is its position),
    /// what was done, and the objects with their positions in the page list. _newIndexList and
    /// _newObjList are used by every action; Group also records the objects it added in the
    /// _assist lists.
    /// </summary>
    internal class ItiUndoRedoObject
    {
        public int DocID = -1;
        public UndoRedoState Action = UndoRedoState.Change;
        public List<int> _newIndexList = new List<int>();
        public List<ItiDrawObject> _newObjList = new List<ItiDrawObject>();
        public List<int> _assistIndexList = new List<int>();
        public List<ItiDrawObject> _assistObjList = new List<ItiDrawObject>();
    }
}
