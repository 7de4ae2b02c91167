using System.Collections.ObjectModel;

namespace ESRI.SensorModel.CSM.ViewModel
{
    /// <summary>
    /// This interface represents the data source view model which the host hands to the
    /// NITF image support data user control.
    /// </summary>
    public interface IDataSrcISDViewModel
    {
        #region Properties

        /// <summary>
        /// The top level nodes of the NITF image support data which the tree view displays.
        /// </summary>
        ObservableCollection<ISDViewModelNITF> NITFISDNodes
        {
            get;
        }

        /// <summary>
        /// The node on which the mouse right button was last pressed down, or null.
        /// </summary>
        ISDViewModelNITF NITFISDNodeMouseRightButtonDown
        {
            get;
            set;
        }

        #endregion Properties
    }
}
