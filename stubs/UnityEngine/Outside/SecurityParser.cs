// Stand-in for Mono.Xml's SecurityParser (System.Security.SecurityElement.FromString answers null on .NET, so System.Xml reads the text).
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement root;

        public void LoadXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            root = ToElement(doc.DocumentElement);
        }

        public SecurityElement ToXml()
        {
            return root;
        }

        private static SecurityElement ToElement(XmlElement node)
        {
            SecurityElement e = new SecurityElement(node.Name);
            foreach (XmlAttribute a in node.Attributes)
                e.AddAttribute(a.Name, SecurityElement.Escape(a.Value));
            string text = "";
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child is XmlElement)
                    e.AddChild(ToElement((XmlElement)child));
                else if (child is XmlText || child is XmlCDataSection)
                    text += child.Value;
            }
            if (text.Length > 0)
                e.Text = SecurityElement.Escape(text);
            return e;
        }
    }
}
