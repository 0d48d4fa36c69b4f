using Microsoft.Xna.Framework;

namespace Geriatrix3D
{
    /// <summary>
    /// Plain data for a piece of a killed zombie: it pops up, falls back under gravity, lies on the
    /// ground at Y 0, then fades out.
    /// </summary>
    public class ZombieBodyPart
    {
        public Vector3 position;//position in world space
        public Vector3 convertedPosition;//position in screen space convert using view space and projection space

        public int zombieType;
        public int type; // which part, picks the texture it is drawn with
        public int direction;

        public float rotation;
        public float rotationSpeed;
        public float scale;
        public Vector2 origin;

        public Vector3 speed;
        public float gravity = 0.01f; // taken off speed.Y each update

        public Color color = Color.White; // opaque, so the fade on the ground counts down from 255
    }
}
