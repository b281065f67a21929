using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// Shows the program's messages by key. The texts are read once from ErrorMessages.xml in
    /// the program folder (&lt;Message key="..."&gt;text&lt;/Message&gt;, where {0} stands for the
    /// caller's argument); a key the file lacks is shown as itself.
    /// </summary>
    public class ErrorMessageFactory
    {
        public const string MessageFileName = "ErrorMessages.xml";

        private static ErrorMessageFactory instance;
        private readonly Dictionary<string, string> messages = new Dictionary<string, string>();

        public static ErrorMessageFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ErrorMessageFactory(Path.Combine(Application.StartupPath, MessageFileName));
                }
                return instance;
            }
        }

        private ErrorMessageFactory(string fileName)
        {
            if (!File.Exists(fileName))
            {
                ApplicationLog.Debug("ErrorMessageFactory", fileName + " not found");
                return;
            }
            var document = new XmlDocument();
            document.Load(fileName);
            foreach (XmlNode node in document.DocumentElement)
            {
                if (node.Name == "Message" && node.Attributes["key"] != null)
                {
                    messages[node.Attributes["key"].Value] = node.InnerText.Trim();
                }
            }
        }

        public string GetMessage(string key)
        {
            string text;
            return key != null && messages.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// Shows the message of key. An error report (isError) without an icon of its own gets the
        /// error icon. The last flag is accepted for the callers and changes nothing.
        /// </summary>
        public DialogResult ShowMessage(IWin32Window owner, string key, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK,
            MessageBoxIcon icon = MessageBoxIcon.None, bool isError = false, string argument = null, bool unused = false)
        {
            string text = GetMessage(key);
            if (argument != null)
            {
                text = string.Format(text, argument);
            }
            if (isError && icon == MessageBoxIcon.None)
            {
                icon = MessageBoxIcon.Error;
            }
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        public DialogResult ShowDialog(IWin32Window owner, string key, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowMessage(owner, key, caption, buttons, icon);
        }
    }
}
