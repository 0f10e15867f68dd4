// Stand-in for DotNetNuke.Modules.HTMLEditorProvider.HtmlEditorProvider (the DNN host): the base
// of the host's rich text editor providers; the host's editor here is TextEditor.
namespace DotNetNuke.Modules.HTMLEditorProvider
{
    public abstract class HtmlEditorProvider
    {
    }
}
