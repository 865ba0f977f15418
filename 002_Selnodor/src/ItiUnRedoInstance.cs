/*
 * Serializable record of one table undo/redo step, pairing an action kind with its affected cell
 * range, saved data object and integer change list.
 */
using System;
using System.Collections.Generic;

namespace Selnodor
{
    [Serializable]
    internal struct ItiUnRedoInstance
    {
        public string ActionName;
        public ItiUnRedoAction Action;
        public FarPoint.Win.Spread.Model.CellRange Range;
        public System.Windows.Forms.DataObject ClipBoardData;
        public List<int> Changes;

    }
}
