using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using ESRI.SensorModel.CSM.ViewModel;

namespace ESRI.SensorModel.CSM.View.UserControls
{
    /// <summary>
    /// This class represents the user control to display NITF specific image support data.
    /// </summary>
    [ComVisible(true)]
    [Guid("E113EDE0-8294-49BB-8A78-5A33D49FE310")]
    [ProgId("ESRI.SensorModel.CSM.View.UserControls.ISDViewNITFUsrCntrl")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class ISDViewNITFUsrCntrl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// This static variable represent the property name that gets fired for the 
        /// <see cref="ESRI.SensorModel.CSM.View.UserControls.ISDViewNITFUsrCntrl.SelectedISDXmlFormattedMetadata"/>
        /// property in order to send out the change notification event.
        /// </summary>
        private static readonly string PROP_SELECTED_ISD_XML_FORMATTED_METADATA = "SelectedISDXmlFormattedMetadata";
        
        #region Member Fields

        /// <summary>
        /// The ISDViewNITFUsrCntrl's property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
       
        /// <summary>
        /// The ID to uniquely represent the instance of the 
        /// <see cref="ESRI.SensorModel.CSM.View.UserControls.ISDViewNITFUsrCntrl"/>
        /// object on which this property belongs.  
        /// </summary>
        private Guid m_nitfISDViewUniqueID = Guid.NewGuid();
       
        /// <summary>
        /// This flag defines whether the instance of the <see cref="ESRI.SensorModel.CSM.View.UserControls.ISDViewNITFUsrCntrl"/>
        /// has been cleaned 
        /// </summary>
        private Boolean m_ISDViewNITFUsrCntrlCleaned;
        
        /// <summary>
        /// This member variable defines whether the instance of the ISD is valid with 
        /// respect to the XSD.
        /// </summary>
        private Boolean m_isValid;
        
        /// <summary>
        /// The data source view model on which this user control displays information.
        /// </summary>
        private IDataSrcISDViewModel m_vmDataSrc;
       
        /// <summary>
        /// This member variable holds onto which tree view item is currently selected
        /// in the ISD.
        /// </summary>
        private Object m_selectedNITFTreeViewItem;
        
        /// <summary>
        /// The scroll viewer relative to the xaml.
        /// </summary>
        private ScrollViewer m_isdNITFScrollViewer;
       
        /// <summary>
        /// The selected XML string which is formatted.
        /// </summary>
        private String m_selectedISDSerializedXMLString;
        
        /// <summary>
        /// The m_isdNITFMetadataTreeView control instance which tracks all tree view 
        /// related events and is used to display all tree
        /// </summary>
        private TreeView m_isdNITFMetadataTreeView;
        
        #endregion Member Fields
         
        #region Properties

        /// <summary>
        /// Accessor method for the Valid Flag of the ISD
        /// </summary>
        public Boolean IsValid
        {
            get
            {
                return m_isValid;
            }

            // The setter is private and stores nothing. The value only changes through
            // ViewModelDataSrc and Cleanup.
            private set { }
        }

        /// <summary>
        /// Represents the scroll viewer in the XAML
        /// </summary>
        public ScrollViewer NITFScrollViewer
        {
            get
            {
                return m_isdNITFScrollViewer;
            }
            private set { }
        }

        /// <summary>
        /// Represents the tree view data which is displayed in this user control.
        /// </summary>
        public TreeView NITFTreeView
        {
            get
            {
                return m_isdNITFMetadataTreeView;
            }

            private set { }
        }

        /// <summary>
        /// This property represents a string representation of node in the 
        /// NITF image support data which is currently selected in the treeview.
        /// </summary>
        public String SelectedISDXmlFormattedMetadata
        {
            get
            {
                return m_selectedISDSerializedXMLString;
            }
            // The value is ignored and only the change notification is raised. The backing field
            // must be assigned before this setter, so listeners that read the getter see the new
            // text.
            private set
            {
                OnPropertyChanged(PROP_SELECTED_ISD_XML_FORMATTED_METADATA);
            }
        }

        /// <summary>
        /// The overridden unique identifier to the control
        /// </summary>
        public String UniqueIdentifier
        {
            get
            {
                return m_nitfISDViewUniqueID.ToString();
            }

            private set { }
        }

        /// <summary>
        /// The model view in which this user control accesses and displays NITF image
        /// support data information
        /// </summary>
        public IDataSrcISDViewModel ViewModelDataSrc
        {
            get
            {
                return m_vmDataSrc;
            }

            set
            {
                // After Cleanup, assignments are ignored, so a disposed control is never rebound.
                if (!m_ISDViewNITFUsrCntrlCleaned)
                {
                    // The field is assigned inside the condition, so a null value is stored too.
                    // IsValid is true only when a non-null source was bound to a live tree view.
                    if ((null != (m_vmDataSrc = value)) && (null != m_isdNITFMetadataTreeView))
                    {
                        m_isdNITFMetadataTreeView.DataContext = m_vmDataSrc;
                        m_isValid = true;
                    }
                    else
                    {
                        // A null source also clears the tree, so no earlier source stays shown.
                        if (null != m_isdNITFMetadataTreeView)
                        {
                            m_isdNITFMetadataTreeView.DataContext = null;
                        }

                        m_isValid = false;
                    }
                }
            }
        }
       
        #endregion Properties
        
        #region Constructors and Destructors
        
        /// <summary>
        /// The per-instance default constructor method for the ISDViewNITFUsrCntrl
        /// object.
        /// </summary>
        public ISDViewNITFUsrCntrl()
        {
            // The named XAML elements are only set after InitializeComponent, so they must be
            // copied after it.
            InitializeComponent();

            m_isdNITFMetadataTreeView = varIsdNITFMetadataTreeView;
            m_isdNITFScrollViewer = varIsdNITFScrollViewer;
        }

        #endregion Constructors and Destructors

        #region Members
        /// <summary>
        /// Enables the user control to clean itself up to relinquish the resources it holds
        /// so that it the garbage collector can free the appropriate memory automatically.
        /// </summary>
        public void Cleanup()
        {
            // Repeated calls have no effect. Afterwards the view model setter and property
            // notifications are suppressed, and the expand handler no longer scrolls.
            if (!m_ISDViewNITFUsrCntrlCleaned)
            {
                m_isdNITFMetadataTreeView = null;
                m_isdNITFScrollViewer = null;
                m_isValid = false;
                m_vmDataSrc = null;
                varIsdNITFMetadataTreeView = null;
                varIsdNITFScrollViewer = null;

                m_ISDViewNITFUsrCntrlCleaned = true;
            }
        }

        /// <summary>
        /// Handles the user interface which is triggered when the the mouse
        /// right button is pressed down.
        /// </summary>
        /// <param name="aSender">The object which caused the event</param>
        /// <param name="aEvent">The mouse button event arguments type</param>
        private void LoadedISDNodeMouseRightButtonDown(Object aSender, MouseButtonEventArgs aEvent)
        {
            IDataSrcISDViewModel vmDataSrcISDView = ViewModelDataSrc;
            ISDViewModelNITF vmISDViewNITF = null;
            StackPanel oStackPanel = aSender as StackPanel;
            
            if (null != vmDataSrcISDView)
            {
                // The previous right-clicked node is cleared first. A click whose panel has no
                // ISDViewModelNITF context then leaves it null instead of pointing at an earlier
                // node.
                vmDataSrcISDView.NITFISDNodeMouseRightButtonDown = null;
            }
            
            if (null != oStackPanel)
            {
                if (null != (vmISDViewNITF = oStackPanel.DataContext as ISDViewModelNITF) &&
                    null != vmDataSrcISDView)
                {
                    // The node's allowed-operations notification is raised before the node is
                    // handed to the data source.
                    vmISDViewNITF.FireAllowedOperationsPropertyChangedEvent();
                    vmDataSrcISDView.NITFISDNodeMouseRightButtonDown = vmISDViewNITF;
                }
            }
        }
        
        /// <summary>
        /// This method handles the selected item changed in the NITF image support data
        /// tree view.
        /// </summary>
        /// <param name="aSender">The object which caused the item changed event method to fire.</param>
        /// <param name="aEvent">The event arguments for the selected item changed event</param>
        private void NITFMetadataTreeViewSelectedItemChanged(Object aSender, RoutedPropertyChangedEventArgs<object> aEvent)
        {
            SetSelectedNITFISDNodeInformation(null != aEvent ? aEvent.NewValue : null);
        }

        /// <summary>
        /// This method fires the property changed event for a given property that has changed. 
        /// This fires off an event to all listeners that the specified property name of this object
        /// has changed its value.
        /// </summary>
        /// <param name="aPropName">Name of the property that has changed.  The name should
        /// match the property name on this ISDViewNITFUsrCntrl.</param>
        public void OnPropertyChanged(string aPropName)
        {
            // The handler is copied to a local so that a listener unsubscribing between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler oTmpHandler = this.PropertyChanged;
            
            // Only names of public properties on the runtime type are raised. An empty, null or
            // unknown name, or a call after Cleanup, sends nothing.
            if (!m_ISDViewNITFUsrCntrlCleaned && null != aPropName && 
                0 < aPropName.Length && null != this.GetType().GetProperty(aPropName) && 
                null != oTmpHandler)
            {
                oTmpHandler(this, new PropertyChangedEventArgs(aPropName));
            }
        }

        /// <summary>
        /// This method sets the current selected image support data node in the
        /// tree view and is used to refresh the status of the selected node as well as 
        /// sending notification that a new selection has occurred to listeners of
        /// the NITF spatial profile model view.
        /// </summary>
        /// <param name="aSelectedItem">The selected item which is to be represented in the ISD NITF view.</param>
        private void SetSelectedNITFISDNodeInformation(Object aSelectedItem)
        {
            // Only ISDViewModelNITF instances or null are stored here, so the cast holds. Clearing
            // IsSelected updates the tree through the two-way binding.
            if (null != m_selectedNITFTreeViewItem)
            {
                (m_selectedNITFTreeViewItem as ISDViewModelNITF).IsSelected = false;
                m_selectedNITFTreeViewItem = null;
            }
            
            // This is reset so that a selection that is null or is not a NITF node leaves the
            // formatted text null.
            m_selectedISDSerializedXMLString = null;

            ISDViewModelNITF vmISDViewNITF = aSelectedItem as ISDViewModelNITF;
            
            if (null != vmISDViewNITF)
            {
                vmISDViewNITF.IsSelected = true;
                m_selectedISDSerializedXMLString = vmISDViewNITF.XmlFormattedISDMetadataString;
            }
            
            m_selectedNITFTreeViewItem = vmISDViewNITF;
            // This assignment only raises the notification; the field was set above.
            SelectedISDXmlFormattedMetadata = m_selectedISDSerializedXMLString;
        }

        /// <summary>
        /// This  method responds to the event when a tree view item is clicked/opened so that the
        /// parent node is automatically brought to view within the scroll bar.
        /// </summary>
        /// <param name="aSender">The object that caused the needed selected event handler method to fire.</param>
        /// <param name="aEventArg">The selection event arguments which may help us determine 
        /// which node was selected.</param>
        private void TreeViewSelectedItemChanged(Object aSender, RoutedEventArgs aEventArg)
        {
            // This handler is attached to every TreeViewItem through the item style.
            // OriginalSource is the item that was actually expanded, not the item whose handler is
            // running.
            TreeViewItem xamlTreeViewItemExpanded = null != aEventArg ? aEventArg.OriginalSource as TreeViewItem : null;
            
            if (null != xamlTreeViewItemExpanded && null != m_isdNITFScrollViewer && null != m_isdNITFMetadataTreeView)
            {
                FrameworkElement xamlElementChild = null;
                int childCount = VisualTreeHelper.GetChildrenCount(xamlTreeViewItemExpanded); 
                
                // Each direct visual child of the expanded item is scrolled into view within the
                // surrounding ScrollViewer.
                for (int index = 0; index < childCount; index++)
                {
                    if (null != (xamlElementChild = VisualTreeHelper.GetChild(xamlTreeViewItemExpanded, index) as FrameworkElement))
                    {
                        xamlElementChild.BringIntoView();
                    }
                }
            }

            // Expanded bubbles up through ancestor items. Marking it handled stops their copies of
            // this handler from repeating the scroll for the same item.
            if (null != aEventArg)
            {
                aEventArg.Handled = true;
            }
        }
        #endregion Members
    }
}
