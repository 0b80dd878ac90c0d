// Stand-in of Mono.Xml.SecurityParser, part of the engine's runtime: parses XML text into a
// System.Security.SecurityElement tree.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        SecurityElement root;

        public void LoadXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            root = Convert(doc.DocumentElement);
        }

        public SecurityElement ToXml() { return root; }

        static SecurityElement Convert(XmlElement e)
        {
            SecurityElement se = new SecurityElement(e.Name);
            foreach (XmlAttribute a in e.Attributes) se.AddAttribute(a.Name, SecurityElement.Escape(a.Value));
            foreach (XmlNode n in e.ChildNodes)
            {
                if (n is XmlElement child) se.AddChild(Convert(child));
                else if (n is XmlText || n is XmlCDataSection) se.Text = SecurityElement.Escape(n.Value);
            }
            return se;
        }
    }
}
