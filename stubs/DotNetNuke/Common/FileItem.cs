// Stand-in for DotNetNuke.Common.FileItem (the DNN host): a file listed for a picker.
namespace DotNetNuke.Common
{
    public class FileItem
    {
        public FileItem(string value, string text)
        {
            Value = value;
            Text = text;
        }

        public string Value { get; private set; }
        public string Text { get; private set; }
    }
}
