// Stand-in for the DevExpress tree list control, which is not served here: not a visual control,
// it only holds the rows (nodes) that the parts tree appends, lists and removes.
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeList
    {
        private readonly List<TreeListNode> _nodes = new List<TreeListNode>();

        public TreeListNode AppendNode(TreeListNode parentNode)
        {
            TreeListNode node = new TreeListNode(parentNode);
            (parentNode == null ? _nodes : parentNode.Nodes).Add(node);
            return node;
        }

        public void DeleteNode(TreeListNode node)
        {
            (node.ParentNode == null ? _nodes : node.ParentNode.Nodes).Remove(node);
        }
    }
}
