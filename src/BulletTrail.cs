using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Geriatrix3D
{
    /// <summary>
    /// Plain data for a puff of smoke left behind a grenade or rocket: each update it grows by
    /// scaleSpeed, moves by speed and fades by fadeSpeed until it is removed.
    /// </summary>
    public class BulletTrail
    {
        public Texture2D texture;

        public Vector3 position;//position in world space
        public Vector3 convertedPosition;//position in screen space convert using view space and projection space
        public Vector2 origin;
        public float rotation;
        public float scale = 0.01f;
        public float scaleSpeed;

        public Color color = Color.White;
        public Vector3 speed; // drift per update
        public byte fadeSpeed = 1; // alpha taken off per update
    }
}
