using System;
using System.Drawing;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Node icon whose size is limited and which can only be resized in height.
    /// </summary>
	[Serializable()]
    public class LimitedWidthIcon : GoNodeIcon
    {
        /// <summary>
        /// Default constructor for LimitedWidthIcon class.
        /// </summary>
        public LimitedWidthIcon()
            : base()
        {
        }

        /// <summary>
        /// Get Minimum Icon Size
        /// </summary>
		// Attributes
		public override SizeF MinimumIconSize
		{
			get {
                return new SizeF(30, 30);
            }
		}

        /// <summary>
        /// Get Maximum Icon Size
        /// </summary>
		public override SizeF MaximumIconSize
		{
			get {
                return new SizeF(1024, 1024);
            }
		}
        // only allow to enlarge in height,center ends
        /// <summary>
        /// Add Selection Handles.
        /// </summary>
        /// <param name="sel">Selected Object.</param>
        /// <param name="selectedObject">SelectedObject.</param>
		public override void AddSelectionHandles(
			GoSelection sel, GoObject selectedObject)
		{
			RemoveSelectionHandles(sel);
			// An icon that cannot be resized or reshaped only gets a plain bounding outline.
			if (!CanResize() || !CanReshape())
			{
				sel.CreateBoundingHandle(this, selectedObject);
			}
			else
            {
				GoHandle h;
				RectangleF b = Bounds;
				float l = b.X;
				float c = b.X + b.Width / 2;
				float r = b.X + b.Width;

				float u = b.Y;
				float m = b.Y + b.Height / 2;
				float d = b.Y + b.Height;

				// The four corner handles are created with resize code 0 and are not resizable, so
				// they only mark the bounds.
				h = sel.CreateResizeHandle(this, selectedObject,
					new PointF(l, u), 0, false);

				h = sel.CreateResizeHandle(this, selectedObject,
					new PointF(r, u), 0, false);

				h = sel.CreateResizeHandle(this, selectedObject,
					new PointF(r, d), 0, false);

				h = sel.CreateResizeHandle(this, selectedObject,
					new PointF(l, d), 0, false);

				// following handles are craeted to center the ends
				h = sel.CreateResizeHandle(this, selectedObject,
					new PointF(c, u), 32, true);

				h = sel.CreateResizeHandle(this, selectedObject,
					new PointF(c, d), 128, true);
			}
		}
	}
}
