/*
 * Adds preset view buttons to the main window's view toolbar once that window loads, and each
 * button reorients the active 3D view. InitPlugin only subscribes to the window's Load event. The
 * Load handler searches the form's direct children for the first ToolStripContainer, then searches
 * its top panel for the first ViewToolStrip, and appends nine buttons wired to the static click
 * handlers. Each handler returns early when no view is active. It then either calls a built-in
 * plane method of the view projection or builds a new matrix from identity, and it finishes with
 * RefreshView.
 */
using System;
using System.Windows.Forms;
using CamBam;
using CamBam.CAD;
using CamBam.UI;
using CamBam.Geom;
using CamBam.Util;

namespace ViewToolbarAddins
{
    /// <summary>
    /// All members are static and keep no fields, so every click handler reads the current view
    /// state afresh from CamBamUI.MainUI.
    /// </summary>
    public class ViewToolbarPlugin
    {
        /// <summary>
        /// Initializes the Plugin.
        /// It is called automatically by Cambam at launch
        /// </summary>
        public static void InitPlugin(CamBamUI ui)
        {
            // The buttons are added only when Load fires, so they appear only if this runs before
            // the main window first loads.
            ThisApplication.TopWindow.Load += new System.EventHandler(TopWindow_Load);
        }
        /// <summary>
        /// Adds the view buttons to the view toolbar of the main window.
        /// </summary>
        private static void TopWindow_Load(object sender, System.EventArgs e)
        {
            Form _projectForm = ThisApplication.TopWindow;

            // Only the form's direct child controls are checked. If no ToolStripContainer sits at
            // that level, no buttons are added and nothing reports it.
            foreach (Control _control in _projectForm.Controls)
            {
                if (_control is ToolStripContainer)
                {
                    ToolStripContainer _toolStripContainer = (ToolStripContainer)_control;

                    foreach (Control _viewIconHolder in _toolStripContainer.TopToolStripPanel.Controls)
                    {
                        // The type test skips any other tool strips in the top panel, so only a
                        // ViewToolStrip receives the buttons.
                        if (_viewIconHolder is ViewToolStrip)
                        {
                            ViewToolStrip _viewToolStrip = _viewIconHolder as ViewToolStrip;

                            //ISO View                            
                            ToolStripItem _ISOBtn = _viewToolStrip.Items.Add("ISO");
                            // This is the only button that shows text, because it is given no
                            // image. The others are added with empty text and an embedded resource
                            // image.
                            _ISOBtn.Click += new EventHandler(ViewISO_Click);
                            // Each tooltip goes through TextTranslation.Translate, so it can
                            // follow the interface language rather than staying fixed in English.
                            _ISOBtn.ToolTipText = CamBam.Util.TextTranslation.Translate("ISO View");
                          
                            //Orto View
                            ToolStripItem _OrtoBtn = _viewToolStrip.Items.Add("");
                            _OrtoBtn.Click += new EventHandler(Orthogonal_Click);
                            _OrtoBtn.Image = global::ViewToolbarAddins.Properties.Resources.Ortogonal;
                            _OrtoBtn.ToolTipText = CamBam.Util.TextTranslation.Translate("Orthogonal View");

                            //Top View
                            ToolStripItem _TopBtn = _viewToolStrip.Items.Add("");
                            _TopBtn.Click += new EventHandler(TopView_Click);
                            _TopBtn.Image = global::ViewToolbarAddins.Properties.Resources.orientation_top;
                            _TopBtn.ToolTipText = CamBam.Util.TextTranslation.Translate("Top View");

                            //Bottom View
                            ToolStripItem _BottomBtn = _viewToolStrip.Items.Add("");
                            _BottomBtn.Click += new EventHandler(BottomView_Click);
                            _BottomBtn.Image = global::ViewToolbarAddins.Properties.Resources.orientation_bottom;
                            _BottomBtn.ToolTipText = CamBam.Util.TextTranslation.Translate("Bottom View");

                            //Back View
                            ToolStripItem _BackBtn = _viewToolStrip.Items.Add("");
                            _BackBtn.Click += new EventHandler(BackView_Click);
                            _BackBtn.Image = global::ViewToolbarAddins.Properties.Resources.orientation_back;
                            _BackBtn.ToolTipText = CamBam.Util.TextTranslation.Translate("Back View");

                            //Front View
                            ToolStripItem _FrontBtn = _viewToolStrip.Items.Add("");
                            _FrontBtn.Click += new EventHandler(FrontView_Click);
                            _FrontBtn.Image = global::ViewToolbarAddins.Properties.Resources.orientation_fron;
                            _FrontBtn.ToolTipText = CamBam.Util.TextTranslation.Translate("Front View");

                            //Right View
                            ToolStripItem _RightBtn = _viewToolStrip.Items.Add("");
                            _RightBtn.Click += new EventHandler(RightView_Click);
                            _RightBtn.Image = global::ViewToolbarAddins.Properties.Resources.orientation_right;
                            _RightBtn.ToolTipText = CamBam.Util.TextTranslation.Translate("Right View");

                            //Left View
                            ToolStripItem _LeftBtn = _viewToolStrip.Items.Add("");
                            _LeftBtn.Click += new EventHandler(LeftView_Click);
                            _LeftBtn.Image = global::ViewToolbarAddins.Properties.Resources.orientation_left;
                            _LeftBtn.ToolTipText = CamBam.Util.TextTranslation.Translate("Left View");
                          
                            //Default View
                            ToolStripItem _DefBtn = _viewToolStrip.Items.Add("");
                            _DefBtn.Click += new EventHandler(ViewReset_Click);
                            _DefBtn.Image = global::ViewToolbarAddins.Properties.Resources.Retorno;
                            _DefBtn.ToolTipText = CamBam.Util.TextTranslation.Translate("Fit screen view");

                            // Stopping after the first ViewToolStrip keeps the buttons from being
                            // added a second time when the panel holds more than one.
                            break;
                        }
                    }
                    // The search stops at the first ToolStripContainer even when that container
                    // holds no ViewToolStrip, so any later containers are never searched.
                    break;
                }
            }
        }
        /// <summary>
        /// It rotates the current active view to a 3D ISO view position
        /// </summary>
        private static void ViewISO_Click(object sender, System.EventArgs e)
        {
            // A button can be clicked while no view is active, and without this guard the
            // ViewProjection access below would fail on null.
            if (CamBamUI.MainUI.ActiveView == null) return;

            // The new matrix is assigned back to this projection's ViewMatrix4x4F at the end of
            // the method, and that assignment is what applies the change.
            ViewProjection _vpCurrent = CamBamUI.MainUI.ActiveView.ViewProjection;
            // Starting from identity discards the old rotation entirely. Only the scale and
            // translation are carried over, and they are copied back explicitly.
            Matrix4x4F _m4x4 = Matrix4x4F.Identity;
            
            // Applying the old scale first keeps the current zoom level, so changing orientation
            // does not also change magnification.
            _m4x4.Scale(_vpCurrent.ViewMatrix4x4F.GetScale());
            // A -45° turn about Z, written as degrees times Geometry.DTOR, brings the diagonal
            // between the X and Y axes toward the viewer before the tilt below.
            _m4x4.RotZ(-45.0 * Geometry.DTOR);            
            // The tilt is acos(tan 30°) ≈ 54.74°, the angle between a cube's space diagonal and
            // the Z axis; after the -45° turn about Z, this makes the X, Y and Z axes foreshorten
            // equally.
            _m4x4.RotX(-System.Math.Acos(System.Math.Tan(30.0 * Geometry.DTOR)));
            // Elements 12, 13 and 14 hold the old matrix's translation. Re-applying them as the
            // last step keeps the view's pan position after the rotation is rebuilt.
            _m4x4.Translate(_vpCurrent.ViewMatrix4x4F.m[12], _vpCurrent.ViewMatrix4x4F.m[13], _vpCurrent.ViewMatrix4x4F.m[14]);
            _vpCurrent.ViewMatrix4x4F = _m4x4;

            // RefreshView redraws the view so the new matrix is shown.
            CamBamUI.MainUI.ActiveView.RefreshView();
        }
        /// <summary>
        /// It rotates the current active view to an orthogonal 3D view position
        /// </summary>
        private static void Orthogonal_Click(object sender, System.EventArgs e)
        {
            if (CamBamUI.MainUI.ActiveView == null) return;

            ViewProjection _vpCurrent = CamBamUI.MainUI.ActiveView.ViewProjection;
            Matrix4x4F _m4x4 = Matrix4x4F.Identity;
            
            _m4x4.Scale(_vpCurrent.ViewMatrix4x4F.GetScale());
            // These three -45° rotations about X, then Y, then Z give an oblique preset that
            // differs from the ISO one. Rotations do not commute, so reordering these calls would
            // produce a different orientation.
            _m4x4.RotX(-45.0 * Geometry.DTOR);
            _m4x4.RotY(-45.0 * Geometry.DTOR);
            _m4x4.RotZ(-45.0 * Geometry.DTOR);
            // As in the ISO handler, the old translation is restored last so the pan position
            // survives the rebuilt rotation.
            _m4x4.Translate(_vpCurrent.ViewMatrix4x4F.m[12], _vpCurrent.ViewMatrix4x4F.m[13], _vpCurrent.ViewMatrix4x4F.m[14]);
            _vpCurrent.ViewMatrix4x4F = _m4x4;

            CamBamUI.MainUI.ActiveView.RefreshView();
        }
        /// <summary>
        /// It rotates the current active view to a XY view position, and then zoom it to fit its
        /// drawings to the window
        /// </summary>
        private static void ViewReset_Click(object sender, System.EventArgs e)
        {
            if (CamBamUI.MainUI.ActiveView == null) return;
            
            // The view is oriented to the XY plane before ZoomToFit, so the fit is computed for
            // the final orientation rather than the previous one.
            CamBamUI.MainUI.ActiveView.ViewProjection.ViewXYPlane();
            CamBamUI.MainUI.ActiveView.ZoomToFit();
            CamBamUI.MainUI.ActiveView.RefreshView();
        }
        /// <summary>
        /// It rotates the current active view to its Top position
        /// </summary>
        private static void TopView_Click(object sender, System.EventArgs e)
        {
            if (CamBamUI.MainUI.ActiveView == null) return;
            
            // This matches the reset handler except that it skips ZoomToFit, so the drawing is not
            // rescaled to fill the window.
            CamBamUI.MainUI.ActiveView.ViewProjection.ViewXYPlane();
            CamBamUI.MainUI.ActiveView.RefreshView();
        }
        /// <summary>
        /// It rotates the current active view to its Bottom view position
        /// </summary>
        private static void BottomView_Click(object sender, System.EventArgs e)
        {
            if (CamBamUI.MainUI.ActiveView == null) return;

            ViewProjection _vpCurrent = CamBamUI.MainUI.ActiveView.ViewProjection;
            Matrix4x4F _m4x4 = Matrix4x4F.Identity;

            _m4x4.Scale(_vpCurrent.ViewMatrix4x4F.GetScale());
            // A half-turn of PI radians (180°) about X maps a point at (0, 1, 0) to (0, -1, 0) and
            // (0, 0, 1) to (0, 0, -1), so the model is seen from underneath.
            _m4x4.RotX(Geometry.PI);            
            _m4x4.Translate(_vpCurrent.ViewMatrix4x4F.m[12], _vpCurrent.ViewMatrix4x4F.m[13], _vpCurrent.ViewMatrix4x4F.m[14]);
            _vpCurrent.ViewMatrix4x4F = _m4x4;

            CamBamUI.MainUI.ActiveView.RefreshView();
        }
        /// <summary>
        /// It rotates the current active view to its Back position
        /// </summary>       
        private static void BackView_Click(object sender, System.EventArgs e)
        {
            if (CamBamUI.MainUI.ActiveView == null) return;

            ViewProjection _vpCurrent = CamBamUI.MainUI.ActiveView.ViewProjection;
            Matrix4x4F _m4x4 = Matrix4x4F.Identity;
                              
            _m4x4.Scale(_vpCurrent.ViewMatrix4x4F.GetScale());
            // A half-turn about Z comes first, followed by a -90° turn about X. Compared with the
            // left-view handler, only this Z angle differs: PI here against HALFPI there.
            _m4x4.RotZ(Geometry.PI);
            _m4x4.RotX(-Geometry.HALFPI);            
            _m4x4.Translate(_vpCurrent.ViewMatrix4x4F.m[12], _vpCurrent.ViewMatrix4x4F.m[13], _vpCurrent.ViewMatrix4x4F.m[14]);
            _vpCurrent.ViewMatrix4x4F = _m4x4;

            CamBamUI.MainUI.ActiveView.RefreshView();
        }
        /// <summary>
        /// It rotates the current active view to its Front position
        /// </summary>
        private static void FrontView_Click(object sender, System.EventArgs e)
        {
            if (CamBamUI.MainUI.ActiveView == null) return;

            // No matrix is built here. The projection's own XZ-plane method sets the orientation.
            CamBamUI.MainUI.ActiveView.ViewProjection.ViewXZPlane();
            CamBamUI.MainUI.ActiveView.RefreshView();
        }
        /// <summary>
        /// It rotates the current active view to its Right position
        /// </summary>
        private static void RightView_Click(object sender, System.EventArgs e)
        {
            if (CamBamUI.MainUI.ActiveView == null) return;
            
            // The projection's YZ-plane method sets this orientation, as with the front view.
            CamBamUI.MainUI.ActiveView.ViewProjection.ViewYZPlane();
            CamBamUI.MainUI.ActiveView.RefreshView();
        }
        /// <summary>
        /// It rotates the current active view to its Left position
        /// </summary>
        private static void LeftView_Click(object sender, System.EventArgs e)
        {
            if (CamBamUI.MainUI.ActiveView == null) return;

            ViewProjection _vpCurrent = CamBamUI.MainUI.ActiveView.ViewProjection;
            Matrix4x4F _m4x4 = Matrix4x4F.Identity;

            _m4x4.Scale(_vpCurrent.ViewMatrix4x4F.GetScale());
            // A quarter-turn about Z followed by the same -90° X tilt used for the back view
            // leaves this view rotated 90° about Z from that preset.
            _m4x4.RotZ(Geometry.HALFPI);
            _m4x4.RotX(-Geometry.HALFPI);
            _m4x4.Translate(_vpCurrent.ViewMatrix4x4F.m[12], _vpCurrent.ViewMatrix4x4F.m[13], _vpCurrent.ViewMatrix4x4F.m[14]);
            _vpCurrent.ViewMatrix4x4F = _m4x4;

            CamBamUI.MainUI.ActiveView.RefreshView();
        }
    }
}
