/*
 * Plain data for one 2D skid mark, starting at scale 0.6, lifeTimer 300 and fadeTimer 0.
 */
using Microsoft.Xna.Framework;

namespace Geriatrix3D
{
    public class IntersectionSkidMark
    {
        public Vector2 position;
        public Vector2 origin;

        public float rotation = 0;
        public float scale = 0.6f;
        public Color color = Color.White;

        public int lifeTimer = 300;

        public int fadeTimer = 0;

    }
}
