/*
 * Static helpers for a ComponentArt tree view whose check state is kept as an ArrayList of node
 * values, which is the source the nodes' Checked flags are copied from. CheckNode finds a node by
 * value, toggles or reads its membership in that list and carries that state down to its
 * descendants. It can also hide the topmost ancestor's checkbox, and then writes the list back
 * onto the Checked flags of the whole tree through SetCheckedNodes. When WriteOnlyLastNode is set,
 * SetArrayOfCheckedNodes rebuilds a second list that holds only the lowest checked nodes. The
 * other helpers build display names from data rows, render nodes depth first and set checkbox
 * visibility on top-level nodes.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZalneLix.CB.ComponentArt.Web.UI;

namespace ZalneLix.ContentBuilder
{
    public abstract class TreeViewUtils
    {

        /// <summary>
        /// Function FindTreeViewNode
        /// Selects/unselects the appropriate node's nodes within the tree
        /// </summary>
        /// <param name="nodes">Control collection</param>
        /// <param name="sValus">Value to search the node for</param>
        /// <returns>TreeViewNode</returns>
        public static TreeViewNode FindTreeViewNode(TreeViewNodeCollection nodes, string sValus)
        {
            // Depth-first search by Value. Every node visited before the match has its checkbox
            // shown, so this search also changes display state; nodes after the match are left
            // untouched.
            TreeViewNode found_node = null;

            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Value == sValus)
                    found_node = nodes[i];

                if (found_node != null)
                    break;

                // Allowing checkboxes present for all nodes
                nodes[i].ShowCheckBox = true;

                // A hit from the recursive call is kept and ends the loop at the next iteration's
                // null check. A miss returns null, which leaves found_node as it was.
                if (nodes[i].Nodes != null)
                    found_node = FindTreeViewNode(nodes[i].Nodes, sValus);
            }// EndFor

            return found_node;
        }

        /// <summary>
        /// Function FindTreeViewNode
        /// Selects/unselects the appropriate node's nodes within the tree
        /// </summary>
        /// <param name="nodes">Control collection</param>
        /// <param name="sValus">Value to search the node for</param>
        /// <returns>TreeViewNode</returns>
        public static TreeViewNode FindTreeViewNode(ArrayList nodes, string sValus)
        {
            TreeViewNode found_node = null;
            for (int i = 0; i < nodes.Count; i++)
            {
                // Same search over an ArrayList of top-level nodes; the descent below each one
                // uses the collection overload.
                if ((nodes[i] as TreeViewNode).Value == sValus)
                    found_node = nodes[i] as TreeViewNode;

                if (found_node != null)
                    break;

                // Allowing checkboxes present for all nodes
                (nodes[i] as TreeViewNode).ShowCheckBox = true;

                if ((nodes[i] as TreeViewNode).Nodes != null)
                    found_node = FindTreeViewNode((nodes[i] as TreeViewNode).Nodes, sValus);
            }// EndFor

            return found_node;
        }

        /// <summary>
        /// Function: CheckNode
        /// Handle checking of nodes
        /// </summary>
        /// <param name="ArrCheckedNodes"> ArrayList of all Checked Nodes (by value)</param>
        /// <param name="nodes">Collection of Nodes</param>
        /// <param name="sValue"> The current node's value</param>
        /// <param name="ProcessNode"> Should the current node be included into the selected ones</param>
        /// <param name="ArrLastCheckedNodes"> ArrayList of Last Checked nodes for postbacks</param>
        public static void CheckNode(ref ArrayList ArrCheckedNodes, TreeViewNodeCollection Nodes, string sValue,
                                                              bool CheckParent, bool ShowParentCheckBox, bool ProcessNode, bool WriteOnlyLastNode,
                                                              ref ArrayList ArrLastCheckedNodes)
        {
            // isChecked ends up as the node's state after this call, and it is the value that its
            // parent and children are aligned to.
            bool isChecked = false;
            // If no node has sValue, only the Checked flags and the last-node list are refreshed
            // from ArrCheckedNodes.
            TreeViewNode found_node = FindTreeViewNode(Nodes, sValue);

            if (found_node != null)
            {

                if (ProcessNode)
                {
                    // With ProcessNode the value is toggled in the list: a listed value is removed
                    // and isChecked becomes false, while an absent one is added and isChecked
                    // becomes true.
                    isChecked = CheckUncheckNodeInternal(ref ArrCheckedNodes, found_node.Value);
                }
                else
                {
                    // Without processing, the state is read from the list unchanged. The recursive
                    // calls from CheckUncheckChildNodes rely on this to pass a child's new state
                    // on to its own children.
                    isChecked = (ArrCheckedNodes.IndexOf(found_node.Value) != -1);
                }

                if (CheckParent)
                    CheckUncheckParentNode(ref ArrCheckedNodes, found_node, ShowParentCheckBox, isChecked);

                // Children are aligned only after the node's own state is settled, because they
                // copy isChecked.
                CheckUncheckChildNodes(ref ArrCheckedNodes, found_node, isChecked, ShowParentCheckBox, WriteOnlyLastNode, ref ArrLastCheckedNodes);
            }

            // Every node in Nodes and below gets Checked set from list membership, so this step
            // must come after all the list changes above.
            SetCheckedNodes(ArrCheckedNodes, ref Nodes);

            //set only last checked node, for postback only
            if (WriteOnlyLastNode)
            {
                // The list is cleared first so values from earlier calls do not remain; the
                // rebuild then reads the Checked flags just written.
                ArrLastCheckedNodes.Clear();
                SetArrayOfCheckedNodes(ref ArrLastCheckedNodes, ref Nodes);
            }
        }

        /// <summary>
        /// Toggles sValue in the list and returns true only when it was added.
        /// </summary>
        private static bool CheckUncheckNodeInternal(ref ArrayList ArrCheckedNodes, string sValue)
        {
            bool retValue = false;

            if (ArrCheckedNodes.IndexOf(sValue) != -1)
                ArrCheckedNodes.RemoveAt(ArrCheckedNodes.IndexOf(sValue));
            else
            {
                retValue = true;
                ArrCheckedNodes.Add(sValue);
            }

            return retValue;
        }

        /// <summary>
        /// Walks from the node's parent up to the root. Only the topmost ancestor, the one with no
        /// ParentNode, is changed: its checkbox is hidden whenever ShowParentCheckBox is false,
        /// whatever isChecked is. The list itself is not modified.
        /// </summary>
        public static void CheckUncheckParentNode(ref ArrayList ArrCheckedNodes, TreeViewNode found_node, bool ShowParentCheckBox, bool isChecked)
        {
            // Clear parent checkboxes
            for (TreeViewNode tree_parent_node = found_node.ParentNode; tree_parent_node != null; tree_parent_node = tree_parent_node.ParentNode)
            {
                if (isChecked && tree_parent_node.ParentNode == null && !ShowParentCheckBox)
                    if (!ShowParentCheckBox)
                        tree_parent_node.ShowCheckBox = false;

                if (tree_parent_node.ParentNode == null && !ShowParentCheckBox)
                    tree_parent_node.ShowCheckBox = false;
            }
        }


        private static void CheckUncheckChildNodes(ref ArrayList ArrCheckedNodes, TreeViewNode found_node, bool isChecked, bool ShowParentCheckBox, bool WriteOnlyLastNode, ref ArrayList ArrLastCheckedNodes)
        {
            // Set checkboxes of all child nodes to the same value as the parent and update ArrChecked accordingly

            // Set child nodes
            for (int i = 0; i < found_node.Nodes.Count; i++)
            {
                // A child already in the list is removed only when not isChecked; a child that is
                // not listed is added only when isChecked.
                if (ArrCheckedNodes.IndexOf(found_node.Nodes[i].Value) != -1)
                {
                    if (!isChecked)
                        ArrCheckedNodes.RemoveAt(ArrCheckedNodes.IndexOf(found_node.Nodes[i].Value));
                }
                else
                {
                    if (isChecked)
                        ArrCheckedNodes.Add(found_node.Nodes[i].Value);
                }

                // Recursive call
                if (found_node.Nodes[i].Nodes.Count > 0)
                {
                    // Recurses through CheckNode with ProcessNode and CheckParent false, searching
                    // found_node.Nodes for this child so that its state, just written to the list,
                    // is read back and passed to the grandchildren. That inner call also rewrites
                    // the Checked flags of this subtree and, with WriteOnlyLastNode, the last-node
                    // list. The outer call redoes both over the full tree afterwards.
                    CheckNode(ref ArrCheckedNodes, found_node.Nodes, found_node.Nodes[i].Value,
                              false, ShowParentCheckBox, false, WriteOnlyLastNode, ref ArrLastCheckedNodes);
                }
            } // EndFor
        }

        /// <summary>
        /// Recursively sets each node's Checked to whether its Value is in the list, so unlisted
        /// nodes are cleared as well as listed ones set.
        /// </summary>
        public static void SetCheckedNodes(ArrayList ArrCheckedNodes, ref TreeViewNodeCollection Nodes)
        {
            TreeViewNodeCollection child_nodes;

            for (int i = 0; i < Nodes.Count; i++)
            {
                Nodes[i].Checked = (ArrCheckedNodes.IndexOf(Nodes[i].Value) != -1);

                if (Nodes[i].Nodes != null)
                {
                    child_nodes = Nodes[i].Nodes;
                    SetCheckedNodes(ArrCheckedNodes, ref child_nodes);
                }
            }
        }

        public static void SetCheckedNodes(ArrayList ArrCheckedNodes, ref ArrayList Nodes)
        {
            TreeViewNodeCollection child_nodes;

            for (int i = 0; i < Nodes.Count; i++)
            {
                (Nodes[i] as TreeViewNode).Checked = (ArrCheckedNodes.IndexOf((Nodes[i] as TreeViewNode).Value) != -1);
                if ((Nodes[i] as TreeViewNode).Nodes != null)
                {
                    child_nodes = (Nodes[i] as TreeViewNode).Nodes;
                    // Children of the ArrayList items are handled by the collection overload.
                    SetCheckedNodes(ArrCheckedNodes, ref child_nodes);
                }
            }
        }

        public static string BuildNodeName(DataRow dbRow, bool IsAuthorsTree)
        {
            // The Name column is always used. For author trees, a non-empty Details value appends
            // a mailto link, while an empty one leaves the plain name.
            string sName = dbRow["Name"].ToString();
            if (IsAuthorsTree)
            {

                if (dbRow["Details"].ToString() != "")
                {
                    // Details is attribute-encoded into an HTML mailto link and the name is
                    // repeated after the comma, e.g. "Ann, <a ...><b>Ann</b></a>".
                    sName += ", <a href=\"mailto:" + HttpUtility.HtmlAttributeEncode(dbRow["Details"].ToString()) + "\"><b>" + sName + "</b></a>";
                }
            }
            return sName;
        }

        public static string BuildNodeNameAuthor(DataRow dbRow)
        {
            // First and last names are joined by one space, e.g. "Ann" and "Lee" give "Ann Lee";
            // an empty last name leaves a trailing space.
            string sName = dbRow["FirstName"].ToString() + " " + dbRow["LastName"].ToString();
            return sName;
        }

        // This takes the root nodes and call itself to render to children
        public static void RenderNodes(TreeViewNodeCollection Nodes, HtmlTextWriter output)
        {
            // A null collection renders nothing. Each node is rendered before its descendants,
            // which gives pre-order output.
            if (Nodes != null)
            {
                for (int i = 0; i < Nodes.Count; i++)
                {
                    Nodes[i].RenderControl(output);
                    if (Nodes[i].Nodes != null)
                        RenderNodes(Nodes[i].Nodes, output);
                }
            }
        }

        public static void HideRootCheckboxes(TreeViewNodeCollection Nodes, bool ShowCheckBox)
        {
            foreach (TreeViewNode node in Nodes)
            {
                // Only nodes without a parent are changed; child nodes in the same collection keep
                // their setting.
                if (node.ParentNode == null)
                    node.ShowCheckBox = ShowCheckBox;
            }
        }

        public static void HideRootCheckboxes(ArrayList Nodes, bool ShowCheckBox)
        {
            foreach (TreeViewNode node in Nodes)
            {
                if (node.ParentNode == null)
                    node.ShowCheckBox = ShowCheckBox;
            }
        }

        /// <summary>
        /// Collects the lowest checked nodes. A checked node with no checked direct child is added
        /// itself; otherwise its children are searched instead. For example, a checked parent P
        /// with a checked child A and an unchecked child B yields A only, while a checked P with no
        /// checked children yields P.
        /// </summary>
        public static void SetArrayOfCheckedNodes(ref ArrayList ArrCheckedNodes, ref TreeViewNodeCollection Nodes)
        {
            TreeViewNodeCollection child_nodes;

            for (int i = 0; i < Nodes.Count; i++)
            {
                // Unchecked nodes are still entered when they have a child collection, because
                // checked descendants may sit below them.
                if (Nodes[i].Checked || Nodes[i].Nodes != null)
                {
                    if (Nodes[i].Nodes != null)
                    {
                        child_nodes = Nodes[i].Nodes;

                        bool hasCheckedChild = false;
                        // Only direct children are inspected, and the loop stops at the first
                        // checked one.
                        for (int j = 0; j < child_nodes.Count; j++)
                        {
                            hasCheckedChild = child_nodes[j].Checked;
                            if (hasCheckedChild)
                                break;
                        }

                        if (!hasCheckedChild && Nodes[i].Checked)
                        {
                            SetArrayValues(ArrCheckedNodes, Nodes[i].Value);
                        }
                        else
                        {
                            SetArrayOfCheckedNodes(ref ArrCheckedNodes, ref child_nodes);

                            if (child_nodes.Count == 0 && Nodes[i].Checked)
                                SetArrayValues(ArrCheckedNodes, Nodes[i].Value);
                        }
                    }
                    else
                    {
                        // Reached only for a checked node that has no child collection.
                        SetArrayValues(ArrCheckedNodes, Nodes[i].Value);
                    }
                }
            }
        }

        private static void SetArrayValues(ArrayList ArrCheckedNodes, string pValue)
        {
            // Empty values and values already present are skipped, so the list never gains
            // duplicates.
            if (pValue != string.Empty && ArrCheckedNodes.IndexOf(pValue) == -1)
                ArrCheckedNodes.Add(pValue);
        }
    }
}
