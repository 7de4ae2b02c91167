using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Linq;

namespace ESRI.SensorModel.CSM.ViewModel
{
    /// <summary>
    /// This class represents one node of the NITF image support data shown in the tree view.
    /// </summary>
    public class ISDViewModelNITF : INotifyPropertyChanged
    {
        /// <summary>
        /// The property name that gets fired when the <see cref="IsSelected"/> property changes.
        /// </summary>
        private static readonly String PROP_IS_SELECTED = "IsSelected";

        /// <summary>
        /// The property name that gets fired when the node's allowed operations are requested.
        /// </summary>
        private static readonly String PROP_ALLOWED_OPERATIONS = "AllowedOperations";

        #region Member Fields

        /// <summary>
        /// The ISDViewModelNITF's property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The node's part of the image support data.
        /// </summary>
        private XElement m_isdElement;

        /// <summary>
        /// The child nodes, one for each child element of the node's part of the ISD.
        /// </summary>
        private ObservableCollection<ISDViewModelNITF> m_children = new ObservableCollection<ISDViewModelNITF>();

        /// <summary>
        /// This flag defines whether the node is selected in the tree view.
        /// </summary>
        private Boolean m_isSelected;

        #endregion Member Fields

        #region Properties

        /// <summary>
        /// The child nodes of this node, in document order.
        /// </summary>
        public ObservableCollection<ISDViewModelNITF> Children
        {
            get
            {
                return m_children;
            }
        }

        /// <summary>
        /// Whether the node is selected; a new value raises the change notification.
        /// </summary>
        public Boolean IsSelected
        {
            get
            {
                return m_isSelected;
            }

            set
            {
                if (value != m_isSelected)
                {
                    m_isSelected = value;
                    OnPropertyChanged(PROP_IS_SELECTED);
                }
            }
        }

        /// <summary>
        /// The name the tree view shows: the local name of the node's element.
        /// </summary>
        public String Name
        {
            get
            {
                return m_isdElement.Name.LocalName;
            }
        }

        /// <summary>
        /// The node's part of the image support data as indented XML.
        /// </summary>
        public String XmlFormattedISDMetadataString
        {
            get
            {
                return m_isdElement.ToString(SaveOptions.None);
            }
        }

        #endregion Properties

        #region Constructors and Destructors

        /// <summary>
        /// Creates the node, and a child node for each child element, from the node's part of the ISD.
        /// </summary>
        /// <param name="aISDElement">The node's part of the image support data.</param>
        public ISDViewModelNITF(XElement aISDElement)
        {
            m_isdElement = aISDElement;

            foreach (XElement oChildElement in aISDElement.Elements())
            {
                m_children.Add(new ISDViewModelNITF(oChildElement));
            }
        }

        #endregion Constructors and Destructors

        #region Members

        /// <summary>
        /// Sends the change notification for the node's allowed operations to all listeners.
        /// </summary>
        public void FireAllowedOperationsPropertyChangedEvent()
        {
            OnPropertyChanged(PROP_ALLOWED_OPERATIONS);
        }

        /// <summary>
        /// This method fires the property changed event for a given property name.
        /// </summary>
        /// <param name="aPropName">Name of the property that has changed.</param>
        private void OnPropertyChanged(String aPropName)
        {
            PropertyChangedEventHandler oTmpHandler = this.PropertyChanged;

            if (null != oTmpHandler)
            {
                oTmpHandler(this, new PropertyChangedEventArgs(aPropName));
            }
        }

        #endregion Members
    }
}
