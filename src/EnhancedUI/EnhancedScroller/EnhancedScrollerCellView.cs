using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// This is the base class that the cell view inherits from. This can be used to customize
    /// your cell view with your own properties, methods, etc.
    /// </summary>
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        /// <summary>
        /// The identifier for the cell. This is used to differentiate between different cell views
        /// based off your sizes and type of cells.
        /// </summary>
        public string cellIdentifier;
        
        /// <summary>
		/// The index of the cell view within our own pool. This is used to help recycle cell views and data objects.
		/// This is set internally.
		/// </summary>
        public int cellIndex;

        /// <summary>
        /// The data index of the cell view within the entire array of data objects. This is used to help
        /// recycle cell views and data objects. This is set internally.
        /// </summary>
        [System.NonSerialized]
        public int dataIndex;

        /// <summary>
        /// Whether or not this cell view is active or not. Typically this is used to help control whether
        /// or not we need to tween or animate a cell's appearance. We usually don't have to animate a cell
        /// that's off screen. This is set internally.
        /// </summary>
        [System.NonSerialized]
        public bool active;
        
        /// <summary>
        /// This is a reference to the scroller system that created this cell view. This is usually needed
        /// by the cell view when button clicks or other user interaction cause a change to the scroller.
        /// </summary>
        [System.NonSerialized]
        public EnhancedScroller parentEnhancedScroller;

        /// <summary>
		/// This is called after SetData when we need to update the UI of the cell.
		/// </summary>
        public virtual void RefreshCellView()
        {
            
        }
    }
}
