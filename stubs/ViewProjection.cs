// A stand-in for the host program's view projection.
using System;
using CamBam.Geom;

namespace CamBam.CAD
{
    public class ViewProjection
    {
        public Matrix4x4F ViewMatrix4x4F = Matrix4x4F.Identity;

        public void ViewXYPlane()
        {
            Rebuild(delegate (Matrix4x4F _m4x4) { });
        }

        public void ViewXZPlane()
        {
            Rebuild(delegate (Matrix4x4F _m4x4) { _m4x4.RotX(-Geometry.HALFPI); });
        }

        public void ViewYZPlane()
        {
            Rebuild(delegate (Matrix4x4F _m4x4) { _m4x4.RotZ(-Geometry.HALFPI); _m4x4.RotX(-Geometry.HALFPI); });
        }

        /// <summary>
        /// Replaces the rotation, keeping the scale and the pan.
        /// </summary>
        private void Rebuild(Action<Matrix4x4F> rotate)
        {
            Matrix4x4F _m4x4 = Matrix4x4F.Identity;
            _m4x4.Scale(ViewMatrix4x4F.GetScale());
            rotate(_m4x4);
            _m4x4.Translate(ViewMatrix4x4F.m[12], ViewMatrix4x4F.m[13], ViewMatrix4x4F.m[14]);
            ViewMatrix4x4F = _m4x4;
        }
    }
}
