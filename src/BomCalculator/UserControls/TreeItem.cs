using DevExpress.XtraTreeList.Nodes;

namespace BomCalculator.UserControls
{
    /// <summary>
    /// A stock code of the parts tree: its first row and node, its level (1 = top row), whether it
    /// has no components, and its order minimum and order unit.
    /// </summary>
    public class TreeItem
    {
        private ListItem _listItem;
        private TreeListNode _firstNode;
        private int _treeLevel;
        private bool _terminal;
        private decimal _minOrderQty;
        private decimal _minOrdUnitQty;

        public ListItem ListItem
        {
            get { return _listItem; }
            set { _listItem = value; }
        }
        internal TreeListNode FirstNode
        {
            get { return _firstNode; }
            set { _firstNode = value; }
        }
        public int TreeLevel
        {
            get { return _treeLevel; }
            set { _treeLevel = value; }
        }
        public bool Terminal
        {
            get { return _terminal; }
            set { _terminal = value; }
        }
        public decimal MinOrderQty
        {
            get { return _minOrderQty; }
            set { _minOrderQty = value; }
        }
        public decimal MinOrdUnitQty
        {
            get { return _minOrdUnitQty; }
            set { _minOrdUnitQty = value; }
        }
    }
}
