// Stand-in for the DevExpress tree list node, which is not served here: a row of cells keyed by
// column; a cell never set, or set to null, reads back as DBNull.Value.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly Dictionary<object, object> _values = new Dictionary<object, object>();
        private readonly List<TreeListNode> _children = new List<TreeListNode>();
        private readonly TreeListNode _parentNode;
        private object _tag;

        internal TreeListNode(TreeListNode parentNode)
        {
            _parentNode = parentNode;
        }

        public IList<TreeListNode> Nodes
        {
            get { return _children; }
        }

        public TreeListNode ParentNode
        {
            get { return _parentNode; }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public object GetValue(object column)
        {
            object value;
            return _values.TryGetValue(column, out value) && value != null ? value : DBNull.Value;
        }

        public void SetValue(object column, object value)
        {
            _values[column] = value;
        }
    }
}
