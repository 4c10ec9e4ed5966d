using System;
using System.Linq;
using System.Windows.Forms;
using CamBam.Geom;
using CamBam.UI;
using ViewToolbarAddins;
using Xunit;

namespace ViewToolbarAddins.Tests
{
    /// <summary>
    /// Each test starts the host's stand-in with the plug-in loaded, as the host does, and clicks
    /// the buttons that the plug-in puts on its view toolbar.
    /// </summary>
    public class ViewToolbarPluginTests : IDisposable
    {
        private readonly MainWindow _window = new MainWindow();
        /// <summary>
        /// Field initializers run in order, so this reads the active view that the window built
        /// just above has set.
        /// </summary>
        private readonly ViewControl _view = CamBamUI.MainUI.ActiveView;
        private readonly ToolStripPanel _panel;

        public ViewToolbarPluginTests()
        {
            _panel = ((ToolStripContainer)_window.Controls[0]).TopToolStripPanel;
            // A second view toolbar after the window's own, so a test can check that loading fills
            // only the first.
            _panel.Controls.Add(new ViewToolStrip());
            ViewToolbarPlugin.InitPlugin(CamBamUI.MainUI);
            _window.Show();
        }

        public void Dispose()
        {
            _window.Dispose();
        }

        private ToolStripItem[] Buttons
        {
            // Controls[0] is the window's own toolbar; the items are read afresh on each call.
            get { return ((ToolStrip)_panel.Controls[0]).Items.Cast<ToolStripItem>().ToArray(); }
        }

        private void Click(string toolTip)
        {
            // Single throws unless exactly one button has the tooltip, so a missing or duplicated
            // tooltip fails the test.
            Buttons.Single(b => b.ToolTipText == toolTip).PerformClick();
        }

        /// <summary>
        /// Sets the view to scale 2, turned off every axis and panned to (10, 20, 0).
        /// </summary>
        private void TurnScaleAndPan()
        {
            Matrix4x4F _m4x4 = Matrix4x4F.Identity;
            _m4x4.Scale(2);
            _m4x4.RotZ(0.3);
            _m4x4.RotX(0.5);
            // Row 3 is still (0, 0, 0, 1) after the scale and turns, so the pan comes out as
            // exactly (10, 20, 0), and row 0 keeps length 2.
            _m4x4.Translate(10, 20, 0);
            _view.ViewProjection.ViewMatrix4x4F = _m4x4;
        }

        /// <summary>
        /// Checks the view's scale and pan, and that rows 0 to 2 over the scale are the axes.
        /// </summary>
        private void AssertView(float scale, float[] pan, float[] axes)
        {
            float[] m = _view.ViewProjection.ViewMatrix4x4F.m;
            Assert.Equal(scale, _view.ViewProjection.ViewMatrix4x4F.GetScale(), scale * 1e-4);
            Assert.Equal(pan, new[] { m[12], m[13], m[14] });
            for (int i = 0; i < 9; i++)
                Assert.Equal(axes[i], m[i / 3 * 4 + i % 3] / scale, 1e-4);
        }

        [Fact]
        public void LoadPutsNineButtonsOnTheFirstViewToolStripOnly()
        {
            Assert.Equal(new[] { "ISO View", "Orthogonal View", "Top View", "Bottom View", "Back View",
                "Front View", "Right View", "Left View", "Fit screen view" }, Buttons.Select(b => b.ToolTipText));
            Assert.Equal("ISO", Buttons[0].Text);
            Assert.Null(Buttons[0].Image);
            Assert.All(Buttons.Skip(1), b => Assert.NotNull(b.Image));
            Assert.Empty(((ToolStrip)_panel.Controls[1]).Items);
        }

        [Theory]
        [InlineData("ISO View", new[] { .7071f, -.4082f, .5774f, .7071f, .4082f, -.5774f, 0f, .8165f, .5774f })]
        [InlineData("Orthogonal View", new[] { .5f, -.5f, .7071f, .8536f, .1464f, -.5f, .1464f, .8536f, .5f })]
        [InlineData("Top View", new[] { 1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 1f })]
        [InlineData("Bottom View", new[] { 1f, 0f, 0f, 0f, -1f, 0f, 0f, 0f, -1f })]
        [InlineData("Back View", new[] { -1f, 0f, 0f, 0f, 0f, 1f, 0f, 1f, 0f })]
        [InlineData("Front View", new[] { 1f, 0f, 0f, 0f, 0f, -1f, 0f, 1f, 0f })]
        [InlineData("Right View", new[] { 0f, 0f, 1f, 1f, 0f, 0f, 0f, 1f, 0f })]
        [InlineData("Left View", new[] { 0f, 0f, -1f, -1f, 0f, 0f, 0f, 1f, 0f })]
        public void OrientationButtonTurnsTheViewKeepingZoomAndPan(string toolTip, float[] axes)
        {
            TurnScaleAndPan();
            Click(toolTip);
            AssertView(2, new[] { 10f, 20f, 0f }, axes);
        }

        [Fact]
        public void FitScreenShowsTheTopViewZoomedToFitWithNoPan()
        {
            // ZoomToFit sets the scale from the view's client size alone, so fitting here first
            // gives the scale the button must reach.
            _view.ZoomToFit();
            float _fitScale = _view.ViewProjection.ViewMatrix4x4F.GetScale();
            TurnScaleAndPan();
            Click("Fit screen view");
            AssertView(_fitScale, new[] { 0f, 0f, 0f }, new[] { 1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 1f });
        }

        [Fact]
        public void EveryButtonWithNoActiveViewChangesNothing()
        {
            TurnScaleAndPan();
            // A copy, so the check compares values from before the clicks.
            float[] _before = (float[])_view.ViewProjection.ViewMatrix4x4F.m.Clone();
            // Only MainUI loses the view; _view still reaches it, and the next test's window sets
            // ActiveView again.
            CamBamUI.MainUI.ActiveView = null;
            foreach (ToolStripItem _button in Buttons)
                _button.PerformClick();
            Assert.Equal(_before, _view.ViewProjection.ViewMatrix4x4F.m);
        }
    }
}
