/*
 * Edits the site's web.config to switch the upload handler on or off, and reports whether it is
 * registered. SaveConfig opens the file for read-write, loads it into an XmlDocument, and toggles
 * "remove" and "add" entries under system.web/httpHandlers and system.webServer/handlers. It then
 * truncates the same stream and saves the document back. IsHandlerEnabled reopens the file
 * read-only and checks only the system.web "add" entry. The two methods share no state beyond the
 * file itself.
 */
using System.IO;
using System.Xml;
using DotNetNuke.Common;

namespace ZalneLix.ContentBuilder.Tools
{

    public class WebConfigController
    {
        /// <summary>
        /// Toggles each entry on its own: an entry that exists is removed, and an entry that is
        /// missing is created. Calling this twice therefore undoes the first call. The "remove" and
        /// "add" nodes are checked separately, so if only one of them is present, one is deleted
        /// and the other is created.
        /// </summary>
        public void SaveConfig()
        {
            string _path = Globals.ApplicationMapPath + "\\web.config";
            XmlDocument _config = new XmlDocument();
            // With no resolver, loading the file never fetches external DTDs or entities.
            _config.XmlResolver = null;

            // The same stream is used for both the load and the save, so the file is rewritten in
            // place. FileShare.ReadWrite lets other readers and writers open the file in the
            // meantime.
            FileStream _fStream = new FileStream(_path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            _config.Load(_fStream);

            //httpHandlers: System.Web
            XmlNode _oNode1 = _config.SelectSingleNode("//configuration/system.web/httpHandlers");
            // If the section is missing, nothing is added; no httpHandlers node is created.
            if (_oNode1 != null)
            {
                XmlNode _oNodeRemove = _oNode1.SelectSingleNode("remove[@path='Upload.axd']");
                if (_oNodeRemove != null)
                {
                    _oNode1.RemoveChild(_oNodeRemove);
                }
                else
                {
                    _oNodeRemove = _config.CreateElement("remove");
                    _oNode1.AppendChild(_oNodeRemove);
                    setAttribute("path", "Upload.axd", _oNodeRemove, _config);
                    setAttribute("verb", "POST,GET", _oNodeRemove, _config);
                }
                // The lookup matches the exact type string, so an entry with different spacing or
                // a different assembly name is not found and a second one is added.
                XmlNode _oNodeAdd = _oNode1.SelectSingleNode("add[@type='ZalneLix.CB.Video.Tools.Upload, ZalneLix.CB.Admin']");
                if (_oNodeAdd != null)
                {
                    _oNode1.RemoveChild(_oNodeAdd);
                }
                else
                {
                    _oNodeAdd = _config.CreateElement("add");
                    _oNode1.AppendChild(_oNodeAdd);
                    setAttribute("type", "ZalneLix.CB.Video.Tools.Upload, ZalneLix.CB.Admin", _oNodeAdd, _config);
                    setAttribute("verb", "POST,GET", _oNodeAdd, _config);
                    setAttribute("path", "Upload.axd", _oNodeAdd, _config);
                    setAttribute("validate", "true", _oNodeAdd, _config);
                }
            }

            //handlers: System.WebServer
            XmlNode _oNode2 = _config.SelectSingleNode("//configuration/system.webServer/handlers");
            // Uses the same toggle as above, but the "remove" entry here is matched by name rather
            // than by path.
            if (_oNode2 != null)
            {
                XmlNode _oNodeRemove = _oNode2.SelectSingleNode("remove[@name='ZalneLix.CB.Video.UploadHandler']");
                if (_oNodeRemove != null)
                {
                    _oNode2.RemoveChild(_oNodeRemove);
                }
                else
                {
                    _oNodeRemove = _config.CreateElement("remove");
                    _oNode2.AppendChild(_oNodeRemove);
                    setAttribute("name", "ZalneLix.CB.Video.UploadHandler", _oNodeRemove, _config);
                }
                XmlNode _oNodeAdd = _oNode2.SelectSingleNode("add[@name='ZalneLix.CB.Video.UploadHandler']");
                if (_oNodeAdd != null)
                {
                    _oNode2.RemoveChild(_oNodeAdd);
                }
                else
                {
                    _oNodeAdd = _config.CreateElement("add");
                    _oNode2.AppendChild(_oNodeAdd);
                    setAttribute("name", "ZalneLix.CB.Video.UploadHandler", _oNodeAdd, _config);
                    setAttribute("type", "ZalneLix.CB.Video.Tools.Upload, ZalneLix.CB.Admin", _oNodeAdd, _config);
                    setAttribute("verb", "POST,GET", _oNodeAdd, _config);
                    setAttribute("path", "Upload.axd", _oNodeAdd, _config);
                }
            }

            // Rewinding and then setting the length to zero empties the file before saving.
            // Without this, a shorter document would leave stale bytes from the old content at the
            // end.
            _fStream.Seek(0, SeekOrigin.Begin);

            _fStream.SetLength(0);

            _config.Save(_fStream);
            _fStream.Close();
            _fStream.Dispose();
            _config = null;
        }

        /// <summary>
        /// Updates the attribute in place when it exists and creates it otherwise. Calling this
        /// again with the same name overwrites the value and does not add a duplicate.
        /// </summary>
        private static void setAttribute(string name, string value, XmlNode node, XmlDocument configFile)
        {
            XmlAttribute _newAttribute = node.Attributes[name];
            if (_newAttribute == null)
            {
                _newAttribute = configFile.CreateAttribute(name);
                node.Attributes.Append(_newAttribute);
            }
            _newAttribute.Value = value;
        }

        /// <summary>
        /// Removes the named attribute if it is present; if it is absent, nothing happens.
        /// </summary>
        private void removeAttribute(string name, XmlNode node)
        {
            XmlAttribute _newAttribute = node.Attributes[name];
            if (_newAttribute != null)
                node.Attributes.Remove(_newAttribute);
        }

        /// <summary>
        /// Returns true only when system.web/httpHandlers holds an "add" element with the exact
        /// upload type. The system.webServer section is not checked.
        /// </summary>
        public static bool IsHandlerEnabled()
        {
            string _path = Globals.ApplicationMapPath + "\\web.config";
            XmlDocument _config = new XmlDocument();
            _config.XmlResolver = null;

            // Opens the file read-only with shared access, so the check can run while another
            // stream has the file open for writing. The finally block closes the stream on both
            // the return path and the exception path.
            FileStream _fStream =  new FileStream(_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                bool _bFoundHandlerForward = false;
                _config.Load(_fStream);
                XmlNode _oNode1 = _config.SelectSingleNode("//configuration/system.web/httpHandlers");
                if (_oNode1 != null)
                {
                    XmlNode _oNodeAdd = _oNode1.SelectSingleNode("add[@type='ZalneLix.CB.Video.Tools.Upload, ZalneLix.CB.Admin']");
                    if (_oNodeAdd != null)
                    {
                        _bFoundHandlerForward = true;
                    }
                }
                return _bFoundHandlerForward;
            }
            finally
            {
                _fStream.Close();
                _fStream.Dispose();
                _config = null;
            }
        }
    }
}
