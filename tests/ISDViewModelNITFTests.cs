using System;
using System.Collections.Generic;
using System.Xml.Linq;
using ESRI.SensorModel.CSM.ViewModel;
using Xunit;

namespace ESRI.SensorModel.CSM.Tests
{
    /// <summary>
    /// Tests the NITF ISD nodes as the user control binds and uses them.
    /// </summary>
    public class ISDViewModelNITFTests
    {
        /// <summary>
        /// A small ISD: a root with a file header and an image subheader holding a TRE.
        /// </summary>
        private static readonly String ISD_XML =
            "<NITF><FileHeader><FTITLE>Scene</FTITLE></FileHeader>" +
            "<ImageSubheader><IID1>Image1</IID1><TRE><CETAG>RPC00B</CETAG></TRE></ImageSubheader></NITF>";

        /// <summary>
        /// Records the property names that a node raises.
        /// </summary>
        /// <param name="aNode">The node to listen to.</param>
        /// <returns>The list that receives the raised names.</returns>
        private static List<String> RaisedNames(ISDViewModelNITF aNode)
        {
            List<String> raisedNames = new List<String>();
            aNode.PropertyChanged += (aSender, aEvent) => raisedNames.Add(aEvent.PropertyName);
            return raisedNames;
        }

        /// <summary>
        /// The tree's names and children follow the XML, and a node's metadata is its own element, indented.
        /// </summary>
        [Fact]
        public void NodesFollowTheISDAndShowTheirOwnElement()
        {
            ISDViewModelNITF root = new ISDViewModelNITF(XElement.Parse(ISD_XML));

            Assert.Equal("NITF", root.Name);
            Assert.Equal(new[] { "FileHeader", "ImageSubheader" }, new[] { root.Children[0].Name, root.Children[1].Name });

            ISDViewModelNITF imageSubheader = root.Children[1];
            Assert.Equal(new[] { "IID1", "TRE" }, new[] { imageSubheader.Children[0].Name, imageSubheader.Children[1].Name });
            Assert.Equal("CETAG", imageSubheader.Children[1].Children[0].Name);
            Assert.Empty(imageSubheader.Children[1].Children[0].Children);

            Assert.Equal(
                "<ImageSubheader>\n  <IID1>Image1</IID1>\n  <TRE>\n    <CETAG>RPC00B</CETAG>\n  </TRE>\n</ImageSubheader>",
                imageSubheader.XmlFormattedISDMetadataString.Replace("\r\n", "\n"));
        }

        /// <summary>
        /// Only a new IsSelected value raises "IsSelected", so the two-way binding sees the control's changes.
        /// </summary>
        [Fact]
        public void IsSelectedRaisesOnlyOnANewValue()
        {
            ISDViewModelNITF node = new ISDViewModelNITF(XElement.Parse(ISD_XML));
            List<String> raisedNames = RaisedNames(node);

            node.IsSelected = true;
            node.IsSelected = true;
            Assert.Equal(new[] { "IsSelected" }, raisedNames);
            Assert.True(node.IsSelected);
        }

        /// <summary>
        /// The right-click's notification raises "AllowedOperations".
        /// </summary>
        [Fact]
        public void FireAllowedOperationsRaisesAllowedOperations()
        {
            ISDViewModelNITF node = new ISDViewModelNITF(XElement.Parse(ISD_XML));
            List<String> raisedNames = RaisedNames(node);

            node.FireAllowedOperationsPropertyChangedEvent();

            Assert.Equal(new[] { "AllowedOperations" }, raisedNames);
        }
    }
}
