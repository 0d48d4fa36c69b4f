using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Geriatrix3D
{
    /// <summary>
    /// Plain data for a short-lived particle; world position is projected to screen space each
    /// frame before drawing.
    /// </summary>
    public class Particle
    {
        public Vector3 position;//position in world space
        public Vector3 convertedPosition;//position in screen space convert using view space and projection space

        public float rotation ;
        public float scale;
        public Vector2 origin;

        public Color color;
        /// <summary>
        /// The remaining life counter; this class itself never changes it.
        /// </summary>
        public int life;
        public int type; // corresponding to level 1 ,2, 3, 4
    }
}
