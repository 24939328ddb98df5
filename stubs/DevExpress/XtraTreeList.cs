// Stand-in for DevExpress.XtraTreeList, which no package registry serves: only the members that the
// context-menu manager calls. A TreeList is a WinForms TreeView whose nodes show their first column and keep
// all their column values, so that they can be read back.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeList : TreeView
    {
        private readonly List<TreeListNode> nodesById = new List<TreeListNode>();

        /// <summary>
        /// Adds a node with these column values under the node whose Id is parentNodeId, or as a root for -1.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex)
        {
            var node = new TreeListNode(this, nodesById.Count, (object[])nodeData);
            node.ImageIndex = imageIndex;
            node.SelectedImageIndex = selectImageIndex;
            if (parentNodeId == -1)
            {
                Nodes.Add(node);
            }
            else
            {
                nodesById[parentNodeId].Nodes.Add(node);
            }
            nodesById.Add(node);
            return node;
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        private readonly object[] values;

        internal TreeListNode(TreeList treeList, int id, object[] values)
            : base(System.Convert.ToString(values[0]))
        {
            TreeList = treeList;
            Id = id;
            this.values = values;
        }

        public int Id { get; private set; }

        public TreeList TreeList { get; private set; }

        public object GetValue(int column)
        {
            return values[column];
        }
    }
}
