using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace BravaFen.ConfigData
{
    /// <summary>
    /// A named set of physical elements (key, pad button or axis) that the Set elements of an
    /// input layout refer to by name. In the layout file it reads:
    /// &lt;ElementSet name="UserSettings_SB_KEY_S"&gt;&lt;Element type="key" button="s" trigger="0.5" active="true" /&gt;&lt;/ElementSet&gt;
    /// </summary>
    public class GSElementSet
    {
        #region public macros

        public enum ElementType
        {
            button,
            key,
            analog
        }

        /// <summary>
        /// One physical element. Button is the GSInputConverter string of the input; the sign of
        /// Trigger keeps an axis direction.
        /// </summary>
        public class SBElement
        {
            public bool Active { get; set; }
            public ElementType ElementType { get; set; }
            public string Button { get; set; }
            public float Trigger { get; set; }
        }

        #endregion

        #region Private

        private string m_name = "";
        private List<SBElement> m_elements = new List<SBElement>();

        #endregion

        #region Properties

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public List<SBElement> Elements
        {
            get { return m_elements; }
            set { m_elements = value; }
        }

        #endregion

        #region API functions

        /// <summary>
        /// Null when no element is active.
        /// </summary>
        public SBElement GetFirstActiveElement()
        {
            foreach (SBElement element in m_elements)
            {
                if (element.Active) return element;
            }

            return null;
        }

        /// <summary>
        /// Reads an ElementSet element. Null for a node without a name; elements whose type is
        /// unknown are skipped.
        /// </summary>
        public static GSElementSet FromXml(XmlNode _node)
        {
            string name = GSControlsConfig.SafeGetXmlAttributeValue(_node.Attributes.GetNamedItem("name"));
            if (String.IsNullOrEmpty(name))
            {
                return null;
            }

            GSElementSet elementSet = new GSElementSet();
            elementSet.Name = name;

            for (XmlNode node = _node.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.NodeType != XmlNodeType.Element || node.Name != "Element")
                {
                    continue;
                }

                ElementType type;
                if (!Enum.TryParse(GSControlsConfig.SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("type")), out type))
                {
                    continue;
                }

                SBElement element = new SBElement();
                element.ElementType = type;
                element.Button = GSControlsConfig.SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("button"));

                float trigger;
                float.TryParse(GSControlsConfig.SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("trigger")), NumberStyles.Float, CultureInfo.InvariantCulture, out trigger);
                element.Trigger = trigger;

                bool active;
                bool.TryParse(GSControlsConfig.SafeGetXmlAttributeValue(node.Attributes.GetNamedItem("active")), out active);
                element.Active = active;

                elementSet.Elements.Add(element);
            }

            return elementSet;
        }

        /// <summary>
        /// Appends this set under _parentNode, through the parent's document.
        /// </summary>
        public void UpdateXml(XmlNode _parentNode)
        {
            XmlDocument document = _parentNode.OwnerDocument;

            XmlElement setNode = document.CreateElement("ElementSet");
            setNode.SetAttribute("name", m_name);
            _parentNode.AppendChild(setNode);

            foreach (SBElement element in m_elements)
            {
                XmlElement elementNode = document.CreateElement("Element");
                elementNode.SetAttribute("type", element.ElementType.ToString());
                elementNode.SetAttribute("button", element.Button);
                elementNode.SetAttribute("trigger", element.Trigger.ToString(CultureInfo.InvariantCulture));
                elementNode.SetAttribute("active", element.Active ? "true" : "false");
                setNode.AppendChild(elementNode);
            }
        }

        #endregion
    }
}
