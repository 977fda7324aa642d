/*
 * Holds two portrait picture entries, one for the Cute world and one for the Dark world, and reads
 * and writes them as an XML file. FromXml starts from a default config, passes each PictureInfo
 * child of the root to ReadPictureInfo and files the result by its world. Save writes the entries
 * under a Pictures root through AddPictureInfoToXml, skipping any entry whose source image is not
 * on disk. Both methods report failure by returning null or false rather than throwing. When a
 * stored source image no longer exists, ReadPictureInfo falls back to a file in the portrait
 * folder under the user's Personal folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Drawing;

namespace BravaFen.ConfigData
{
    public class GSPortraitConfig
    {
        /// <summary>
        /// Decides which slot a loaded entry fills; None marks an entry whose world attribute could
        /// not be parsed, and FromXml drops such entries.
        /// </summary>
        public enum ePictureWorld
        {
            Cute,
            Dark,
            None
        };

        /// <summary>
        /// Tags each default entry with its world, so Save writes the right world attribute even
        /// for entries that were never loaded from XML.
        /// </summary>
        public GSPortraitConfig()
        {
            m_cutePicture.World = ePictureWorld.Cute;
            m_darkPicture.World = ePictureWorld.Dark;

            m_workingDirectory = GetWorkingDirectory();
        }

        public GSPictureInfo CutePictureInfo
        {
            get { return m_cutePicture; }
            set { m_cutePicture = value; }
        }

        public GSPictureInfo DarkPictureInfo
        {
            get { return m_darkPicture; }
            set { m_darkPicture = value; }
        }

        public string WorkingDirectory
        {
            get { return m_workingDirectory; }
            set { m_workingDirectory = value; }
        }


        //
        // Import Save関数
        //
        internal static GSPortraitConfig FromXml(string _filepath)
        {
            // Starting from a default config means a world with no PictureInfo in the file keeps
            // its empty default entry.
            GSPortraitConfig config = new GSPortraitConfig();

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, DTDs and external entities referenced by the file are not fetched
            // while loading.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(_filepath);
            }
            catch (Exception)
            {
                // A missing or malformed file yields null rather than an exception.
                return null;
            }

            try
            {
                // The root element's name is not checked; only its direct children are scanned,
                // and the element test skips comments and text nodes.
                XmlNode base_node = xmlDoc.DocumentElement;

                XmlNode node = base_node.FirstChild;
                while (node != null)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        if (node.Name == "PictureInfo")
                        {
                            GSPictureInfo pictureInfo = ReadPictureInfo(node);
                            // If two entries share a world, the later one replaces the earlier;
                            // entries whose world is None are parsed but discarded.
                            if (pictureInfo.World == ePictureWorld.Cute)
                            {
                                config.CutePictureInfo = pictureInfo;
                            }
                            else if (pictureInfo.World == ePictureWorld.Dark)
                            {
                                config.DarkPictureInfo = pictureInfo;
                            }
                        }
                    }

                    node = node.NextSibling;
                }

                return config;
            }
            catch (Exception)
            {

            }

            // Reached only when walking the tree threw, so the caller sees null just as for a load
            // failure.
            return null;
        }

        internal bool Save(string _filepath)
        {
            // XMLに保存
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode pictures = xmlDoc.CreateElement("Pictures");
            xmlDoc.AppendChild(pictures);

            // 幾つか出力
            // Cute
            if(HasPicture(m_cutePicture))
            {
                AddPictureInfoToXml(pictures, m_cutePicture);
            }
            // Dark
            if (HasPicture(m_darkPicture))
            {
                AddPictureInfoToXml(pictures, m_darkPicture);
            }

            // XML保存
            try
            {
                // Failures such as a missing target directory or no write access are swallowed and
                // reported as false.
                xmlDoc.Save(_filepath);
                return true;
            }
            catch (Exception)
            {

            }

            return false;
        }

        //
        // Internal
        //
        bool HasPicture(GSPictureInfo _pictureInfo)
        {
            // True only when the path is non-empty and a file exists there at the moment of the
            // call, so the result can change as files appear or vanish.
            if (!String.IsNullOrEmpty(_pictureInfo.SourceImageFilename))
            {
                if (File.Exists(_pictureInfo.SourceImageFilename))
                {
                    return true;
                }
            }

            return false;
        }

        static GSPictureInfo ReadPictureInfo(XmlNode _node)
        {
            GSPictureInfo pictureInfo = new GSPictureInfo();

            // Missing attributes come back as empty strings, so neither filename is ever null.
            pictureInfo.SourceImageFilename = SafeGetXmlAttributeValue(_node, "source_file");
            pictureInfo.OutputFilename = SafeGetXmlAttributeValue(_node, "output_file");

            ePictureWorld world;
            try
            {
                // Enum.Parse is case-sensitive here; an empty, unknown or misspelled world throws
                // and is mapped to None.
                world = (ePictureWorld)(Enum.Parse(typeof(ePictureWorld), SafeGetXmlAttributeValue(_node, "world")));
                pictureInfo.World = world;
            }
            catch (Exception)
            {
                pictureInfo.World = ePictureWorld.None;
            }

            // Only the first Area child is used; absent x, y, width or height attributes read as
            // 0, and with no Area element the entry keeps its default Area.
            XmlNode node = _node.FirstChild;
            while (node != null)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    if (node.Name == "Area")
                    {
                        pictureInfo.Area = new Rectangle();
                        pictureInfo.Area.X = ReadAttributeAsInt(node, "x");
                        pictureInfo.Area.Y = ReadAttributeAsInt(node, "y");
                        pictureInfo.Area.Width = ReadAttributeAsInt(node, "width");
                        pictureInfo.Area.Height = ReadAttributeAsInt(node, "height");

                        break;
                    }
                }

                node = node.NextSibling;
            }

            // SourceImageFilename が存在しないとき、OutputFilenameと同じファイル名のファイルが存在しているかをチェック
            if (!File.Exists(pictureInfo.SourceImageFilename))
            {
                // Uses the static default folder, so an instance's changed WorkingDirectory has no
                // effect here; an absolute OutputFilename replaces the folder in Path.Combine.
                string outFilepath = Path.Combine(GetWorkingDirectory(), pictureInfo.OutputFilename);
                if (File.Exists(outFilepath))
                {
                    pictureInfo.SourceImageFilename = outFilepath;
                    pictureInfo.Area = new Rectangle(0, 0, 512, 512);
                }
            }

            return pictureInfo;
        }

        private void AddPictureInfoToXml(XmlNode _parentNode, GSPictureInfo _pictureInfo)
        {
            XmlDocument document = _parentNode.OwnerDocument;

            // Writes the same element and attribute names that ReadPictureInfo reads, so a saved
            // entry reloads with the same fields; Area is always written, even when it is all
            // zeros.
            XmlNode node = document.CreateElement("PictureInfo");
            _parentNode.AppendChild(node);

            AddAttribute(node, "source_file", _pictureInfo.SourceImageFilename);
            AddAttribute(node, "output_file", _pictureInfo.OutputFilename);
            AddAttribute(node, "world", _pictureInfo.World.ToString());

            XmlNode childNode = document.CreateElement("Area");
            node.AppendChild(childNode);
            AddAttribute(childNode, "x", _pictureInfo.Area.X.ToString());
            AddAttribute(childNode, "y", _pictureInfo.Area.Y.ToString());
            AddAttribute(childNode, "width", _pictureInfo.Area.Width.ToString());
            AddAttribute(childNode, "height", _pictureInfo.Area.Height.ToString());
        }

        private static XmlAttribute AddAttribute(XmlNode _node, string _name, string _value)
        {
            // The attribute is created from the node's owner document, because XmlDocument only
            // accepts nodes that belong to the document they are appended into.
            XmlAttribute att = _node.OwnerDocument.CreateAttribute(_name);
            att.Value = _value;
            _node.Attributes.Append(att);
            return att;
        }

        private static int ReadAttributeAsInt(XmlNode _node, string _name)
        {
            string strValue = SafeGetXmlAttributeValue(_node, _name);

            int val = 0;
            // Missing, empty or non-numeric text leaves val at 0, because TryParse sets its out
            // value to 0 on failure; for example, width="12px" reads as 0.
            Int32.TryParse(strValue, out val);
            return val;
        }

        private static string SafeGetXmlAttributeValue(XmlNode _node, string _name)
        {
            // Expects an element node; returns "" when the attribute is absent, so callers never
            // have to handle null.
            XmlNode att = _node.Attributes.GetNamedItem(_name);
            if (att == null || att.Value == null)
            {
                return "";
            }
            return att.Value;
        }

        private static string GetWorkingDirectory()
        {
            // Builds Personal folder/DEFAULT_GAME_NAME/portrait; the folder is neither created nor
            // checked here.
            string filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), BravaFen.GSMainForm.DEFAULT_GAME_NAME);
            return Path.Combine(filepath, "portrait");
        }
        //
        //Internal members
        //
        private GSPictureInfo m_cutePicture = new GSPictureInfo();
        private GSPictureInfo m_darkPicture = new GSPictureInfo();

        /// <summary>
        /// The constructor overwrites this with GetWorkingDirectory(), so the empty initializer is
        /// only seen before the constructor runs.
        /// </summary>
        private string m_workingDirectory = "";
    }
}
