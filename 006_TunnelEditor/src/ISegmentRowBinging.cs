namespace TunnelEditor
{
    using System;

    using TunnelEditor.Xml;

    /// <summary>
    /// Properties shown in the segment grid; the columns bind to these names through
    /// DataPropertyName.
    /// </summary>
    public interface ISegmentRowBinging
    {
        #region Properties

        /// <summary>
        /// Gets or sets the X coordinate of the start point.
        /// </summary>
        Double X { get; set; }

        /// <summary>
        /// Gets or sets the Y coordinate of the start point.
        /// </summary>
        Double Y { get; set; }
        
        /// <summary>
        /// Gets the X-ordinate of the Center of the curve.
        /// </summary>
        Double CenterX { get; }

        /// <summary>
        /// Gets the Y-ordinate of the Center of the curve.
        /// </summary>
        Double CenterY { get;}

        /// <summary>
        /// Gets the length of the segment.
        /// </summary>
        Double Length { get; }

        /// <summary>
        /// Gets or sets the radius of this segment.
        /// </summary>
        Double Radius { get; set; }

        /// <summary>
        /// End marks the closing point that the collection keeps as the last row.
        /// </summary>
        Segment.SegmentTypes SegmentType { get; set; }
        #endregion

        #region Public methods

        XmlSegment ToXmlSegment();
        #endregion
    }
}
