// A stand-in for the host program's user interface: its main window, view toolbar and 3D view.
using System;
using System.Drawing;
using System.Windows.Forms;
using CamBam.CAD;
using CamBam.Geom;

namespace CamBam.UI
{
    public class CamBamUI
    {
        public static CamBamUI MainUI = new CamBamUI();

        /// <summary>
        /// The view that the view buttons turn; null when no view is open.
        /// </summary>
        public ViewControl ActiveView;
    }

    public class ViewToolStrip : ToolStrip
    {
    }

    /// <summary>
    /// Paints the X, Y and Z unit axes from the origin through the view matrix: view x to the
    /// right and view y upwards from the centre; view z is depth and is dropped.
    /// </summary>
    public class ViewControl : Control
    {
        public ViewProjection ViewProjection = new ViewProjection();

        public ViewControl()
        {
            // A new view starts in the top view at a scale that shows the axes.
            ViewProjection.ViewMatrix4x4F.Scale(100);
            BackColor = Color.White;
        }

        public void RefreshView()
        {
            Invalidate();
        }

        /// <summary>
        /// Clears the pan and scales the axes to fill most of the view.
        /// </summary>
        public void ZoomToFit()
        {
            Matrix4x4F _m4x4 = ViewProjection.ViewMatrix4x4F;
            _m4x4.Scale(0.4 * Math.Min(ClientSize.Width, ClientSize.Height) / _m4x4.GetScale());
            _m4x4.m[12] = _m4x4.m[13] = _m4x4.m[14] = 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            float[] m = ViewProjection.ViewMatrix4x4F.m;
            PointF _origin = new PointF(ClientSize.Width / 2f + m[12], ClientSize.Height / 2f - m[13]);
            Color[] _colors = { Color.Red, Color.Green, Color.Blue };
            for (int axis = 0; axis < 3; axis++)
            {
                PointF _end = new PointF(_origin.X + m[axis * 4], _origin.Y - m[axis * 4 + 1]);
                using (Pen _pen = new Pen(_colors[axis], 2))
                    e.Graphics.DrawLine(_pen, _origin, _end);
                e.Graphics.DrawString("XYZ".Substring(axis, 1), Font, Brushes.Black, _end);
            }
        }
    }

    /// <summary>
    /// The host's main window: a ToolStripContainer with a view toolbar above the view.
    /// </summary>
    public class MainWindow : Form
    {
        public MainWindow()
        {
            Text = "Host stand-in";
            Size = new Size(640, 480);
            ToolStripContainer _container = new ToolStripContainer { Dock = DockStyle.Fill };
            _container.TopToolStripPanel.Controls.Add(new ViewToolStrip { Stretch = true });
            ViewControl _view = new ViewControl { Dock = DockStyle.Fill };
            _container.ContentPanel.Controls.Add(_view);
            Controls.Add(_container);
            ThisApplication.TopWindow = this;
            CamBamUI.MainUI.ActiveView = _view;
        }
    }
}
