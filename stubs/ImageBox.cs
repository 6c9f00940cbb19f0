// Stand-in for Cyotek.Windows.Forms.ImageBox, which no package registry here serves: a small
// control with only what the Reader uses. It draws the page at full size and scrolls over it.
using System.Drawing;
using System.Windows.Forms;

namespace Cyotek.Windows.Forms
{
    public class ImageBox : ScrollableControl
    {
        private Image image;

        public ImageBox()
        {
            this.DoubleBuffered = true;
        }

        public Image Image
        {
            get { return this.image; }
            set
            {
                this.image = value;
                this.AutoScrollMinSize = value == null ? Size.Empty : value.Size;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.image != null)
            {
                e.Graphics.DrawImage(this.image, new Rectangle(this.AutoScrollPosition, this.image.Size));
            }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            this.Invalidate();
        }
    }
}
