/*
 * Holds a camera setup row: look-at path and angle plus y and z position, all as floats.
 */
using System;

namespace PocketShooter
{
    [System.Serializable]
    public class CameraDefinition : Definition
    {
        public float look_at_path;
        public float look_at_angle;
        public float position_y;
        public float position_z;

        public CameraDefinition() { }
    }
}
