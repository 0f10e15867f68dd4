/*
 * Builds a small tree, checks its parent node through TreeViewUtils.CheckNode, then verifies the
 * recorded values and the HTML from RenderNodes. Finally it unchecks the parent, checks the child
 * alone and checks the parent again, to test the order of the recorded values.
 */
using System.Collections;
using System.IO;
using System.Web.UI;
using Xunit;
using ZalneLix.CB.ComponentArt.Web.UI;
using ZalneLix.ContentBuilder;

namespace ZalneLix.Tests
{
    public class TreeViewUtilsTests
    {
        [Fact]
        public void CheckingAParentChecksItsChildrenAndTheRenderedTreeShowsThem()
        {
            var tree = new TreeView();
            var news = new TreeViewNode { ID = "1", Value = "1", Text = "News", ShowCheckBox = true };
            news.Nodes.Add(new TreeViewNode { ID = "2", Value = "2", Text = "Sport", ShowCheckBox = true });
            tree.Nodes.Add(new TreeViewNode { ID = "3", Value = "3", Text = "Weather", ShowCheckBox = true });
            // Weather is added first and stays unchecked, so the tree has a node outside the
            // checked branch.
            tree.Nodes.Add(news);

            var checkedValues = new ArrayList();
            var lastChecked = new ArrayList();
            TreeViewNodeCollection nodes = tree.Nodes;
            // The assertions below expect these flags to add the parent and then its child to
            // checkedValues, with only the child in lastChecked.
            TreeViewUtils.CheckNode(ref checkedValues, nodes, "1", false, true, true, true, ref lastChecked);

            Assert.Equal(new object[] { "1", "2" }, checkedValues.ToArray());
            Assert.Equal(new object[] { "2" }, lastChecked.ToArray());

            var html = new StringWriter();
            TreeViewUtils.RenderNodes(tree.Nodes, new HtmlTextWriter(html));
            string output = html.ToString();
            Assert.Contains("Weather", output);
            Assert.True(output.IndexOf("News") < output.IndexOf("Sport"));
            // Splitting on the attribute gives one more piece than there are matches, so
            // subtracting one leaves two: News and Sport.
            Assert.Equal(2, output.Split(new[] { "checked=\"checked\"" }, System.StringSplitOptions.None).Length - 1);

            // Unchecked, then its child checked on its own: checking the parent again keeps that child.
            TreeViewUtils.CheckNode(ref checkedValues, nodes, "1", false, true, true, true, ref lastChecked);
            TreeViewUtils.CheckNode(ref checkedValues, nodes, "2", false, true, true, true, ref lastChecked);
            TreeViewUtils.CheckNode(ref checkedValues, nodes, "1", false, true, true, true, ref lastChecked);
            // The child keeps its earlier place and the parent is appended after it.
            Assert.Equal(new object[] { "2", "1" }, checkedValues.ToArray());
        }
    }
}
