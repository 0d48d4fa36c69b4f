/*
 * Plain data for one 2D blood mark; timer counts up from zero and life defaults to 500.
 */
using Microsoft.Xna.Framework;

namespace Geriatrix3D
{
    public class IntersectionBlood
    {
        public Vector2 position;
        public Vector2 origin;

        public float rotation;
        public float scale;
        public Color color = Color.White;

        public int timer = 0;
        public int life = 500;

        public int type;
    }
}
