using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Xml;

namespace C1.Framework
{
    /// <summary>
    /// Reads and writes property values as XML attributes, in the invariant culture. A value equal
    /// to its default is not written, and a missing attribute reads back as that default.
    /// </summary>
    internal static class XmlUtil
    {
        internal static string Read(XmlNode node, string name, string defaultValue)
        {
            XmlAttribute attribute = node.Attributes[name];
            return attribute != null ? attribute.Value : defaultValue;
        }

        internal static bool Read(XmlNode node, string name, bool defaultValue)
        {
            string s = Read(node, name, (string)null);
            return s != null ? XmlConvert.ToBoolean(s) : defaultValue;
        }

        internal static int Read(XmlNode node, string name, int defaultValue)
        {
            string s = Read(node, name, (string)null);
            return s != null ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        }

        internal static void Write(XmlWriter writer, string name, string value, string defaultValue)
        {
            if (value != defaultValue)
            {
                writer.WriteAttributeString(name, value);
            }
        }

        internal static void Write(XmlWriter writer, string name, bool value, bool defaultValue)
        {
            if (value != defaultValue)
            {
                writer.WriteAttributeString(name, XmlConvert.ToString(value));
            }
        }

        internal static void Write(XmlWriter writer, string name, int value, int defaultValue)
        {
            if (value != defaultValue)
            {
                writer.WriteAttributeString(name, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Reads an image saved by <see cref="WriteImage"/>; a missing attribute reads as null.
        /// </summary>
        internal static Image ReadImage(XmlNode node, string name)
        {
            string s = Read(node, name, (string)null);
            if (s == null)
            {
                return null;
            }
            // The stream stays open: GDI+ reads the image from it for the image's lifetime.
            return Image.FromStream(new MemoryStream(Convert.FromBase64String(s)));
        }

        /// <summary>
        /// Writes an image as base64 PNG; null is not written.
        /// </summary>
        internal static void WriteImage(XmlWriter writer, string name, Image image)
        {
            if (image != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png);
                    writer.WriteAttributeString(name, Convert.ToBase64String(stream.ToArray()));
                }
            }
        }
    }
}
